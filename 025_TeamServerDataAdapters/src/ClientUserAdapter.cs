/*
 * Reads and writes a signed-in user's own records: the current user's item and user rows with a
 * looked-up e-mail address, and the linked person ("personal info") record. Queries go through two
 * lazily opened connections: AdminConnection handles the users and items tables, and Connection
 * handles mail addresses, folders, permissions and person data. Saving personal info runs in a
 * fixed order: create a folder under the system folder, grant the user access to it, link the
 * person id into tsUsers, mark the person rows as inserts or updates, grant control over the
 * person item, then hand the rows to PersonAdapter.Update.
 */
using System;
using System.Data;

using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Interfaces;

namespace TeamServer.DataAdapters
{
	public class ClientUserAdapter: IUserAdapter
	{
		/// <summary>
		/// Both connections stay null until first use through the Connection and AdminConnection
		/// properties, which open them from different settings.
		/// </summary>
		private DBConnection conn = null;
		private DBConnection adminConn = null;
		/// <summary>
		/// Built on first use through the PermissionAdapter property, which always sets it to the
		/// regular connection.
		/// </summary>
		private PermissionAdapter permissionAdapter = null;
		private DbDataAdapterHelper dataAdapterHelper = null;

		public int ClassID
		{
			get
			{
				return (int)TeamServer.Configuration.Class.tsUser;
			}
		}

		/// <summary>
		/// Opens the regular connection on first access and reuses it for the life of this adapter.
		/// </summary>
		private DBConnection Connection
		{
			get 
			{
				if (conn == null) 
					conn = DBConnection.GetConnection(TSSettingsEx.DbConnectionSettings);
				return conn;
			}
		}

		/// <summary>
		/// Opens a second connection from the admin settings; user-table reads and writes use it.
		/// </summary>
		private DBConnection AdminConnection
		{
			get 
			{
				if (adminConn == null) 
					adminConn = DBConnection.GetConnection(TSSettingsEx.AdminConnectionSettings);
				return adminConn;
			}
		}

		private PermissionAdapter PermissionAdapter
		{
			get 
			{
				if( permissionAdapter == null )
					permissionAdapter = new PermissionAdapter();
				// Runs on every access, not only on creation, so permission calls always use the
				// current regular connection.
				permissionAdapter.Connection = Connection;
				return permissionAdapter;
			}
		}

		private TeamServer.Data.DbDataAdapterHelper DataAdapterHelper
		{
			get 
			{
				if (dataAdapterHelper == null)
					dataAdapterHelper = new TeamServer.Data.DbDataAdapterHelper();
				return dataAdapterHelper;
			}
		}

		/// <summary>
		/// Gives the table that holds this class's user rows; the queries below also name it
		/// directly.
		/// </summary>
		public string GetTableName() 
		{			
			return "tsUsers";
		}

		public ClientUserAdapter()
		{
			
		}
		/// <summary>
		/// Returns the class schema DataSet, filled with the current user's tsItems and tsUsers
		/// rows plus an EMail column holding the user's default address.
		/// </summary>
		public DataSet GetCurrentUserData() 
		{
			// The user id comes from the admin connection, so the rows returned belong to whoever
			// that connection is signed in as.
			int uid = AdminConnection.CurrentUserID;
			string itemsCommand = "SELECT * FROM tsItems WHERE ItemID = " + uid.ToString();	
			string userTableCommand = "SELECT * FROM tsUsers WHERE ItemID = " + uid.ToString();	
			// Takes the user class's DataSet so the tables named tsItems and tsUsers already exist
			// for filling.
			DataSet ds = TeamServer.Classes.Factory.ClassFactory.GetClassInfo(TeamServer.Configuration.Class.tsUser).DataSet;
			TeamServer.Data.DBCommand dc = AdminConnection.CreateDBCommand(itemsCommand);
			// Each command is disposed and replaced before the next fill, so only one command is
			// live at a time.
			DataAdapterHelper.FillDataTable(ds.Tables["tsItems"], dc, AdminConnection);
			dc.Dispose();
			dc = null;
			dc = AdminConnection.CreateDBCommand(userTableCommand);
			DataAdapterHelper.FillDataTable(ds.Tables["tsUsers"], dc, AdminConnection);
			dc.Dispose();
			dc = null;
			
			DataTable userTable = ds.Tables["tsUsers"];
			// The schema table may not define EMail, so the column is added before the first row
			// is assigned a value for it.
			if (! userTable.Columns.Contains("EMail")) { // if tsUsers doesn't contain column EMail then add the column
				userTable.Columns.Add("EMail", typeof(string));
			}
			// Expects the user row to have been found; Rows[0] on an empty table throws. The row's
			// PersonID picks which person's address is read.
			userTable.Rows[0]["EMail"] = GetDefaultEMail( Convert.ToInt32( userTable.Rows[0]["PersonID"]) );
          
			return ds;
		}

