/*
 * Tracks the synchronization state of folder rows in the local database. It marks folders as
 * synchronized or not, takes folders and their contents out of synchronization, answers questions
 * about public, resend, duplicate and conflict status, and keeps per-item error rows for later
 * retry. Each method builds a DBCommand on the inherited Connection and binds positional "?"
 * parameters in the order they appear in the SQL text. Removal goes from RemoveFromSynchronization
 * either into DeleteFolder, which clears a folder's contents depth first before the folder itself,
 * or into a Deleted status on UpdatedItemsTrigger. CheckParent then walks upward, removing
 * ancestors that have nothing left to synchronize. Most methods catch their own exceptions and
 * return false, zero, null or nothing, so callers see a neutral value instead of an error.
 */
using System;
using System.Collections;
using System.Data;

using TeamServer.Logger;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Client.SDK;

namespace TeamServer.Client.OutlookItems
{
	/// <summary>
	/// Adapter over tsFolders, as TableName shows. Every query runs on Connection, so Connection
	/// must be set before any call. The DBConnection constructor sets it directly; the
	/// parameterless constructor leaves it to the base constructor.
	/// </summary>
	public class OlFolderAdapter:OlItemAdapter
	{
		/// <summary>
		/// The fixed folders of the local database named here (root 1, duplicates 504, conflicts 505 as
		/// the seed makes them), the folder type of a folder without an Outlook type, and the class
		/// kinds ContainerAdapter.GetChildItems takes (0 items, 1 containers, else all).
		/// </summary>
		private static class Folder
		{
			/// <summary>
			/// Only GeneralClass is used in this file, in the recursive RemoveFromSynchronization,
			/// so that walk asks for children of every kind.
			/// </summary>
			public enum ClassType { ItemClass = 0, ContainerClass = 1, GeneralClass = 2 }
			/// <summary>
			/// Both public-folder queries require the top-level "Shared Folders" or "Public
			/// Folders" item to have this value as its ParentID.
			/// </summary>
			public const DefaultIDs RootFolder = DefaultIDs.RootFolder;
			/// <summary>
			/// GetDuplicatesAndConflicts reads these two constants. HasDuplicates, HasConflicts and
			/// HasConflictsOrDuplicates write the literals 504 and 505 directly and do not read the
			/// constants.
			/// </summary>
			public const int DuplicateItemsFolder = 504;
			public const int ConflictItemsFolder = 505;
			/// <summary>
			/// GetFolderType returns this value when a folder has no FolderType custom property or
			/// when the read fails.
			/// </summary>
			public const int GeneralFolder = (int)OutShare.OlItems.Common.OlFolderType.OlFolderNotDefined;
		}

		/// <summary>
		/// Counts folder rows that match an Outlook entry ID and carry the given SynchOn flag.
		/// Cmd_Synchronizable binds the two parameters in that order.
		/// </summary>
		private const string sql_synchronizable = 
			"SELECT COUNT(*) FROM tsFolders WHERE OlEntryID = ? AND SynchOn = ?";

		/// <summary>
		/// IsSynchronizable uses this to read the SynchOn flag of the folder named by its Outlook
		/// entry and store IDs.
		/// </summary>
		private const string sql_synchronizable2 = 
			"SELECT SynchOn FROM tsFolders WHERE OlEntryID = ? AND OlStoreID = ?";
	
		public override string TableName
		{
			get { return "tsFolders"; }
		}

		/// <summary>
		/// Selects every folder-class item that has the bound ID as its AncestorID in tsTree and
		/// whose SynchOn equals the second parameter. It returns the local ItemID, the Outlook
		/// entry and store IDs, and SharingOn.
		/// </summary>
		private readonly string SelectEntryIDAndStoreIDsByParentID = 
			"SELECT C.ItemID, C.OlEntryID, C.OlStoreID, C.SharingOn " + 
			"FROM tsItems A, tsFolders C, tsTree T " +
			"WHERE A.ItemID = C.ItemID AND A.ItemID = T.ItemID AND A.ClassID = " + ((int)Class.Folder).ToString() + " AND T.AncestorID = ? AND SynchOn = ?";

		public OlFolderAdapter(): base()
		{
		}

		public OlFolderAdapter(DBConnection connection)
		{
			Connection = connection;
		}

		#region methods related to folderSynchronizer

		/// <summary>
		/// Returns null when ClassFactory.UseLocalData is false and also on any failure. Otherwise
		/// it returns a table of the synchronized folders below parentID, with the columns of
		/// SelectEntryIDAndStoreIDsByParentID. Callers must treat null as "no data", not as "no
		/// folders".
		/// </summary>
		public System.Data.DataTable SelectEntryIDAndStoreIDsUnderParentID(int parentID)
		{
			try 
			{
				if (!ClassFactory.UseLocalData) 
					return null;

				DBCommand cmd = Connection.CreateDBCommand(SelectEntryIDAndStoreIDsByParentID);
				cmd.AddParameter("ParentID", parentID);
				cmd.AddParameter("SynchOn", true);
				DataTable dt = new DataTable();
				DataAdapterHelper.FillDataTable(dt, cmd, Connection);
				cmd.Dispose();
				cmd = null;
				return dt;
				
			}
			catch
			{
				return null;
			}
		}
		#endregion

		/// <summary>
		/// Walks from a folder toward the root, removing each folder that no longer has a
		/// synchronized folder beneath it. The walk stops at 0, at the session's private folder, or
		/// at the first folder that still has one. Convert.ToInt32 turns a null scalar into 0, so a
		/// missing row makes the next recursive call return at once.
		/// </summary>
		private void CheckParent(int itemID)
		{
			if (itemID == 0)
				return;
			//if in this branch there is a folder with something to synchronize,
			//there is no need to check parent
			if (ExistSynchFolders(itemID))
				return;
			//never delete the private folder
			if (itemID == TSSession.CurrentSession.RootFolder.PrivateFolderID)
				return;

			DBCommand cmd = Connection.CreateDBCommand("SELECT ParentID FROM tsItems WHERE ItemID = ?");
			cmd.AddParameter("ItemID", DbType.UInt32, itemID);
			int parentID = Convert.ToInt32(cmd.ExecuteScalar());
			// Folders known to the server only receive a Deleted status through
			// UpdatedItemsTrigger, with their parent passed along. Folders that exist only locally
			// are removed through ItemAdapter.Delete.
			if (DBConnection.IsFromServer(itemID))
			{
				UpdatedItemsTrigger.SetUpdated(itemID, parentID, (int) ItemStatus.Deleted);
			}
			else
			{
				ItemAdapter.Delete(itemID, (int)Class.Folder);
			}
			//verifica ancestrais
			//repete o processo se pasta-pai em branco para eliminar
			CheckParent(parentID);
		}

		#region public methods

