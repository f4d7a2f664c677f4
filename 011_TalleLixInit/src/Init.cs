/*
 * Builds a user's local folder database and Outlook store from the folder tree on the server.
 * InitializeDatabase first resets the client settings to fixed defaults, then fills the static
 * adapters and MAPI namespace. It creates the public and private root folders locally, copies the
 * private subtree, and replaces the "OutShare Folders" PST store with a fresh one. It then mirrors
 * the public subtree into that store, and CreateChildFolders walks each subtree depth-first
 * through CreateFolder and CreateOutlookFolder. Those helpers read the static fields, so they only
 * work while InitializeDatabase has them set, and the namespace is logged off and cleared when it
 * finishes.
 */
using System;
using System.IO;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using TeamServer.Interfaces;
using TeamServer.Client.SDK;
using TeamServer.Client.OutlookItems;
using TSFolder = TeamServer.Classes.TSFolder;
using TeamServer.Data;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Logger;
using TeamServer.Configuration;
using Outlook = OutlookProvider;
using TalleLix.Common;
using OutShare.OlItems.Common;
using System.Windows.Forms;

namespace TalleLix.Init
{
	public class Init
	{
		/// <summary>
		/// Shared state for one initialization run: InitializeDatabase assigns these fields before
		/// any helper that reads them is called, and CreateFolder, CreateOutlookFolder and
		/// GetFolder all depend on them.
		/// </summary>
		static TSSession session;
		static IFolderAdapter remoteFolderAdapter;
		static IFolderAdapter localFolderAdapter;
		static OlFolderAdapter olFolderAdapter;
		static Outlook.NameSpace olNS;

		/// <summary>
		/// Writes one folder to the local database. Returns without doing anything for a null
		/// folder or an empty tsItems table. If a folder of the same name already exists under
		/// parentID with the same ID, it is only re-saved as modified (with forceSynch's SynchOn,
		/// and as submitted data, not a local change). If it exists with a
		/// different ID, it is deleted and the folder is inserted again as new.
		/// </summary>
		private static void CreateFolder(TSFolder source, int parentID, bool forceSynch, bool isPublicFolder)
		{
			if (source == null)
				return;

			DataTable sourceItems = source.DataSet.Tables["tsItems"];
			if (sourceItems.Rows.Count == 0)
				return;
			// The column is added when missing so that the assignment to the first row below
			// cannot fail on an unknown column.
			if (!sourceItems.Columns.Contains("_SC"))
				sourceItems.Columns.Add("_SC");
			sourceItems.Rows[0]["_SC"] = true;
			// Pointing the folder at the local adapter makes the Save calls and SetPermissions
			// below write to the local database rather than the server.
			source.DataAdapter = localFolderAdapter;
            if (forceSynch)
                source.DataTable.Rows[0]["SynchOn"] = true;

			// A result of 0 is treated as "no folder with this name under parentID".
			int folderID = localFolderAdapter.Exists(parentID, source.ItemName, 3);
			if (folderID != 0)
				if (folderID == source.ItemID)
				{
					//that folder already exists, create task item has already been invoked 
					//and the folder inself has been created.
					//The server's data is stored as submitted, not as a local change to send.
					source.SetAsSubmitted();
					source.SetModified();
					source.Save();
					// This early return also skips the permission and public-folder date updates
					// below, since the folder was written on an earlier pass.
					return;
				}
				else
					//delete the folder and associated item.
					localFolderAdapter.Delete(folderID);
			
			source.SetNew();
			try {
				source.Save();
			} catch (Exception ex) {
				TSLogger.LogError("Init.InitDatabase.CreateFolder (" + source.ItemID + ") " + source.ItemName, ex);
			}
			source.DataAdapter.SetPermissions(TSSession.CurrentSession.CurrentUserID,
				source.ItemID, source.AccessMask);

			if (isPublicFolder)
			{
				//update the dates if public folder
				DateTime yesterDay = DateTime.Now.AddDays(-3);
				// The time part is dropped, so 14:20 on day D becomes 00:00 on day D-3, and all
				// four sync dates get that value.
				DateTime lastSyncDate = new DateTime(yesterDay.Year, yesterDay.Month, yesterDay.Day);
				// The "?" placeholders bind by position, so the AddParameter calls below must stay
				// in the same order as the SET list followed by the WHERE value.
				string sql = "UPDATE tsFolders" +
					" SET SynchDateSC = ?, SynchDateCS = ?, SynchFolderSC = ?, LastResend = ? WHERE ItemID = ?";
				using (DBConnection cn = DBConnection.CreateConnection()) {
					DBCommand command = null;
					try {
						command = cn.CreateDBCommand(sql);
						command.AddParameter("SynchDateSC", DbType.DateTime, lastSyncDate);
						command.AddParameter("SynchDateCS", DbType.DateTime, lastSyncDate);
						command.AddParameter("SynchFolderSC", DbType.DateTime, lastSyncDate);
						command.AddParameter("LastResend", DbType.DateTime, lastSyncDate);
						command.AddParameter("ItemID", DbType.Int32, source.ItemID);
						command.ExecuteNonQuery();
					}
					catch (Exception ex) {
						// A failed date update is logged and the folder row already saved is kept.
						TSLogger.LogError("Init.InitDatabase.CreateFolder [update dates] (" + source.ItemID + ") " + source.ItemName, ex);
					}
					finally {
						if (command != null) { 
							command.Dispose(); 
							command = null; 
						}
					}
				}
			}
		}