		/// <summary>
		/// Reads the e-mail address stored for a person in tsMailAddresses, restricted to the row
		/// whose Active flag is true.
		/// </summary>
		private string GetDefaultEMail(int personID) 
		{
			string commandText = string.Format("SELECT EAddress FROM {0}  WHERE ItemID = ? AND Active = ?", "tsMailAddresses");
			TeamServer.Data.DBCommand dc = Connection.CreateDBCommand(commandText);
			dc.AddParameter("ItemID", personID);
			// The second value is added under the name "default" but fills the Active = ?
			// placeholder; the values are supplied in placeholder order.
			dc.AddParameter("default", true);
			// When the query returns null or DBNull, Convert.ToString gives an empty string.
			return Convert.ToString(dc.ExecuteScalar());
		}
		/// <summary>
		/// Saves the person record in ds for userID, but only when userID is the user on the
		/// regular connection; for any other id it returns without change.
		/// </summary>
		public void SetPersonalInfo(int userID, DataSet ds) 
		{
			if (userID != Connection.CurrentUserID)
				return;
			DataTable userTable = ds.Tables["tsItems"];
			// The ParentID of the person's item row is used as the ItemID of the folder created
			// below; for example, ParentID 42 gives a folder with ItemID 42 named "42".
			int id = Convert.ToInt32(userTable.Rows[0]["ParentID"]);
			DataSet dsFolder = TeamServer.Classes.Factory.ClassFactory.GetClassInfo(TeamServer.Configuration.Class.tsFolder).DataSet;
			DataTable itemsTable = dsFolder.Tables["tsItems"];
			// Builds one tsItems row and one tsFolders row with the same id at revision 1, the
			// shape FolderAdapter.CreateItem takes for a new folder.
			DataRow folderRow = itemsTable.NewRow();
			folderRow["ItemID"] = id;
			folderRow["Revision"] = 1;
			// Places the folder under the system folder and makes the saving user its owner.
			folderRow["ParentID"] = FolderType.EncodedSystemFolder;
			folderRow["Name"] = id.ToString();
			folderRow["ClassID"] = (int) TeamServer.Configuration.Class.tsFolder; 
			folderRow["OwnerID"] = userID;
			itemsTable.Rows.Add(folderRow);
			DataTable folderTable = dsFolder.Tables["tsFolders"];
			DataRow foldRow = folderTable.NewRow();
			foldRow["ItemID"] = id;
			foldRow["Revision"] = 1;
			foldRow["SynchOn"] = true;
			folderTable.Rows.Add(foldRow);
			// The folder must exist before permissions can be set on it below.
			FolderAdapter fa = new FolderAdapter(Connection);
			fa.CreateItem(dsFolder);
			if (dsFolder != null) 
			{
				// The folder DataSet has been used only to create the folder, so it is cleared and
				// released right away.
				dsFolder.Clear();
				dsFolder.Dispose();
				dsFolder = null;
			}
			// Gives the saving user FullAccess on the newly created folder.
			PermissionAdapter.SetPermissions(userID, id, TSPermissions.FullAccess);
			// The person item's own id is written into tsUsers.PersonID by the overload below,
			// which links the user to this person.
			int personalInfoID = Convert.ToInt32(userTable.Rows[0]["ItemID"]);
			//store the PersonID in the users table
			SetPersonalInfo(userID, personalInfoID);
			PersonAdapter pa = new PersonAdapter(Connection);
			// Reads any stored person row for this id; the count decides whether the save below
			// updates or inserts.
			DataTable pdt = pa.GetItem(personalInfoID);
			// True when a person row already exists; rows are then marked Modified, otherwise
			// Added.
			bool newRow = pdt.Rows.Count > 0;
			foreach (DataTable table in ds.Tables)
			{
				foreach (DataRow row in table.Rows) 
				{
					// AcceptChanges sets each row to Unchanged first, because DataRow.SetModified
					// and SetAdded throw on rows in any other state.
					row.AcceptChanges();
					if (newRow)
						row.SetModified();
					else 
						row.SetAdded();
				}
			}
			// Grants FullControl on the person item before the rows are written.
			PermissionAdapter.SetPermissions(userID, personalInfoID, TSPermissions.FullControl);
			pa.Update(ds);
			pa.Dispose();
			pa = null;
		}

