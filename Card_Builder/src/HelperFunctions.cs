using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Card_Builder.Template_Builder;
using Card_Builder.Utilities;

namespace Card_Builder {
	public struct TableIdentifier {
		public string Name {
			get;
			private set;
		}
		public int ID {
			get;
			private set;
		}
		public TableIdentifier(string Name, int ID) {
			this = default(TableIdentifier);
			this.Name = Name;
			this.ID = ID;
		}
	}

	public static class HelperFunctions {
		#region Native Calls

		[DllImport("user32.dll", SetLastError = true)]
		public static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll")]
		public static extern int SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);

		#endregion

		private static readonly HashSet<string> validExtensions = new HashSet<string> { ".bmp", ".gif", ".jpeg", ".jpg", ".png", ".tiff" };
		public static IEnumerable<string> ValidImageExtensions {
			get {
				return validExtensions;
			}
		}

		private static readonly HashSet<char> ValidDBNameCharacters = new HashSet<char> { ' ', '-', '_' };

		public static bool IsValidImageExtension(string Extension) {
			Extension = Extension.Trim().ToLower();
			if(string.IsNullOrWhiteSpace(Extension)) {
				return false;
			}
			if(Extension[0] != '.') {
				Extension = "." + Extension;
			}
			return validExtensions.Contains(Extension);
		}
		public static string GetFilenameExtension(ImageFormat format) {
			try {
				return ImageCodecInfo.GetImageEncoders().FirstOrDefault(x => x.FormatID == format.Guid).FilenameExtension;
			}
			catch {
				return "";
			}
		}

		public static int Round(this float Value) {
			return (int)Math.Round(Value);
		}
		public static int Floor(float Value) {
			return (int)Math.Floor(Value);
		}
		public static int Ceiling(float Value) {
			return (int)Math.Ceiling(Value);
		}
		public static Point Min(Point One, Point Other) {
			return new Point(Math.Min(One.X, Other.X), Math.Min(One.Y, Other.Y));
		}
		public static Point Max(Point One, Point Other) {
			return new Point(Math.Max(One.X, Other.X), Math.Max(One.Y, Other.Y));
		}

		public static StringAlignment AlignmentFromPositioning(ContentPositioningHorizontal Positioning) {
			switch(Positioning) {
				case ContentPositioningHorizontal.Left:
					return StringAlignment.Near;
				case ContentPositioningHorizontal.Center:
					return StringAlignment.Center;
				case ContentPositioningHorizontal.Right:
					return StringAlignment.Far;
			}
			return StringAlignment.Center;
		}
		public static StringAlignment AlignmentFromPositioning(ContentPositioningVertical Positioning) {
			switch(Positioning) {
				case ContentPositioningVertical.Top:
					return StringAlignment.Near;
				case ContentPositioningVertical.Middle:
					return StringAlignment.Center;
				case ContentPositioningVertical.Bottom:
					return StringAlignment.Far;
			}
			return StringAlignment.Center;
		}

		/// <summary>
		/// Scans only the first 1000 characters for a known image signature and returns the bytes
		/// from that offset on, dropping whatever wrapper precedes it. Throws when no signature is
		/// found.
		/// </summary>
		public static byte[] OleStripper(byte[] OleData) {
			byte[] ResizeBufferBmpGif;
			// Latin-1 decoding turns each byte into one character, so the index of a signature
			// string below is also its byte offset into OleData.
			string ReadPassString = Encoding.GetEncoding(28591).GetString(OleData);
			string ReadPassSubString = ReadPassString.Substring(0, Math.Min(1000, ReadPassString.Length));
			int HeaderSize = -1;

			// Signatures are tried in a fixed order and the first match wins, so a stray "BM"
			// earlier in the wrapper is taken before a later JPG or PNG signature.
			if(ReadPassSubString.IndexOf("BM") != -1)//Tests for BMP header
			{
				HeaderSize = ReadPassSubString.IndexOf("BM");
			} else if(ReadPassSubString.IndexOf("ÿØÿ") != -1)//Tests for JPG header
			{
				HeaderSize = ReadPassSubString.IndexOf("ÿØÿ");
			} else if(ReadPassSubString.IndexOf("\u0089PNG\r\n\u001A\n") != -1) //Tests for PNG header
			{
				HeaderSize = ReadPassSubString.IndexOf("\u0089PNG\r\n\u001A\n");
			} else if(ReadPassSubString.IndexOf("GIF8") != -1)//Tests for gif header
			{
				HeaderSize = ReadPassSubString.IndexOf("GIF8");
			} else if(ReadPassSubString.IndexOf("II*\0") != -1)//Tests for tiff header
			{
				HeaderSize = ReadPassSubString.IndexOf("II*\0");
			} else {
				throw new Exception("Unable to determine header size for the OLE Object");
			}

			if(HeaderSize == -1)
				throw new Exception("Unable to determine header size for the OLE Object");

			ResizeBufferBmpGif = new byte[OleData.Length - HeaderSize];
			MemoryStream MS = new MemoryStream();
			MS.Write(OleData, HeaderSize, OleData.Length - HeaderSize);
			ResizeBufferBmpGif = MS.ToArray();
			MS.Close();
			MS.Dispose();
			return ResizeBufferBmpGif;
		}
		public static Font CreateResizedFont(Font InitialFont, float Scaling) {
			return new Font(InitialFont.FontFamily, InitialFont.Size * Scaling, InitialFont.Style, InitialFont.Unit, InitialFont.GdiCharSet, InitialFont.GdiVerticalFont);
		}

