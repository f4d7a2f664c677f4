/*
 * Keeps one lazily created shared object that holds an OutlookProvider application and MAPI
 * namespace logged on to a dedicated profile, plus a shareLite session created on demand. The
 * accessors test the live objects by reading folder counts and rebuild them when that read throws.
 * UpdateItemWithBinary ties the pieces together: it finds which columns changed between two
 * DataSets, rebuilds the item from its stored binary, sets the changed properties through the
 * namespace, and writes the fresh binary back into the new DataSet before sending it to the remote
 * adapter. lockInstance serializes creation of the shared object and the namespace health check.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Data;
using OutlookProvider;
using shareLite;
using ProfMan;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;
using TeamServer.Utils;
using TeamServer.Logger;
using TeamServer.Configuration;

namespace TeamServer.Client.OutlookItems
{
	public class OdSessionBin
	{		
		/// <summary>
		/// Display name given to the store that InitOutlook adds when the logged-on namespace shows
		/// no folders.
		/// </summary>
		private const string storeDisplayName = "PST file for 4TES";

		#region Singleton
			/// <summary>
			/// Volatile so that the unlocked null check in Instance sees a fully published
			/// reference.
			/// </summary>
			private static volatile OdSessionBin instance = null;
			private static object lockInstance = new object();
			public static bool Initialized
			{
				get
				{
					return (instance != null);
				}
			}
			/// <summary>
			/// Double-checked creation: the outer check skips the lock on the common path, and the
			/// inner check stops two threads from both constructing. The constructor does nothing,
			/// so the application only starts when CheckOutlook finds olNS null.
			/// </summary>
			public static OdSessionBin Instance
			{  
				get  
				{  
					if(instance == null) 
					{
						lock(lockInstance)
						{
							if(instance == null)
							{
								instance = new OdSessionBin();
							}
						}
					}
					return instance;  
				}  
			}
			/// <summary>
			/// Only drops the reference under the lock, and the next Instance read builds a fresh,
			/// empty object; false is returned only if that assignment or the logging throws.
			/// </summary>
			public static bool CloseInstance(bool silently, int waitSecs)
			{
				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::CloseInstance","Begin");
				try
				{
					lock(lockInstance)
					{
						instance = null;
					}
					return true;
				}
				catch(Exception ex)
				{
					TSLogger.LogError("TeamServer.Client.OutlookItems.OdSessionBin::CloseInstance",ex);
				}
				return false;
			}
		#endregion
		
		#region Construct
		public OdSessionBin()
		{
			
		}
		#endregion


		#region Shared Properties---------------------------------------	
		private OutlookProvider.Application olApp = null;
		private OutlookProvider.NameSpace olNS = null;
		/// <summary>
		/// Major version read from the registry, or 9 when the lookup fails.
		/// </summary>
		private int outlookVer;
		protected ProfMan.Profile MAPIProfile = null;
		private string PSTPath;

		private Library library = null;
		private OdShareLiteBin olDataEvents=null;
		private Session2 session = null;
		


		/// <summary>
		/// Creates the session if needed, then reads Folders.Count as a liveness probe; if that
		/// read throws, the old session is released and a new logon is made.
		/// </summary>
		public Session2 Session 
		{
			get
			{
				if(session == null)
				{
					InitializeShareLite();
				}
				
				try
				{
					int cnt = session.Folders.Count;
				}
				catch
				{
					Dispose(session);
					session=null;
					InitializeShareLite(); 
				}
				return session; 
			}
		} 
       
		/// <summary>
		/// Runs no health check, so this stays null until OlNS or CheckOutlook has initialized the
		/// instance.
		/// </summary>
		public static OutlookProvider.Application OlApp
		{
			get{return Instance.olApp;}
		}
		/// <summary>
		/// CheckOutlook takes the same lock again, which is allowed because Monitor locks are
		/// reentrant for the owning thread.
		/// </summary>
		public static OutlookProvider.NameSpace OlNS
		{
			get
			{
				lock(lockInstance)
				{
					CheckOutlook();
				}
				return Instance.olNS;
			}
		}
		/// <summary>
		/// On a freshly constructed instance olNS is null, so the first call always lands in the
		/// catch and starts the application. The catch clears the old object, nulls the singleton,
		/// and then Instance builds a new object on which InitOutlook runs.
		/// </summary>
		public static void CheckOutlook()
		{
			lock(lockInstance)
			{
				try
				{
					if(Instance.olNS==null)
					{
						throw new Exception("Instance.olNS - Namespace is null");
					}
					
					// Both reads are probes: their results are discarded, and only whether they
					// throw matters.
					bool check = (Instance.olNS.Folders.Count == 0);
					check = (Instance.olNS.Application == null);
				}
				catch(Exception ex)
				{
					TSLogger.LogError("TeamServer.Client.OutlookItems.OdSessionBin::CheckOutlook - getting OlNS.Application", ex);
					Instance.ClearData();
					instance=null;
					Instance.InitOutlook();
				}
			}
		}
		/// <summary>
		/// The CurVer default value has the form "Outlook.Application.N"; removing the prefix
		/// leaves N. For example, "Outlook.Application.12" gives 12. Any failure falls through to
		/// 9.
		/// </summary>
		private static int GetOutlookVersionRegistry()
		{
			try
			{
				Microsoft.Win32.RegistryKey subRoot = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey ("Outlook.Application\\CurVer");
				int ver= Convert.ToInt32(subRoot.GetValue("",true).ToString().Replace("Outlook.Application.",""));
				subRoot.Close ();

				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::GetOutlookVersionRegistry","OutlookProvider: MOM mode. Outlook version " + ver.ToString());
				return ver;
			}
			catch(Exception ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OdSessionBin::GetOutlookVersionRegistry()",ex);
			}
			// Default value = Oulook 2000
			return 9;
		}

		/// <summary>
		/// The order matters: GetMAPIProfile sets PSTPath, so the store can only be added after it
		/// runs. Every error is logged and swallowed, which can leave olNS set but not logged on.
		/// </summary>
		private void InitOutlook()
		{
			try
			{
				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::InitOutlook","Before Init Outlook");
				olApp=new OutlookProvider.Application();
				olNS = olApp.GetNamespace("MAPI");

				outlookVer=GetOutlookVersionRegistry();

				TSLogger.Logger.Log("OutlookProvider: MOM mode. MOM version " + olApp.Version);
				TSLogger.Logger.Log("outlookVer: " + outlookVer);
				TSLogger.Logger.Log("----------------------------------------------------------------");

				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::InitOutlook()","Start logon to Outlook Namespace");

				MAPIProfile = GetMAPIProfile();
				// If GetMAPIProfile returned null, reading Name throws here, and the outer catch
				// handles it.
				olNS.Logon(MAPIProfile.Name,System.Reflection.Missing.Value,false,true);

				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::InitOutlook()","End logon to Outlook Namespace");

				try
				{
					// An empty folder list, or a count read that throws, both lead to adding the
					// PST store below.
					if(olNS.Folders.Count==0)
					{
						throw new Exception("olNS.Folders.Count = 0");
					}
				}
				catch(Exception ex)
				{
					TSLogger.LogError("TeamServer.Client.OutlookItems.OdSessionBin::InitOutlook",ex);

					olNS.AddStoreRDO(PSTPath,2,storeDisplayName);
					TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::InitOutlook","Store added.");
				}
					
				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::InitOutlook","Init Outlook OK");
			}
			catch(Exception ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OdSessionBin::InitOutlook",ex);
			}
		}
			
		/// <summary>
		/// Builds the PST path under the common application data folder, then looks up the named
		/// profile through the indexer. If the indexer throws, the profile is added instead. Any
		/// other error returns null. The method is virtual, so a subclass can supply a different
		/// profile.
		/// </summary>
		protected virtual ProfMan.Profile GetMAPIProfile()
		{
			try
			{
				PSTPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				PSTPath = Path.Combine(PSTPath,"braveBex");
				PSTPath = Path.Combine(PSTPath,"4TES-Binary.pst");
				
				Profile MAPIProfile;
				Profiles profiles= new ProfilesClass ();
				try
				{
					MAPIProfile=(Profile)profiles["PST Profile for 4TES"];
				}
				catch
				{
					MAPIProfile=profiles.Add("PST Profile for 4TES",false,false,0);
					TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::GetMAPIProfile()",
						String.Format("Profile '{0}' added.",
						"PST Profile for 4TES"));
				}

				return MAPIProfile;
			}
			catch(Exception ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OdSessionBin::GetMAPIProfile()",ex);
			}
			return null;
		}

		/// <summary>
		/// Does nothing while a session exists. Each logon increments Functions.ShareliteLogins,
		/// and DisposeShareLite decrements it.
		/// </summary>
		public void InitializeShareLite()
		{
			if(session == null)
			{

				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::InitializeShareLite",
					"Before InitializeShareLite");

				olDataEvents = new OdShareLiteBin();
				library = new LibraryClass();
				session = library.Logon(olDataEvents);
				Functions.ShareliteLogins++;

				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::InitializeShareLite",
					"InitializeShareLite OK");
			}
		}
		
		#endregion
		
		#region Public Methods------------------------------------------

		/// <summary>
		/// Drops references without logging off or disposing them. olNS is left as it is.
		/// </summary>
		public void ClearData()
		{
			olApp=null;
			MAPIProfile = null;
			library=null;
			olDataEvents=null;
			session=null;
		}
		
		/// <summary>
		/// Choose which fields modified since last time by comparing dataSets
		/// </summary>
		/// <param name="column">DataColumn contains current field data and name</param>
		/// <param name="row">DataRow contains current item data</param>
		/// <param name="anotherDS">DataSet contain modified item</param>
		/// <returns>True - if the field of the row and of the other dataset differ</returns>
		public static bool FieldIsDiffer(DataColumn column, DataRow row, DataSet anotherDS)
		{
			if (row==null||column==null)
				return false;

			if (!row.Table.Columns.Contains(column.ColumnName))
				return false;

			if (!anotherDS.Tables.Contains(column.Table.TableName))
				return false;

			object a;
			try
			{
				a = anotherDS.Tables[column.Table.TableName].Rows[0][column.ColumnName];
			}
			catch
			{
				return false;
			}
			object b = row[column.ColumnName];
			string value1 = (b == DBNull.Value ? "" : b.ToString());
			string value2 = (a == DBNull.Value ? "" : a.ToString());
			if (value1 != value2)
				return true; // Поля не одинаковы

			return false;
		}
		#endregion
		
		#region Updating Methods- IItemAdapter ---------------------------------------

		private static IItemAdapter adapter = null;
		/// <summary>
		/// Fetched from the factory on first use and then shared by all callers.
		/// </summary>
		private static IItemAdapter Adapter
		{
			get
			{
				if(adapter == null)
				{
					adapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter(1);
				}
				return adapter;
			}
		}
		/// <summary>
		/// Reads ItemID from the first tsItems row, loads the stored version as the old DataSet,
		/// and disposes it after the update.
		/// </summary>
		public void UpdateItemWithBinary(DataSet newDS)
		{
			int itemID = Convert.ToInt32(newDS.Tables["tsItems"].Rows[0]["ItemID"]);
			
			DataSet oldDS = Adapter.GetWholeItem(itemID);
			
			UpdateItemWithBinary(itemID,oldDS,newDS);
			if(oldDS != null)
			{
				oldDS.Dispose();
			}
			oldDS = null;
			
		}

		public static void UpdateItemWithBinary(int itemID, DataSet oldDS, DataSet newDS)
		{
			TSLogger.LogData("TeamServer.Client.OutlookItems::UpdateItemWithBinary",
				String.Format("Updating of item {0}", itemID));

			// The permission check runs before any comparison or change to an item.
			if(
				!Adapter.HasPermissions(itemID,
					TSPermissions.Owner, TSPermissions.BinaryModify))
			{
				throw new PermissionException("You have no permission to modify the item.");
			}


			string tblName = "";
			// A column is added once for each differing row, so a name can appear more than once.
			// FieldIsDiffer always compares against Rows[0] of newDS.
			ArrayList modified = new ArrayList();
		
			foreach(DataTable table in oldDS.Tables) 
			{
				if(table.TableName.StartsWith("tsOl"))
				{
					// If several tsOl tables exist, only the last one seen is used from here on.
					tblName = table.TableName;
		
					foreach(DataColumn c in table.Columns)
					{
						foreach(DataRow r in table.Rows)
						{
							if(FieldIsDiffer(c, r, newDS))
							{
								modified.Add(c.ColumnName);
							}
						}
					}
				}
			}
			
			if(modified.Count==0)
			{
				return;
			}
			byte[] bin = null, binFresh = null;
			// A null binary marks a new item that has no stored copy yet.
			bin = oldDS.Tables[tblName].Rows[0]["A7_ItemBin"] as byte[];
			// The Inbox's EntryID and StoreID locate, or create, the matching shareLite folder.
			OutlookProvider.MAPIFolder folder = OdSessionBin.OlNS.GetDefaultFolder(OutlookProvider.OlDefaultFolders.olFolderInbox);
			string EntryID = folder.EntryID;
			string StoreID = folder.StoreID;
			OutlookProvider.BaseItem ei = null;
			shareLite.Folder session_folder = null;
			shareLite.Item item=null;
			try
			{
				Type t;
				switch(tblName)
				{
					case "tsOlAppointmentItem":
						t = typeof(OutlookProvider.AppointmentItem);
						break;
					case "tsOlContactItem":
						t = typeof(OutlookProvider.ContactItem);
						break;
					case "tsOlMailItem":
						t = typeof(OutlookProvider.MailItem);
						break;
					case "tsOlMeetingItem":
						t = typeof(OutlookProvider.MeetingItem);
						break;
					case "tsOlTaskItem":
						t = typeof(OutlookProvider.TaskItem);
						break;
					// An unknown table name returns before any item is created; the finally block
					// still runs.
					default:
						return;
				}
					
				// Folder
				if(OdSessionBin.Instance.Session.Folders.Count>0)
				{
					try
					{
						session_folder = OdSessionBin.Instance.Session.Folders.Find(null,EntryID,StoreID);
					}
					catch{}
				}
				if(session_folder==null)
				{
					session_folder = OdSessionBin.Instance.Session.Folders.Add(EntryID,StoreID,null,null);
				}

				if(bin == null) // new item
				{
					// New item: it is created in the Inbox with the mapped type and saved so it
					// gets IDs, which are read by reflection and imported into the session.
					ei = (OutlookProvider.BaseItem) folder.Items.Add(t);
					ei.Save();
					EntryID = (string)t.InvokeMember("EntryID",BindingFlags.GetProperty,null,ei,null);
					StoreID = (string)t.InvokeMember("StoreID",BindingFlags.GetProperty,null,ei,null);
					OdSessionBin.Instance.Session.ImportItem(null,EntryID,StoreID);
				}
				else
				{
					// Existing item: it is rebuilt from the binary in the session folder and
					// submitted. The same item is then opened through the namespace by its IDs.
					item = session_folder.CreateItem(bin, null);
					item.Submit();

					EntryID = item.EntryID;
					StoreID = item.StoreID;
					OdSessionBin.Dispose(item);
					item=null;
					ei = OlNS.GetItemFromID(EntryID,StoreID);
				}

				foreach(string name in modified)
				{
					string outlookName = name;
					// For example, the column "A7_Subject" sets the property "Subject".
					if(outlookName.StartsWith("A7_"))
					{
						outlookName = outlookName.Substring(3);
					}
					try
					{
						t.InvokeMember(outlookName,
							BindingFlags.SetProperty,
							null,
							ei,
							new object[] {(newDS.Tables[tblName].Rows[0][name])});
					}
					catch(MissingMethodException)
					{
					}
					catch(Exception ex)
					{
						throw ex;
					}
				}
				// Saving first makes the stream read below reflect the new property values.
				ei.Save();

				item = OdSessionBin.Instance.Session.GetItemFromID(null,EntryID,StoreID);
				// The fresh bytes replace A7_ItemBin in the new DataSet, so the adapter stores the
				// updated binary.
				binFresh = (byte[])item.Stream;
				newDS.Tables[tblName].Rows[0]["A7_ItemBin"] = binFresh;
				
				t.InvokeMember("Delete",BindingFlags.InvokeMethod,null,ei,null);
				try
				{
					t.InvokeMember("Delete",BindingFlags.InvokeMethod,null,ei,null);
				}
				catch{}
				
				// Persists the new DataSet only after the binary has been refreshed.
				Adapter.Update(newDS);
			}
			finally
			{
				Dispose(ei);
				ei=null;
				Dispose(folder);
				folder=null;
				// item can be null here, for example on the early return; the try swallows that
				// case.
				try
				{
					OdSessionBin.Instance.Session.DeleteItem(item.ID);
				}
				catch{}
				Dispose(item);
				item=null;
				Dispose(session_folder);
				session_folder=null;
			}

		}
		

		#endregion
	
			
		#region Disposing Methods---------------------------------------
		/// <summary>
		/// Logs off the namespace (logging any error), disposes it, quits the application, then
		/// releases shareLite. Any failure stops the remaining steps and is logged.
		/// </summary>
		private void Dispose()
		{
			try
			{
				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::Dispose",
					"Before Outlook Dispose");
				try
				{
					olNS.Logoff();
				}
				catch(Exception ex)
				{
					TSLogger.LogError("TeamServer.Client.OutlookItems.OdSessionBin::Dispose. Error disconnecting from OutlookNameSpace...", ex);
				}
				
				olNS.Dispose();
				olApp.Quit();
				olApp.Dispose();
				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::Dispose",
					"Outlook Dispose OK");
				DisposeShareLite();
			}
			catch(Exception ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OdSessionBin::Dispose",ex);

			}
				
		}
		private void DisposeShareLite()
		{
			try
			{
				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::DisposeShareLite",
					"Before ShareLite Dispose");
				olDataEvents=null;
				shareLite.Folders folders = null;
				try
				{
					folders = session.Folders;
					int j = folders.Count;
					// Removes index 1 Count times, because each removal shifts the remaining
					// folders down.
					for (int i = 0;i<j;i++)
					{
						try{folders.Remove(1);}
						catch{}
					}
				}
				catch{}
				Dispose(folders);
				folders=null;
				Dispose(session);
				session=null;
				
				try{library.ForceLogoff();} catch{}
				// Balances the increment made in InitializeShareLite.
				Functions.ShareliteLogins--;
				Dispose(library);
				library=null;
			
				MAPIProfile = null;

				TSLogger.LogData("TeamServer.Client.OutlookItems.OdSessionBin::DisposeShareLite",
					"ShareLite Dispose OK");
			}
			catch(Exception ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OdSessionBin::DisposeShareLite",ex);
			}
		}
		
		/// <summary>
		/// Every release in this class goes through the namespace's static Dispose helper.
		/// </summary>
		public static void Dispose(object o)
		{
			OutlookProvider.NameSpace.Dispose(o);
		}
		#endregion
	}
}