		/// <summary>
		/// Returns the person DataSet linked to userID, or null when tsUsers holds a PersonID of
		/// zero for that user.
		/// </summary>
		public DataSet GetPersonalInfo(int userID) 
		{			
			DBCommand dc = AdminConnection.CreateDBCommand("SELECT PersonID FROM tsUsers WHERE ItemID = ?");
			dc.AddParameter("ItemID", userID);
			// A null scalar converts to 0 here, so it is also treated as having no person linked.
			int personalInfoID = Convert.ToInt32(dc.ExecuteScalar());
			if (personalInfoID == 0)
				return null;
			DataSet ds = null;
			using (PersonAdapter pa = new PersonAdapter(Connection)) 
			{
				// Loads into the person class's schema DataSet; the using block disposes
				// PersonAdapter even when GetItem throws.
				ds = pa.GetItem(personalInfoID, TeamServer.Classes.Factory.ClassFactory.GetClassInfo(TeamServer.Configuration.Class.tsPerson).DataSet);
			}	
			return ds;
		}
		
		/// <summary>
		/// Writes the link between a user and a person by setting tsUsers.PersonID, using the admin
		/// connection.
		/// </summary>
		public void SetPersonalInfo(int userID, int personInfoID) 
		{
			string updateText = "UPDATE tsUsers SET PersonID = ? WHERE ItemID = ?";
			DBCommand dc = AdminConnection.CreateDBCommand(updateText);
			// Values are added in placeholder order, PersonID then the user id, so the parameter
			// names do not need to match the column names.
			dc.AddParameter("PersonID", personInfoID);
			dc.AddParameter("UserID", userID);
			dc.ExecuteNonQuery();
		}
		#region IUserAdapter Members