		/// <summary>
		/// Leaves Value unchanged when it does not parse as a float after removing Suffix. Example:
		/// "12px", suffix "px", up by 2 with MaxCap 13 gives "13px".
		/// </summary>
		public static void KeyAdjust(ref string Value, string Suffix, bool Up, float increment, float? MinCap = null, float? MaxCap = null) {
			float FloatValue;
			if(!float.TryParse(Suffix != null ? Value.Replace(Suffix, "") : Value, out FloatValue)) {
				return;    // Not a valid input, so we don't continue
			}

			if(Up) {
				FloatValue += increment;
			} else {
				FloatValue -= increment;
			}

			if(MinCap != null) {
				FloatValue = Math.Max(FloatValue, (float)MinCap);
			}
			if(MaxCap != null) {
				FloatValue = Math.Min(FloatValue, (float)MaxCap);
			}

			Value = FloatValue.ToString() + Suffix;
		}

		/// <summary>
		/// Setting a value below the current one is applied without the animated fill, so the bar
		/// is pushed one past the target and then stepped back to it.
		/// </summary>
		public static void SetProgressNoAnimation(this ProgressBar pb, int value) {
			// this is a workaround since the progress bar doesn't let me skip animation
			if(value == pb.Maximum) {
				// Special case going to the maximum value, where we can't change the value without going to an invalid value
				pb.Maximum++;
				// Maximum was raised by one just before, so value + 1 stays in range here.
				pb.Value = value + 1;
				pb.Maximum--;
			} else {
				// normal case, the above is only needed on going to the end
				pb.Value = value + 1;
			}
			// change the value after the maximum (or one below) is set to provide the same amount of transition for all updates
			pb.Value = value;
		}

		/// <summary>
		/// Clears a list box's selection. Under Mono a data-bound list whose first selected item is
		/// not item 0 moves its currency manager back to item 0 while clearing, and that selects
		/// item 0 again; the second clear starts at item 0 and leaves nothing selected.
		/// </summary>
		public static void ClearSelection(this ListBox lb) {
			lb.ClearSelected();
			lb.ClearSelected();
		}

