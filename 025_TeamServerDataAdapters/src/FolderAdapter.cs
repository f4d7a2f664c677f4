using System; 
using System.Data; 
using System.IO;
using System.Text; 
using System.Xml.Serialization; 
using System.Xml.Schema; 
using System.Collections; 
using System.Security.Cryptography; 

using Microsoft.VisualBasic.FileIO;

using TeamServer; 
using TeamServer.Data; 
using TeamServer.Logger;
using TeamServer.Utils; 
using TeamServer.Interfaces; 
using TeamServer.Configuration; 
using TeamServer.Classes.Factory; 


namespace TeamServer.DataAdapters 
{
	/// <summary>
	/// Data adapter for folder items.
	/// </summary>
	public class FolderAdapter : ContainerAdapter, IFolderAdapter
	{
		#region Creation
        public override string TableName
		{
#if SERVER
			get{return TS_FOLDERS;}
#else
            get { return "tsFolders"; }
#endif
		}
		private FolderTriggers folderTriggers = null;
		private FolderTriggers FolderTriggers
		{
			get
			{
				if (folderTriggers == null)
				{
#if SERVER
					folderTriggers = new FolderTriggers(TS_FOLDERS);
#else
                    folderTriggers = new FolderTriggers("tsFolders");
#endif
				}
				folderTriggers.Connection = Connection;
				return folderTriggers;
			}
		}
		protected string InsertFolderSQL	= "INSERT INTO " + TS_FOLDERS 
			+ " (ItemID,Revision,ItemSize,DateCreated,EditorID)"
			+ " VALUES (?,?,?,?,?)";

		private const int USER_GROUP = 101;
		
		#endregion
		
		#region Public Create
		
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="conn"></param>
		public FolderAdapter( DBConnection conn ) : base( FOLDER , conn)
		{
		}
		/// <summary>
		/// constructor
		/// </summary>
		public FolderAdapter() : base( FOLDER )
		{
		}
		
		#endregion //Public Create
		
		#region Implementation of interface IFolderAdapter

		/// <summary>
		/// Creates a personal folder (don't confuse with administrator private folder) 
		/// for corresponding user. This folder can hold any items of the project. This 
		/// folder is visible only to its owner. 
		/// </summary>
		/// <param name="accountID">Id of the Account.</param>
		/// <param name="userID">ID of the User to create folder for.</param>
		/// <param name="appFolderID">ID of the parent folder in whicj new folder will 
		/// be created. Must be not zero and must be an application folder.</param>
		/// <returns>ItemID of the new folder.</returns>
		public int CreatePrivateUserFolder( int accountID, int userID, int appFolderID )
		{
			Hashtable _EntryProperties = new Hashtable();
			int _newItemID=0;
			using (DBConnection conn = DBConnection.CreateConnection())
				_newItemID = conn.GetNewID( TS_ITEMS, null, null, 1)[0];

			_EntryProperties.Add( ITEM, _newItemID	);
			_EntryProperties.Add( REVISION, 1	);
			_EntryProperties.Add( NAME,	userID.ToString());
			_EntryProperties.Add( "LockedBy",	0);
			_EntryProperties.Add( CLASS,	FOLDER);
			_EntryProperties.Add( OWNER,	Connection.CurrentUserID);
			_EntryProperties.Add( PARENT,	appFolderID);
			_EntryProperties.Add( PUBLISHED,	true);
			_EntryProperties.Add( DELETED,	false);
			_EntryProperties.Add( INDELIBLE,	0);//not indelible by default.
			_EntryProperties.Add( DATEMODIFIED, DateTime.Now );

			//insert entry and folder records
			this.InsertManually( TS_ITEMS , _EntryProperties );

			_EntryProperties.Clear();
			_EntryProperties.Add( ITEM, _newItemID	);
			_EntryProperties.Add( REVISION,	1	);
			_EntryProperties.Add( "Builtin",	1	);		//	user folder is built-in
			_EntryProperties.Add( DATECREATED, DateTime.Now);

			this.InsertManually( TS_FOLDERS , _EntryProperties );
			_EntryProperties.Clear();

			//insert tree
			TreeAdapter.AddItem( _newItemID, appFolderID );

			//insert permissions
			PermissionAdapter.UpdateUserGroupPermissions(USER_GROUP,
                _newItemID, TSPermissions.FullAccess, 0);


			// update permissions for guest and administrators
			{
                UserGroupAdapter ugAdapter = new UserGroupAdapter(Connection);
    
                int groupID = ugAdapter.GetGroupByType(accountID, UserGroupType.Guest );
				if ( groupID > 0 )
					PermissionAdapter.UpdateUserGroupPermissions(groupID,
						_newItemID, 0);

				groupID = ugAdapter.GetGroupByType(accountID, UserGroupType.Admin );
				if ( groupID > 0 )
					PermissionAdapter.UpdateUserGroupPermissions(groupID,
						_newItemID, 0);
			}
			PermissionAdapter.SetPermissions(userID, _newItemID,
				TSPermissions.FullAccess, 0, false);
			


			//OK!
			return _newItemID;
		}