		/// <summary>
		/// Remove the item ItemID from TeamServer folder and every data related with this item 
		/// If there is no item to sync in the "trees" related these data will be removed also
		/// </summary>
		/// <param name="itemID"> the item that must be removed from TeamServerbut NOT deleted from Outlook</param>
		public bool RemoveFromSynchronization(int itemID, int parentID, bool recursive)
		{
			// Children of every kind are processed before the folder itself, each with itemID as
			// its parentID, so the removal runs depth first. Only the result of the final call on
			// itemID is returned; the results for the children are discarded.
			if (recursive)
			{
				int totalItems = 0;
				ContainerAdapter fa = new ContainerAdapter((int)Class.Folder, Connection);
				// Only the ItemID column of this result is read.
				DataTable itemsInFolder = fa.GetChildItems(itemID, (int)Folder.ClassType.GeneralClass, (int)Class.Folder, "ItemID", (SQLFilterStruct[])null, 0, 0, false, out totalItems, (string)null);

				foreach (DataRow folderAux in itemsInFolder.Rows)
				{
					this.RemoveFromSynchronization(Convert.ToInt32(folderAux["ItemID"]),itemID,recursive);
				}
				itemsInFolder.Clear();
				itemsInFolder.Dispose();
				itemsInFolder = null;
			}

			return RemoveFromSynchronization(itemID,parentID);
		}


		
		/// <summary>
		/// Remove the item ItemID from TeamServer folder and every data related with this item 
		/// If there is no item to sync in the "trees" related these data will be removed also
		/// </summary>
		/// <param name="itemID"> the item that must be removed from TeamServerbut NOT deleted from Outlook</param>
		public override bool RemoveFromSynchronization(int itemID, int parentID)
		{
			
			// The whole removal runs in one ReadUncommitted transaction opened with this adapter
			// as owner. Every exit path commits, or rolls back on error, and then closes.
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				// A local folder that still has synchronized folders beneath it is not removed.
				// Only its direct children are deleted through ContainerAdapter.DoDelete, and the
				// method returns true without touching the folder's own SynchOn flag.
				if (!DBConnection.IsFromServer(itemID) && ExistSynchFolders(itemID))
				{
					ContainerAdapter fa = new ContainerAdapter((int)Class.Folder, Connection);
					DataTable dtFolders = fa.GetChildItems(itemID);
					foreach (DataRow folderAux in dtFolders.Rows)
					{
						fa.DoDelete(Convert.ToInt32(folderAux["ItemID"]),Convert.ToInt32(folderAux["ClassID"]));
					}
					
					Connection.Commit(this);
					Connection.Close(this);
					dtFolders.Clear();
					dtFolders.Dispose();
					dtFolders = null;
					fa.Dispose();
					fa=null;
					return true;
				}
				// The three-argument overload returns false for a local folder after DeleteFolder
				// has already removed it, and also when it threw. The ancestors are still checked
				// and the transaction committed, so false here does not mean nothing changed.
				if (!RemoveFromSynchronization(itemID, (int)Class.Folder, parentID))
				{
					CheckParent(parentID);
					Connection.Commit(this);
					Connection.Close(this);
					return false;
				}
				// CheckParent runs before the update below and inside the same transaction, so its
				// ancestor deletions commit or roll back together with the flag change.
				CheckParent(parentID);

				// A server folder keeps its tsFolders row but is marked as no longer synchronized.
				string sqlCommand = "UPDATE tsFolders Set SynchOn = ? WHERE ItemID = ?";
				DBCommand cmd = Connection.CreateDBCommand(sqlCommand);
				cmd.AddParameter("SynchOn",false);
				cmd.AddParameter("ItemID",itemID);
				cmd.ExecuteNonQuery();
				cmd.Dispose();
				cmd = null;

				Connection.Commit(this);
				Connection.Close(this);
				return true;
			}
			catch (Exception)
			{ 
				// An exception from any step, CheckParent included, undoes the entire removal.
				Connection.Rollback(this);
				Connection.Close(this);
				return false;
			}
		}


		/// <summary>
		/// A local folder is deleted with all its contents and false is returned. A server folder
		/// is marked Deleted in UpdatedItemsTrigger only when the current user owns it, and true is
		/// returned in either case. Any exception returns false.
		/// </summary>
		public override bool RemoveFromSynchronization(int itemID, int classID, int parentID)
		{
			try
			{
				if (!DBConnection.IsFromServer(itemID))
				{
					DeleteFolder(itemID, true);
					return false;
				}
				// GetItemOwner comes from the base adapter. A folder owned by someone else is left
				// untouched but still yields true.
				int ownerID = this.GetItemOwner(itemID);
				if (ownerID == TSSession.CurrentSession.CurrentUserID)
				{
					UpdatedItemsTrigger.SetUpdated(itemID, parentID, (int) ItemStatus.Deleted);		
				}
				return true;
			}
			catch
			{
				return false;
			}			
		}

		/// <summary>
		/// Clears a folder bottom up. The related rows of its children go first, because each of
		/// those statements finds the children through tsItems.ParentID. Then come the children's
		/// rows in their class tables, then every subfolder through DeleteFolders (which calls back
		/// into this method), then the Deleted status in tsUpdatedItems, and last the folder
		/// itself.
		/// </summary>
		private void DeleteFolder(int folderID, bool recursive)
		{
			DeleteRelatedItems(folderID);
			DeleteItems(folderID);
			DeleteFolders(folderID, recursive);
			SetUpdatedItems(folderID);

			// The factory adapter is handed this Connection so that the final delete runs on the
			// same connection as the steps before it.
			FolderAdapter fa = (FolderAdapter) ClassFactory.GetLocalDataAdapter(Class.Folder);
			fa.Connection = Connection;
			fa.Delete(folderID, (int)Class.Folder);
			fa.Dispose();
			fa = null;
		}

		/// <summary>
		/// Each CommandText_* property builds its SQL once per adapter instance, on first read, and
		/// returns the cached string afterwards.
		/// </summary>
		private string cmdText_DeleteTree;
		private string CommandText_DeleteTree
		{
			get
			{
				if (this.cmdText_DeleteTree == null)
				{
					// Removes the tsTree rows in which a child of the folder appears either as the
					// item or as the ancestor, so the folder ID is bound twice.
					this.cmdText_DeleteTree = string.Format("DELETE FROM {0} " + 
						"WHERE (ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?))" + 
						" OR (AncestorID IN (SELECT ItemID FROM {1} WHERE ParentID = ?))", "tsTree", "tsItems");
				}
				return this.cmdText_DeleteTree;
			}
		}

		private string cmdText_DeleteReferences;
		private string CommandText_DeleteReferences
		{
			get
			{
				if (this.cmdText_DeleteReferences == null)
				{
					// Deletes the tsReferences rows of every direct child item of the bound
					// folder.
					this.cmdText_DeleteReferences = string.Format("DELETE FROM {0} " + 
						"WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsReferences", "tsItems");
				}
				return this.cmdText_DeleteReferences;
			}
		}

		private string cmdText_DeleteUpdatedFields;
		private string CommandText_DeleteUpdatedFields
		{
			get
			{
				if (this.cmdText_DeleteUpdatedFields == null)
				{
					// Deletes the tsUpdatedFields rows of the folder's direct children.
					this.cmdText_DeleteUpdatedFields = string.Format("DELETE FROM {0} " + 
						"WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsUpdatedFields", "tsItems");
				}
				return this.cmdText_DeleteUpdatedFields;
			}
		}

		private string cmdText_DeleteUpdatedItems;
		private string CommandText_DeleteUpdatedItems
		{
			get
			{
				if (this.cmdText_DeleteUpdatedItems == null)
				{
					// Builds the same child-scoped delete against tsUpdatedItems.
					this.cmdText_DeleteUpdatedItems = string.Format("DELETE FROM {0} " + 
						"WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsUpdatedItems", "tsItems");
				}
				return this.cmdText_DeleteUpdatedItems;
			}
		}

		private string cmdText_DeleteACL;
		private string CommandText_DeleteACL
		{
			get
			{
				if (this.cmdText_DeleteACL == null)
				{
					// Deletes the ACL rows of the folder's direct children.
					this.cmdText_DeleteACL = string.Format("DELETE FROM {0} " + 
						"WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsACL", "tsItems");
				}
				return this.cmdText_DeleteACL;
			}
		}
		
