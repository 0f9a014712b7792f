/*
 * Adapts a DataRow to IGetData; the position indexer forwards to the row, while the name indexer
 * turns a failed lookup into null.
 */
using System;
using System.Data;

namespace Card_Builder {
	public class DataRowWrapper : IGetData {
		private DataRow row;

		public DataRowWrapper(DataRow row) {
			this.row = row;
		}

		public object this[int i] {
			get {
				return row[i];
			}
		}
		public object this[string name] {
			get {
				// Any exception thrown by the lookup yields null, not only a missing column.
				try {
					return row[name];
				}
				catch {
					return null;    // errors are because column doesn't exist
				}
			}
		}

		#region IDisposable Support

		~DataRowWrapper() {
			Dispose(false);
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool Disposing) {

		}

		#endregion
	}
}
