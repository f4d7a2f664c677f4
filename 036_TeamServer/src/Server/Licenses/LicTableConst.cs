/*
 * Holds the table and column names for the license data as string constants, so that code reading
 * the license DataSet uses the same keys. CAccLicense indexes assignment rows and builds
 * DataTable.Select filters with these values, so each one must match a column name in the received
 * DataSet exactly; a mismatch fails at runtime when a column is looked up.
 */
using System;

namespace TeamServer.Server.Licenses
{
    /// <summary>
    /// Table names and field names of the license tables.
    /// </summary>
    public class LicTableConst
    {
        //License Tables
        public const string tableLic = "tsLicenses";
        public const string tableLicAssign = "tsLicAssign";

        #region tsLicensing Field Names
        /// <summary>
        /// table names and field names
        /// </summary>
        public const string col_EntryID = "EntryID";
        public const string col_LicenseType = "Type";
        public const string col_LicenseMode = "ModeType";
        public const string col_AppGuid = "AppGUID";
        public const string col_AccountID = "AccountID";
        public const string col_LicenseCount = "LicCount";
        public const string col_LicenseCount2 = "LicCount2";
        public const string col_SizeLimit = "SizeLimit";
        public const string col_ActivationTime = "ActivationTime";
        public const string col_Duration = "Duration";
        public const string col_AutoAssign = "AutoAssign";
        public const string col_Reserved = "Reserved";
        public const string col_IsValid = "IsValid";
        public const string col_MinVersion = "MinVersion";
        public const string col_MaxVersion = "MaxVersion";
        public const string col_CRC = "CRC";
        public const string col_DefaultDeviceCount = "DefaultDeviceCount";
        public const string col_Notifications = "Notifications";
        public const string col_LicID = "LicID";
        /// <summary>
        /// GetAssign puts these two names straight into filters such as "UserID is NULL", so they
        /// must stay valid in a Select expression.
        /// </summary>
        public const string col_UserID = "UserID";
        public const string col_DevGuid = "DevGUID";
        public const string col_UserGroupID = "UserGroupID";
        /// <summary>
        /// The constant name differs from its value "LastAccess"; CAccLicense.LastAccessTime reads
        /// and writes this column in the first assignment row.
        /// </summary>
        public const string col_LastAccessTime = "LastAccess";
        public const string col_ClsID = "ClsID"; 
        #endregion
    }
}