		private string cmdText_DeleteAttachments;
		private string CommandText_DeleteAttachments
		{
			get
			{
				if (this.cmdText_DeleteAttachments == null)
				{
					// Deletes the attachment rows of the folder's direct children.
					this.cmdText_DeleteAttachments = string.Format("DELETE FROM {0} " + 
						"WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsAttachments", "tsItems");
				}
				return this.cmdText_DeleteAttachments;
			}
		}

		private string cmdText_DeleteBodies;
		private string CommandText_DeleteBodies
		{
			get
			{
				if (this.cmdText_DeleteBodies == null)
				{
					// Reaches tsBodies through two levels: the children's attachments supply
					// BodyID values, which are matched against tsBodies.EntryID.
					this.cmdText_DeleteBodies = string.Format("DELETE FROM {0} " + 
						"WHERE EntryID IN (SELECT BodyID FROM {1} WHERE ItemID IN (SELECT ItemID FROM {2} WHERE ParentID = ?) )", "tsBodies", "tsAttachments", "tsItems");
				}
				return this.cmdText_DeleteBodies;
			}
		}

		private string cmdText_DeleteCustomProperties;
		private string CommandText_DeleteCustomProperties
		{
			get
			{
				if (this.cmdText_DeleteCustomProperties == null)
				{
					// Deletes the custom properties of the folder's direct children.
					cmdText_DeleteCustomProperties = string.Format("DELETE FROM {0} " + 
						"WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsCustomProperties", "tsItems");
				}
				return this.cmdText_DeleteCustomProperties;
			}
		}


		/// <summary>
		/// Runs the child-scoped deletes in sequence on one reused command. If one statement fails,
		/// the rest of this method is skipped and the error is only logged. DeleteFolder still goes
		/// on to its next step.
		/// </summary>
		private void DeleteRelatedItems(int folderID)
		{
			try 
			{
				DBCommand cmd = Connection.CreateDBCommand("");
				cmd.CommandText = CommandText_DeleteTree;
				cmd.AddParameter("ParentID", folderID);
				cmd.AddParameter("ParentID2", folderID);
				cmd.ExecuteNonQuery();

				((IList)cmd.Parameters).RemoveAt(1);
				// The second parameter was removed just above, because every statement from here
				// on has a single "?".
				cmd.CommandText = CommandText_DeleteReferences;
				cmd.ExecuteNonQuery();

				cmd.CommandText = CommandText_DeleteUpdatedFields;
				cmd.ExecuteNonQuery();

				cmd.CommandText = CommandText_DeleteACL;
				cmd.ExecuteNonQuery();

				// The bodies go before the attachments, as the bodies query reads tsAttachments.
				cmd.CommandText = CommandText_DeleteBodies;
				cmd.ExecuteNonQuery();

				cmd.CommandText = CommandText_DeleteAttachments;
				cmd.ExecuteNonQuery();

				cmd.CommandText = CommandText_DeleteCustomProperties;
				cmd.ExecuteNonQuery();

				cmd.Dispose();
				cmd = null;
			}
			catch (Exception error)
			{
				TSLogger.LogError("TeamServer.DataAdapters.SynchronizationAdapter::DeleteKnownItems(" + folderID.ToString(), error); 
			}
		}

		private string cmdText_GetClassesInFolder;
		private string CommandText_GetClassesInFolder
		{
			get
			{
				if (this.cmdText_GetClassesInFolder == null)
				{
					// Lists the distinct classes of the folder's direct children, leaving out
					// folders, which DeleteFolders handles.
					this.cmdText_GetClassesInFolder = string.Format("SELECT DISTINCT ClassID " + 
						"FROM {0} WHERE ClassID <> {1} AND ParentID = ?", "tsItems", (int) Class.Folder);
				}
				return this.cmdText_GetClassesInFolder;
			}
		}

		/// <summary>
		/// For each class found among the folder's children, deletes the children's rows from that
		/// class's own table and then from each table in its BaseClasses, walking from the last
		/// entry to the first. Example: children of two classes, each with one base class, lead to
		/// four deletes.
		/// </summary>
		private void DeleteItems(int folderID)
		{
			try 
			{		
				DBCommand cmd = 	Connection.CreateDBCommand(CommandText_GetClassesInFolder);
				cmd.AddParameter("ParentID", folderID);
		
				DataTable classes = new DataTable("Classes");
				DataAdapterHelper.FillDataTable(classes, cmd, Connection);
				ClassCollection reCs = ClassFactory.RegisteredClasses;

				string sqlDelete = "DELETE FROM {0} WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ClassID = ? AND ParentID = ?)";
				cmd.Parameters.Clear();
				// The ClassID slot is added without a value and set on each pass of the loop.
				// ParentID stays bound to folderID throughout.
				cmd.AddParameter("ClassID", DbType.Int32);
				cmd.AddParameter("ParentID", DbType.Int32, folderID);
				foreach (DataRow row in classes.Rows)
				{
					int classID = Convert.ToInt32(row["ClassID"]);
					ClassInfo ci = reCs.GetClassInfo(classID);
					cmd.CommandText = string.Format(sqlDelete, ci.TableName, "tsItems");
					cmd.Parameter(0).Value = classID;
					cmd.ExecuteNonQuery();

					ClassCollection bases = ci.BaseClasses;
					for (int i = bases.Count - 1; i >=0; --i)
					{
						cmd.CommandText = string.Format(sqlDelete, bases[i].TableName, "tsItems");
						cmd.ExecuteNonQuery();
					}
				}
				cmd.Dispose();
				cmd = null;
			}
			catch (Exception error)
			{
				TSLogger.LogError("TeamServer.DataAdapters.SynchronizationAdapter::DeleteKnownItems(" + folderID.ToString(), error); 
			}
		}

		private string cmdText_GetSubFolders;
		private string CommandText_GetSubFolders
		{
			get
			{
				if (this.cmdText_GetSubFolders == null)
				{
					// Selects the direct subfolders of a folder by their ItemID.
					this.cmdText_GetSubFolders = string.Format("SELECT ItemID FROM {0} WHERE ClassID = {1} AND ParentID = ?", "tsItems", (int) Class.Folder);
				}
				return this.cmdText_GetSubFolders;
			}
		}

		/// <summary>
		/// Reads all subfolder IDs into a table and disposes the query command before recursing.
		/// Each subfolder is then fully cleared by DeleteFolder before the next one starts. Errors
		/// are logged and stop only the remaining subfolders.
		/// </summary>
		private void DeleteFolders(int folderID, bool recursive)
		{
			try 
			{
				DBCommand cmd = Connection.CreateDBCommand(CommandText_GetSubFolders);
				cmd.AddParameter("ParentID", folderID);
				DataTable folders = new DataTable("Folders");
				DataAdapterHelper.FillDataTable(folders, cmd, Connection);
				cmd.Dispose();
				cmd = null;
				foreach (DataRow row in folders.Rows)
				{
					int folderAux = Convert.ToInt32(row["ItemID"]);
					DeleteFolder(folderAux, recursive);
				}
				folders.Clear();
				folders.Dispose();
				folders = null;
			}
			catch(Exception error)
			{
				TSLogger.LogError("TeamServer.DataAdapters.SynchronizationAdapter::DeleteFolders(" + folderID.ToString(), error); 
			}
		}
		
		private string cmdText_SetUpdatedItems;
		private string CommandText_SetUpdatedItems
		{
			get
			{
				if (this.cmdText_SetUpdatedItems == null)
				{
					// Marks every tsUpdatedItems row of the folder's direct children as Deleted
					// and stamps it with the current time.
					this.cmdText_SetUpdatedItems = string.Format("UPDATE {0} SET DateCreated = ? , Status = ? WHERE ItemID IN (SELECT ItemID FROM {1} WHERE ParentID = ?)", "tsUpdatedItems", "tsItems");
				}
				return this.cmdText_SetUpdatedItems;
			}
		}

