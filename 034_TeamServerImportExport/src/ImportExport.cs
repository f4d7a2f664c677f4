using System;

namespace TeamServer.ImportExport{
	/// <summary>
	/// Groups of tables the export reads its table lists from.
	/// </summary>
	public class ImportExport{
		/// <summary>
		/// Table groups
		/// </summary>
		public class Groups{
			/// <summary>
			/// The class table: one row a class, with its TableName, IsPrivate and IsItemClass.
			/// </summary>
			public const string Admin = "tsClasses";
		}
	}
}
