using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Card_Builder.Utilities
{
	/// <summary>
	/// The columns of one table or view, by output name, in the order they were added (the
	/// SELECT order).
	/// </summary>
	public class ColumnCollection : IEnumerable<ColumnData>
	{
		private readonly List<ColumnData> columns = new List<ColumnData>();

		public string FullTableName { get; private set; }

		public int Count { get { return columns.Count; } }

		public ColumnData PrimaryKeyColumn { get { return columns.FirstOrDefault(c => c.IsPrimaryKey); } }

		public ColumnCollection() : this(null) { }

		public ColumnCollection(string FullTableName)
		{
			this.FullTableName = FullTableName;
		}

		/// <summary>
		/// An unknown name gives null. Setting an existing name replaces that column in place.
		/// </summary>
		public ColumnData this[string DisplayName]
		{
			get { return columns.FirstOrDefault(c => c.DisplayName == DisplayName); }
			set
			{
				int index = columns.FindIndex(c => c.DisplayName == DisplayName);
				if (index >= 0)
					columns[index] = value;
				else
					columns.Add(value);
			}
		}

		public IEnumerator<ColumnData> GetEnumerator() { return columns.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
