using System;

namespace Card_Builder.Utilities
{
	/// <summary>
	/// One output column of a table or view: where it comes from, its name in the query output
	/// and its types.
	/// </summary>
	public class ColumnData
	{
		public string SourceTable { get; private set; }
		public string DisplayName { get; private set; }
		public string FullColumnName { get; private set; }
		/// <summary>
		/// For a column reached through a paired data link, the card type field it came through.
		/// </summary>
		public string CTPairColumnName { get; private set; }
		public bool IsPrimaryKey { get; private set; }
		public string SqlType { get; private set; }
		public Type DataType { get; private set; }
		public object DefaultValue { get; private set; }

		public bool IsImageColumn { get { return HelperFunctions.ContentFromType(DataType) == Contents.Image; } }

		public ColumnData(string SourceTable, string DisplayName, string FullColumnName, string CTPairColumnName, bool IsPrimaryKey, string SqlType, Type DataType, object DefaultValue = null)
		{
			this.SourceTable = SourceTable;
			this.DisplayName = DisplayName;
			this.FullColumnName = FullColumnName;
			this.CTPairColumnName = CTPairColumnName;
			this.IsPrimaryKey = IsPrimaryKey;
			this.SqlType = SqlType;
			this.DataType = DataType;
			this.DefaultValue = DefaultValue;
		}
	}
}