		/// <summary>
		/// Unlike the other DeleteFolder steps, this method has no catch. A failure here
		/// propagates, and the three-argument RemoveFromSynchronization turns it into false.
		/// </summary>
		private void SetUpdatedItems(int folderID)
		{
			DBCommand cmd = Connection.CreateDBCommand(CommandText_SetUpdatedItems);
			cmd.AddParameter("DateCreated", DbType.DateTime, DateTime.Now);
			cmd.AddParameter("Status", DbType.Int32, (int) ItemStatus.Deleted);
			cmd.AddParameter("ParentID", DbType.Int32, folderID);
			cmd.ExecuteNonQuery();
			cmd.Dispose();
			cmd = null;
		}

		/// <summary>
		/// Sets or clears SynchOn for a single folder. Failures are ignored without logging.
		/// </summary>
		public void SetSynchronizable(int folderID, bool synch)
		{
			try
			{
				string sqlCommand = "UPDATE tsFolders SET SynchOn = ? WHERE ItemID = ?";
				DBCommand cmd = Connection.CreateDBCommand(sqlCommand);
				cmd.AddParameter("SynchOn", synch);
				cmd.AddParameter("ItemID", folderID);
				cmd.ExecuteNonQuery();
				cmd.Dispose();
				cmd = null;
			}
			catch
			{
			}
		}

		private DBCommand cmd_isFolderPublicByID;
		private DBCommand Cmd_isFolderPublicByID
		{
			get
			{
				// Each read creates a new command and stores it in the field; IsFolderPublic
				// disposes it through the field. The query returns the name of a top-level "Shared
				// Folders" or "Public Folders" item that is an ancestor of the folder.
				cmd_isFolderPublicByID = Connection.CreateDBCommand(
					"SELECT I.Name FROM tsTREE AS T, tsItems AS F, tsItems AS I" + 
					"\r\n                            WHERE T.AncestorID = I.ItemID AND F.ItemID = ?" + 
					"\r\n                            AND F.ItemID = T.ItemID" + 
					"\r\n                            AND (I.Name = ? OR I.Name = ?)" + 
					"\r\n                            AND I.ParentID = " + ((int)Folder.RootFolder).ToString()
					);
				cmd_isFolderPublicByID.AddParameter("ItemID", 0);
				cmd_isFolderPublicByID.AddParameter("Name1", "Shared Folders");
				cmd_isFolderPublicByID.AddParameter("Name2", "Public Folders");
				return cmd_isFolderPublicByID;
			}
		}

		private DBCommand cmd_isFolderPublic;
		private DBCommand Cmd_isFolderPublic
		{
			get
			{
				// Builds a new command on each read. It returns the ItemID of a top-level item
				// with the bound name that is an ancestor of the folder identified by its Outlook
				// entry and store IDs.
				cmd_isFolderPublic = Connection.CreateDBCommand(
					"SELECT I.ItemID FROM tsTREE AS T, tsFolders AS F, tsItems AS I" + 
					"\r\n                            WHERE T.AncestorID = I.ItemID AND F.OlEntryID = ? AND F.OlStoreID = ?" + 
					"\r\n                            AND F.ItemID = T.ItemID" + 
					"\r\n                            AND I.Name = ?" + 
					"\r\n                            AND I.ParentID = " + ((int)Folder.RootFolder).ToString()
					);
				cmd_isFolderPublic.AddParameter("EntryID", "");
				cmd_isFolderPublic.AddParameter("StoreID", "");
				cmd_isFolderPublic.AddParameter("Name", "Public Folders");
				return cmd_isFolderPublic;
			}
		}

		/// <summary>
		/// Returns the matching top-level name. It returns an empty string when there is no such
		/// ancestor, because Convert.ToString of a null scalar gives "", and null when the query
		/// fails.
		/// </summary>
		public string IsFolderPublic(int id)
		{
			try
			{
				DBCommand cmd = this.Cmd_isFolderPublicByID;
				cmd.Parameter(0).Value = id;
				return Convert.ToString(cmd.ExecuteScalar());
			}
			catch
			{
				return null;
			}
			finally
			{
				cmd_isFolderPublicByID.Dispose();
				cmd_isFolderPublicByID = null;
			}
		}