		/// <summary>
		/// Creates an application folder for corresponding user. 
		/// </summary>
		/// <param name="accountID">Id of the Account.</param>
		/// <param name="applicationGuid">GUID of the application the folder is to be created for.</param>
		/// <returns></returns>
		public int CreateApplicationFolder(int accountID, Guid applicationGuid)
		{
			return this.FolderTriggers.CreateApplicationFolder( accountID, applicationGuid);
		}

		/// <summary>
		/// Creates an application public folder for corresponding user.
		/// </summary>
		/// <param name="accountID">Id of the Account.</param>
		/// <param name="appFolderID">ID of the parent application folder.</param>
		/// <returns></returns>
		public int CreateApplicationPublicFolder(int accountID, int appFolderID)
		{
			return this.FolderTriggers.CreateApplicationPublicFolder( accountID, appFolderID );
		}

		/// <summary>
		/// Gets the dataset that represents the public folder of the current
		/// account and application.
		/// </summary>
		/// <returns>Dataset representing the public folder</returns>
		public DataSet GetPublicFolder()
		{
			int publicFolderID = this.GetPublicFolderID();

			if ( publicFolderID == 0 )
				return null;

			DataSet ds = this.GetItem ( publicFolderID,
										 -1,
										 this.ClassID,
										 ClassFactory.FolderClassInfo.DataSet );
			//dirty
			ds.Tables[TS_ITEMS].Rows[0][PARENT]=0;
			ds.AcceptChanges();
			return ds;
		}

		/// <summary>
		/// Returns dataset that represents Private Root 
		/// folder for specified account.
		/// </summary>
		/// <returns>Dataset that represents Private Root 
		/// folder for specified account.</returns>
		public DataSet GetPrivateFolder()
		{
			
			int privateFolderID = this.Exists( 1, "Private Folder" , FOLDER );

			if ( privateFolderID==0 )
				throw new Exception("Database is not properly initialize - no private folder in the database");

			//	w/o perform check
			return this.GetItem( privateFolderID, 
								-1 /*no revision for folders*/, 
								this.ClassID, 
								ClassFactory.FolderClassInfo.DataSet );

		}
		/// <summary>
		/// Gets the datatable that represents shared folders list for a current user.
		/// </summary>
		/// <returns>Datatable representing shared folders list</returns>
		public DataTable GetSharedFolders()
		{
            return GetSharedFolders(Connection.CurrentUserID);
        }

        public DataTable GetSharedFolders(int userID)
        {
            string cmdText = @" SELECT I.Name, I.ItemID, I.ParentID, I.OwnerID, I.DateModified, F.DateCreated, F.SynchOn 
                FROM " + TS_ITEMS + " AS I, " +
                           TS_FOLDERS + " AS F " +
                @" WHERE ParentID = ? 
                    AND I.ItemID = F.ItemID";

            DBCommand cmd = Connection.CreateDBCommand(cmdText);
            cmd.AddParameter(PARENT, 503);
            DataTable tableSharedFolders = new DataTable();

            DataAdapterHelper.FillDataTable(tableSharedFolders, cmd, Connection);
            cmd.Dispose();
            cmd = null;
            return tableSharedFolders;
        }

		/// <summary>
		/// Returns ItemID of PublicFolder
		/// </summary>
		/// <returns></returns>
		public int GetPublicFolderID()
		{
			return GetPublicFolderID(Connection.CurrentAccount, Connection.CurrentAppFolderGuid);
		}

		public int GetPublicFolderID(int accountID, Guid appFolderGuid)
		{
			return this.FolderTriggers.GetPublicFolderID(accountID, appFolderGuid);
		}


