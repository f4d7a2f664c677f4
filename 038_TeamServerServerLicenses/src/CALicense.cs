/*
 * Models a CAL license: the type, account, auto-assign, size limit, application and version bounds
 * are fixed here instead of read from the license row. Only the mode comes from the row, and any
 * mode other than per-user or per-connection is reported as Trial.
 */
using System;
using System.Data;

namespace TeamServer.Server.Licenses {
    public class CALicense : License {
        public override LicenseTypeEnum Type {
            get { return LicenseTypeEnum.CAL; }
        }
        public override LicenseModeTypeEnum ModeType {
            get {
                if (base.ModeType != LicenseModeTypeEnum.PerUser && base.ModeType != LicenseModeTypeEnum.PerConnection)
                    return LicenseModeTypeEnum.Trial;
                return base.ModeType;
            }
        }
        public override int AccountID {
            get { return 0; }
        }
        public override int AutoAssign {
            get { return (int)AutoAssignEnum.None; }
        }
        public override int SizeLimit {
            get { return -1; }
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

        /// <summary>
        /// Type is overridden to CAL, so the override is already in effect when the base
        /// constructor runs checkAssigns, and assignment rows are never added or dropped for this
        /// class.
        /// </summary>
        public CALicense(DataSet ds) : base(ds) { }
    }


}