		/// <summary>
		/// Overwrites the stored client settings with fixed values and persists them with Save, so
		/// every initialization discards earlier user choices.
		/// </summary>
		public static void SettingsToDefaults()
		{
			ClassFactory.OnlineSubmit = false;
			OutShareSettings.SynchronizationPeriod = 15;
			OutShareSettings.SynchronizeDataType = OutShareSettings.SynchronizeData.SelecteByRule;
			OutShareSettings.ConflictsAutoResolve = true;
			OutShareSettings.ConflictsResolveType = OutShareSettings.ResolveType.ClientLose;
			OutShareSettings.ConflictsReplaceEmpty = true;
			OutShareSettings.DuplicatesAutoResolve = true;
			OutShareSettings.DuplicatesResolveType = OutShareSettings.ResolveType.ServerLose;
			OutShareSettings.DuplicatesReplaceEmpty = true;
			OutShareSettings.ConnectionMode = true;
			OutShareSettings.ReconnectionPeriod = 15;
			OutShareSettings.PromtOnDisconnect = true;
			OutShareSettings.TryToReconnect = true;
			OutShareSettings.DeactivateWithOutlook = false;
			OutShareSettings.ActivateWithWindows = true;
			OutShareSettings.WaitBeforeSynch = true;
			OutShareSettings.MinutesBeforeStart = 3;
			OutShareSettings.AutoSynch = false;
			OutShareSettings.Save();
		}