		/// <summary>
		/// Mono's grid keeps its first displayed column index (which counts hidden columns) when
		/// its columns are removed, and its painting then reads columns below that index. Its
		/// public FirstDisplayedScrollingColumnIndex does not reach that index, so it is reset here,
		/// together with the scroll bar and offset that the grid's next scroll starts from.
		/// </summary>
		public static void ScrollToFirstColumn(this DataGridView Grid) {
			typeof(DataGridView).GetField("first_col_index", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.SetValue(Grid, 0);
			foreach (HScrollBar bar in Grid.Controls.OfType<HScrollBar>())
				bar.Value = 0;
			Grid.HorizontalScrollingOffset = 0;
		}

		public static string AddTableBrackets(this string Name) {
			if(Name == null) {
				return Name;
			}
			Name = Name.Trim();
			if(Name.Length <= 0) {
				return Name;
			}
			if(Name[0] != '[') {
				Name = "[" + Name;
			}
			if(Name[Name.Length - 1] != ']') {
				Name += "]";
			}
			return Name;
		}
		public static string RemoveTableBrackets(string Name) {
			if(Name == null) {
				return Name;
			}
			Name = Name.Trim();
			if(Name.Length <= 0) {
				return Name;
			}
			if(Name[0] == '[') {
				Name = Name.Remove(0, 1);
			}
			if(Name[Name.Length - 1] == ']') {
				Name = Name.Remove(Name.Length - 1, 1);
			}
			return Name;
		}

		public static string StripMetaDefaultValue(string defaultValue) {
			if(defaultValue != null && defaultValue.Length >= 2) {
				if(defaultValue[0] == '\'' && defaultValue[defaultValue.Length - 1] == '\'') {
					defaultValue = defaultValue.Remove(0, 1);
					defaultValue = defaultValue.Remove(defaultValue.Length - 1, 1);
				}
			}
			return defaultValue;
		}

		public static string InvalidDatabaseNameMessage(string DBType) {
			string s = "Invalid " + DBType + " name. Names can only contain alpha numeric characters or \"";
			foreach(char c in ValidDBNameCharacters) {
				s += c;
			}
			s += "\".";
			return s;
		}
		public static void ShowInvalidDatabaseName(string DBType) {
			MessageBox.Show(InvalidDatabaseNameMessage(DBType), "Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		public static bool IsValidDbName(string Name) {
			// they must be valid and they must not be null or all whitespace
			if(String.IsNullOrWhiteSpace(Name)) {
				return false;
			}

			// they must be alphanumeric or whitelisted symbols to make them CSV compatible and also easier to work with
			foreach(char c in Name) {
				if(!char.IsLetterOrDigit(c) && !ValidDBNameCharacters.Contains(c)) {
					return false;
				}
			}

			return true;
		}
		public static bool ValueExists(string Value, GameData Data, string Table, string Column) {
			if(Value == null) {
				return false;
			}
			// The match ignores case on both sides, so "Goblin" counts as existing when "goblin"
			// is stored. Table and column names are bracketed and concatenated into the SQL; only
			// the value is passed as a parameter.
			object value = Data.ExecuteScalar("SELECT " + AddTableBrackets(Column) + " FROM " + AddTableBrackets(Table) + " WHERE lower(" + AddTableBrackets(Column) +
				") = @Name", new GameData.QueryParameter("Name", Value.ToLower()));
			// we are valid if we have exactly one with this name
			if(value != null && value != DBNull.Value) {
				return true;
			}
			return false;
		}
		public static bool ColumnExists(GameData Data, string Table, string Column) {
			if(Column == null) {
				return false;    // no column with a null name
			}
			DataTable schema = Data.ExecuteTableSchema(Table);
			foreach(DataRow DRow in schema.Rows) {
				string name = Convert.ToString(DRow["ColumnName"]);
				// Column names are compared ignoring case, in line with ValueExists.
				if(name != null && name.ToLower() == Column.ToLower()) {
					return true;
				}
			}
			return false;
		}

		public static bool CanCreateTable(string NewTableName, GameData Data, string MetaTableName, string MetaNameColumn, string TypeDisplayName, out string ErrorString) {
			ErrorString = "";
			// Throws on a null name; only the empty string is reported as a message.
			if(NewTableName.Length <= 0) {
				ErrorString = "Please enter a name for the " + TypeDisplayName + ".";
				return false;
			}
			if(!IsValidDbName(NewTableName)) {
				ErrorString = HelperFunctions.InvalidDatabaseNameMessage(TypeDisplayName);
				return false;
			}
			if(HelperFunctions.ValueExists(NewTableName, Data, MetaTableName, MetaNameColumn)) {
				ErrorString = "This " + TypeDisplayName + " name is already in use.";
				return false;
			}
			return true;
		}
		public static bool CanCreateColumn(string NewColumnName, GameData Data, string TableName, bool CheckExistence, string TypeDisplayName, out string ErrorString) {
			ErrorString = "";
			if(NewColumnName.Length <= 0) {
				ErrorString = "Please enter a name for the " + TypeDisplayName + ".";
				return false;
			}
			if(!IsValidDbName(NewColumnName)) {
				ErrorString = HelperFunctions.InvalidDatabaseNameMessage(TypeDisplayName);
				return false;
			}
			if(CheckExistence && HelperFunctions.ColumnExists(Data, TableName, NewColumnName)) {
				ErrorString = "This " + TypeDisplayName + " name is already in use.";
				return false;
			}
			return true;
		}

		public static string SqlDataTypeFromContent(Contents Contents) {
			switch(Contents) {
				case Contents.Text:
				default:
					return "TEXT";
				case Contents.Image:
					return "BLOB";
			}
		}
		public static Contents ContentFromType(Type Type) {
			if(Type == null) {
				return Contents.Text;
			}

			Type StringType = typeof(string);
			if(Type == StringType || Type.IsSubclassOf(StringType)) {
				return Contents.Text;
			}
			Type ByteArrayType = typeof(byte[]);
			if(Type == ByteArrayType || Type.IsSubclassOf(ByteArrayType)) {
				return Contents.Image;
			}
			return Contents.Text;
		}
		public static Contents ContentFromSqlType(string Type) {
			if(Type == null) {
				return Contents.Text;
			}
			Type = Type.Trim().ToLower();
			switch(Type) {
				case "text":
					return Contents.Text;
				case "blob":
					return Contents.Image;
			}
			return Contents.Text;
		}
		public static string SqlDataTypeFromType(Type Type) {
			if(Type == typeof(short))
				return "INTEGER";
			if(Type == typeof(int))
				return "INTEGER";
			if(Type == typeof(long))
				return "INTEGER";
			if(Type == typeof(ushort))
				return "INTEGER";
			if(Type == typeof(uint))
				return "INTEGER";
			if(Type == typeof(ulong))
				return "INTEGER";
			return SqlDataTypeFromContent(ContentFromType(Type));
		}
		public static Type TypeFromSqlType(string Type) {
			if(string.IsNullOrWhiteSpace(Type)) {
				return null;
			}
			Type = Type.Trim().ToUpper();
			switch(Type) {
				case "TEXT":
					return typeof(string);
				case "BLOB":
					return typeof(byte[]);
				case "INTEGER":
					return typeof(int);
				case "REAL":
					return typeof(float);
			}
			return null;
		}

		public static string ReplaceFirst(this string text, string search, string replace) {
			int pos = text.IndexOf(search);
			if(pos < 0) {
				return text;
			}
			return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
		}

		public static byte[] GetFileBytes(string Path, bool ShowErrorMessageBox) {
			FileInfo Info = new FileInfo(Path);
			if(!Info.Exists) {
				if(ShowErrorMessageBox) {
					MessageBox.Show("Cannot upload image; file does not exist.", "Upload Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return null;
			}
			byte[] Data;
			try {
				Data = File.ReadAllBytes(Info.FullName);
			}
			catch {
				if(ShowErrorMessageBox) {
					MessageBox.Show("Cannot upload image; cannot open the file.", "Upload Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return null;
			}
			return Data;
		}
		public static Size Resize(Size Original, int MaxSideSize, bool IgnoreMax = false) {
			return Resize(Original, new Size(MaxSideSize, MaxSideSize), IgnoreMax);
		}
		/// <summary>
		/// Fits Original inside MaxSideSize while keeping its aspect ratio. Example: 400x200 into
		/// 100x100 gives ratio 0.25 and 100x50.
		/// </summary>
		public static Size Resize(Size Original, Size MaxSideSize, bool IgnoreMax = false) {
			// don't rescale empty images (probably an error
			if(Original.Width <= 0 || Original.Height <= 0) {
				return Original;
			}

			// Resize the images if neccessary
			float Ratio = Math.Min((float)MaxSideSize.Width / Original.Width, (float)MaxSideSize.Height / Original.Height);
			if(!IgnoreMax) {
				// never scale up, only down; when we have a large max side it could otherwise scale up a lot
				Ratio = Math.Min(Ratio, 1f);
			}
			return new Size(Round(Ratio * Original.Width), Round(Ratio * Original.Height));
		}

		public static string GetNewTableName(string DesiredNewTableName, GameData Data, string MetaTableName, string MetaNameColumn) {
			if(!IsValidDbName(DesiredNewTableName)) {
				DesiredNewTableName = "Table";
			}

			// find all the existing names, so we can use one that isn't already being used
			DataTable DT = Data.ExecuteTable("SELECT " + AddTableBrackets(MetaNameColumn) + " FROM " + AddTableBrackets(MetaTableName));
			HashSet<string> UsedNames = new HashSet<string>();
			foreach(DataRow DRow in DT.Rows) {
				UsedNames.Add(Convert.ToString(DRow[MetaNameColumn]));
			}

			return GetDuplicateName(DesiredNewTableName, UsedNames);
		}
		public static string GetNewColumnName(string DesiredNewColumnName, GameData Data, string TableName) {
			if(!IsValidDbName(DesiredNewColumnName)) {
				DesiredNewColumnName = "Field";
			}

			// find all the existing names, so we can use one that isn't already being used
			DataTable DT = Data.ExecuteTableSchema(TableName);
			HashSet<string> UsedNames = new HashSet<string>();
			foreach(DataRow DRow in DT.Rows) {
				UsedNames.Add(Convert.ToString(DRow["ColumnName"]));
			}

			return GetDuplicateName(DesiredNewColumnName, UsedNames);
		}
		/// <summary>
		/// Appends "_1" or increments a trailing number after the last underscore until the name is
		/// unused. Example: "Card_2" with "Card_3" taken gives "Card_4"; "Card_x" gives "Card_x_1".
		/// The result always differs from Current, even when Current itself is free.
		/// </summary>
		public static string GetDuplicateName(string Current, IEnumerable<string> UsedNames) {
			// find all the existing names, so we can use one that isn't already being used
			HashSet<string> Existing = UsedNames as HashSet<string>;
			if(Existing == null) {
				if(UsedNames != null) {
					Existing = new HashSet<string>(UsedNames);
				}
				else {
					Existing = new HashSet<string>();
				}
			}

			// add a name that isn't on the used list
			string Result = Current;
			do {
				int Underscore = Result.LastIndexOf('_');
				if(Underscore < 0 || (Underscore + 1) >= Result.Length) {
					Result += "_1";
				}
				else {
					int Parse;
					if(Int32.TryParse(Result.Substring(Underscore + 1), out Parse)) {
						Parse++;
						Result = Result.Substring(0, Underscore + 1);
						Result += Parse;
					}
					else {
						Result += "_1";
					}
				}
			} while(Existing.Contains(Result));

			return Result;
		}

		public static string GetImageFilenameFromUser(Control Control) {
			using(OpenFileDialog Dialog = new OpenFileDialog()) {
				StringBuilder sb = new StringBuilder();
				foreach(string ext in ValidImageExtensions) {
					sb.Append("*" + ext + ";");
				}
				Dialog.CheckFileExists = true;
				Dialog.CheckPathExists = true;
				Dialog.Filter = "Image Files |" + sb.ToString();
				Dialog.Multiselect = false;
				Dialog.Title = "Select Image To Upload";
				if(Dialog.ShowDialog(Control) == System.Windows.Forms.DialogResult.OK) {
					return Dialog.FileName;
				}
				return null;
			}
		}
		public static byte[] GetImageDataBytes(Image Image) {
			using(MemoryStream ms = new MemoryStream()) {
				Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Keeps the result in 0..Mod-1 for a positive Mod. Example: -1 mod 5 gives 4 where % gives
		/// -1.
		/// </summary>
		public static int ModNoNegative(int Value, int Mod) {
			int result = Value % Mod;
			if(result >= 0) {
				return result;
			}
			else {
				return result + Mod;
			}
		}
		public static ListSortDirection GetSortDirection(SortOrder SortOrder) {
			switch(SortOrder) {
				case SortOrder.Descending:
					return ListSortDirection.Descending;
				case SortOrder.Ascending:
				default:
					return ListSortDirection.Ascending;
			}
		}
		/// <summary>
		/// Drops every character from '&lt;' through the next '&gt;'. A '&gt;' with no opening
		/// '&lt;' is dropped as well, and an unclosed '&lt;' drops the rest of the string.
		/// </summary>
		public static string StripXmlTags(this string source) {
			char[] buffer = new char[source.Length];
			int index = 0;
			bool inside = false;

			for(int i = 0; i < source.Length; i++) {
				char let = source[i];
				if(let == '<') {
					inside = true;
					continue;
				}
				if(let == '>') {
					inside = false;
					continue;
				}
				if(!inside) {
					buffer[index] = let;
					index += 1;
				}
			}
			return new string(buffer, 0, index);
		}
		/// <summary>
		/// Splitting with RemoveEmptyEntries collapses runs of separators and trims them at both
		/// ends. Example: "a,,b," with "," and replacement ";" gives "a;b".
		/// </summary>
		public static string RemoveContiguousDuplicates(this string source, string Replacement, params string[] Separators) {
			var split = source.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
			var builder = new StringBuilder();
			foreach(string value in split) {
				if(builder.Length != 0) {
					builder.Append(Replacement);
				}
				builder.Append(value);
			}
			return builder.ToString();
		}
	}

}
