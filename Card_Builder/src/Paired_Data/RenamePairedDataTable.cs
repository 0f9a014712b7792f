namespace Card_Builder.Paired_Data {
	/// <summary>
	/// The name box of AddPairedDataTable, prefilled with the table's current name, which it
	/// also accepts.
	/// </summary>
	public class RenamePairedDataTable : AddPairedDataTable {
		public RenamePairedDataTable(PrintingPress Press, string CurrentName)
			: base(Press, CurrentName) {
		}
	}
}