		/// <summary>
		/// Returns true only when both trees and the PST store are in place; a null session, a
		/// missing private folder, a failed store or any other exception gives false. The settings
		/// are reset even when the session is null.
		/// </summary>
		public static bool InitializeDatabase(TSSession _session)
		{
			TSFolder publicFolder = null;
			TSFolder privateFolder = null;
			TSFolder outSHareFolder = null;

			try {
				Progress.ShowProgressBar("InitializeDatabase", "Database initializing...");

				SettingsToDefaults();
				if (_session == null)
					return false;
				session = _session;

				// The "as" casts give null for an adapter of another type, and the first call on
				// it then throws into the outer catch, which returns false.
				remoteFolderAdapter = ClassFactory.GetRemoteDataAdapter(3) as IFolderAdapter;
				localFolderAdapter = ClassFactory.GetLocalDataAdapter(3) as IFolderAdapter;
				olFolderAdapter = new OlFolderAdapter();
				// The server's public folder ID becomes the ItemID of the local "Public Folders"
				// root, and its subtree is fetched by the same ID further down.
				int outShareFolderID = remoteFolderAdapter.GetPublicFolderID();

				//create Private Folder
				DataSet privateFolderData = remoteFolderAdapter.GetPrivateFolder();
				if (privateFolderData == null || privateFolderData.Tables["tsItems"].Rows.Count == 0)
					throw new SystemException("Private Folder not found on Server");
				int privateFolderID = Convert.ToInt32(privateFolderData.Tables["tsItems"].Rows[0]["ItemID"]);

				// The whole private subtree comes back in one DataSet, and CreateChildFolders
				// finds each level in it by ParentID.
				DataSet privateFolderChild = remoteFolderAdapter.GetFoldersRecursive(privateFolderID);

				//fill local database with data even when local data is disabled
				//particularly when it is in offline mode where the local database is switched off
				ClassFactory.UseLocalData = true;
				// The finally block below sets Online back to true on every exit, while
				// UseLocalData stays true.
				ClassFactory.Online = false;			//switch off online mode
				try {
					//create root folders
					publicFolder = new TSFolder(1);
					DataTable publicFolders = publicFolder.DataSet.Tables["tsItems"];
					// The column is added when missing so the effective permission can be stored
					// on the new row.
					if (!publicFolders.Columns.Contains("AccessMask"))
						publicFolders.Columns.Add("AccessMask", typeof(int));
					publicFolder.New();
					publicFolders.Rows[0]["ItemID"] = outShareFolderID;
					publicFolder.ItemName = "Public Folders";
					publicFolders.Rows[0]["AccessMask"] = remoteFolderAdapter.GetEffectivePermissions(session.CurrentUserID,
						outShareFolderID);
					// Parent 1 with forceSynch and isPublicFolder set, so this root is marked
					// SynchOn and gets the back-dated sync dates.
					CreateFolder(publicFolder, 1, true, true);

					privateFolder = new TSFolder(1);
					DataTable privateFolders = privateFolder.DataSet.Tables["tsItems"];
					privateFolder.New();
					privateFolders.Rows[0]["ItemID"] = privateFolderID;
					privateFolder.ItemName = "Private Folder";
					CreateFolder(privateFolder, 1, false, false);

					//access outlook
			        Outlook.Application olApp = new Outlook.Application();
			        olNS = olApp.GetNamespace("MAPI");
		            TSLogger.Logger.Log("OutShare.Init::Init::InitializeDatabase(): MOM version " + olApp.Version);
		            TSLogger.Logger.Log("MOM log location is: " + olApp.LogLocation);
		            TSLogger.Logger.Log("MOM log max size is: " + olApp.LogSize);

                    TSLogger.LogData("OutShare.Init::Init::InitializeDatabase()", "Start logon to Outlook Namespace");
					// The last argument comes from the "LogonToNewMapiSession" setting, defaulting
					// to "true"; a value Convert.ToBoolean cannot parse throws into the outer
					// catch.
					olNS.Logon(Missing.Value, Missing.Value, false, Convert.ToBoolean(TSSettings.GetValue("LogonToNewMapiSession", "true")));
                    TSLogger.LogData("OutShare.Init::Init::InitializeDatabase()", "End logon to Outlook Namespace");
					
					//update private folder data
					CreateChildFolders(privateFolder, null, privateFolderChild, false, false);

					//create outlook folder .pst delete 
					Outlook.MAPIFolder outShareFolder = null;
					Outlook.Folders folders = null;
					try {
						folders = olNS.Folders;
                        int folderIndex = 1;
                        foreach (Outlook.MAPIFolder fld in folders)
                            TSLogger.LogData("OutShare.Init::Init::InitializeDatabase() - Before PST adding",
                                String.Format("PST #{0} of {1}: {2}", folderIndex++, folders.Count, fld.Name));
						// An existing "OutShare Folders" store is removed so that a new PST is
						// added below; a failed removal is only logged.
						outShareFolder = GetFolder(folders, "OutShare Folders");
						Dispose(folders);
						folders = null;

						if (outShareFolder != null)
						{
                            TSLogger.LogData("OutShare.Init::Init::InitializeDatabase() -        PST deleting", " PST name: " + outShareFolder.Name);
                            try {
                                olNS.RemoveStore(outShareFolder);
                            } catch (Exception ex) {
                                TSLogger.LogError("OutShare.Init::Init::InitializeDatabase(): Failed to remove database.", ex);
                            }
							Dispose(outShareFolder);
							outShareFolder = null;
						}

					//create outlook folder and .pst
						 string pstPath = Path.Combine(OutShareSettings.PSTDir, "outshare" + TSSession.CurrentSession.CurrentUserID + ".pst");

						TSLogger.LogData("OutShare.Init::Init::InitializeDatabase()", "PST path: " + pstPath);
						//AddPST
						try {
							TSLogger.LogData("OutShare.Init::Init::InitializeDatabase()", "Add PST, try 1...");
							// Up to three ways of adding the store are tried in turn, and after
							// each one the top-level folders are re-read and the next way runs
							// only if the store still cannot be found.
							olNS.AddStoreRDO(pstPath, Outlook.OlStoreType.olStoreDefault, "OutShare Folders");
						}
						catch (Exception ex) {
							TSLogger.LogError("OutShare.Init::Init::InitializeDatabase()/AddStoreRDO", ex);
						}
                        folders = olNS.Folders;
						outShareFolder = GetFolder(folders, "OutShare Folders");
						if (outShareFolder == null) {
                            //AddPST (second interface)
							try {
								TSLogger.LogData("OutShare.Init::Init::InitializeDatabase()", "Add PST, try 2...");
								olNS.AddStore(pstPath);
							}
                            catch (Exception ex) {
                                TSLogger.LogError("OutShare.Init::Init::InitializeDatabase()/olNS.AddStore", ex);
                            }
							Dispose(folders);
							folders = null;
                            folders = olNS.Folders;
							outShareFolder = GetFolder(folders, "OutShare Folders");
						}
						if (outShareFolder == null) 
						{
                            //AddPST (third interface)
							try {
								TSLogger.LogData("OutShare.Init::Init::InitializeDatabase()", "Add PST, try 3...");
								OutlookNativeProvider.PSTManage.AddStore(pstPath, "OutShare Folders");
							}
                            catch (Exception ex) {
                                TSLogger.LogError("OutShare.Init::Init::InitializeDatabase()/OutlookNativeProvider.PSTManage.AddStore", ex);
                            }
							Dispose(folders);
							folders = null;
							// Pending window messages are processed before the folders are read
							// again.
							System.Windows.Forms.Application.DoEvents();
                            folders = olNS.Folders;
							outShareFolder = GetFolder(folders, "OutShare Folders");
						}
						if (outShareFolder == null)
							throw new Exception ("Cannot Find Outshare Folder in olNS.Folders");
                        folderIndex = 1;
                        foreach (Outlook.MAPIFolder fld in folders)
                            TSLogger.LogData("OutShare.Init::Init::InitializeDatabase() - After  PST adding",
                                String.Format("PST #{0} of {1}: {2}", folderIndex++, folders.Count, fld.Name));

					}
					catch (Exception exc)
					{
						TSLogger.LogError("OutShare.Init::Init::InitializeDatabase()", exc);
						// Returning here still runs both finally blocks, so Online is restored and
						// Outlook is logged off.
						MessageBox.Show("Can not initialize OutShare Folders: .pst file is missing.");
                        return false;
					}
					finally
					{
						if (folders != null)
						{
							Dispose(folders);
							folders = null;
						}
					}
					
					//update dates for public folder
					Outlook.MAPIFolder publicOutlookFolder = CreateOutlookFolder(publicFolder, outShareFolder);
					DataSet outShareChildFolders = remoteFolderAdapter.GetFoldersRecursive(outShareFolderID);
					CreateChildFolders(publicFolder, publicOutlookFolder, outShareChildFolders, true, true);

					//update store id
					outSHareFolder = new TSFolder(1);
					outSHareFolder.Read(503);
					// Finds or adds a child of the PST root with this item's name and records that
					// Outlook folder's EntryID and StoreID on the local item.
					Outlook.MAPIFolder store = CreateOutlookFolder(outSHareFolder, outShareFolder);

					Dispose(store);
					store = null;
					Dispose(publicOutlookFolder);
					publicOutlookFolder = null;
					Dispose(outShareFolder);
					outShareFolder = null;
				}
				finally
				{
					ClassFactory.Online = true;
				}
				return true;
			}
			catch (Exception exc) {
				TSLogger.LogError("OutShare.Init::Init::InitializeDatabase()", exc);
				return false;
			}
			finally
			{
				if (publicFolder != null) {
					publicFolder.Dispose();
					publicFolder = null;
				}	
				if (privateFolder != null) {
					privateFolder.Dispose();
					privateFolder = null;
				}	
				if (outSHareFolder != null) {
					outSHareFolder.Dispose();
					outSHareFolder = null;
				}	

				try {
				    TSLogger.LogData("OutShare.Init::Init::InitializeDatabase()", "Start Logoff...");
					// If the failure came before olNS was assigned, this throws and is only logged
					// by the catch below.
					olNS.Logoff();
				    TSLogger.LogData("OutShare.Init::Init::InitializeDatabase()", "End Logoff.");
					olNS.Dispose();
					olNS = null;
				}
				catch (Exception ex) {
					TSLogger.LogError("OutShare.Init::Init::InitializeDatabase()/Logoff()", ex);
				}
				try {
					// Any error while hiding the progress bar is ignored so it cannot mask the
					// result.
					Progress.HideProgressBar("InitializeDatabase");
				}
				catch  {
				}
			}
		}

