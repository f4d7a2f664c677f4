/*
 * Models an account license whose mode is either per-user or, for any other stored mode, Trial.
 * Assignment rows come from the base class. LastAccessTime reads and writes the first assignment
 * row. GetAssign looks for the first row that is not yet taken, using ModeType to choose which
 * columns must be empty.
 */
using System;
using System.Data;

namespace TeamServer.Server.Licenses {
    public class CAccLicense : License {

        public override LicenseTypeEnum Type {
            get { return LicenseTypeEnum.AccL; }
        }
        public override LicenseModeTypeEnum ModeType {
            get {
                // Example: a stored mode of PerDevice or PerConnection is reported as Trial, so
                // callers only ever see PerUser or Trial.
                if (base.ModeType != LicenseModeTypeEnum.PerUser)
                    return LicenseModeTypeEnum.Trial;

                return base.ModeType;
            }
        }
        public override int AutoAssign {
            get { return (int)AutoAssignEnum.None; }
        }
        public override Guid AppGuid {
            get { return Guid.Empty; }
        }
        public override string MinVersion {
            get { return null; }
        }
        public override string MaxVersion {
            get { return null; }
        }
        public DateTime LastAccessTime {
            get {

                // An empty first-row value reads as DateTime.MinValue instead of throwing.
                if (licAssignTable == null || licAssignTable.Rows.Count == 0 || licAssignTable.Rows[0][LicTableConst.col_LastAccessTime] == DBNull.Value)
                    return DateTime.MinValue;

                return Convert.ToDateTime(licAssignTable.Rows[0][LicTableConst.col_LastAccessTime]);
            }
            set {

                // Writing requires at least one assignment row, and only the first row is updated.
                if (licAssignTable == null || licAssignTable.Rows.Count == 0)
                    throw new Exception("License does not have assignment information.");

                licAssignTable.Rows[0][LicTableConst.col_LastAccessTime] = value;
            }
        }

        public CAccLicense(DataSet ds) : base(ds) { }

        /// <summary>
        /// Returns a wrapper over the first free assignment row, or null if every row is taken.
        /// Per-user mode treats a row with a NULL UserID as free. Other modes need both UserID and
        /// DevGUID to be NULL.
        /// </summary>
        public AssignmentInformation GetAssign() {

            DataRow[] rows;
            string stmt = "";
            if (ModeType == LicenseModeTypeEnum.PerUser) {
                stmt = string.Format("{0} is NULL", LicTableConst.col_UserID);
            } else if (ModeType == LicenseModeTypeEnum.PerDevice) {
                stmt = string.Format("{0} is NULL", LicTableConst.col_DevGuid);
            } else {
                // in this case this function does not neccessarily make sense
                // so we check that both have to be NULL
                stmt = string.Format("{0} is NULL AND {1} is NULL ", LicTableConst.col_UserID, LicTableConst.col_DevGuid);
            }

            // DataTable.Select uses the filter expression built above and keeps the table's row
            // order, so the first match is returned.
            rows = licAssignTable.Select(stmt);
            if (rows == null || rows.Length == 0)
                return null;

            return new AssignmentInformation(rows[0]);
        }
    }
}
