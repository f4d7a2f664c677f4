/*
 * Wraps a license DataSet. The first row of the licenses table supplies the license properties,
 * and the assignment table holds one row per seat. The constructor loads both tables, builds the
 * activation view over the license row, then adds or removes assignment rows to match
 * LicenseCount. Because checkAssigns reads the virtual Type and ModeType, subclass overrides
 * decide whether that balancing runs. The nested classes read and write rows in place, so every
 * change appears in the shared DataSet for the caller to persist.
 */
using System;
using System.Data;
namespace TeamServer.Server.Licenses {
    public class License {

        #region protected members
        /// <summary>
        /// First row of the licenses table; every license property reads from it, and any other
        /// rows are ignored.
        /// </summary>
        protected DataRow      licRow;
        protected DataTable    licTable;
        /// <summary>
        /// Assignment table; initLicInfo rejects a DataSet where it is missing or empty.
        /// </summary>
        protected DataTable    licAssignTable;
        #endregion

        #region private members
        private DataSet dataSet;
        private ActivationInformation activationInfo;
        #endregion

        #region properties
        public DataSet DataSet {
            get { return dataSet; }
        }
        public virtual LicenseTypeEnum Type {
            // The stored integer is cast without a range check, so a number outside the enum still
            // becomes an enum value.
            get { return (LicenseTypeEnum)Convert.ToInt32(licRow[LicTableConst.col_LicenseType]); }
        }
        public virtual LicenseModeTypeEnum ModeType {
            get { return (LicenseModeTypeEnum)Convert.ToInt32(licRow[LicTableConst.col_LicenseMode]); }
        }
        public virtual Guid AppGuid {
            get { 
                if (licRow.IsNull(LicTableConst.col_AppGuid))
                    return Guid.Empty;

                return new Guid(Convert.ToString(licRow[LicTableConst.col_AppGuid]));
            }
        }
        public virtual int AccountID {
            get { return Convert.ToInt32(licRow[LicTableConst.col_AccountID]); }
        }
        public virtual int LicenseCount {
            get {
                // A NULL count reads as 0, which makes checkAssigns drop every assignment row for
                // a checked license.
                if (licRow[LicTableConst.col_LicenseCount] is System.DBNull)
                    return 0;

                return Convert.ToInt32(licRow[LicTableConst.col_LicenseCount]); 
            }
        }
        public virtual int SizeLimit {
            get {
                // A NULL limit reads as -1.
                if (licRow[LicTableConst.col_SizeLimit] is System.DBNull)
                    return -1;

                return Convert.ToInt32(licRow[LicTableConst.col_SizeLimit]); 
            }
        }
        public virtual int AutoAssign {
            get {
                // Holds a bitwise combination of AutoAssignEnum flags.
                if (licRow[LicTableConst.col_AutoAssign] is System.DBNull) 
                    return (int)AutoAssignEnum.None;

                return Convert.ToInt32(licRow[LicTableConst.col_AutoAssign]); 
            }
            set {
                licRow[LicTableConst.col_AutoAssign] = value;
            }
        }
        /// <summary>
        /// Example: AutoAssign 5 (AddOnUserCreate plus AutoRemove) gives 5 &amp; 4 == 4 for
        /// AutoRemove (true) and 5 &amp; 2 == 0 for AddOnUserEnable (false). Passing None always
        /// returns true.
        /// </summary>
        public bool HasAutoAssign(AutoAssignEnum val) {
            return (AutoAssign & (int)val) == (int)val;
        }
        public bool IsValid {
            get { return Convert.ToBoolean(licRow[LicTableConst.col_IsValid]); }
        }
        public virtual string MinVersion {
            get { 
                if (licRow.IsNull(LicTableConst.col_MinVersion))
                    return null;

                return Convert.ToString(licRow[LicTableConst.col_MinVersion]); }
        }
        public virtual string MaxVersion {
            get { 
                if (licRow.IsNull(LicTableConst.col_MaxVersion))
                    return null;

                return Convert.ToString(licRow[LicTableConst.col_MaxVersion]); }
        }
        public string CRC {
            get { return Convert.ToString(licRow[LicTableConst.col_CRC]); }
            set { licRow[LicTableConst.col_CRC] = value; }
        }
        /// <summary>
        /// EntryID of the license row, copied into LicID of each assignment row that addAssigns
        /// creates.
        /// </summary>
        protected int LicenseID {
            get { return Convert.ToInt32(licRow[LicTableConst.col_EntryID]); }
        }
        protected DataTable DetailsTable {
            get { return licAssignTable; }
        }
        /// <summary>
        /// Builds the view on first access if none exists, though the constructor and Refresh
        /// already create one.
        /// </summary>
        public ActivationInformation ActivationInfo {
            get {
                if (activationInfo == null)
                    initActivationInfo();

                return activationInfo;
            }
        }
        public bool IsActivated {
            get {
                if (ActivationInfo == null)
                    throw new Exception("Activation information was not loaded properly");

                return ActivationInfo.IsActivated;
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// The order matters: initLicInfo must set licRow and licAssignTable before the activation
        /// view is built, and checkAssigns reads both of them.
        /// </summary>
        public License(DataSet ds) {
            if (ds == null)
                throw new Exception("Could not initialize license");

            dataSet = ds;

            initLicInfo(ds);
            initActivationInfo();
            checkAssigns();
        }
        #endregion

        #region private functions
        /// <summary>
        /// Throws unless both tables exist and each holds at least one row. Only the first license
        /// row is kept.
        /// </summary>
        private void initLicInfo(DataSet ds) {
            if (ds == null)
                throw new Exception("Invalid dataset passed as a parameter");

            licTable = ds.Tables[LicTableConst.tableLic];
            if (licTable == null || licTable.Rows.Count == 0)
                throw new Exception("Invalid dataset passed as a parameter");

            licAssignTable = ds.Tables[LicTableConst.tableLicAssign];
            if (licAssignTable == null || licAssignTable.Rows.Count == 0)
                throw new Exception("Invalid dataset passed as a parameter");

            licRow = licTable.Rows[0];
        }
        private void initActivationInfo() {
            activationInfo = new ActivationInformation(licRow);
        }

        /// <summary>
        /// Balances the assignment rows against LicenseCount. Example: a count of 5 with 3 current
        /// rows adds 2 rows, and a count of 2 with 5 rows removes the last 3. Equal counts change
        /// nothing.
        /// </summary>
        private void checkAssigns() {

            // don't check CAL licenses
            if (Type == LicenseTypeEnum.CAL)
                return;

            // don't check per device concurrent licenses 
            // when server is in trial mode
            if (ModeType == LicenseModeTypeEnum.Trial)
                return;

            // the update process is very slow so the idea is to
            // do it only when absolutely neccessary
            DataRow[] rows = licAssignTable.Select("", "", DataViewRowState.CurrentRows);
            // The comparison uses rows in the CurrentRows state, while dropAssigns and addAssigns
            // loop on Rows.Count.
            if (LicenseCount < rows.Length) {
                dropAssigns();
                return;
            }
            if (LicenseCount > rows.Length) {
                addAssigns();
            }
        }
        private void dropAssigns() {
            // Removes trailing rows first. RemoveAt takes each row out of the collection rather
            // than marking it deleted.
            while (licAssignTable.Rows.Count > LicenseCount) {
                licAssignTable.Rows.RemoveAt(licAssignTable.Rows.Count - 1);
            }
        }
        private void addAssigns() {
            // New rows carry only the license id and Reserved 0. User and device stay unset, so
            // GetAssign sees these rows as free.
            while (licAssignTable.Rows.Count < LicenseCount) {
                DataRow r = licAssignTable.NewRow();
                r[LicTableConst.col_LicID] = LicenseID;
                r[LicTableConst.col_Reserved] = 0;

                licAssignTable.Rows.Add(r);
            }
        }
        #endregion

        #region public functions
        public void Activate() {
            Activate(DateTime.Now);
        }
        /// <summary>
        /// Sets the time only if no activation time is stored yet, so repeated calls keep the first
        /// date.
        /// </summary>
        public void Activate(DateTime date) {
            if (!IsActivated) {
                ActivationInfo.ActivationTime = date;
            }
        }
        /// <summary>
        /// Reloads the tables and rebuilds the activation view, but does not rebalance assignments
        /// or replace the DataSet returned by the DataSet property.
        /// </summary>
        public void Refresh(DataSet ds) {
            if (ds == null)
                throw new Exception("Could not initialize license");

            initLicInfo(ds);
            initActivationInfo();
        }
        #endregion

        #region nested classes

        /// <summary>
        /// Live view over the license row: reads reflect the row's current values, and setting
        /// ActivationTime writes straight into the row.
        /// </summary>
        public class ActivationInformation {
            private DataRow dataRow;

            public DateTime ActivationTime {
                get {
                    if (dataRow[LicTableConst.col_ActivationTime] == DBNull.Value)
                        return DateTime.MinValue;
                    return Convert.ToDateTime(dataRow[LicTableConst.col_ActivationTime]);
                }
                internal set { dataRow[LicTableConst.col_ActivationTime] = value; }
            }
            public bool NeverExpires {
                // A stored duration of -1 means the license does not expire.
                get { return Convert.ToInt32(dataRow[LicTableConst.col_Duration]) == -1; }
            }
            /// <summary>
            /// Activation time plus DurationDays whole days; for example, a duration of 30 gives
            /// activation time plus 30 days.
            /// </summary>
            public DateTime ExpirationTime {
                get { return ActivationTime.Add(this.Duration); }
            }
            public TimeSpan Duration {
                get { return new TimeSpan(this.DurationDays, 0, 0, 0); }
            }
            public int DurationDays {
                get { return Convert.ToInt32(dataRow[LicTableConst.col_Duration]); }
            }
            public bool IsActivated {
                get {
                    if (dataRow[LicTableConst.col_ActivationTime] is DBNull)
                        return false;
                    return true;
                }
            }
            /// <summary>
            /// The checks run in order. A non-expiring license and a license that has not been
            /// activated both count as not expired, and a stored MinValue activation counts as
            /// expired. Otherwise the result compares the expiration time with local DateTime.Now,
            /// so a 30-day license activated 31 days ago has expired.
            /// </summary>
            public bool HasExpired {
                get {
                    if (NeverExpires)
                        return false;

                    if (!IsActivated)
                        return false;

                    if (ActivationTime == DateTime.MinValue)
                        return true;

                    if (ExpirationTime > DateTime.Now)
                        return false;

                    return true;
                }
            }
            internal ActivationInformation(DataRow row) { dataRow = row; }
        }
        /// <summary>
        /// Wraps one assignment row. NULL values read as 0, Guid.Empty or DateTime.MinValue, and
        /// every assign or remove call also clears LastAccess so the seat starts with no access
        /// time.
        /// </summary>
        public class AssignmentInformation {
            private DataRow row;

            public int ID {
                get {
                    if (row[LicTableConst.col_EntryID] == DBNull.Value)
                        return 0;
                    return Convert.ToInt32(row[LicTableConst.col_EntryID]);
                }
            }
            public int UserID {
                get {
                    if (row[LicTableConst.col_UserID] == DBNull.Value)
                        return 0;
                    return Convert.ToInt32(row[LicTableConst.col_UserID]);
                }
            }
            public Guid DevGuid {
                get {
                    if (row[LicTableConst.col_DevGuid] == DBNull.Value)
                        return Guid.Empty;
                    return new Guid(Convert.ToString(row[LicTableConst.col_DevGuid]));
                }
            }
            public int UserGroupID {
                get {
                    if (row[LicTableConst.col_UserGroupID] == DBNull.Value)
                        return 0;
                    return Convert.ToInt32(row[LicTableConst.col_UserGroupID]);
                }
            }
            public DateTime LastAccessTime {
                get {
                    if (row[LicTableConst.col_LastAccessTime] == DBNull.Value)
                        return DateTime.MinValue;
                    return Convert.ToDateTime(row[LicTableConst.col_LastAccessTime]);
                }
                set { row[LicTableConst.col_LastAccessTime] = value; }
            }

            internal AssignmentInformation(DataRow row) { this.row = row; }

            public void AssignToUser(int userID) {
                row[LicTableConst.col_UserID] = userID;
                row[LicTableConst.col_LastAccessTime] = DBNull.Value;
            }
            public void RemoveFromUser() {
                row[LicTableConst.col_UserID] = DBNull.Value;
                row[LicTableConst.col_LastAccessTime] = DBNull.Value;
            }
            /// <summary>
            /// The string is parsed with the Guid constructor, which throws on null or malformed
            /// input before the row is changed.
            /// </summary>
            public void AssignToDevice(string devGuid) {
                AssignToDevice(new Guid(devGuid));
                row[LicTableConst.col_LastAccessTime] = DBNull.Value;
            }
            public void AssignToDevice(Guid devGuid) {
                row[LicTableConst.col_DevGuid] = devGuid;
                row[LicTableConst.col_LastAccessTime] = DBNull.Value;
            }
            public void RemoveFromDevice() {
                row[LicTableConst.col_DevGuid] = DBNull.Value;
                row[LicTableConst.col_LastAccessTime] = DBNull.Value;
            }
            public void AssignToUserGroup(int userGroupID) {
                row[LicTableConst.col_UserGroupID] = userGroupID;
                row[LicTableConst.col_LastAccessTime] = DBNull.Value;
            }
            public void RemoveFromUserGroup() {
                row[LicTableConst.col_UserGroupID] = DBNull.Value;
                row[LicTableConst.col_LastAccessTime] = DBNull.Value;
            }

            /// <summary>
            /// Wraps each row in order; a null array throws on the Length access.
            /// </summary>
            public static AssignmentInformation[] GetFromRows(DataRow[] rows) {
                AssignmentInformation[] ret = new AssignmentInformation[rows.Length];

                for (int i = 0; i < rows.Length; i++)
                    ret[i] = new AssignmentInformation(rows[i]);

                return ret;
            }
        }

        #endregion

        #region enums

        /// <summary>
        /// The numbers match the integers stored in the Type column.
        /// </summary>
        public enum LicenseTypeEnum {
            CAL      = 1,
            AccAppL  = 2,
            AccL     = 3
        };
        /// <summary>
        /// The numbers match the integers stored in the ModeType column.
        /// </summary>
        public enum LicenseModeTypeEnum {
            PerUser = 1,
            PerDevice = 2,
            PerConnection = 3,
            Trial = 4,
            PerUserDevice = 5
        }

        /// <summary>
        /// Powers of two so that several flags can be combined in the AutoAssign column and tested
        /// with HasAutoAssign.
        /// </summary>
        public enum AutoAssignEnum {
            None            = 0,
            AddOnUserCreate = 1,
            AddOnUserEnable = 2,
            AutoRemove      = 4
        }
        #endregion
    }
}