		public void DisableUser(int userID, bool enable)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool Verify(string login, string password)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool Verify(string login, byte[] password)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Disconnect()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool ChangePassword(int userID, string oldPassword, string newPassword)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool ChangePassword(int userID, string oldPassword, string newPassword, bool sendEMail)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ResetPassword(int userID, string newPassword)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ResetPassword(int userID, string newPassword, bool sendEMail)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ResetPassword(string login, string answer, string newPassword)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ResetPassword(string login, string answer, string newPassword, bool sendEMail)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetGroups(int userID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void AddUserToGroup(int userID, int groupID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void RemoveUserFromGroup(int userID, int groupID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool IsUserExists(string login)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public string[] SendPassword(int userID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public string[] SendPassword(string login)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public string GetSecreteQuestion(string login)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool SecretQuestionAnswerIsCorrect(string UserName, string Answer)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool SendLogin(string email)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable FillProfiles(int UserID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable FillProfileIDs(int UserID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public string GetProfile(int UserID, int ProfileID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable UpdateProfiles(DataSet ds)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable UpdateProfiles(DataTable profileTable)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public string GetActiveProfile(int UserID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public string GeneratePassword()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public System.Collections.ArrayList UserBelongsToGroups(int userID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void RegisterClient()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void SendUserRegistrationEmail(int userID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public long GetSize(int userID)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		
		public bool UserEmailExists(string email)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public EmailExistStateEnum UserEmailExists(string email, bool global)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool UserWithEmailExist(string email, bool includeCurrentAccount)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Renames an item by writing the new name to tsItems through the admin connection.
		/// </summary>
		public void UpdateName(int itemID, string name)
		{
			DBCommand dc = AdminConnection.CreateDBCommand("UPDATE tsItems SET Name = ? WHERE ItemID = ?");
			dc.AddParameter("Name", name);
			dc.AddParameter("ItemID", itemID);
			dc.ExecuteNonQuery();
		}

		#endregion

		#region IItemAdapter Members
		public int Copy(int itemID, int parentID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int Copy(int itemID, int parentID, string name)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Move(int itemID, int parentID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int Lock(int itemID, bool lockStatus)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool MarkDeleted(bool markStatus, int itemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool Publish(int itemID, bool publish, int userID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int GetAttachmentCount(int ItemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public System.Collections.Hashtable GetChildrenAttachmentCount(int folderID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetAttachments(int ItemID, bool includeBody)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public byte[] DownloadAttachment(int itemID, int attachmentID, long offset, int count, ref long fileSize)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public byte[] DownloadAttachment(int itemID, int attachmentID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItems(int classID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItems(int classID, string[] fieldNames)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItems(int classID, string fieldList)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItems(int classID, DataTable table)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public DataSet GetItems(int classID, DataSet ds)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItem(int itemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItem(int itemID, string fieldList)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItem(int itemID, string fieldList, int classID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItem(int itemID, DataTable dataTable)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataSet GetItem(int itemID, DataSet dataSet)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public virtual DataSet GetItem(int itemID, int revision, int classID, DataSet ds)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItem(int itemID, int revision, string fields)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		
		public DataTable GetItem(int itemID, int Revision, DataTable table)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataSet GetWholeItem(int itemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataSet GetWholeItems(int[] itemIDs)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataSet GetWholeItems(int[] itemIDs, int classID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int Exists(int itemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int Exists(int parentID, string name, int classID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public System.Collections.Hashtable Exists(DataTable table, string idColumn)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public System.Collections.Hashtable Exists(string tableName, DataTable table, string idColumn)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public string GetNonDuplicateName(int parentID, string name, int classID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataSet GetItemChanges(int itemID, DateTime since)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItemHistory(int itemID, int revisionFrom, int revisionTill)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItemHistory(int itemID, string fieldList)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetItemHistory(int itemID, string fieldList, TeamServer.Interfaces.SQLFilterStruct[] filterList)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void DeleteItem(int ItemID, int Revision)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataSet GetItem(int itemID, int revision, DataSet ds)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int GetDenyPermissions(int userID, int itemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable Update(DataTable ds)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool HasPermissions(int userID, int itemID, TSPermissions accessMask)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool HasPermissions(int itemID, TSPermissions accessMask, TSPermissions parentMask)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int GetPermissions(int userID, int itemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int GetEffectivePermissions(int userID, int itemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int DeletePermissions(int userID, int itemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void SetPermissions(int userID, int itemID, TSPermissions accessMask)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void SetPermissions(int userID, int itemID, TSPermissions accessMask, TSPermissions denyMask)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataTable GetPermissionOwners(int itemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void CheckForID(int oldID, int newID, DataSet resDS)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion

		#region IGenericAdapter Members

		public DataSet Update(System.Data.DataSet ds)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataSet CreateItem(System.Data.DataSet ds)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DataSet CreateItem(System.Data.DataSet userDS, System.Data.DataSet personDS)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Delete(int ID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void RestoreItemFromDeletedItems(int itemID)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void TrashItem(int itemID, int userID, int personalFolderID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Dispose()
		{
		}

		public DataTable Fill(int startRecord, int maxRecords, DataTable dataTable)
		{
			return null;
		}

		public DataTable Fill(int startRecord, int maxRecords, DataTable dataTable, System.Data.Common.DbCommand command)
		{
			return null;
		}

		public System.Data.Common.DbCommand GetSelectCommand(DataTable dataTable)
		{
			return null;
		}

		/// <summary>
		/// Counts the rows a query would return by wrapping its text as a derived table.
		/// </summary>
		public int GetRecordCount(System.Data.Common.DbCommand command)
		{
			// For example, "SELECT * FROM tsUsers" becomes "SELECT COUNT(*) AS RecordCount FROM
			// (SELECT * FROM tsUsers) A"; the alias A names the derived table.
			string countText = "SELECT COUNT(*) AS RecordCount FROM ({0}) A";
			countText = string.Format(countText, command.CommandText);
			DBCommand dc = AdminConnection.CreateDBCommand(countText);
			// The count is run on the admin connection, whatever connection the passed command
			// came from.
			int count = Convert.ToInt32(dc.ExecuteScalar());
			dc.Dispose();
			dc = null;
			return count;
		}

		public byte[] GetAttachmentBody(int itemID, int attachmentID)
		{
			return null;
		}

		#endregion
	}
}
