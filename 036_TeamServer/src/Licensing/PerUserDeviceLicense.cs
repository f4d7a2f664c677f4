/*
 * Per-user-device license whose seat counts follow UserID alone: rows with a UserID are used and
 * rows without one are free, whatever DevGUID holds.
 */
using System.Data;

namespace TeamServer.Licensing
{
	public class PerUserDeviceLicense : AppLicense
	{
		internal PerUserDeviceLicense(DataSet ds):base(ds)
		{
		}

		public override int UsedLicenseCount
		{
			get{ 
				DataRow[] rows = licTable.Select("UserID IS NOT NULL");
				return rows.Length; 
			}
		}

		public override int FreeLicenseCount
		{
			get{ 
				DataRow[] rows = licTable.Select("UserID IS NULL");
				return rows.Length; 
			}
		}
	}

}
