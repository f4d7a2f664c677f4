/*
 * Fills derived columns on a client app update row before it is written. extractVersions splits
 * versionInfo into an integer versionAfter and a subVersion string. BeforeInsert copies
 * versionAfter into version, finds the root row of the DataSet relation chain and stores the
 * appGuid of that root's parent folder. BeforeUpdate instead takes version from the VersionAfter
 * of the latest stored revision. Both then hand the row to the base trigger.
 */
using System;
using System.Data;
using System.Data.Common;

using TeamServer.Configuration;
namespace TeamServer.Data
{
	/// <summary>
	/// Trigger for client application updates.
	/// </summary>
	public class ClientAppUpdateTrigger : BaseTrigger
	{
		#region constructor
		public ClientAppUpdateTrigger(DBConnection conn) : base(conn, (int)DBObjectClasses.ClientAppUpdate, "tsClientAppUpdates")
		{
		}
		#endregion

		#region private functions

		/// <summary>
		/// Formats version info into version_before and version after values;
		/// </summary>
		/// <param name="row">new DB_Objects row</param>
		private void extractVersions(DataRow row)
		{
			if(row["versionInfo"] == DBNull.Value)
			{
				// Thrown before any column of the row has been changed.
				throw new ArgumentException("Version information not filled");
			}
			string versionInfo = (string)row["versionInfo"];
			int versionAfter = 0;
			string subVersion = "";

			// With no dot (-1), versionAfter stays 0 and subVersion stays empty.
			int sepPos =  versionInfo.IndexOf('.');

			// A leading dot, as in ".5", gives versionAfter 0 and subVersion "5".
			if(sepPos == 0)
			{
				subVersion = versionInfo.Substring(1);
				versionInfo = "0" + versionInfo;
			}
			else if(sepPos > 0)
			{
				//format
				//version after
				versionAfter = Convert.ToInt32(versionInfo.Substring(0, sepPos));

				// Example: "3.12" gives sepPos 1, versionAfter 3 and subVersion "12".
				subVersion = versionInfo.Substring(sepPos + 1);
			}

			row["subVersion"] = subVersion;
			row["versionAfter"] = versionAfter;
		}

		/// <summary>
		/// Gets last version for update
		/// </summary>
		/// <param name="updateID">update ID</param>
		/// <returns>version number</returns>
		private int getLastVersion(int updateID)
		{
			string query;

            // The same ID is bound twice because each "?" takes one parameter, in order.
            query = string.Format("SELECT VersionAfter FROM {0} WHERE ItemID = ? AND Revision = \r\n                    (SELECT MAX(Revision) FROM {0} WHERE ItemID = ?)", "tsClientAppUpdates");

			DBCommand command = conn.CreateDBCommand(query);
            command.AddParameter("ItemID", updateID);
            command.AddParameter("ItemID2", updateID);
			object version = command.ExecuteScalar();

			// No stored row for this item means there is no earlier version, so 1 is returned.
			if(version == null)
			{
				//new update
				return 1;
			}

			return (int)version;
		}
        
		/// <summary>
		/// Gets parent guid
		/// </summary>
		/// <param name="parent">parent id</param>
		/// <returns>parent guid</returns>
		private string getParentGuid(int parent)
		{
			string query;

            query = "SELECT appGUID FROM tsClientAppFolders WHERE ItemID = ?";

			DBCommand command = conn.CreateDBCommand(query);
            command.AddParameter("ItemID", parent);
			object guid = command.ExecuteScalar();

			if(guid == null)
			{
				// Thrown when tsClientAppFolders has no row for this ParentID.
				throw new Exception("Invalid application ");
			}

			return (string)guid;
		}
		#endregion

		/// <summary>
		/// See base class
		/// </summary>
		public override DataRow BeforeInsert(DataRow row, DataTable updatedTable)
		{
			extractVersions(row);
			row["version"] = row["versionAfter"];

			DataRow rootRow = row;
			// Each relation is looked up by the name of the child table.
			DataRow parentRow = row.GetParentRow(row.Table.DataSet.Relations[row.Table.TableName]);
			while(parentRow != null)
			{
				rootRow = parentRow;
				// The loop stops at a row with no parent, so rootRow becomes the topmost row of
				// the chain.
				parentRow = parentRow.GetParentRow(row.Table.DataSet.Relations[parentRow.Table.TableName]);
			}

			int parentId = (int)rootRow["ParentID"];

			row["appGuid"] = getParentGuid(parentId);

			return base.BeforeInsert (row, updatedTable);
		}

		/// <summary>
		/// See base class
		/// </summary>
		public override void BeforeUpdate(DataRow row, DataTable updatedTable)
		{
			extractVersions(row);
			// The version comes from the stored row with the highest revision, not from the
			// versionInfo just parsed.
			row["version"] = getLastVersion((int)row["ItemID"]);
			base.BeforeUpdate (row, updatedTable);
		}

		/// <summary>
		/// See base class
		/// </summary>
		public override void BeforeDelete(int ItemID)
		{
		}
	}
}
