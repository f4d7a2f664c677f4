/*
 * Per-device license: tsLicAssign rows with a DevGUID count as used, and rows whose DevGUID is
 * null count as free.
 */
using System.Data;

namespace TeamServer.Licensing
{
	public class PerDeviceLicense : AppLicense
	{
		internal PerDeviceLicense(DataSet ds):base(ds)
		{
		}

		public override int FreeLicenseCount
		{
			get{ 
				DataRow[] rows = licTable.Select("DevGUID IS NULL");
				return rows.Length; 
			}
		}

		public override int UsedLicenseCount
		{
			get{ 
				DataRow[] rows = licTable.Select("DevGUID IS NOT NULL");
				return rows.Length; 
			}
		}

	}

}
