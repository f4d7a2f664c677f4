using System;
using System.Data;

namespace TeamServer.Data
{
	/// <summary>
	/// Trigger for tsClientAppUpdates, class 18. It derives the version columns from versionInfo
	/// and the application GUID from the owning folder.
	/// </summary>
	public class ClientAppUpdateTrigger : BaseTrigger
	{
		public ClientAppUpdateTrigger(DBConnection conn) : base(conn,18,"tsClientAppUpdates") {}

		/// <summary>
		/// Fills the row's subVersion and versionAfter columns from its versionInfo
		/// column, which must already be filled
		/// </summary>
		private void extractVersions(DataRow row) 
		{
			if(row["versionInfo"] == DBNull.Value) 
			{
				throw new ArgumentException("Version information not filled");
			}
			string versionString = (string) row["versionInfo"];
			int versionAfter = 0;
			string subVersion = "";

			// "3.build" gives versionAfter 3 and subVersion "build". ".build" gives 0 and "build".
			// A string with no dot leaves 0 and an empty subVersion. A non-numeric part before the
			// dot makes Convert throw.
			int i = versionString.IndexOf('.');
			if (i == 0) 
			{
				subVersion = versionString.Substring(1);
			}
			else if (i > 0) 
			{
				versionAfter = Convert.ToInt32(versionString.Substring(0,i));
				subVersion = versionString.Substring(i+1);
			}
			row["subVersion"] = subVersion;
			row["versionAfter"] = versionAfter;
		}

		/// <summary>
		/// Version number of most recent build
		/// </summary>
		private int getLastVersion(int updateID) 
		{
			string sqlStm;
			if (Connection.DbClient == DbClient.SqlServer) 
			{
				sqlStm = "SELECT VersionAfter FROM {0} WHERE ItemID = @ItemID AND Revision = \r\n                    " +
					"(SELECT MAX(Revision) FROM {0} WHERE ItemID = @ItemID2)";
			} 
			else 
			{
				sqlStm = "SELECT VersionAfter FROM {0} WHERE ItemID = ? AND Revision = \r\n                    " +
					"(SELECT MAX(Revision) FROM {0} WHERE ItemID = ?)";
			}
			sqlStm = string.Format(sqlStm, "tsClientAppUpdates");
			DBCommand cmd = Connection.CreateDBCommand(sqlStm);
			cmd.AddParameter("@ItemID", updateID);
			cmd.AddParameter("@ItemID2", updateID);
			object result = cmd.ExecuteScalar();
			// Returns 1 when the item has no stored rows yet. A stored null VersionAfter would be
			// returned as DBNull and fail the cast.
			if (result == null)
				return 1;
			return (int) result;
		}

		/// <summary>
		/// Gets the appGUID value for the appropriate item in the tsClientAppFolders table
		/// </summary>
		private string getParentGuid(int parent)
		{
			string sqlString;
			if (Connection.DbClient == DbClient.SqlServer)
			{
				sqlString = "SELECT appGUID FROM tsClientAppFolders WHERE ItemID = @ItemID";
			}
			else
			{
				sqlString = "SELECT appGUID FROM tsClientAppFolders WHERE ItemID = ?";
			}
			DBCommand cmd = Connection.CreateDBCommand(sqlString);
			cmd.AddParameter("@ItemID", parent);
			object res = cmd.ExecuteScalar();
			// An item that is not found gives null and raises an exception here. A stored null
			// appGUID would come back as DBNull instead.
			if (res == null)
				throw new Exception("Invalid application ");

			return (string) res;
		}

		public override DataRow BeforeInsert(DataRow row, DataTable updatedTable) 
		{
			extractVersions(row);

			//Set the version number to the most recent build's version number
			row["version"] = row["versionAfter"];

			// Populate build application with guids from ClientAppFolders
			DataRow itemRow = row;
			DataRow currRow;
			// Walks up the DataSet relations named after each table to reach the topmost parent
			// row, whose ParentID names the folder. With no parent row, the row's own ParentID is
			// used.
			for (currRow = row.GetParentRow(row.Table.DataSet.Relations[row.Table.TableName]);
				currRow != null; 
				currRow = currRow.GetParentRow(row.Table.DataSet.Relations[currRow.Table.TableName])) 
			{
				itemRow = currRow;
			}
			int parent = (int) itemRow["ParentID"];
			row["appGuid"] = getParentGuid(parent);
			return base.BeforeInsert (row, updatedTable);
		}

		public override void BeforeUpdate(DataRow row, DataTable updatedTable) 
		{
			// An update sets version to the VersionAfter of the highest stored revision, not to
			// this row's versionAfter as an insert does.
			extractVersions(row);
			//Update the version to be the version of the most recent build
			row["version"] = getLastVersion((int) row["ItemID"]);
			base.BeforeUpdate (row, updatedTable);
		}

		public override void BeforeDelete(int ItemID) 
		{
		}
	}
}