		/// <summary>
		/// Walks the top-level collection with GetFirst/GetNext and releases each folder that does
		/// not match. The match is returned to the caller, who must Dispose it, and null means no
		/// folder had that name.
		/// </summary>
		private static Outlook.MAPIFolder GetFolder(Outlook.Folders folders, string folderName)
		{
			Outlook.MAPIFolder result = folders.GetFirst();
			while (result != null)
			{
				if (result.Name == folderName) 
					return result;

				if (result != null) 
					Dispose(result);
				result = null;

				result = folders.GetNext();
			}

			return null;
		}

		/// <summary>
		/// Calls ReleaseComObject until the count reaches 0, so the wrapper is fully released and
		/// any other variable still holding it can no longer be used. Null and non-COM objects are
		/// ignored, and release errors are swallowed.
		/// </summary>
		private static void Dispose(object o)
		{
			int count = 0;
			if (o == null) return;
			try
			{
				if (Marshal.IsComObject(o)) 
					do 
					{
						count = Marshal.ReleaseComObject(o);
					} while (count > 0);
			} 
			catch (Exception)
			{
			}
		}



		/// <summary>
		/// Depth-first copy of one subtree. Each matching row is imported into the same TSFolder,
		/// saved locally under the current parent, mirrored in Outlook, and then used as the parent
		/// for the next level.
		/// </summary>
		private static void CreateChildFolders(TSFolder folder, 
			Outlook.MAPIFolder parent,
			DataSet folders, bool forceSynch, bool isPublicFolder)
		{
			try
			{
				// The ID is captured before the loop because ImportData overwrites the folder.
				// With rows (10, parent 5) and (11, parent 10), a call for 5 imports 10 and
				// recurses, leaving the folder holding 11 while the loop continues to filter on 5.
				int folderID = folder.ItemID;
				DataRow[] childFolders = folders.Tables["tsItems"].Select("ParentID = " + folderID);
				Outlook.MAPIFolder outlookFolder;
				foreach (DataRow folderRow in childFolders)
				{
					folder.ImportData(folderRow);
					CreateFolder(folder, folderID, forceSynch, isPublicFolder);
					outlookFolder = CreateOutlookFolder(folder, parent);
					CreateChildFolders(folder, outlookFolder, folders, forceSynch, isPublicFolder);

					if (outlookFolder != null)
						Dispose(outlookFolder);
					outlookFolder = null;
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// With no parent, the folder maps to the root of the default store, taken as the Inbox's
		/// parent. Otherwise an existing child with the same name is reused, and only when none
		/// exists is a new one added. In every case the local item's EntryID and StoreID are linked
		/// to the mail folder. If Folders.Add fails the exception is passed on, and the caller must
		/// Dispose the result.
		/// </summary>
		private static Outlook.MAPIFolder CreateOutlookFolder(TSFolder folder, Outlook.MAPIFolder parent)
		{
            try {
                Outlook.MAPIFolder folderX = null;
                Outlook.MAPIFolder childFolder = null;

                if (parent == null) {
                    folderX = olNS.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                    childFolder = (Outlook.MAPIFolder)folderX.Parent;
                    Dispose(folderX);
                    folderX = null;
                }
                else {
                    Outlook.Folders childFolders = parent.Folders;
                    childFolder = childFolders.GetFirst();
                    while (childFolder != null) {
                        if (childFolder.Name == folder.ItemName) {
                            // A same-named child is linked and returned at once, skipping the
                            // creation path below.
                            olFolderAdapter.SetEntryIDAndStoreID(folder.ItemID, childFolder.EntryID,
                                childFolder.StoreID);
                            return childFolder;
                        }
                        childFolder = childFolders.GetNext();
                    }

                    if (childFolder == null) {
                        OlFolderType folderType;
                        // Without a "FolderType" custom property the new folder is created as an
                        // items folder; otherwise the stored integer is cast to OlFolderType.
                        if (folder.CustomProperties["FolderType"] == null)
                            folderType = OlFolderType.ItemsFolder;
                        else
                            folderType = (OlFolderType)Convert.ToInt32(folder.CustomProperties["FolderType"]);

                        try {
                            childFolder = parent.Folders.Add(folder.ItemName, OlFolder.ConvertFolderType(folderType));
                        }
                        catch { throw; }
                    }
                }
                if (childFolder != null) {
                    olFolderAdapter.SetEntryIDAndStoreID(folder.ItemID, childFolder.EntryID,
                        childFolder.StoreID);
                }
                else {
                    // Reached only when no Outlook folder was obtained, and the caller then
                    // receives null.
                    TSLogger.LogData("Outshare Init CreateOutlookFolder()", "return null, folder.ItemName = " + folder.ItemName);
                }

                return childFolder;
            }
            catch (Exception ex) {
                // The error is logged with the item name and then passed on to the caller.
                TSLogger.LogError("Outshare Init CreateOutlookFolder(), folder.ItemName = " + folder.ItemName, ex);
                throw ex;
            }         
		}  
	}
}
