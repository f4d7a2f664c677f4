using System;
using System.Data;
using TeamServer.Server.Licenses;

namespace TeamServer.Server.Licenses
{
    /// <summary>
    /// Account License Class
    /// </summary>
    public class CAccLicense : License
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ds">Data set from remoting</param>
        public CAccLicense(DataSet ds)
            : base(ds)
        {
        }		

        /// <summary>
        /// Get license type
        /// </summary>
        public override License.LicenseTypeEnum Type
        {
            get { return License.LicenseTypeEnum.AccL; }
        }

        /// <summary>
        /// Get license mode - PerUser if stored as such, otherwise Trial.
        /// </summary>
        public override License.LicenseModeTypeEnum ModeType
        {
            // Any stored mode other than PerUser, including PerDevice, is reported as Trial.
            get
            {
                // Per user is the only mode type for account license.
                if (base.ModeType == License.LicenseModeTypeEnum.PerUser)
                    return License.LicenseModeTypeEnum.PerUser;
                return License.LicenseModeTypeEnum.Trial;
            }
        }

        /// <summary>
        /// Get auto assign - not for this license type
        /// </summary>
        public override Int32 AutoAssign
        {
            // Account licenses never auto assign, whatever the stored value says.
            get { return 0; }
        }

        /// <summary>
        /// Not applicable.
        /// </summary>
        public override Guid AppGuid
        {
            // Empty Guid marks an account license with no app binding, matching the storage file
            // naming for account licenses.
            get { return Guid.Empty; }
        }

        /// <summary>
        /// Not applicable.
        /// </summary>
        public override string MinVersion
        {
            get { return null; }
        }

        /// <summary>
        /// Not applicable.
        /// </summary>
        public override string MaxVersion
        {
            get { return null; }
        }

        /// <summary>
        /// Get information about the assignment
        /// </summary>
        /// <returns>Assignment Information - null indicates this license does not have 
        /// an assignment for this user.</returns>
        public AssignmentInformation GetAssign()
        {
            // Because ModeType is only PerUser or Trial, the PerDevice branch below is never taken
            // for this class.
            DataRow[] assignments;
            string filter = "";
            // Filter depending on mode type
            if (this.ModeType == LicenseModeTypeEnum.PerUser)
            {
                // In PerUser mode this selects rows with no user set, that is, unassigned slots.
                filter = String.Format ("{0} is NULL",
                    LicTableConst.col_UserID);
            }
            else if (this.ModeType == LicenseModeTypeEnum.PerDevice)
            {
                filter = String.Format("{0} is NULL",
                    LicTableConst.col_DevGuid);
            }
            else
            {
                // Trial mode accepts only rows with neither user nor device set.
                filter = String.Format ("{0} is NULL AND {1} is NULL ",
                    LicTableConst.col_UserID, LicTableConst.col_DevGuid);
            }

            // Select on a missing assignment table throws a NullReferenceException; LastAccessTime
            // checks for null but this method does not.
            assignments = licAssignTable.Select(filter);

            if (assignments == null || assignments.Length == 0)
            {
                return null;
            }
            else
            {
                // Only the first matching row is returned; further matches are ignored.
                return new AssignmentInformation(assignments[0]);
            }
        }

        /// <summary>
        /// Get/Set the last access time
        /// </summary>
        public DateTime LastAccessTime
        {
            get
            {
                // Only the first assignment row carries the access time used here.
                if (licAssignTable == null || licAssignTable.Rows.Count == 0 ||
                    licAssignTable.Rows[0][LicTableConst.col_LastAccessTime] == DBNull.Value)
                {
                    // MinValue stands in for no access time, so callers should compare against it
                    // rather than expect null.
                    return DateTime.MinValue;
                }

                return Convert.ToDateTime (licAssignTable.Rows[0][LicTableConst.col_LastAccessTime]);
            }

            set
            {
                // Setting the time cannot create an assignment row; one must already exist.
                if (licAssignTable == null || licAssignTable.Rows.Count == 0)
                    throw new Exception("License does not have assignment information.");
                licAssignTable.Rows[0][LicTableConst.col_LastAccessTime] = value;
            }
        }
    }
}
