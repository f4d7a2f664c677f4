/*
 * Handles cleanup when a person item is deleted, and checks whether an email address may be given
 * to a person. On delete, the base trigger runs first, then every user pointing at the person gets
 * PersonID 0, then an empty personal-info step is called. The email check finds the person's
 * parent item and looks for sibling persons under that parent with the same address.
 */
using System;
using System.Data;
using TeamServer.Interfaces;
using TeamServer.Configuration;
namespace TeamServer.Data 
{
	public class PersonTriggers : BaseTrigger
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PersonTriggers (DBConnection conn, string table)
			: base(conn, (int)ObjectTypes.Person, table)
		{
		}

		public override void OnDelete(int ItemID)
		{
			base.OnDelete(ItemID);
			
			// Users are unlinked by setting PersonID to 0 rather than deleted, so their user rows
			// remain.
			DeleteRefFromUser(ItemID);
			DeletePersonalInfo(ItemID);
		}

		private void DeleteRefFromUser(int ItemID)
		{
			DBCommand cmd = Connection.CreateDBCommand("");
			cmd.CommandText = Connection.GetNormalizedCommandText(
				"UPDATE tsUsers  SET PersonID = 0 WHERE PersonID = ?", "@PersonID");
			cmd.AddParameter("@PersonID",ItemID);
			cmd.ExecuteNonQuery();
		}

		private void DeletePersonalInfo(int ItemID)
		{
		}

		public bool AllowEmailForUser(int personID, string email)
		{
			DBCommand cmd = Connection.CreateDBCommand("");
			cmd.CommandText = Connection.GetNormalizedCommandText(
				string.Format("SELECT ParentID FROM {0} WHERE ItemID = ?", "tsItems"),
				"@ItemID");
			cmd.AddParameter("@ItemID",personID);
			object result = cmd.ExecuteScalar();
			cmd.Dispose();
			cmd = null;
			// With no ParentID row there are no siblings to compare against, so the address is
			// allowed.
			if (result == null) return true;
			int parentID = Convert.ToInt32(result);

			DBCommand cmd2 = Connection.CreateDBCommand("");
			cmd2.CommandText = Connection.GetNormalizedCommandText(
				string.Format("SELECT I.ItemID FROM {0} AS P, {1} AS M, {2} AS I WHERE I.ParentID = ? AND I.ItemID = P.ItemID AND M.ItemID = P.ItemID AND M.EAddress = ?",
				"tsPersons",
				"tsMailAddresses",
				"tsItems"),
				"@ParentID,@EAddress");
			cmd2.AddParameter("@ParentID",parentID);
			cmd2.AddParameter("@EAddress",email);
			DataTable dt = new DataTable("ItemIDs");
			DataAdapterHelper.FillDataTable(dt,cmd2,Connection);
			cmd2.Dispose();
			cmd2 = null;
			bool allow = true;
			
			foreach (DataRow row in dt.Rows) 
			{
				// A match on the person itself does not block the address. Any other sibling with
				// the same EAddress does: rows {5, 9} with personID 5 give false.
				if (Convert.ToInt32(row[0]) != personID) 
				{
					allow = false;
					break;
				}
			}
			dt.Clear();
			dt.Dispose();
			dt = null;
			return allow;
		}
	}
}