		//USERS
		/// <summary>
		/// returns ItemID of private folder for specified UserID
		/// </summary>
		/// <returns></returns>
		public int GetPrivateFolderID( int userID )
		{
			int appFolderID = this.GetAppFolderID(false);

			return this.Exists( appFolderID , userID.ToString() , FOLDER);
		}

		

		/// <summary>
		/// Method is obsolete
		/// </summary>
		/// <param name="userID"></param>
		/// <returns></returns>
		public ArrayList GetUserPrivateFolders( int userID)
		{
			throw new Exception("Method for serverside only.");
		}
		/// <summary>
		/// Method is obsolete
		/// </summary>
		/// <param name="userID"></param>
		/// <returns></returns>
		public DataTable GetUserPrivateFoldersTable( int userID)
		{
			throw new Exception("Method for serverside only.");
		}

		/// <summary>
		/// Returns ItemID of application folder.
		/// </summary>
		/// <param name="needCreate">Specifies the need to create the application folder 
		/// if it does not exist.</param>
		/// <returns>ID of the application folder.</returns>
		public int GetAppFolderID(bool needCreate)
		{
			//get current application
			return GetAppFolderID(needCreate, Connection.CurrentAccount, Connection.CurrentAppFolderGuid);
		}

		/// <summary>
		/// Returns ItemID of the application folder.
		/// </summary>
		/// <param name="needCreate">Specifies the need to create the application folder 
		/// if it does not exist.</param>
		/// <param name="accountID">Id of the Account.</param>
		/// <param name="appFolderGuid">GUID of the application the folder is to be created for.</param>
		/// <returns>ID of the application folder.</returns>
		public int GetAppFolderID(bool needCreate, int accountID, Guid appFolderGuid)
		{
			return this.FolderTriggers.GetAppFolderID(needCreate, accountID, appFolderGuid);
		}

        public DataTable GetAppFoldersTable(int accountID)
        {
            DBCommand cmd = Connection.CreateDBCommand(
                Connection.GetNormalizedCommandText(String.Format(@"  SELECT DISTINCT AI.ItemID, CAF.AppFolderGUID
                    FROM {0} CAF, {1} AI
                    WHERE AI.ParentID = ? AND AI.[Name] = CAF.AppFolderGuid",
                    Tables.ClientAppFolder,
                    TS_ITEMS), "@ParentID")
                );
            cmd.AddParameter("@ParentID", accountID);

                DataTable result = new DataTable("AppFolders");
            DataAdapterHelper.FillDataTable(result, cmd, Connection);

            cmd.Dispose();
            cmd = null;

            return result;
        }
        public DataTable GetAppGuidsTable(int itemID)
        {
            DBCommand cmd = Connection.CreateDBCommand(
                Connection.GetNormalizedCommandText(String.Format(@"  SELECT CAF.AppGuid
                    FROM {0} AS I, {1} AS T, {2} AS CAF
                    WHERE I.ItemID = T.AncestorID AND T.ItemID = ? AND T.AncestorLevel = ? 
	                    AND I.[Name] = CAF.AppFolderGuid",
                    TS_ITEMS, TS_TREE, Tables.ClientAppFolder),
                    "@ItemID,@AncestorLevel")
                );
            cmd.AddParameter("@ItemID", itemID);
            cmd.AddParameter("@AncestorLevel", 2);

            DataTable result = new DataTable("AppFolders");
            DataAdapterHelper.FillDataTable(result, cmd, Connection);

            cmd.Dispose();
            cmd = null;

            return result;
        }

		/// <summary>
		/// Returns ItemID of root folder of the current logical path.
		/// </summary>
		public int GetRootFolderID()
		{
			return this.Connection.AppFolderID;
		}
		
		public bool HasAncestor( int itemID, int ancestorID )
		{
			DBCommand cmd = Connection.CreateDBCommand( Connection.GetNormalizedCommandText(String.Format(
				@"  SELECT Count(*)
                    FROM {0} AS I, {1} AS T
                    WHERE I.ItemID = T.ItemID 
                        AND I.ItemID = ? AND T.AncestorID = ?",
                        TS_ITEMS, TS_TREE),
                "@ItemID,@AncestorID")
                );
			cmd.AddParameter("@ItemID", itemID);
			cmd.AddParameter("@AncestorID",ancestorID);			
		
			int recs = Convert.ToInt32 (cmd.ExecuteScalar());
			cmd.Dispose();
			cmd=null;
			return recs > 0;
		}
		public object[] GetFolderAccountPathAndType(int folderID)
		{
			object[] result = new object[2];
			DBCommand cmd = null;
			DBCommand cmdType = null;
			DataTable userFolderTable = null;
			
