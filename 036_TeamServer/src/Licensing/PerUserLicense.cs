/*
 * Per-user license: tsLicAssign rows with a UserID count as used, and rows whose UserID is null
 * count as free.
 */
using System.Data;

namespace TeamServer.Licensing
{
	public class PerUserLicense : AppLicense
	{
		internal PerUserLicense(DataSet ds):base(ds)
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
