using System;
using System.Data.SQLite;

namespace Card_Builder {
	public class SqliteDataRecordWrapper : IReadData {
		private SQLiteDataReader record;

		public SqliteDataRecordWrapper(SQLiteDataReader record) {
			this.record = record;
		}

		public bool Read() {
			return record.Read();
		}

		public object this[int i] {
			get { return record[i]; }
		}
		public object this[string name] {
			get { return record[name]; }
		}


		#region IDisposable Support

		~SqliteDataRecordWrapper() {
			Dispose(false);
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes the reader it was given, so the wrapper owns it. Only an explicit Dispose does
		/// so; the finalizer leaves the managed reader alone.
		/// </summary>
		protected virtual void Dispose(bool Disposing) {
			if (Disposing)
				record.Dispose();
		}

		#endregion
	}
}
