/*
 * Maps integer type IDs to .NET types, SQL type names and display names, using one table that all
 * callers share. The static constructor loads this table once. It reads DataTypes.xml under
 * ClassFactory.SchemasPath if that file exists; otherwise it fetches the table through
 * ClassFactory.DataAdapter and saves it there with its schema, so later loads read the file.
 * Lookups by ID go through the primary key and return null for an unknown ID. Reverse lookups scan
 * the rows in order and return the first matching EntryID, or -1.
 */
using System;
using System.Data;
using System.IO;

namespace TeamServer.Classes.Factory {
	[Serializable]
	public class DataTypes {

		private static DataTable typesTable;

		static DataTypes() {
			try {
				DataSet ds = new DataSet("dsDataTypes");

				string fileName = Path.Combine(ClassFactory.SchemasPath, "DataTypes.xml");
                if (File.Exists(fileName)) {
					// ReadSchema restores the column types and the primary key that Rows.Find
					// depends on.
					ds.ReadXml(fileName, XmlReadMode.ReadSchema);
					typesTable = ds.Tables[0];					
				}
				else {
					if (!Directory.Exists(ClassFactory.SchemasPath))
						Directory.CreateDirectory(ClassFactory.SchemasPath);

					typesTable = ClassFactory.DataAdapter.GetDataTypes();
					ds.Tables.Add(typesTable);

					typesTable.DataSet.WriteXml(fileName, XmlWriteMode.WriteSchema);
				}

			}
			catch(Exception ex) {
				throw ex;
			}

		}

		private DataTypes() {
		}

		#region Public members

		public static Type GetNETType(int typeID) {
			DataRow row = typesTable.Rows.Find(typeID);
			if (row == null)
				return null;

			return Type.GetType(Convert.ToString(row["NETType"]));
		}

		public static string GetSqlType(int typeID) {
			DataRow row = typesTable.Rows.Find(typeID);
			if (row == null)
				return null;

			return Convert.ToString(row["SqlType"]);
		}

		public static string GetDisplayType(int typeID) {
			DataRow row = typesTable.Rows.Find(typeID);
			if (row == null)
				return null;

			// Falls back to the DataType column when the table has no Display column.
			if (typesTable.Columns.Contains("Display"))
				return Convert.ToString(row["Display"]);

			return Convert.ToString(row["DataType"]);
		}

		public static int GetIdByNETType(Type netType) {
			if (netType == null)
				return -1;

			// Strings skip the row scan, so typeof(string) resolves only to the row whose SqlType
			// is exactly "NVARCHAR", or to -1 if there is none.
			if (netType == typeof(System.String))
				return GetIdBySqlType("NVARCHAR");


			foreach (DataRow row in typesTable.Rows) {
				if (Convert.ToString(row["NETType"]) == netType.ToString())
					return Convert.ToInt32(row["EntryID"]);
			}

			return -1;
		}

		public static int GetIdByNETType(string netType) {
			if (netType == null)
				return -1;

			if (netType == "System.String")
				return GetIdBySqlType("NVARCHAR");

			foreach (DataRow row in typesTable.Rows) {
				if (Convert.ToString(row["NETType"]) == netType)
					return Convert.ToInt32(row["EntryID"]);
			}

			return -1;
		}

		public static int GetIdBySqlType(string sqlType) {
			if (sqlType == null)
				return -1;

			foreach (DataRow row in typesTable.Rows) {
				if (Convert.ToString(row["SqlType"]) == sqlType)
					return Convert.ToInt32(row["EntryID"]);
			}

			return -1;
		}

		public static DataTable DataTypesTable {
			get {
				if (typesTable == null)
					return null;

				// Callers get a copy, so their changes leave the shared table untouched.
				return typesTable.Copy();
			}
		}

		#endregion
	}
}
