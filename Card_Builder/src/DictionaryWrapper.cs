/*
 * Stores named values in a dictionary and keeps each key's first-insertion order in a list, so a
 * value can be read by name or by position; reading an unknown name adds it with a null value.
 */
using System;
using System.Collections.Generic;

namespace Card_Builder {
	public class DictionaryWrapper : IGetData {
		private Dictionary<string, object> data;
		private List<string> order;

		public object this[string name] {
			get {
				AddKeyIfMissing(name);
				return data[name];
			}
			set {
				AddKeyIfMissing(name);
				data[name] = value;
			}
		}
		public object this[int i] {
			get {
				// Position follows first insertion, e.g. setting "b" then "a" makes index 0 return
				// the value of "b".
				return data[order[i]];
			}
		}

		/// <summary>
		/// Keeps data and order in step, so each key appears once in both.
		/// </summary>
		private void AddKeyIfMissing(string Key) {
			if(data.ContainsKey(Key)) {
				return;
			}
			data.Add(Key, null);
			order.Add(Key);
		}

		public DictionaryWrapper() {
			order = new List<string>();
			data = new Dictionary<string, object>();
		}
		public DictionaryWrapper(Dictionary<string, object> Data) {
			order = new List<string>();
			data = new Dictionary<string, object>();
			if(Data != null) {
				foreach(var keyvaluepair in Data) {
					AddKeyIfMissing(keyvaluepair.Key);
					data[keyvaluepair.Key] = keyvaluepair.Value;
				}
			}
		}

		#region IDisposable Support
		private bool disposedValue = false; // To detect redundant calls

		protected virtual void Dispose(bool disposing) {
			if(!disposedValue) {
				if(disposing) {
					// After Dispose both collections are null, so any indexer use throws.
					data = null;
					order = null;
				}

				disposedValue = true;
			}
		}

		public void Dispose() {
			Dispose(true);
		}
		#endregion
	}
}
