/*
 * Adapts an IDataRecord to IGetData by forwarding both indexers straight to the wrapped record.
 */
using System;
using System.Data;

namespace Card_Builder {
	public class DataRecordWrapper : IGetData {
		private IDataRecord record;

		public DataRecordWrapper(IDataRecord record) {
			this.record = record;
		}

		public object this[int i] {
			get { return record[i]; }
		}
		public object this[string name] {
			get { return record[name]; }
		}


		#region IDisposable Support

		~DataRecordWrapper() {
			Dispose(false);
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Empty: the record is never disposed here, so whoever created it must close it.
		/// </summary>
		protected virtual void Dispose(bool Disposing) {

		}

		#endregion
	}
}
