/*
 * Holds the table and column names used to index the license DataSet. License and its subclasses
 * pass these strings to DataTable and DataRow indexers, so each value must match a column name in
 * the loaded data. The first group covers the licenses table, and the second covers the assignment
 * table, which has one row per seat.
 */
using System;

namespace TeamServer.Server.Licenses {
	public class LicTableConst {
		#region tables constants
		public const string tableLic="tsLicenses";
		public const string tableLicAssign="tsLicAssign";
		#endregion

		#region columns constants

		#region table licenses
		/// <summary>
		/// Columns read from the single row of the licenses table. Reserved is also written into
		/// each new assignment row by addAssigns.
		/// </summary>
		public const string col_EntryID="EntryID";
		public const string col_LicenseType="Type";
		public const string col_LicenseMode="ModeType";
		public const string col_AppGuid="AppGUID";
		public const string col_AccountID="AccountID";
		public const string col_LicenseCount="LicCount";
		public const string col_LicenseCount2="LicCount2";
		public const string col_SizeLimit="SizeLimit";
		public const string col_ActivationTime="ActivationTime";
		public const string col_Duration="Duration";
		public const string col_AutoAssign="AutoAssign";
		public const string col_Reserved="Reserved";
		public const string col_IsValid="IsValid";
		public const string col_MinVersion="MinVersion";
		public const string col_MaxVersion="MaxVersion";
		public const string col_CRC="CRC";
		public const string col_DefaultDeviceCount = "DefaultDeviceCount";
		public const string col_Notifications = "Notifications";
		#endregion
		#region table licassign
		/// <summary>
		/// Columns of assignment rows. LicID is filled with the license's EntryID, and the user,
		/// device and group columns stay NULL while a seat is free.
		/// </summary>
		public const string col_LicID="LicID";
		public const string col_UserID="UserID";
		public const string col_DevGuid="DevGUID";
		public const string col_UserGroupID = "UserGroupID";
		public const string col_LastAccessTime="LastAccess";
		public const string col_ClsID="ClsID";
		#endregion

		#endregion
	}
}
