/*
 * Stores and reads binary setting values in a key/value table of the game database, through the
 * application's Game data object. Get returns null when the key is missing or the value is not a
 * byte array. Set writes a value whether or not its key already exists.
 */
using System;

namespace Card_Builder {
	public class GameDataSettings {
		#region Fields
		/// <summary>
		/// Table and column names are bracketed by HelperFunctions.AddTableBrackets as each query
		/// is built.
		/// </summary>
		public static readonly string SettingsTable = "PPSys_MainSettings";
		public static readonly string SettingsKeyColumn = "Key";
		public static readonly string SettingsValueColumn = "Value";

		#endregion
		#region Constructors
		PrintingPress Application;

		#endregion
		#region Properties
		#endregion
		#region Functions
		public GameDataSettings(PrintingPress Application) {
			this.Application = Application;
		}
		public byte[] Get(string Key) {
			object Results = Application.Game.ExecuteScalar(
			"SELECT " + HelperFunctions.AddTableBrackets(SettingsValueColumn) + " " +
			"FROM " + HelperFunctions.AddTableBrackets(SettingsTable) + " " +
			"WHERE " + HelperFunctions.AddTableBrackets(SettingsKeyColumn) + " = @Key",
			new GameData.QueryParameter("Key", Key));
			// No row gives null and a NULL column gives DBNull; both count as unset.
			if (Results == null || Results == DBNull.Value || !(Results is byte[]))
				return null;
			return (byte[])Results;
		}
		public void Set(string Key, byte[] Value) {
			// Both statements go in one call, with the insert first so that the update has a row
			// to change.
			Application.Game.ExecuteNonQuery(
			// Make sure the Settings Key exists.
			"INSERT OR IGNORE INTO " + HelperFunctions.AddTableBrackets(SettingsTable) + " (" + HelperFunctions.AddTableBrackets(SettingsKeyColumn) + ") VALUES (@Key);" +
			// Set the Settings Value
			"UPDATE " + HelperFunctions.AddTableBrackets(SettingsTable) +
			" SET " + HelperFunctions.AddTableBrackets(SettingsValueColumn) + " = @Value" +
			" WHERE " + HelperFunctions.AddTableBrackets(SettingsKeyColumn) + " = @Key;",
			new GameData.QueryParameter("Key", Key),
			new GameData.QueryParameter("Value", Value));
		}
		#endregion
	}

	public class SettingsKeys {
		/// <summary>
		/// Key under which the window layout is stored.
		/// </summary>
		public const string Layout = "Window_Layout";
	}
}