			try
			{
				cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(String.Format(
					@"  SELECT I.Name, I.OwnerID 
                    FROM dbo.tsItems AS I, dbo.tsTree AS T
                    WHERE T.ItemID = ? AND I.ItemID = T.AncestorID AND T.AncestorLevel > 2
                    ORDER BY T.AncestorLevel", 
                    new object[] {}), "@ItemID"));

				cmd.AddParameter("@ItemID", folderID);

				string path = "";
				userFolderTable = new DataTable();
				DataAdapterHelper.FillDataTable(userFolderTable, cmd, this.Connection);
				foreach (DataRow row in userFolderTable.Rows)
				{
					if(path != "")
					{
						path += '\\';
					}
					path = path + Convert.ToString(row[0]);
				}
				result[0] = path;


				cmdType = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(String.Format(
					"SELECT CPValue FROM " + TS_CUSTOM_PROPERTIES + 
					" WHERE [Name] = ? AND ItemID = ?",new object[]{}), "@Name,@ItemID"));
				cmdType.AddParameter("@Name", CP_FOLDER_TYPE);
				cmdType.AddParameter("@ItemID", folderID);

				result[1] = cmdType.ExecuteScalar();
				if (result[1] is DBNull)
				{
					result[1] = 0;
				}
			}
			finally
			{
				if(cmd != null)
				{
					cmd.Dispose();
					cmd=null;
				}
				if(cmdType != null)
				{
					cmdType.Dispose();
					cmdType = null;
				}
				if (userFolderTable != null)
				{
					userFolderTable.Clear();
					userFolderTable.Dispose();
					userFolderTable = null;
				}
			}
			return result;
		}

		public string GetOwnersFullName(string folderName)
		{
			string result = "";
			DBCommand cmd = null;

			try
			{
			this.Connection.Open(this);

			cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(String.Format(
				@"  SELECT TOP 1 (P.FirstName +' '+ P.LastName) AS FullName
                    FROM {0} P, {1} U, {2} F
                    WHERE P.ItemID = U.PersonID AND (cast(U.ItemID as nvarchar)) = F.[Name] AND F.[Name] = ?
                    ORDER BY P.Revision DESC", 
                    TS_PERSONS, TS_USERS, TS_ITEMS), "@Name"));

				cmd.AddParameter("@Name", folderName);

				result = Convert.ToString(cmd.ExecuteScalar());
			}
			finally
			{
				if(cmd != null)
				{
					cmd.Dispose();
					cmd=null;
				}
				this.Connection.Close(this);
			}
			return result;
		}
		public DataSet GetFoldersRecursive( int parentID )
		{
			DataTable itemTable = this.GetItemsRecursive( FOLDER, parentID );

			DataSet folderDataSet = ClassFactory.GetClassInfo( (Class)FOLDER ).DataSet;
			DataSet temp = null;

			foreach ( DataRow row in itemTable.Rows )
			{
				temp = this.GetItem( Convert.ToInt32( row[ITEM] ), folderDataSet );
				if(temp!=null)
				{
					folderDataSet.Merge( temp );
					temp.Clear();
				}
			}
			if ( temp != null ) 
			{
				temp.Dispose();
				temp = null;
			}
			return folderDataSet;
		}
        public DataTable GetSharedFolders(int rootID, int userID, string userEmail)
        {
            throw new Exception("This method is for online use only.");
        }
		public DataTable GetSharedFolders( int rootID, int userID)
		{
			throw new Exception("This method is for online use only.");
		}

        public DataTable GetApplicationSharedFolders(int userID)
        {
            throw new Exception("This method is for online use only.");
        }
		/// <summary>
		/// Gets the DataTable Published Folders and folders where user has PView or any permissions.
		/// </summary>
		/// <param name="userID">ID of the User.</param>
		/// <returns>Datatable representing folder for specified account</returns>
		public DataTable GetRootFolders(int userID)
		{
            if (userID != Connection.CurrentUserID)
            {
                throw new UnauthorizedAccessException("Invalid user identifier.");
            }

			DataTable table = new DataTable("Folders");

			DBCommand cmd= Connection.CreateDBCommand(@"SELECT I.ItemID,  A.AccessMask FROM " +
@" " + TS_FOLDERS + @" F , " + TS_ITEMS + @" I , " + TS_ACL + @" A 
                    WHERE (ParentID = ? 
                    OR
					NOT EXISTS (SELECT * FROM " + TS_ITEMS + @" II WHERE II.ItemID = I.ParentID))
                    AND F.ItemID = I.ItemID
                    AND I.ItemID = A.ItemID AND A.UserID = ?");

			cmd.AddParameter( PARENT, 1 );
			cmd.AddParameter( "UserID", userID );			

			DataAdapterHelper.FillDataTable(table, cmd, this.Connection );
			
			cmd.Dispose();
			cmd = null;
			return table;
		}
		/// <summary>
		/// Gets the Deleted Items folder ID for specified user.
		/// </summary>
		/// <param name="userID">User ID</param>
		/// <returns>ItemID of Deleted Items folder.</returns>
		public int GetDeletedItemsFolderID( int userID )
		{

			DBCommand cmd = Connection.CreateDBCommand("");
			cmd.CommandText = Connection.GetNormalizedCommandText(String.Format(@"  select I.ItemID
                    from {0} I inner join {1} CP on
                        (I.ItemID = CP.ItemID and CP.Name = 'FolderType' and CP.CPValue = 2/*deletedItems*/)
                    where I.OwnerID = ?", TS_ITEMS, TS_CUSTOM_PROPERTIES ), "@ItemID");
			cmd.AddParameter("@ItemID", userID);

			object id = cmd.ExecuteScalar();
			int result = (id==null)?0:Convert.ToInt32(id);

			cmd.Dispose();
			cmd=null;

			return result;
		}
		DBCommand cmdSelectItem = null;
		private DBCommand Command_SelectItem
		{
			get
			{
				if (cmdSelectItem == null)
				{					
					ClassInfo classInfo = this.ClassInfo;
					string cmdText = classInfo.SelectCommandText + " WHERE ({0}.ItemID = ?)";
					cmdText = string.Format(cmdText, classInfo.TableAlias);
					cmdText = Connection.GetNormalizedCommandText(cmdText, "@ItemID");
                    
					cmdSelectItem = Connection.CreateDBCommand( cmdText );
					cmdSelectItem.AddParameter("@ItemID", DbType.Int32 ); 
					
				}
				else
				{
					cmdSelectItem.Connection = (IDbConnection)Connection.Connection;
					cmdSelectItem.Transaction= (IDbTransaction)Connection.Transaction;
				}
				return cmdSelectItem;
			}
		}
		/// <summary>
		/// Perform GetItems for folder.
		/// </summary>
		/// <remarks>Revision param is ignored.</remarks>		
		public override DataTable GetItem(int itemID, System.Data.DataTable table, int classID, 
			bool performCheck)
		{
			if( classID != FOLDER )
				return base.GetItem (itemID, table, classID, performCheck);

			DBCommand cmd= Command_SelectItem;
			cmd.Parameter(0).Value = itemID;
			DataTable fTable= table.Clone();
			DataAdapterHelper.FillDataTable(fTable, cmd, Connection );

			cmdSelectItem.Dispose();
			cmdSelectItem=null;

			return fTable;
		}

		/// <summary>
		/// Deletes all items in the Deleted Items folder and move it to Trashed
		/// </summary>
		public void EmptyDeletedItemsFolder(int userID, int personalFolderID)
		{
			TSLogger.LogData("TeamServer.DataAdapters::EmptyDeletedItemsFolder", String.Format("userID={0}", userID));
			//get deleted items folder
			int deletedItemsFolderID = GetDeletedItemsFolderID( userID );

			//get all ids of items in this folder
			DBCommand cmdSelect = Connection.CreateDBCommand("");
			cmdSelect.CommandText = Connection.GetNormalizedCommandText(String.Format(@"  select ItemID
                    from {0}
					where ParentID = ?", TS_ITEMS), "@ParentID");
			cmdSelect.AddParameter("@ParentID", deletedItemsFolderID);

			ArrayList deletedItems = cmdSelect.ExecuteScalarReader(CommandBehavior.Default);

			cmdSelect.Dispose();
			cmdSelect=null;

			TSLogger.LogData("TeamServer.DataAdapters::EmptyDeletedItemsFolder", String.Format(
				"userID={0}, deletedItemsFolderID={1}. Items to delete: {2}", userID, deletedItemsFolderID, deletedItems.Count));

			//trash each item
			foreach (int itemID in deletedItems)
			{
                this.TrashItem(itemID, userID, personalFolderID);
			}

		}

		/// <summary>
		/// Creates the Deleted Items folder in corresponding personal folder.
		/// </summary>
		/// <param name="userID">User index</param>
		/// <param name="personalFolderID">ItemID of personal folder.</param>
		/// <returns>ItemID of newly created folder.</returns>
		public int CreateDeletedItemsFolder( int userID , int personalFolderID )
		{
			//check that we have not one
			int deletedItemsFolderID = this.GetDeletedItemsFolderID( userID );

			if( deletedItemsFolderID != 0 ) return deletedItemsFolderID;
			

			if( TSSettingsEx.LogEnabled )
			{
				TSLogger.LogData("TeamServer.DataAdapters::CreateDeletedItemsFolder", String.Format(
					"userID={0}, personalFolderID={1}", userID, personalFolderID));
			}

			int parentFolderID = personalFolderID;
			int accountID = Connection.CurrentAccount;
			
			int newFolderID=0;
			int newCustomPropertyID=0;
			using (DBConnection conn = DBConnection.CreateConnection())
			{
				newFolderID = conn.GetNewID( TS_ITEMS, null, null, 1)[0];
				newCustomPropertyID = conn.GetNewID( TS_CUSTOM_PROPERTIES, null, null, 1)[0];
			}

			Hashtable _EntryProperties = new Hashtable();

			_EntryProperties.Add( ITEM, newFolderID	);
			_EntryProperties.Add( REVISION,	1	);
			_EntryProperties.Add( NAME,		"Deleted Items" );
			_EntryProperties.Add( "LockedBy",	0);
			_EntryProperties.Add( CLASS, FOLDER);
			_EntryProperties.Add( OWNER,	Connection.CurrentUserID);
			_EntryProperties.Add( PARENT, parentFolderID);
			_EntryProperties.Add( PUBLISHED,	true);
			_EntryProperties.Add( DELETED,	false);
			_EntryProperties.Add( INDELIBLE,	0);
			_EntryProperties.Add( DATEMODIFIED, DateTime.Now );
			
			//insert entry and folder records
			this.InsertManually( TS_ITEMS , _EntryProperties );

			_EntryProperties.Clear();
			_EntryProperties.Add( ITEM, newFolderID	);
			_EntryProperties.Add( REVISION,	1	);
			_EntryProperties.Add( "Builtin",	1	);		//	system folder
			_EntryProperties.Add( DATECREATED, DateTime.Now);

			this.InsertManually( TS_FOLDERS , _EntryProperties );


			_EntryProperties.Clear();
			_EntryProperties.Add( "EntryID",	newCustomPropertyID );
			_EntryProperties.Add( ITEM,		newFolderID	);
			_EntryProperties.Add( "RevisionFrom",1);
			_EntryProperties.Add( "RevisionTill",0);
			_EntryProperties.Add( NAME,			CP_FOLDER_TYPE	);
			_EntryProperties.Add( "CPValue",	(int)FolderType.DeletedItems);

			this.InsertManually( TS_CUSTOM_PROPERTIES , _EntryProperties );
			_EntryProperties.Clear();

			//insert tree
			TreeAdapter.AddItem( newFolderID, parentFolderID );

			//insert guest and users permissions
			PermissionAdapter.UpdateUserGroupPermissions(USER_GROUP, newFolderID, TSPermissions.FullAccess, 0);

			// update permissions for guest and administrators
			{
                UserGroupAdapter ugAdapter = new UserGroupAdapter(Connection);
                int groupID = ugAdapter.GetGroupByType(accountID, UserGroupType.Guest);
                if (groupID > 0)
                    PermissionAdapter.UpdateUserGroupPermissions(groupID, newFolderID, 0);

                groupID = ugAdapter.GetGroupByType(accountID, UserGroupType.Admin);
                if (groupID > 0)
                    PermissionAdapter.UpdateUserGroupPermissions(groupID, newFolderID, 0);
			}
			PermissionAdapter.SetPermissions(userID, newFolderID, TSPermissions.FullAccess);

			if( TSSettingsEx.LogEnabled )
			{
				TSLogger.LogData("TeamServer.DataAdapters::CreateDeletedItemsFolder", String.Format(
					"Created. ItemID = {0}. parentFolderID={1}. accountID={2}.", newFolderID, parentFolderID, accountID));
			}
			
			return newFolderID;
		}

		#endregion// implementation
	}
}

#if !SERVER
#region DM_LIB
namespace TeamServer.DataAdapters
{
    /// <summary>
    /// Reads CSV rows whose fields may hold length-prefixed binary data.
    /// </summary>
    class BinaryFieldParser : Microsoft.VisualBasic.FileIO.TextFieldParser
    {
        DataColumnCollection columns;
        Stream inputStream;
        bool bin;

        public BinaryFieldParser(Stream csv, bool hasBinary, DataColumnCollection Columns)
            : base(csv, UTF8Encoding.UTF8)
        {
            inputStream = csv;
            columns = Columns;
            bin = hasBinary;
            csv.Seek(0, SeekOrigin.Begin);
        }
        public bool EndOfData
        {
            get { return (inputStream.Position >= inputStream.Length); }
        }

        //handling escape quotes and stripping out leading/tarling quotes
        string convert(ArrayList field)
        {
            if (field.Count == 0)
            {
                return "";
            }
            if (Convert.ToChar(field[0]) == '"') { field.RemoveAt(0); }
            if (field.Count > 0 && Convert.ToChar(field[field.Count - 1]) == '"') { field.RemoveAt(field.Count - 1); }
            byte[] val = new byte[field.Count];
            for (int i = 0; i < field.Count; i++) { val[i] = (byte)Convert.ToChar(field[i]); }
            string result = Encoding.UTF8.GetString(val).Trim();
            result = result.Replace("\"\"", "\"");
            return result;
        }

        object parseField(DataColumn c, bool isText, ref int isEnd)
        {
            int quouts = 0;
            isEnd = 0;
            ArrayList field = new ArrayList();
            int b;

            if (isText || c.DataType != Type.GetType("System.Byte[]"))
            {
                while (true)
                {
                    b = inputStream.ReadByte();
                    switch (b)
                    {
                        case -1:
                            isEnd = 2;
                            return convert(field);
                        case 13:
                            b = inputStream.ReadByte();
                            if (quouts % 2 == 1) { field.Add((char)b); continue; }
                            if (b == 10)
                            {
                                isEnd = 1;
                                return convert(field);
                            }
                            field.Add('\r');
                            field.Add((char)b);
                            continue;
                        case 34:
                            quouts++;
                            field.Add((char)b);
                            continue;
                        case 44:
                            if (quouts % 2 != 0) { field.Add((char)b); continue; }
                            return convert(field);
                        default:
                            field.Add((char)b);
                            continue;
                    }
                }
            }
            byte[] b4 = new byte[4];
            inputStream.Read(b4, 0, 4);
            int n = 0;
            for (int i = 0; i < 4; i++)
            {
                n += b4[i] << (i*8);
            }
            long remaining = inputStream.Length - inputStream.Position;
            if (n < 0 || n > remaining)
            {
                throw new InvalidDataException("Binary field length exceeds the available data.");
            }
            byte[] bin = new byte[n];
            int k = 0;
            int r = 8192;
            do
            {
                r = ((k + r) < n) ? r : n - k;
                inputStream.Read(bin, k, r);
                k += r;
            } while (k < n);

            int cc = inputStream.ReadByte();
            switch (cc)
            {
                case -1:
                    isEnd = 2;
                    break;
                case 13:
                    isEnd = 1;
                    cc = inputStream.ReadByte();
                    break;
            }
            return n == 0 ? null : bin;
        }

        void searchEOL()
        {
            while (true)
            {
                int b = inputStream.ReadByte();
                switch (b)
                {
                    case -1: return;
                    case 13: b = inputStream.ReadByte(); if (b == 10) return; break;
                }
            }
        }

        public object[] ReadFields(bool isText)
        {
            ArrayList result = new ArrayList();

            int isEnd = 0;
            foreach (DataColumn col in columns)
            {
                result.Add(this.parseField(col, isText, ref isEnd));
                if(isEnd == 2)
                {
                    break;
                }
            }
            if (isEnd == 0)//less than field count in arrow, each field actually occupy whole line
            {
                //do skip through the rest of line
                searchEOL();
            }

            object[] arr = new object[result.Count];
            result.CopyTo(arr);
            return arr;
        }
    }
}
#endregion //DM_LIB
#endif
