/*
 * Applies synchronization results to the local database for one user: ACL rows, per-folder
 * synchronization times, updated-item and updated-field markers, conflicts, duplicates, attachment
 * bodies and error markers. Most methods run parameterized commands on the shared Connection and
 * never open it themselves, so it must be set and ready before they are called. UpdateACL opens,
 * commits and closes that connection itself, and SetErrorMarker works on a separate connection of
 * its own under a global lock. Construction binds the user to the calling thread's named data
 * slots, so later code on that thread sees this user. Duplicate and conflict copies are marked by
 * storing the DUPLICATE or CONFLICT reference type value in ParentID and recording a matching
 * reference.
 */
using System;
using System.Threading;
using System.Data;
using System.IO;
using System.Collections;
using TeamServer.Logger;
using TeamServer.Data;
using TeamServer.Classes;
using TeamServer.Configuration;
using TeamServer.Utils;
using TeamServer.Interfaces;
using TeamServer.DataAdapters;
using TeamServer.Classes.Factory;
using TeamServer.Client.Security;

namespace TeamServer.Client.DataSynchronization
{
	public class Updater : System.IDisposable
	{
		internal const string ConflictsFolder = "Conflicts Folder";
		internal const string DuplicateFolder = "Duplicates Folder";
		
		/// <summary>
		/// The user whose ACL rows and permissions every method reads and writes; it is also stored
		/// in the thread slot at construction.
		/// </summary>
		private int userID;
		/// <summary>
		/// Shared by the query methods. Dispose only drops this reference and never closes or
		/// disposes the connection, so its owner stays responsible for it.
		/// </summary>
		private DBConnection connection;
		public DBConnection Connection
		{
			get
			{
				return connection;
			}
			set
			{
				connection = value;
			}
		}
		private DbDataAdapterHelper dataAdapterHelper;
		/// <summary>
		/// Created on first use and then reused by every FillDataTable call.
		/// </summary>
		private DbDataAdapterHelper DataAdapterHelper
		{
			get
			{
				if (dataAdapterHelper == null)
					dataAdapterHelper = new DbDataAdapterHelper();

				return dataAdapterHelper;
			}
		}
		
		private PermissionAdapter permissionAdapter;
		/// <summary>
		/// Created on first use, but its Connection is reassigned on every get, so a connection set
		/// after the first access is still the one used.
		/// </summary>
		private PermissionAdapter PermissionAdapter
		{
			get
			{
				if (permissionAdapter == null)
					permissionAdapter = new PermissionAdapter();

				permissionAdapter.Connection = Connection;
				return permissionAdapter;
			}
		}
		
		/// <summary>
		/// Set from outside. IsItemChanged(TSItem, DateTime) throws SynchronizationFatalException
		/// while it is still null.
		/// </summary>
		internal ISynchronizationAdapter SynchAdapter = null;
		/// <summary>
		/// Name of the boolean column that SetAsSumbitted adds to every table of a data set and
		/// RemoveSubmitted removes again.
		/// </summary>
		string SUBMIT = "_SC";
		/// <summary>
		/// Returned as the synchronization time whenever no value is stored. FixErrorMarker also
		/// writes it as a non-null error marker.
		/// </summary>
		internal readonly System.DateTime minimalTime = new System.DateTime(2000, 1, 1, 0, 0, 0, 000);
		
		/// <summary>
		/// Only binds the user to the thread; Connection must still be assigned before any query
		/// method runs.
		/// </summary>
		public Updater(int userID)
		{
			this.userID = userID;
			AttachThreadToSession(userID);
		}
		
		public Updater(int userID, DBConnection conn)
		{
			this.userID = userID;
			this.connection = conn;
			AttachThreadToSession(userID);
		}

		/// <summary>
		/// Only permissionAdapter is disposed here; the other fields are simply set to null.
		/// </summary>
		public void Dispose()
		{
			if (dataAdapterHelper != null)
				dataAdapterHelper = null;

			if (SynchAdapter != null)
				SynchAdapter = null;

			if (permissionAdapter != null)
			{
				permissionAdapter.Dispose();
				permissionAdapter = null;
			}

			if (connection != null)
				connection = null;
		}

		/// <summary>
		/// Copies aclTable into tsACL for this instance's user inside one transaction. Each row is
		/// first inserted; if the insert throws, for example because the row exists, it is updated
		/// instead, and a failing update is ignored. A failure outside the row loop rolls back, and
		/// the exception is not rethrown. A null table returns without touching the connection.
		/// Rows need AccessMask and ItemID columns, and the stored UserID is always userID.
		/// </summary>
		internal void UpdateACL(System.Data.DataTable aclTable, int root)
		{
			if (aclTable == null)
				return;

			DBConnection connection = Connection;
			DBCommand insertCommand = null;
			DBCommand updateCommand = null;

			try
			{
				connection.Open(this);
				connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);

				string strInsert = "INSERT INTO tsACL (AccessMask, UserID, ItemID) VALUES ( ?,?,?)";
				insertCommand = connection.CreateDBCommand(strInsert);
				// The values given here only define the three parameters; each row passes its own
				// values to ExecuteNonQuery in placeholder order (AccessMask, UserID, ItemID).
				insertCommand.AddParameter("AccessMask", TSPermissions.Read);
				insertCommand.AddParameter("UserID", userID);
				insertCommand.AddParameter("ItemID", root);

				string strUpdate = "UPDATE tsACL SET AccessMask = ? WHERE  UserID = ? AND ItemID = ?";
				updateCommand = connection.CreateDBCommand(strUpdate);
				updateCommand.AddParameter("AccessMask", TSPermissions.Read);
				updateCommand.AddParameter("UserID", userID);
				updateCommand.AddParameter("ItemID", root);

				foreach (DataRow row in aclTable.Rows)
				{
					try
					{
						insertCommand.ExecuteNonQuery(new object[] {row["AccessMask"], userID, row["ItemID"]});
					}
					catch (Exception)
					{
						try
						{
							updateCommand.ExecuteNonQuery(new object[] {row["AccessMask"], userID, row["ItemID"]});
						}
						catch (Exception)
						{
							// This is to catch the situation when the same permission was applied 
							// after the while folders were first downloaded from the server.
						}
					}
				}
				
				connection.Commit(this);
				connection.Close(this);
			}
			catch
			{
				// Reached for errors in opening, preparing or committing; the whole batch is
				// undone and the caller gets no exception.
				connection.Rollback(this);
				connection.Close(this);
			}
			finally
			{
				if (insertCommand != null)
				{
					insertCommand.Dispose();
					insertCommand = null;
				}

				if (updateCommand != null)
				{
					updateCommand.Dispose();
					updateCommand = null;
				}
			}
		}