		/// <summary>
		/// The folderName argument replaces the default "Public Folders" bound in the command. The
		/// method returns the ancestor's ItemID, or 0 when there is none (Convert.ToInt32 of null)
		/// or when the query fails.
		/// </summary>
		public int IsFolderPublic(string EntryID, string StoreID, string folderName)
		{
			try
			{
				DBCommand cmd = this.Cmd_isFolderPublic;
				cmd.Parameter(0).Value = EntryID;
				cmd.Parameter(1).Value = StoreID;
				cmd.Parameter(2).Value = folderName;
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch
			{
				return 0;
			}
			finally
			{
				cmd_isFolderPublic.Dispose();
				cmd_isFolderPublic = null;
			}
		}

		public int GetFoldersCount()
		{
			try
			{
				string sqlCommand = " SELECT Count(*) FROM tsFolders";
				DBCommand cmd = Connection.CreateDBCommand(sqlCommand);
				// Subtracts a fixed three from the row count. An empty tsFolders therefore yields
				// -3, while a failure yields 0.
				int count =  Convert.ToInt32(cmd.ExecuteScalar())-3;
				cmd.Dispose();
				cmd = null;
				return count;
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Slot 0 holds the items of the duplicates folder and slot 1 those of the conflicts
		/// folder. If an exception occurs, any slot not yet filled stays null and the array is
		/// still returned.
		/// </summary>
		public ArrayList[] GetDuplicatesAndConflicts()
		{
			ArrayList[] itemsIDs = new ArrayList[2];
			try
			{
				string sqlCommand = " SELECT ItemID FROM tsItems WHERE ParentID = ?";
				DBCommand cmd = Connection.CreateDBCommand(sqlCommand);
				cmd.AddParameter("ParentID", Folder.DuplicateItemsFolder);
				itemsIDs[0] = cmd.ExecuteScalarReader(CommandBehavior.Default);
				// The same command runs a second time, with only its single parameter switched to
				// the conflicts folder.
				cmd.Parameter(0).Value = Folder.ConflictItemsFolder;
				itemsIDs[1] =  cmd.ExecuteScalarReader(CommandBehavior.Default);
				cmd.Dispose();
				cmd = null;
			}
			catch
			{
			}
			return itemsIDs;
		}

		public string GetOwner(int itemID)
		{
			try
			{
				// Returns the name of the tree ancestor at AncestorLevel 2. It returns an empty
				// string when there is no such row and null on error.
				string sqlCommand = "SELECT I.Name FROM tsItems I, tsTree T WHERE I.ItemID = T.AncestorID AND T.ItemID = ? AND T.AncestorLevel = 2";
				DBCommand cmd = Connection.CreateDBCommand(sqlCommand);
				cmd.AddParameter("ItemID", itemID);
				string result = Convert.ToString(cmd.ExecuteScalar());
				cmd.Dispose();
				cmd = null;
				return result;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Counts the proper ancestors (those above level 1 that are not the item itself) whose
		/// folder row has the bound SynchOn value. Cmd_isSynchOn binds that value as false.
		/// </summary>
		private string sql_isSynchOn = "SELECT  COUNT(I.ItemID) FROM tsItems I, tsTree T, tsFolders  F \r\n" + 
																"                           WHERE F.ItemID = I.ItemID AND \r\n" +
		                                     "                            F.SynchOn = ? AND I.ItemID = T.AncestorID AND T.ItemID = ? AND T.AncestorLevel > 1 AND T.ItemID <> T.AncestorID";
		private DBCommand cmd_isSynchOn;
		private DBCommand Cmd_isSynchOn
		{
			get
			{
				// Each read creates a new command. Parameter 1 holds the item ID and is set by the
				// caller.
				cmd_isSynchOn = Connection.CreateDBCommand(sql_isSynchOn);
				cmd_isSynchOn.AddParameter("SynchOn", false);
				cmd_isSynchOn.AddParameter("ItemID", 0);
				return cmd_isSynchOn;
			}

		}

		private DBCommand cmd_Synchronizable;
		private DBCommand Cmd_Synchronizable
		{
			get
			{
				cmd_Synchronizable = Connection.CreateDBCommand(sql_synchronizable);
				cmd_Synchronizable.AddParameter("EntryID", "");
				cmd_Synchronizable.AddParameter("SynchOn", true);
				return cmd_Synchronizable;
			}
		}




		/// <summary>
		/// A folder with no "Shared Folders" or "Public Folders" ancestor counts as synchronized,
		/// and so does one whose lookup failed, because null also passes the check. Otherwise the
		/// result is true only when no ancestor above level 1 has SynchOn false. Example: a public
		/// folder whose grandparent is switched off gives a count of 1, so the method returns
		/// false.
		/// </summary>
		public bool IsSynchronizarionOn(int id)
		{
			try
			{
				if (string.IsNullOrEmpty(this.IsFolderPublic(id)))
				{
					return true;
				}
				DBCommand cmd = this.Cmd_isSynchOn;
				cmd.Parameter(1).Value = id;
				bool independent = Convert.ToInt32(cmd.ExecuteScalar()) == 0;
				cmd.Dispose();
				cmd = null;
				return independent;
			}
			catch(Exception e)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter::IsSynchronizarionOn", e);
				return (false);
			}
		}

		/// <summary>
		/// Returns the SynchOn flag of the folder matched by its entry and store IDs. With no
		/// matching row, the null scalar converts to false; a failed conversion or query also gives
		/// false.
		/// </summary>
		public bool IsSynchronizable(string entryID, string storeID)
		{
			try
			{
				DBCommand cmd = null;
				try
				{
					cmd = Connection.CreateDBCommand(sql_synchronizable2);
					cmd.AddParameter("OlEntryID", entryID);
					cmd.AddParameter("OlStoreID", storeID);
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
			catch (Exception e)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter::IsSynchronizable", e);
				return (false);
			}
		}

		/// <summary>
		/// Clears SynchOn on each folder that GetItemsRecursive returns. The first failure ends the
		/// loop without any log entry.
		/// </summary>
		public void SetNotSynchronizableRecursive(int folderID) 
		{
			try 
			{
				ContainerAdapter fa = new ContainerAdapter((int)Class.Folder, Connection);
				DataTable itemsInFolder = fa.GetItemsRecursive((int)Class.Folder,folderID);
				foreach (DataRow folderAux in itemsInFolder.Rows)
				{
					this.SetSynchronizable(Convert.ToInt32(folderAux["ItemID"]), false);
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Mirrors SetNotSynchronizableRecursive but sets SynchOn to true, and it also disposes the
		/// table and the adapter.
		/// </summary>
		public void SetSynchronizableRecursive(int folderID) 
		{
			try 
			{
				ContainerAdapter fa = new ContainerAdapter((int)Class.Folder, Connection);
				DataTable itemsInFolder = fa.GetItemsRecursive((int)Class.Folder,folderID);
				foreach (DataRow folderAux in itemsInFolder.Rows)
				{
					this.SetSynchronizable(Convert.ToInt32(folderAux["ItemID"]), true);
				}
				itemsInFolder.Clear();
				itemsInFolder.Dispose();
				itemsInFolder = null;
				fa.Dispose();
				fa=null;
			}
			catch
			{

			}
		}

	/// <summary>
	/// Reads the folder's FolderType custom property as an integer. A missing property, or a value
	/// that cannot be converted, falls back to Folder.GeneralFolder.
	/// </summary>
	public int GetFolderType(int folderID)
	{
		DBCommand cmd = null;
		try
		{
			cmd = Connection.CreateDBCommand("SELECT CPValue FROM tsCustomProperties WHERE ItemID = ? AND Name = ?");
			cmd.AddParameter("ItemID", folderID);
			cmd.AddParameter("Name","FolderType");
			object result = cmd.ExecuteScalar();
			return result == null ? Folder.GeneralFolder : Convert.ToInt32(result);
		}
		catch
		{
			return Folder.GeneralFolder;
		}
		finally
		{
			cmd.Dispose();
			cmd = null;
		}
	}

	/// <summary>
	/// Returns true when at least one synchronized folder has parentID as its ancestor in tsTree.
	/// The integer is written directly into the SQL text, while SynchOn is bound as a parameter.
	/// Errors are logged and give false.
	/// </summary>
	public bool ExistSynchFolders(int parentID)
	{
		DBCommand cmd = null;
		try 
		{
			cmd = Connection.CreateDBCommand("SELECT COUNT(F.ItemID) FROM tsFolders F, tsTree T " + 
				" WHERE F.SynchOn = ? AND T.ItemID = F.ItemID AND T.AncestorID = " + parentID);
			cmd.AddParameter("SynchOn", true);
			return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
		} 
		catch (Exception error)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.ExistsSynchFolders",error);
			return false;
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
	/// Applies the same check under the current session's private folder.
	/// </summary>
	public bool ExistSynchFolders()
	{
		return ExistSynchFolders(TSSession.CurrentSession.RootFolder.PrivateFolderID);
	}

	/// <summary>
	/// Has no catch, so database errors reach the caller.
	/// </summary>
	internal bool Exists(int itemID)
	{	
		DBCommand cmd = Connection.CreateDBCommand("SELECT COUNT(*) FROM tsItems WHERE ItemID = " + itemID);
		bool ret = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
		cmd.Dispose();
		cmd = null;
		return ret;
	}

	/// <summary>
	/// Counts direct child folders whose "Inherit" custom property holds the string 'True'. Any
	/// other spelling does not count.
	/// </summary>
	public bool HasInheritedChildren(int folderID)
	{
		DBCommand cmd;
		int result;
		try 
		{
			cmd = Connection.CreateDBCommand("SELECT COUNT(I.ItemID) FROM tsItems I, tsCustomProperties CP WHERE " +
				"I.ParentID = ? AND I.ClassID = " + ((int)Class.Folder).ToString()
				+ " AND I.ItemID = CP.ItemID AND CP.Name = 'Inherit' AND CP.CPValue = 'True'");
			cmd.AddParameter("FolderID", folderID);
			result =  Convert.ToInt32(cmd.ExecuteScalar());
			cmd.Dispose();
			cmd = null;
		} 
		catch (Exception error)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.HasInheritedChildren",error);
			return false;
		} 
		return result > 0;
	}

	public bool HasDuplicates(int folderID)
	{
		// The second argument is matched against tsReferences.ReferenceType in HasCD.
		return this.HasCD(folderID, 504);
	}

	public bool HasConflicts(int folderID)
	{
		return this.HasCD(folderID, 505);
	}

	/// <summary>
	/// Returns true when any direct child of the folder has a tsReferences row of the given
	/// ReferenceType. Errors are swallowed and give false.
	/// </summary>
	protected bool HasCD(int folderID, int CD)
	{
		bool hasCD = false;
		DBCommand cmd = null;
		try 
		{
			cmd = Connection.CreateDBCommand("SELECT COUNT(I.ItemID) "
				+ "FROM tsItems I, tsReferences R "
				+ "WHERE R.ItemID = I.ItemID AND R.ReferenceType = ? AND I.ParentID = ?");
			cmd.AddParameter("RefType", CD);
			cmd.AddParameter("ParentID", folderID);
			hasCD = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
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
		return hasCD;
	}

	public void ResetSynchronizationTime(int folderID)
	{
		DBCommand cmd = null;
		try 
		{
			// Clears the folder's two synchronization timestamps. Errors are ignored.
			cmd = Connection.CreateDBCommand("UPDATE tsFolders SET SynchDateCS = NULL,SynchFolderSC = NULL " + 
				"WHERE ItemID = " + folderID);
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

	public bool HasConflictsOrDuplicates()
	{
		DBCommand cmd = null;
		// Counts references whose ReferenceID points to an item in folder 504 or 505, across all
		// folders.
		string sql= "SELECT count(*)\r\n                    FROM tsItems AS I1, tsReferences AS R,  tsItems AS I  \r\n                      WHERE I1.ItemID=R.ItemID AND R.ReferenceID = I.ItemID AND\r\n                    (I.ParentID=505 OR I.ParentID=504) ";
		bool hasCD = false;
		try 
		{
			cmd = Connection.CreateDBCommand(sql);
			hasCD = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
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
		return hasCD;
	}

		public int GetSynchronizablePrivateFoldersCount()
		{
			DBCommand cmd = null;
			try 
			{
				// Counts the tree rows joining the top-level "Private Folder" (ParentID 1) to
				// descendants with ClassID 3, then subtracts two. Example: five such rows give 3.
				// Errors give 0.
				string sql = "SELECT (Count(*) -2 )AS FolderCount FROM tsitems AS ip, tstree AS t, tsitems AS i WHERE (((ip.Name)='Private Folder') AND ((ip.ParentID)=1) AND ((t.AncestorID)=[ip].[itemid]) AND ((t.ItemID)=[i].[itemid]) AND ((i.ClassID)=3));";
				cmd = Connection.CreateDBCommand(sql);
				int hasCD = Convert.ToInt32(cmd.ExecuteScalar());
				return hasCD;
			} 
			catch (Exception ex) 
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.GetSynchronizablePrivateFoldersCount",ex);
				return 0;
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
	/// Stores the condition and clears LastResend. IsResendFolder and GetResendFolder still find
	/// the folder, because its condition is no longer null.
	/// </summary>
	public void WriteResendCondition(int folderID, string condition)
	{
		DBCommand cmd = null;
		try 
		{
			string sql = "UPDATE tsFolders SET ResendCondition = ?, LastResend = NULL WHERE ItemID = ?";
			cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("ResendCondition", condition);
			cmd.AddParameter("ItemID", folderID);
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.WriteResendCondition", ex);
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

	private DBCommand cmdWriteLastResend;
	private DBCommand Command_WriteLastResend
	{
		get 
		{
			// Each read creates a new command, with both parameters typed but still empty.
			// WriteLastResend fills them and then disposes the command through the field.
			string sql = "UPDATE tsFolders SET LastResend = ? WHERE ItemID = ?";
			cmdWriteLastResend =  Connection.CreateDBCommand(sql);
			cmdWriteLastResend.AddParameter("@LastResend", System.Data.DbType.DateTime);
			cmdWriteLastResend.AddParameter("@ItemID", System.Data.DbType.Int32);
			return this.cmdWriteLastResend;
		}
	}

	public void WriteLastResend(int folderID, DateTime lastResend)
	{
		try 
		{
			DBCommand cmd = Command_WriteLastResend;
			cmd.Parameter(0).Value = lastResend;
			cmd.Parameter(1).Value = folderID;
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.WriteLastResend", ex);
		} 
		finally 
		{
			if (cmdWriteLastResend != null) 
			{
			    cmdWriteLastResend.Dispose();
			    cmdWriteLastResend = null;
			}
		}
	}

	private DBCommand cmdResetResendConditionAndLastResend;
	private DBCommand Command_ResetResendConditionAndLastResend
	{
		get 
		{
			// Builds a new command on each read. ResetResendConditionAndLastResend fills the flag
			// and the ID and disposes it afterwards.
			string sql = "UPDATE tsFolders SET ResendCondition = NULL, LastResend = NULL, NoStartSyncAfterResend = ? WHERE ItemID = ?";
			cmdResetResendConditionAndLastResend =  Connection.CreateDBCommand(sql);
			cmdResetResendConditionAndLastResend.AddParameter("NoStartSyncAfterResend", System.Data.DbType.Boolean);
			cmdResetResendConditionAndLastResend.AddParameter("ItemID", System.Data.DbType.Int32);
			return this.cmdResetResendConditionAndLastResend;
		}
	}
	/// <summary>
	/// Clears both resend columns and sets NoStartSyncAfterResend to false. Unless
	/// SetLastResendForAllSynchFolders stamps the folder again, IsResendFolder and GetResendFolder
	/// stop selecting it.
	/// </summary>
	public void ResetResendConditionAndLastResend(int folderID)
	{
		try 
		{
			DBCommand cmd = Command_ResetResendConditionAndLastResend;
			cmd.Parameter(0).Value = false;
			cmd.Parameter(1).Value = folderID;
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.ResetResendConditionAndLastResend", ex);
		} 
		finally 
		{
			if (cmdResetResendConditionAndLastResend != null) 
			{
			    cmdResetResendConditionAndLastResend.Dispose();
			    cmdResetResendConditionAndLastResend = null;
			}
		}
	}

	/// <summary>
	/// Holds DBConnection.LockObject for the whole update. It stamps LastResend and sets
	/// NoStartSyncAfterResend to true on every synchronized folder that meets all of these
	/// conditions: it has no ResendCondition, it is neither of the two current folders (compared by
	/// ItemID and by entry/store pair), its LastResend is null or later than lastEventTime, and it
	/// lies below the top-level "Private Folder" but is not itself a direct child of item 1.
	/// </summary>
	public void SetLastResendForAllSynchFolders(DateTime lastEventTime, int CurrentResend1, string CurrentFolderEntryID, string CurrentFolderStoreID, int CurrentResend2, string  CurrentFolderEntryID2, string  CurrentFolderStoreID2)
	{
		lock(DBConnection.LockObject)
		{
		DBCommand cmd = null;
		try 
		{
			string sql = @"
                    UPDATE tsFolders 
                    SET LastResend = ?, 
						NoStartSyncAfterResend = ?
                    WHERE SynchOn = ?
					  AND ResendCondition IS NULL
                      AND ItemID <> ?
                      AND ItemID <> ? 
                      AND not (OlEntryID=? and OlStoreID=?)
                      AND not (OlEntryID=? and OlStoreID=?)
					  AND (LastResend IS NULL OR LastResend >?)
                      and tsFolders.ItemID in
(select tsFolders.ItemID from
(((tsFolders
inner join tsItems
	on (tsItems.ItemID = tsFolders.ItemID and tsItems.ParentID <> 1))
inner join tsTree T
	on (T.ItemID = tsFolders.ItemID))
inner join tsItems IPr
	on (T.AncestorID = IPr.ItemID and IPr.Name = 'Private Folder' and IPr.ParentID = 1)))";
			cmd =  Connection.CreateDBCommand(sql);

			// The ten parameters must follow the order of the "?" marks in the SQL. lastEventTime
			// is bound twice: once as the new value and once for the LastResend comparison.
			cmd.AddParameter("LastResend", lastEventTime);
			cmd.AddParameter("NoStartSyncAfterResend", true);
			cmd.AddParameter("SynchOn", true);
			cmd.AddParameter("ItemID1", CurrentResend1);
			cmd.AddParameter("ItemID2", CurrentResend2);
			cmd.AddParameter("OlEntryID", CurrentFolderEntryID);
			cmd.AddParameter("OlStoreID", CurrentFolderStoreID);
			cmd.AddParameter("OlEntryID2", CurrentFolderEntryID2);
			cmd.AddParameter("OlStoreID2", CurrentFolderStoreID2);
			cmd.AddParameter("LastResend1", lastEventTime);
			cmd.ExecuteNonQuery();
		} 
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.SetLastResendForAllPrivateFolders", ex);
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
	}

	/// <summary>
	/// Returns true for a synchronized folder that has either a resend condition or a LastResend.
	/// Errors give false.
	/// </summary>
	public bool IsResendFolder(int folderID)
	{
		DBCommand cmd = null;
		try
		{
			string sql = "SELECT Count(*) FROM tsFolders WHERE SynchOn = ? AND (ResendCondition IS NOT NULL OR LastResend IS NOT NULL) AND ItemID = ?";
			cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("SynchOn", true);
			cmd.AddParameter("ItemID", folderID);
			return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.IsResendFolder", ex);
			return false;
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
	/// Returns a single row describing a pending resend folder. It excludes the two current folders
	/// by ItemID and by entry/store pair, prefers the latest LastResend and breaks ties on
	/// SynchDateCS. It returns null on error.
	/// </summary>
	public ArrayList GetResendFolder(int CurrentResend1, string CurrentFolderEntryID, string CurrentFolderStoreID, int CurrentResend2, string CurrentFolderEntryID2, string CurrentFolderStoreID2)
	{
		DBCommand cmd = null;
		ArrayList resend = null;
		try
		{
			// The reader takes the first row of the order (SQLite has no TOP).
			string sql = @"
                    SELECT ItemID, OlEntryID, OlStoreID, ResendCondition, LastResend, NoStartSyncAfterResend 
                    FROM tsFolders 
                    WHERE SynchOn = ?
                      AND (ResendCondition IS NOT NULL OR LastResend IS NOT NULL)
                      AND ItemID <> ?
                      AND ItemID <> ? 
                      AND not (OlEntryID=? and OlStoreID=?)
                      AND not (OlEntryID=? and OlStoreID=?)
                    order by LastResend desc, SynchDateCS desc";
			cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("SynchOn", true);
			cmd.AddParameter("ItemID1", CurrentResend1);
			cmd.AddParameter("ItemID2", CurrentResend2);
			cmd.AddParameter("OlEntryID", CurrentFolderEntryID);
			cmd.AddParameter("OlStoreID", CurrentFolderStoreID);
			cmd.AddParameter("OlEntryID2", CurrentFolderEntryID2);
			cmd.AddParameter("OlStoreID2", CurrentFolderStoreID2);
			resend = cmd.ExecuteSingleRowReader();
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.GetResendFolder", ex);
			return null;
		}
		finally 
		{
			if (cmd != null) 
			{
				cmd.Dispose();
				cmd = null;
			}
		}
		return resend;
	}

	public DataTable GetResendErrorsList(int FolderID)
	{
		DBCommand cmd = null;
		try 
		{
			
			// Selects the folder's resend and create-in-Outlook errors whose retry time has
			// passed, adding the folder's Outlook entry ID as FolderEntryID.
			string sql = @"
							SELECT E.*, F.OlEntryID AS FolderEntryID 
							FROM tsErrorItems E left join tsFolders F on E.FolderID = F.ItemID 
							WHERE FolderID = ? 
								AND (E.ErrorType = ? OR E.ErrorType = ?) 
								AND E.DateToRetry < ? 
								ORDER BY ErrorType";
			cmd =  Connection.CreateDBCommand(sql);
			cmd.AddParameter("FolderID", FolderID);
			// Both type parameters share the name ErrorType. Only their position matters, because
			// the SQL uses "?" placeholders.
			cmd.AddParameter("ErrorType", ResendErrorNr);
			cmd.AddParameter("ErrorType", CreateInOutlookErrorNr);
			cmd.AddParameter("DateToRetry", System.DateTime.Now);
			DataTable dtfnf = new System.Data.DataTable();

			DataAdapterHelper.FillDataTable(dtfnf, cmd, Connection);
			return dtfnf;
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.GetResendErrorsList", ex);
			return null;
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

	string sqlSavedErrorsList;
	string SqlSavedErrorsList
	{
		get
		{
			if (this.sqlSavedErrorsList == null)
			{
				// Built once. Unlike GetResendErrorsList, it covers every folder and filters on a
				// single ErrorType, ordered by type and then by folder.
				this.sqlSavedErrorsList = "SELECT E.*, F.OlEntryID AS FolderEntryID FROM {0} E LEFT JOIN {1} F ON E.FolderID = F.ItemID WHERE (E.ErrorType = ?) AND (E.DateToRetry < ?) ORDER BY ErrorType, FolderID";
				this.sqlSavedErrorsList = string.Format(sqlSavedErrorsList, "tsErrorItems", "tsFolders");
			}
			return sqlSavedErrorsList;
		}
	}


	/// <summary>
	/// Returns true when an error row exists for the entry/store pair. A failed query also returns
	/// true, so callers treat it as if an error were recorded.
	/// </summary>
	public bool ErrorExists(string entryID, string storeID)
	{
		DBCommand cmd = null;
		try 
		{
			string sql = string.Format("SELECT COUNT(*) FROM {0} WHERE OlEntryID = ? AND OlStoreID = ?", "tsErrorItems");
			cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("OlEntryID", System.Data.DbType.String, entryID);
			cmd.AddParameter("OlStoreID", System.Data.DbType.String, storeID);
			int dtfnf = Convert.ToInt32(cmd.ExecuteScalar());
			return (dtfnf > 0);
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.ErrorExists", ex);
			return true;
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
	/// Returns every OlItemAddedNr error that is due for retry, or null on failure.
	/// </summary>
	public DataTable GetSavedErrorsList()
	{
		DBCommand cmd = null;
		try 
		{
			cmd =  Connection.CreateDBCommand(SqlSavedErrorsList);
			cmd.AddParameter("ErrorType", OlItemAddedNr);
			cmd.AddParameter("DateToRetry", System.DateTime.Now);
			DataTable dtfnf = new System.Data.DataTable();

			DataAdapterHelper.FillDataTable(dtfnf, cmd, Connection);
			return dtfnf;
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.GetSaveErrorsList", ex);
			return null;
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
	/// Error type codes stored in tsErrorItems.ErrorType. They are public static fields rather than
	/// constants, so a new value changes every later query and insert.
	/// </summary>
	public static int ResendErrorNr = 1;

	/// <summary>
	/// Adds an error keyed by ItemID, with TryCount 0, immediately due for retry.
	/// </summary>
	public void InsertCreateInOutlookError(int itemID, int folderID, string storeID)
	{
		DBCommand cmd = null;
		try
		{
			string sql = "INSERT INTO tsErrorItems (ItemID, FolderID, OlStoreID, ErrorType, TryCount, DateToRetry, LastErrorDate) VALUES (?, ?, ?, ?, ?, ?, ?)";
			cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("ItemID", itemID);
			cmd.AddParameter("FolderID", folderID);
			cmd.AddParameter("OlStoreID", storeID);
			cmd.AddParameter("ErrorType", CreateInOutlookErrorNr);
			cmd.AddParameter("TryCount", 0);
			cmd.AddParameter("DateToRetry", System.DateTime.Now);
			cmd.AddParameter("LastErrorDate", System.DateTime.Now);
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.InsertCreateInOutlookError", ex);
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

	public void UpdateCreateInOutlookError(int itemID, int folderID, string storeID)
	{
		DBCommand cmd = null;
		try 
		{
			// Adds TryCount minus ten hours to the current time to get the next retry. While the
			// count is small, the retry time falls about nine or ten hours in the past, so the row
			// stays due. From about ten tries on, each further failure pushes the retry roughly
			// one more hour into the future.
			string sql = @"
                    UPDATE tsErrorItems 
                    SET TryCount = TryCount+1, 
                        DateToRetry = DateAdd('h',TryCount-10,Now()), 
						LastErrorDate = Now(), 
						FolderID = ?, 
						OlStoreID = ? 
                    WHERE ItemID = ? AND ErrorType = ?";
			cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("FolderID", folderID);
			cmd.AddParameter("OlStoreID", storeID);
			cmd.AddParameter("ItemID", itemID);
			cmd.AddParameter("ErrorType", CreateInOutlookErrorNr);

			int res = cmd.ExecuteNonQuery();
			// No matching row means this item has no error recorded yet, so a new error row is
			// inserted with TryCount 0.
			if (res == 0)
			{
				this.InsertCreateInOutlookError(itemID, folderID, storeID);
			}
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.UpdateCreateInOutlookError", ex);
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

	public static int CreateInOutlookErrorNr = 2;
	public static int OlItemAddedNr = 3;

	private DBCommand cmdInsertResendError;
	private DBCommand Command_InsertResendError
	{
		get 
		{
			// Builds a new command on each read. It is keyed by OlEntryID and OlStoreID instead of
			// ItemID, and InsertResendError disposes it through the field.
			string sql = "INSERT INTO tsErrorItems (FolderID, OlEntryID, OlStoreID, ErrorType, TryCount, DateToRetry, LastErrorDate) VALUES (?, ?, ?, ?, ?, ?, ?)";
			cmdInsertResendError = Connection.CreateDBCommand(sql);
			cmdInsertResendError.AddParameter("FolderID", System.Data.DbType.Int32);
			cmdInsertResendError.AddParameter("OlEntryID", System.Data.DbType.String);
			cmdInsertResendError.AddParameter("OlStoreID", System.Data.DbType.String);
			cmdInsertResendError.AddParameter("ErrorType", System.Data.DbType.Int32);
			cmdInsertResendError.AddParameter("TryCount", System.Data.DbType.Int32);
			cmdInsertResendError.AddParameter("DateToRetry", System.Data.DbType.DateTime);
			cmdInsertResendError.AddParameter("LastErrorDate", System.Data.DbType.DateTime);
			return this.cmdInsertResendError;
		}
	}

	/// <summary>
	/// Fills the seven slots in the order of the column list, setting TryCount to 0 and making the
	/// row due for retry now.
	/// </summary>
	public void InsertResendError(string EntryID, string StoreID, int FolderID, int errNr)
	{
		try
		{
			DBCommand cmd = Command_InsertResendError;
			cmd.Parameter(0).Value = FolderID;
			cmd.Parameter(1).Value = EntryID;
			cmd.Parameter(2).Value = StoreID;
			cmd.Parameter(3).Value = errNr;
			cmd.Parameter(4).Value = 0;
			cmd.Parameter(5).Value = DateTime.Now;
			cmd.Parameter(6).Value = DateTime.Now;
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.InsertResendError", ex);
		}
		finally 
		{
			if (cmdInsertResendError != null) 
			{
			    cmdInsertResendError.Dispose();
			    cmdInsertResendError = null;
			}
		}

	}

	private DBCommand cmdUpdateResendError;
	private DBCommand Command_UpdateResendError
	{
		get 
		{
				// Matches rows by entry and store only, so it updates and retypes an existing row
				// of any ErrorType for that pair.
				string sql = "UPDATE tsErrorItems " 
					+ "SET TryCount = TryCount+1, "
					+ "DateToRetry = DateAdd('h',TryCount-10,Now()), "
					+ "LastErrorDate = Now(), "
					+ "FolderID = ?, "
					+ "ErrorType = ? "
					+ "WHERE OlEntryID = ? "
					+ "AND OlStoreID = ?";
			cmdUpdateResendError = Connection.CreateDBCommand(sql);
			cmdUpdateResendError.AddParameter("FolderID", System.Data.DbType.Int32);
			cmdUpdateResendError.AddParameter("ErrorType", System.Data.DbType.Int32);
			cmdUpdateResendError.AddParameter("OlEntryID", System.Data.DbType.String);
			cmdUpdateResendError.AddParameter("OlStoreID", System.Data.DbType.String);
			return this.cmdUpdateResendError;
		}
	}

	/// <summary>
	/// Uses the same update-then-insert pattern as UpdateCreateInOutlookError. InsertResendError
	/// builds and disposes its own command, while this method's finally disposes the update
	/// command.
	/// </summary>
	public void UpdateResendError(string entryID, string storeID, int folderID, int errNr)
	{
		try
		{
			DBCommand cmd = Command_UpdateResendError;
			cmd.Parameter(0).Value = folderID;
			cmd.Parameter(1).Value = errNr;
			cmd.Parameter(2).Value = entryID;
			cmd.Parameter(3).Value = storeID;
			int res = cmd.ExecuteNonQuery();
			if (res == 0)
			{
				this.InsertResendError(entryID, storeID, folderID, errNr);
			}
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.UpdateResendError", ex);
		}
		finally 
		{
			if (cmdUpdateResendError != null) 
			{
			    cmdUpdateResendError.Dispose();
			    cmdUpdateResendError = null;
			}
		}

	}

	/// <summary>
	/// Removes every error row of any type for the Outlook entry/store pair.
	/// </summary>
	public void DeleteResendError(string EntryID, string StoreID)
	{
		DBCommand cmd = null;
		try
		{
			string sql = "DELETE FROM tsErrorItems WHERE OlEntryID = ? AND OlStoreID = ?";
			cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("OlEntryID", EntryID);
			cmd.AddParameter("OlStoreID", StoreID);
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.DeleteResendError/EntryID,StoreID", ex);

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
	/// Removes every error row recorded for the local item ID.
	/// </summary>
	public void DeleteResendError(int ItemID)
	{
		DBCommand cmd = null;
		try 
		{
			string sql = "DELETE FROM tsErrorItems WHERE ItemID = ?";
			cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("ItemID", ItemID);
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.DeleteResendError/itemID", ex);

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
	/// Removes all error rows recorded for the folder.
	/// </summary>
	public void CancelResendErrors(int FolderID)
	{
		DBCommand cmd = null;
		try 
		{
			string sql = "DELETE FROM tsErrorItems WHERE FolderID = ?";
			cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("FolderID", FolderID);
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex) 
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.CancelResendErrors", ex);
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

	public void DeleteOldErrors()
	{
		DBCommand cmd = null;
		try 
		{
			// Deletes errors for folders that are no longer synchronized. A row with a null
			// FolderID is kept while at least one synchronized folder exists, because NOT IN over
			// a non-empty list yields unknown for null.
			string sql = "DELETE FROM tsErrorItems WHERE FolderID NOT IN (select F.ItemID from tsFolders F where F.SynchOn = ?)";
			cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("SynchOn", true);
			cmd.ExecuteNonQuery();
		} catch (Exception ex)
		{
			TSLogger.LogError("TeamServer.Client.OutlookItems.OlFolderAdapter.DeleteOldErrors", ex);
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
	#endregion

	}
}