		/// <summary>
		/// Both overloads delegate to PermissionAdapter with this instance's user.
		/// </summary>
		internal bool CheckPermissions(int itemID, TSPermissions access)
		{
			return PermissionAdapter.CheckPermissions(userID, itemID, access);
		}
		
		internal bool CheckPermissions(int itemID, TSPermissions access, TSPermissions parentAccess)
		{
			return PermissionAdapter.CheckPermissions(userID, itemID, access, parentAccess);
		}
		
		/// <summary>
		/// Passes 0 and false as the adapter's remaining two arguments.
		/// </summary>
		internal void SetPermissions(int itemID, TSPermissions access)
		{
			PermissionAdapter.SetPermissions(userID, itemID, access, 0, false);
		}

		/// <summary>
		/// True when at least one tsItems row has this ID.
		/// </summary>
		internal bool IsItemExists(int itemID) 
		{
			DBCommand cmd = null;

			try
			{
				cmd = Connection.CreateDBCommand("SELECT COUNT(*) FROM tsItems WHERE ItemID = ?");
				cmd.AddParameter("ItemID", itemID);
				return (Convert.ToInt32(cmd.ExecuteScalar()) > 0);
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}	

		/// <summary>
		/// Picks the column to write: server_client and isFull give SynchDateSC, server_client
		/// without isFull gives SynchFolderSC, and otherwise SynchDateCS, with isFull ignored. The
		/// time binds to the first placeholder and the folder to the second. When no folder row
		/// matches, nothing changes.
		/// </summary>
		internal void SetFolderSynchronizationTime(int folderID, DateTime time, bool server_client, bool isFull)
		{
			DBCommand cmd = null;
			System.Text.StringBuilder sb = null;

			try
			{
				sb = new System.Text.StringBuilder("UPDATE ");
				sb.Append("tsFolders");
				sb.Append(" SET ");
				if (server_client)
				{
					if (isFull)
					{
						sb.Append(" SynchDateSC = ? ");
					}
					else 
					{
						sb.Append(" SynchFolderSC = ? ");
					}
				}
				else 
				{
					sb.Append(" SynchDateCS = ? ");
				}
				sb.Append(" WHERE ItemID = ?");
			
				cmd = Connection.CreateDBCommand(sb.ToString());
				cmd.AddParameter("Time1", time);
				cmd.AddParameter("ItemID", folderID);
				cmd.ExecuteNonQuery();
			}
			finally
			{
				if (sb != null)
				{
					sb.Length = 0;
					sb = null;
				}
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// Reads the SynchFolderSC value written by SetFolderSynchronizationTime with server_client
		/// true and isFull false. A missing row or a NULL yields minimalTime.
		/// </summary>
		internal DateTime GetFolderFoldersSynchronizationTime(int folderID)
		{
			DBCommand cmd = null;

			try
			{
				string strCmd = string.Format("SELECT SynchFolderSC FROM {0} WHERE ItemID = ?", "tsFolders");
				cmd = Connection.CreateDBCommand(strCmd);
				cmd.AddParameter("ItemID", folderID);
				
				object oVal = cmd.ExecuteScalar();
				if (oVal == null || oVal == DBNull.Value)
					return minimalTime;
				
				return Convert.ToDateTime(oVal);
			}
			finally 
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// Reads SynchDateSC when server_client is true and SynchDateCS otherwise, falling back to
		/// minimalTime like the method above.
		/// </summary>
		internal DateTime GetFolderSynchronizationTime(int folderID, bool server_client) 
		{
			string strCmd = null;
			if (server_client)
				strCmd = string.Format("SELECT SynchDateSC FROM {0}  WHERE ItemID = ?", "tsFolders");
			else 
				strCmd = string.Format("SELECT SynchDateCS FROM {0}  WHERE ItemID = ?", "tsFolders");

			DBCommand cmd = null;

			try
			{
				cmd = Connection.CreateDBCommand(strCmd);
				cmd.AddParameter("ItemID", folderID);

				object oVal = cmd.ExecuteScalar();

				if (oVal == null || oVal == DBNull.Value)
					return minimalTime;

				return Convert.ToDateTime(oVal);
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		} 

		internal UpdatedItemStatus IsItemChanged(TSItem item, DateTime since)
		{
			if (SynchAdapter == null)
				throw new SynchronizationFatalException("Unable to perform synchronization: some dlls are missing.");

			// The adapter's raw result is cast straight to UpdatedItemStatus.
			return (UpdatedItemStatus)SynchAdapter.IsItemChanged(item.ItemID, since);
		}
		
		/// <summary>
		/// Local check only: true when tsUpdatedFields holds any row for the item.
		/// </summary>
		internal bool IsItemChanged(int itemID)
		{
			DBCommand cmd = null;
			
			try
			{
				cmd = Connection.CreateDBCommand("SELECT COUNT(*) FROM tsUpdatedFields WHERE ItemID = ?");
				cmd.AddParameter("ID", itemID);
				return (Convert.ToInt32(cmd.ExecuteScalar()) > 0);
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// Returns the distinct IDs from itemIDs that have rows in tsUpdatedFields, in reader
		/// order; the IN list comes from Functions.GetInParametersString. CopyTo into an int array
		/// works only when the reader's list holds boxed ints.
		/// </summary>
		internal int[] AreItemsChanged(int[] itemIDs)
		{
			DBCommand cmd = null;
			ArrayList lst = null;
			
			try
			{
				cmd = Connection.CreateDBCommand(string.Format("SELECT DISTINCT ItemID FROM {0} WHERE ItemID IN ({1})", "tsUpdatedFields", Functions.GetInParametersString(itemIDs)));
				lst = cmd.ExecuteScalarReader(CommandBehavior.Default);

				int[] result = new Int32[lst.Count];
				lst.CopyTo(result);
				return result;
			}
			finally
			{
				if (lst != null)
				{
					lst.Clear();
					lst = null;
				}
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// Deletes the tsUpdatedItems row of each ItemID in the table with one reused command. The
		/// 0 only defines the parameter.
		/// </summary>
		internal void DeleteUpdatedData(DataTable items)
		{
			DBCommand cmd = null;

			try
			{
				cmd = Connection.CreateDBCommand("DELETE FROM tsUpdatedItems WHERE ItemID = ?");
				cmd.AddParameter("ItemID", 0);

				foreach (DataRow row in items.Rows)
				{
					cmd.ExecuteNonQuery(new object[]{Convert.ToInt32(row["ItemID"])});
				}
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// Same deletion as above, taking the IDs from an array.
		/// </summary>
		internal void DeleteUpdatedData(int[] items)
		{
			DBCommand cmd = null;

			try
			{
				cmd = Connection.CreateDBCommand("DELETE FROM tsUpdatedItems WHERE ItemID = ?");
				cmd.AddParameter("ItemID", 0);

				foreach (int i in items)
				{
					cmd.ExecuteNonQuery(new object[]{i});
				}
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// Clears tsUpdatedFields for every ItemID in the table; with DeleteUpdatedData this
		/// removes both kinds of change markers.
		/// </summary>
		internal void DeleteUpdatedFields(DataTable items)
		{
			DBCommand cmd = null;

			try
			{
				cmd = Connection.CreateDBCommand("DELETE FROM tsUpdatedFields WHERE ItemID = ?");
				cmd.AddParameter("ItemID", 0);

				foreach (DataRow row in items.Rows) 
				{
					cmd.ExecuteNonQuery(new object[] {Convert.ToInt32(row["ItemID"])});
				}
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// Renumbers ItemID from oldID to newID in the table whose name is concatenated into the
		/// statement.
		/// </summary>
		private void Update(string table, int newID, int oldID)
		{
			DBConnection conn = Connection;

			string strQuery = "UPDATE " + table + " SET ItemID = ? WHERE ItemID  = ?";
			DBCommand cmd = null;
			
			try
			{
				cmd = conn.CreateDBCommand(strQuery);
				cmd.AddParameter("item1", newID);
				cmd.AddParameter("item2", oldID);
				cmd.ExecuteNonQuery();
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}
		
		/// <summary>
		/// Inserts a tsBodies row with an empty body, RefCount and ItemSize 0, the file name and
		/// extension taken from fileName, and the local current time. SQL Server gets named
		/// placeholders and other clients positional ones, so the parameters are added in
		/// placeholder order. Every exception is swallowed, so an existing EntryID leaves the old
		/// row unchanged.
		/// </summary>
		internal void CreateEmptyBody(int bodyID, string fileName)
		{
			string query;

			if (Connection.DbClient == DbClient.SQLSERVER)
				query = "INSERT INTO tsBodies (EntryID,Filename,RefCount,ItemSize,FileExtension,Body,DateLoaded) VALUES(@EntryID,@Filename,@RefCount,@ItemSize,@FileExtension, '', @DateLoaded)";
			else
				query = "INSERT INTO tsBodies (EntryID,Filename,RefCount,ItemSize,FileExtension,Body,DateLoaded) VALUES(?,?,?,?, ?, '',?)";

			DBCommand cmd = null;

			try
			{
				cmd = Connection.CreateDBCommand(query);
				cmd.AddParameter("@EntryID", bodyID);
				cmd.AddParameter("@FileName", System.IO.Path.GetFileName(fileName));
				cmd.AddParameter("@RefCount", 0);
				cmd.AddParameter("@ItemSize", 0);
				cmd.AddParameter("@FileExtension", System.IO.Path.GetExtension(fileName));
				cmd.AddParameter("@DateLoaded", DateTime.Now);
				cmd.ExecuteNonQuery();
			}
            catch
            {
            }
            finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// Renames the tsItems row; the new name binds first and the ID second.
		/// </summary>
		internal void UpdateFolder(int itemID, string FolderName)
		{
			DBConnection conn = Connection;

			string query = "UPDATE tsItems SET Name = ? WHERE ItemID = ?";
			DBCommand cmd = null;

			try
			{
				cmd = conn.CreateDBCommand(query);
				cmd.AddParameter("Name", FolderName);
				cmd.AddParameter("Item", itemID);
				cmd.ExecuteNonQuery();
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}
		
		/// <summary>
		/// Counts tsTree ancestors of the folder that carry a given name, trying "Private Folder",
		/// then "Public Folders", then "Shared Folders". Only the second parameter changes between
		/// runs. The first match decides the type, and no match gives NONE.
		/// </summary>
		public SynchronizationType GetFolderType(int folderID)
		{
			string query = "SELECT COUNT(*) FROM tsTree T, tsItems I WHERE T.ItemID = ? AND T.AncestorID = I.ItemID AND I.Name = ?";
			DBCommand cmd = null;

			try
			{
				cmd = Connection.CreateDBCommand(query);
				cmd.AddParameter("ItemID", folderID);
				cmd.AddParameter("Name", "Private Folder");

				if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
					return SynchronizationType.PRIVATE;

				cmd.Parameter(1).Value = "Public Folders";

				if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
					return SynchronizationType.PUBLIC;

				cmd.Parameter(1).Value = "Shared Folders";
				if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
					return SynchronizationType.SHARED;

				return SynchronizationType.NONE;
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// Returns whatever ConflictAdapter.GetConflict reports for itemID.
		/// </summary>
		internal int IsItemConflicted(int itemID, int parentID)
		{
			using(ConflictAdapter ca = new ConflictAdapter(Connection))
			{
				return ca.GetConflict(itemID);
			}
		}
		
		/// <summary>
		/// Records a CONFLICT reference from itemID to dupID, then marks the item as Conflicted in
		/// the updated-items list under parentID.
		/// </summary>
		internal void UpdateAsConflict(int itemID, int parentID, int dupID)
		{
			using(ConflictAdapter ca = new ConflictAdapter(Connection))
			{
				ca.SetReference(itemID, dupID, (int)TSReferenceTypes.CONFLICT);
			}

			using(UpdatedItemsTrigger updTr = new UpdatedItemsTrigger(Connection, 1, null))
			{
				updTr.SetUpdated(itemID, parentID, (int)TSStatus.Conflicted);
			}
		}
		
		/// <summary>
		/// For each row, replaces the EntryID equal to row["ID"] with row["EntryID"] in the table
		/// named by table.TableName. For example, a row with EntryID 57 and ID -3 runs UPDATE ...
		/// SET EntryID = 57 WHERE EntryID = -3.
		/// </summary>
		internal void UpdateEntryID(DataTable table)
		{
			DBConnection conn = Connection;
			string query = "UPDATE " + table.TableName + " SET EntryID = ? WHERE EntryID = ?";
			DBCommand cmd = null;
			
			try
			{
				cmd = conn.CreateDBCommand(query);
				cmd.AddParameter("newEntryID", 0);
				cmd.AddParameter("oldEntryID", 0);

				foreach (DataRow row in table.Rows)
				{
					cmd.ExecuteNonQuery(new object[] {row["EntryID"], row["ID"] });
				}
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// tsClasses.CheckIfDuplicated holds "query;field1,field2,...". The query runs with the
		/// item's ParentID first, then one parameter per non-null field in list order. Candidates
		/// are negative IDs not yet referenced as DUPLICATE. The first candidate with the same
		/// attachment count is returned at once; otherwise the last other candidate is returned, or
		/// 0 when there is none.
		/// </summary>
		internal int GetDuplicate(TSItem item)
		{
			DBCommand cmd = null;
			ItemAdapter ia = null;
			ConflictAdapter ca = null;
			ArrayList lst = null;

			try
			{
				int classID = item.ClassID;
				string query = "SELECT CheckIfDuplicated FROM tsClasses WHERE ClassID = ?";
				cmd = Connection.CreateDBCommand(query);
				cmd.AddParameter("ClassID", classID);
			
				object oTable = cmd.ExecuteScalar();

				// A NULL, empty or ';'-less setting means the class has no duplicate check, so 0
				// is returned.
				if (oTable == DBNull.Value){
					return 0;
				}

				string sTable = Convert.ToString(oTable);

				if(sTable == null || sTable.Length == 0)
					return 0;

				string[] pair = sTable.Split(';');

				if(pair.Length < 2)
					 return  0;
				
				ClassInfo ci = null;
				string[] fields = pair[1].Split(',');

				cmd.Dispose();
				cmd = null;
				
				// The first part is the SQL text, and the second is the comma-separated field list
				// read above.
				cmd = Connection.CreateDBCommand(pair[0]);
				cmd.AddParameter("ParentID", item.ParentID);

				int i = 0;
				foreach(string field in fields)
				{
					object oProp = item.GetProperty(field);

					if(oProp == null)
					{
						string strColumn = "";
						// A field like "X_Subject" maps its prefix through
						// ClassFactory.GetClassInfoByAlias to a table, giving the column
						// tableName.Subject.
						int pos = field.IndexOf("_");

						if(pos >= 0)
						{
							ci = ClassFactory.GetClassInfoByAlias(field.Substring(0, pos));
							strColumn = ci.TableName + "." + field.Substring(pos + 1);
						}
						else
							strColumn = field;

						// A null value has no parameter, so its "= ?" or "LIKE ?" placeholder is
						// rewritten to "is null". This keeps the remaining placeholders aligned
						// with the parameters that are added.
						cmd.CommandText = cmd.CommandText.Replace(strColumn + " = ?", strColumn + " is null");
						cmd.CommandText = cmd.CommandText.Replace(strColumn + " LIKE ?", strColumn + " is null");
					}
					else 
					{
						// The counter advances only for non-null fields. With fields Subject,Body
						// and Subject null, Body's parameter is named "Body0".
						string name = field + i++;
						cmd.AddParameter(name, oProp.GetType());
						cmd.Parameter(name).Value = oProp;
					}
				}
				
				ia = new ItemAdapter(Connection); 
				lst = cmd.ExecuteScalarReader(CommandBehavior.Default);
				ca = new ConflictAdapter(Connection);
				int itemDup = 0;

				foreach(int i1 in lst)
				{
					if(i1 < 0 && ca.IsReferenced(i1, (int)TSReferenceTypes.DUPLICATE) == 0)
					{
						if(ia.GetAttachmentCount(i1) == item.Attachment.Count)
						{
							return i1;
						}
						else 
						{
							//Have to return the item with different attachments 
							itemDup = i1;
						}
					}
				}

				if (itemDup != 0)
					return itemDup;

				return 0;
			}
			finally
			{
				if (ca != null)
				{
					ca.Dispose();
					ca = null;
				}
				if (ia != null)
				{
					ia.Dispose();
					ia = null;
				}
				if (lst != null)
				{
					lst.Clear();
					lst = null;
				}
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}
		
		/// <summary>
		/// Check and if necessary, save as duplicate
		/// </summary>
		/// <param name="item"></param>
		/// <returns>
		/// -1 - the item isn't duplicate
		/// +1 - the item is duplicate
		/// 0 - failure</returns>
		internal int CheckDuplicate(TSItem item)
		{
			// Reads the item's stored ParentID. A read error, a missing row or a ParentID of 0
			// gives -1. A ParentID equal to the DUPLICATE value re-saves the item as a modified
			// duplicate of the ID that ConflictAdapter.GetDuplicate reports, and returns 1 even
			// when that save throws. Any other parent gives 0.
			string query = "SELECT ParentID  FROM tsItems WHERE ItemID = ?";
			DBCommand cmd = null;
			object parentID = null;

			try
			{
				cmd = Connection.CreateDBCommand(query);
				cmd.AddParameter("ItemID", item.ItemID);

				try
				{
					parentID = cmd.ExecuteScalar();

				}
				catch
				{
					return -1;
				}
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}

			if(parentID == null || Convert.ToInt32(parentID) == 0)
				return -1;
			else if(Convert.ToInt32(parentID) == (int)TSReferenceTypes.DUPLICATE)
			{
				try
				{
					using(ConflictAdapter ca = new ConflictAdapter(Connection))
					{
						SaveAsDuplicate(item, ca.GetDuplicate(item.ItemID), false);
					}
				}
				catch
				{
					return 1;
				}

				return 1;
			}
			
			return 0;
		}

		/// <summary>
		/// For each attachment, downloads the body to a temp file, uploads it with TSFile through a
		/// local FileAdapter, and writes the returned ID into the row's BodyID. When
		/// asNewAttachments is set, 0 is passed as the existing body ID; otherwise the row's
		/// current BodyID is passed. The remote adapter is attached to the item only for this loop.
		/// </summary>
		internal void SaveBodiesForAttachments(TSItem item, bool asNewAttachments)
		{
			IItemAdapter da = (IItemAdapter)TeamServer.Classes.Factory.ClassFactory.GetRemoteDataAdapter(item.ClassID);
			if(da == null)
			{
				throw new Exception("Not found adapters for class "+item.ClassID);
			}

			// Resetting to -1 makes the first MoveNext land on the first attachment row.
			item.Attachment.CurrentRowIndex = -1;
			
			//This is necessary for publicfolders
			item.DataAdapter = da;
			
			while(item.Attachment.MoveNext())
			{
				int bodyID;

				string filePath = Path.Combine(TSCommon.ConfigDir, item.Attachment.FileName);
				string tempFile = "";
				FileAdapter la = null;
				try
				{
					la = (FileAdapter)ClassFactory.GetLocalDataAdapter((int)Class.File);
					la.Connection = Connection;

					tempFile = item.Attachment.DownloadBodyToTemp();

					using (TSFile file = new TSFile())
					{
						bodyID = file.UploadFile(filePath, tempFile, null, la, asNewAttachments ? 0 : Convert.ToInt32(item.Attachment.CurrentRow["BodyID"]));
					}
					item.Attachment.CurrentRow["BodyID"] = bodyID;
				}
				finally
				{
					// The temp file is removed after every attachment, including when the upload
					// throws.
					if(tempFile != null && File.Exists(tempFile))
						File.Delete(tempFile);

					if (la != null)
					{
						la.Dispose();
						la = null;
					}
				}
			}
			
			item.DataAdapter = null;
			da.Dispose();
			da = null;
		}
		
		/// <summary>
		/// Marks the item as a duplicate by setting ParentID in its first tsItems row, then saves
		/// it through the local adapter with the SUBMIT flags set. A new item gets its bodies
		/// uploaded as new attachments and, after saving, a DUPLICATE reference from dupID to its
		/// ItemID. An existing item is saved as modified while locked. Finally, dupID is marked
		/// Resolved under the parent the item had before this call.
		/// </summary>
		internal void SaveAsDuplicate(TSItem item, int dupID, bool isNew)
		{
			// Captured before the overwrite below so the Resolved marker goes to the original
			// parent.
			int parentID = item.ParentID;

			item.DataSet.Tables["tsItems"].Rows[0]["ParentID"] = (int)TSReferenceTypes.DUPLICATE;

			ItemAdapter da = ClassFactory.GetLocalDataAdapter(item.ClassID) as ItemAdapter;
			if(da == null)
			{
				throw new Exception("Not found adapters for class "+item.ClassID);
			}
			da.Connection = Connection;
			
			if(isNew)
			{
				SaveBodiesForAttachments(item, true);
				item.SetNew();
			}
			else
				item.SetModified();

			item.DataAdapter = da;
			SetAsSumbitted(item.DataSet);


			// Only an existing item is locked, but Lock(false) runs in either case once the save
			// ends.
			if(!isNew)
				item.Lock(true);

			try
			{
				item.Save();
			}
			finally
			{
				item.Lock(false);
			}

			da.Dispose();
			da = null;

			if(isNew)
			{
				using(ConflictAdapter ca = new ConflictAdapter(Connection))
				{
					ca.SetReference(dupID, item.ItemID, (int)TSReferenceTypes.DUPLICATE);
				}
			}

			using(UpdatedItemsTrigger updTr = new UpdatedItemsTrigger(Connection, 1, null))
			{
				updTr.SetUpdated(dupID, parentID, (int)TSStatus.Resolved);
			}
		}
		
		/// <param name="ds">DataSet</param>
		/// <remarks>To use this method you must include namespace System.Data. 
		/// It isn't necessary install TeamServer.Utils.Assembly and don't use it.</remarks>
		[Obsolete("Use SetAsSumbitted(DataSet)", true)]
		internal void SetAsSumbitted(object ds)
		{
			// The attribute is set to error, so any call binding to this object overload fails to
			// compile. A DataSet argument binds to the typed overload below.
			if(!(ds is DataSet))
				return;

			DataSet dataSet = (DataSet) ds;
			
			foreach(DataTable table in dataSet.Tables)
			{
				if(!table.Columns.Contains(SUBMIT))
					table.Columns.Add(SUBMIT, typeof(bool));

				foreach(DataRow row in table.Rows)
				{
					if(row.RowState != DataRowState.Deleted)
						row[SUBMIT] = true;
				}
			}
		}
		/// <summary>
		/// Adds the boolean SUBMIT column where it is missing and sets it to true on every row that
		/// is not deleted. Values of deleted rows cannot be written, so those rows are skipped.
		/// </summary>
		internal void SetAsSumbitted(DataSet dataSet)
		{
			foreach(DataTable table in dataSet.Tables)
			{
				if(!table.Columns.Contains(SUBMIT))
					table.Columns.Add(SUBMIT, typeof(bool));

				foreach(DataRow row in table.Rows)
				{
					if(row.RowState != DataRowState.Deleted)
						row[SUBMIT] = true;
				}
			}
		}
		
		/// <param name="ds">DataSet</param>
		/// <remarks>To use this method you must include namespace System.Data. 
		/// It isn't necessary install TeamServer.Utils.Assembly and don't use it.</remarks>
		[Obsolete("Use RemoveSubmitted(DataSet)", true)]
		internal void RemoveSubmitted(object ds)
		{
			// Also marked obsolete as an error; the typed overload below does the work.
			if(ds == null || !(ds is DataSet))
				return;

			DataSet dataSet = (DataSet) ds;

			foreach(DataTable table in dataSet.Tables)
			{
				if(table.Columns.Contains(SUBMIT))
					table.Columns.Remove(SUBMIT);
			}
		}
		/// <summary>
		/// Drops the SUBMIT column from every table that has it; tables without it are left
		/// unchanged.
		/// </summary>
		internal void RemoveSubmitted(DataSet dataSet)
		{
			foreach(DataTable table in dataSet.Tables)
			{
				if(table.Columns.Contains(SUBMIT))
					table.Columns.Remove(SUBMIT);
			}
		}
		
		/// <summary>
		/// Reads SynchOn with the ID concatenated into the text. A missing row yields null, which
		/// Convert.ToBoolean turns into false.
		/// </summary>
		internal bool IsFolderSynchronizable(int itemID)
		{
			DBCommand cmd = null;

			try
			{
				cmd = Connection.CreateDBCommand("SELECT SynchOn FROM tsFolders WHERE ItemID =  "+itemID);
				return Convert.ToBoolean(cmd.ExecuteScalar());
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// Stores ItemID/ParentID pairs starting at index 2 and leaves the first two slots at 0.
		/// For two rows the result is [0, 0, id0, parent0, id1, parent1].
		/// </summary>
		internal int[] IDArrayFromTable(DataTable table)
		{
			int[] result = new int[table.Rows.Count*2 + 2];
			for (int i = 0; i < table.Rows.Count; i ++)
			{
				result[2 + 2*i] = Convert.ToInt32(table.Rows[i]["ItemID"]);
				result[2 + 2*i+1] = Convert.ToInt32(table.Rows[i]["ParentID"]);
			}
			return result;
		}

		/// <summary>
		/// For each row, finds an attachment of oldItemID with a negative EntryID whose body has
		/// the same file name. With no match, the row is deleted and accepted, which removes it
		/// from dataTable. With a match, the attachment's EntryID becomes row["EntryID"] and the
		/// body's EntryID becomes row["BodyID"]. Errors in a row are swallowed and the next row
		/// continues. The select runs on conn while the updates run on Connection.
		/// </summary>
		internal void UpdateAttachmentID(int oldItemID, DataTable dataTable, DBConnection conn) 
		{
			string q = "SELECT A.EntryID, A.BodyID FROM tsBodies B, tsAttachments A WHERE B.FileName = ? AND B.EntryID = A.BodyID AND A.ItemID = ? AND A.EntryID < 0";
			string q1 = "UPDATE tsAttachments SET EntryID = ? WHERE EntryID = ?";
			string q2 = "UPDATE tsBodies SET EntryID = ? WHERE EntryID = ?";
			
			DBCommand selCmd = conn.CreateDBCommand(q);
			selCmd.AddParameter("Filename", DbType.String);
			selCmd.AddParameter("ItemID", DbType.Int32);
			
			DBCommand updCmd = Connection.CreateDBCommand(q1);
			updCmd.AddParameter("oldEntry", DbType.Int32);
			updCmd.AddParameter("newEntry", DbType.Int32);

			ArrayList idList = null;

			// Iterates over a copy because Delete followed by AcceptChanges removes the row from
			// dataTable.Rows.
			foreach(DataRow row in new ArrayList(dataTable.Rows))
			{
				try
				{
					selCmd.Parameter(0).Value = row["FileName"];
					selCmd.Parameter(1).Value = oldItemID;
					idList = selCmd.ExecuteSingleRowReader();

					if(idList.Count == 0)
					{
						row.Delete();
						row.AcceptChanges();
						continue;
					}
					updCmd.CommandText = q1;
					updCmd.Parameter(0).Value = row["EntryID"];
					// idList follows the select's column order: [0] is A.EntryID and [1] is
					// A.BodyID.
					updCmd.Parameter(1).Value = idList[0];
					updCmd.ExecuteNonQuery();

					// The command is switched to the tsBodies statement after the attachment
					// update, and the attachment statement is set again for each row.
					updCmd.CommandText = q2;
					updCmd.Parameter(0).Value = row["BodyID"];
					updCmd.Parameter(1).Value = idList[1];
					updCmd.ExecuteNonQuery();
				}
				catch {}
			}

			if (idList != null)
			{
				idList.Clear();
				idList = null;
			}

			if (selCmd != null)
			{
				selCmd.Dispose();
				selCmd = null;
			}
			
			if (updCmd != null)
			{
				updCmd.Dispose();
				updCmd = null;
			}
		}

		internal void SetItemSynchTime(int id, DateTime lastItemModTime)
		{
		}

		internal System.DateTime GetItemSynchTime(int id)
		{
			return minimalTime;
		}
		
		/// <summary>
		/// Holds DBConnection.LockObject for the whole call and works on a freshly created
		/// connection. If a tsUpdatedItems row for the item and folder exists, its DateCreated is
		/// set to marker, or to NULL when marker is null, and committed. When no row existed, or
		/// the update touched none, a second transaction inserts a row with status Failed, the new
		/// connection's CurrentUserID and, only when marker is given, DateCreated. Errors are
		/// rolled back and logged, not rethrown.
		/// </summary>
		internal void SetErrorMarker(int itemID, int folderID, object marker)
		{
			System.Threading.Monitor.Enter(DBConnection.LockObject);

			DBConnection co = null;
			DBCommand commandSelect = null;
			DBCommand commandUpd = null;
			DBCommand commandIns = null;
			DBCommand commandIns_1 = null;
			int retVal;

			try
			{
				co = DBConnection.CreateConnection();
				co.Open(this);
				co.BeginTransaction(this, IsolationLevel.ReadUncommitted);

				commandSelect = co.CreateDBCommand("SELECT COUNT(*) FROM tsUpdatedItems WHERE ItemID = ? AND ParentID  = ?");
				commandSelect.AddParameter("ItemID", itemID);
				commandSelect.AddParameter("FolderID", folderID);
				retVal = Convert.ToInt32(commandSelect.ExecuteScalar());
				
				if(retVal > 0)
				{
					commandUpd = co.CreateDBCommand("UPDATE tsUpdatedItems SET DateCreated = ? WHERE ItemID = ? AND ParentID  = ?");

					if(marker == null)
						commandUpd.AddParameter("marker", DbType.Object, DBNull.Value);
					else 
						commandUpd.AddParameter("marker", Convert.ToDateTime(marker));

					commandUpd.AddParameter("ItemID", itemID);
					commandUpd.AddParameter("FolderID", folderID);
				
					retVal = commandUpd.ExecuteNonQuery();
				}
				co.Commit(this);
				co.Close(this);

				// retVal is 0 both when the count found no row and when the update changed no row.
				if(retVal == 0)
				{
					co.Open(this);
					co.BeginTransaction(this, IsolationLevel.ReadUncommitted);
					
					if(marker == null)
					{
						commandIns = co.CreateDBCommand("INSERT INTO tsUpdatedItems (ItemID, ParentID, Status, UserID) VALUES (?,?,?,?)");
						commandIns.AddParameter("ItemID", itemID);
						commandIns.AddParameter("ParentID", folderID);
						commandIns.AddParameter("Status", (int)TSStatus.Failed);
						commandIns.AddParameter("UserID", co.CurrentUserID);
	
						commandIns.ExecuteNonQuery();
					}
					else
					{
						commandIns_1 = co.CreateDBCommand("INSERT INTO tsUpdatedItems (DateCreated, ItemID, ParentID, Status, UserID) VALUES (?,?,?,?,?)");
						commandIns_1.AddParameter("marker", Convert.ToDateTime(marker));
						commandIns_1.AddParameter("ItemID", itemID);
						commandIns_1.AddParameter("FolderID", folderID);
						commandIns_1.AddParameter("Status", (int)TSStatus.Failed);
						commandIns_1.AddParameter("UserID", co.CurrentUserID);
	
						commandIns_1.ExecuteNonQuery();
					}
					co.Commit(this);
					co.Close(this);
				}
			}
			catch(Exception exc)
			{
				co.Rollback(this);
				co.Close(this);
				TSLogger.LogError("SynchUpdater.SetErrorMarker", exc); 
			}
			finally
			{
				if (commandSelect != null)
				{
					commandSelect.Dispose();
					commandSelect = null;
				}
				if (commandUpd != null)
				{
					commandUpd.Dispose();
					commandUpd = null;
				}
				if (commandIns != null)
				{
					commandIns.Dispose();
					commandIns = null;
				}
				if (commandIns_1 != null)
				{
					commandIns_1.Dispose();
					commandIns_1 = null;
				}
				if (co != null)
				{
					co.Dispose();
					co = null;
				}

				// Released in finally so the lock is freed even after an error.
				System.Threading.Monitor.Exit(DBConnection.LockObject);
			}
		}

		/// <summary>
		/// Lists tsUpdatedItems rows under parentID whose DateCreated is NULL, which is what
		/// SetErrorMarker stores for a null marker. ClassID is joined from tsItems and is NULL when
		/// the item is absent, ErrorMarker is always -1, and rows are ordered by ItemID. Any
		/// failure returns the table as filled so far.
		/// </summary>
		internal DataTable GetSCMarkedItems(int parentID)
		{
			DataTable dt = new DataTable();
			DBCommand cm = null;
 
			try
			{
				cm = Connection.CreateDBCommand(
					"SELECT UI.ItemID, I.ClassID , -1 AS ErrorMarker\r\n" +
					"                FROM tsUpdatedItems UI left join tsItems I on (UI.ItemID = I.ItemID)\r\n                WHERE UI.DateCreated IS NULL AND UI.ParentID = " + parentID + " order by UI.ItemID");

				DataAdapterHelper.FillDataTable(dt, cm, Connection);

				return dt;
			}
			catch
			{
				return dt;
			}
			finally
			{
				if (cm != null)
				{
					cm.Dispose();
					cm = null;
				}
			}
		}
		
		/// <summary>
		/// Writing minimalTime makes DateCreated non-null, so the item drops out of
		/// GetSCMarkedItems.
		/// </summary>
		internal void FixErrorMarker(int itemID, int parentID)
		{
			SetErrorMarker(itemID, parentID, minimalTime);
		}
		
		/// <summary>
		/// Deletes items parked under the CONFLICT or DUPLICATE parent value that have no
		/// tsReferences row whose ReferenceID is the item and whose ReferenceType equals that
		/// parent. itemAdapter must be an ItemAdapter, or the cast throws. Errors are logged and
		/// not rethrown, so items deleted before the failure stay deleted.
		/// </summary>
		internal void CleanConflictsDuplicates(IItemAdapter itemAdapter)
		{
			DBCommand cmd = null;
			DataTable dt = new DataTable();
			try
			{
				cmd = Connection.CreateDBCommand("SELECT ItemID FROM tsItems I WHERE \r\n                    (ParentID = ? OR ParentID = ? ) AND NOT EXISTS\r\n                        (SELECT ItemID FROM tsReferences R WHERE R.ReferenceID = I.ItemID AND \r\n                            R.ReferenceType = I.ParentID)");
				cmd.AddParameter("P1", (int)TSReferenceTypes.CONFLICT);
				cmd.AddParameter("P2", (int)TSReferenceTypes.DUPLICATE);
				
				DataAdapterHelper.FillDataTable(dt, cmd, Connection);
				
				((ItemAdapter)itemAdapter).Connection = Connection;
				foreach(DataRow row in dt.Rows)
					itemAdapter.Delete(Convert.ToInt32(row["ItemID"]));
			}
			catch(Exception exc)
			{
				TSLogger.LogError("SynchUpdater.CleanConflictsDuplicates", exc); 
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
					
				if(dt != null)
				{
					dt.Clear();
					dt.Dispose();
					dt = null;
				}
			}
		}

		/// <summary>
		/// Returns every tsUpdatedItems row for items that tsTree places under rootID, with status,
		/// DateCreated and parent. Errors reach the caller.
		/// </summary>
		internal DataTable GetUpdatedItems(int rootID)
		{
			string strCmd = "SELECT T.ItemID, U.Status, U.DateCreated, U.ParentID FROM tsTree T \r\n" 
							+ "\t\t\t\t\tINNER JOIN tsUpdatedItems U ON U.ItemID = T.ItemID \r\n                        WHERE T.AncestorID = " + rootID;
			DBCommand cmd = null;
			DataTable dTable = new DataTable();

			try
			{
				cmd = Connection.CreateDBCommand(strCmd);

				DataAdapterHelper.FillDataTable(dTable, cmd, Connection);
				return dTable;
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
					cmd = null;
				}
			}
		}

		/// <summary>
		/// When the stored full server-to-client time equals lastSynchTimeInDB, it is moved forward
		/// by one second, so a stored T becomes T + 1 s. Otherwise nothing is written.
		/// </summary>
		internal void CorrectFolderSynchronizationTime(int folderID, DateTime lastSynchTimeInDB)
		{
			DateTime prevTime = GetFolderSynchronizationTime(folderID, true);

			if(prevTime == lastSynchTimeInDB)
			{
				prevTime = prevTime.AddSeconds(1);
				SetFolderSynchronizationTime(folderID, prevTime, true, true);
			}
		}

		/// <summary>
		/// Stores userID in the calling thread's "CurrentUserID" slot and marks any
		/// ClientConfiguration in that thread's slot as authenticated. Thread data is per thread,
		/// so other threads using this instance don't see these values until they call this method
		/// themselves.
		/// </summary>
		public void AttachThreadToSession(int userID)
		{
			Thread.SetData(Thread.GetNamedDataSlot("CurrentUserID"), userID);
			
			ClientConfiguration clientConfig = null;
			LocalDataStoreSlot lds = Thread.GetNamedDataSlot("ClientConfiguration");
			if (lds != null)
			{
				clientConfig = (ClientConfiguration)Thread.GetData(lds);
				if (clientConfig != null)
				{
					clientConfig.Authenticated = true;
					Thread.SetData(lds, clientConfig);
				}
			}
		}
	}
}
