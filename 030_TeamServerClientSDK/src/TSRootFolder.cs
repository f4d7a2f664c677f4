using System;
using System.Collections.Generic;
using TeamServer.Classes.Factory;
using System.Data;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Logger;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// <para>Represents virtual root folder containing pointers to the public and private folders.
	/// These cannot be changed and you cannot access them like real objects, only using their pointers.</para>
	/// <para>Note that the class does not implement any interface because it's not a real client class.</para>
	/// </summary>
	public class TSRootFolder
	{
		#region Members
		private IFolderAdapter						folderAdapter;
		private int									publicFolderID;
		private int									privateFolderID;
		#endregion

		#region Constructors
		internal TSRootFolder()
		{
		}

		public TSRootFolder(IFolderAdapter folderAdapter)
		{
			this.folderAdapter = folderAdapter;
		}
		#endregion

		#region Properties

		/// <summary>
		/// <para>Returns the folder adapter that is used by this item. By default, the adapter is reverted to 
		///	the global one unless you set it.</para>		
		/// </summary>		
		public								 IFolderAdapter					FolderAdapter 
		{
			get
			{
				if (this.folderAdapter == null)
					folderAdapter = ClassFactory.GetDataAdapter(Class.Folder) as IFolderAdapter;

				return folderAdapter;
			}
			set
			{
				this.folderAdapter = value;
			}
		}

		/// <summary>
		/// <para>Gets the ID of the public folder if there is such, otherwise 0.</para>
		/// </summary>
		public		int	PublicFolderID
		{
			get
			{
				// Zero means not yet resolved; a missing folder or a failed lookup leaves it zero,
				// so the server is asked again on each read.
				if (publicFolderID == 0)
				{
					try
					{
						TSFolder folder = this.PublicFolder;													
					
						if (folder != null)
						{
							this.publicFolderID = folder.ID;

							// Only the ID is kept, so the temporary folder built for the lookup is
							// released at once.
							folder.Dispose(true);
							folder = null;
						}
					}
					catch(Exception exc)
					{
						TSLogger.LogError("SDK.TSRootFolder.PublicFolderID", exc);
					}
				}

				return publicFolderID;
			}
		}

		/// <summary>
		/// <para>Gets the public folder if user has it, otherwise null.</para>
		/// </summary>
		public												TSFolder				PublicFolder
		{
			get
			{				
				// Errors are logged and swallowed, so callers get null both when no public folder
				// exists and when the lookup fails.
				TSFolder		folder = null;;
								
				try
				{				
					DataSet			dataSet = this.FolderAdapter.GetPublicFolder();

					if (dataSet == null)
						return null;

					// The data set goes in as the single element of the argument array
					// CreateFolder takes.
					folder = TSFolder.CreateFolder((new object[1]{dataSet}));				
				}
				catch (Exception exc)
				{
					TSLogger.LogError("TSRootFolder.Public", exc);
				}

				return folder;
			}
		}

		/// <summary>
		/// <para>Gets the ID of the private folder if there is such, otherwise 0.</para>
		/// </summary>
		public		int	PrivateFolderID
		{
			get
			{
				// Same caching rule as PublicFolderID: zero means unresolved and triggers another
				// lookup.
				if (privateFolderID == 0)
				{
					try
					{
						TSFolder		folder = this.PrivateFolder;											
					
						if (folder != null)
						{
							this.privateFolderID = folder.ID;

							folder.Dispose(true);
							folder = null;
						}
					}
					catch(Exception exc)
					{
						TSLogger.LogError("SDK.TSRootFolder.PrivateFolderID", exc);
					}
				}

				return privateFolderID;
			}			
		}

		/// <summary>
		/// <para>Returns the private folder child object, if it does not exist then it's null.</para>
		/// </summary>
		public																TSFolder				PrivateFolder
		{
			get
			{
				TSFolder		folder = null;
								
				try
				{				
					DataSet			dataSet = this.FolderAdapter.GetPrivateFolder();
					if (dataSet == null)
						return null;
					folder = TSFolder.CreateFolder((new object[1]{dataSet}));				
				}
				catch (Exception exc)
				{
					TSLogger.LogError("TSRootFolder.Private", exc);
				}

				return folder;
			}
		}

		/// <summary>
		/// <para>Returns the collection of shared folder headers.</para>
		/// </summary>
		public																List<TSFolderHeader>	Shared
		{
			get 
			{
				// Returns null rather than an empty list when there is no session or access
				// control.
				if (TSSession.CurrentSession == null || TSSession.CurrentSession.AccessControl == null)
					return null;

				DataTable							table = this.FolderAdapter.GetSharedFolders();

				List<TSFolderHeader>				list = new List<TSFolderHeader>();

				// Each row of the shared folder table becomes one header, in table order.
				foreach (DataRow row in table.Rows)
				{
					list.Add(new TSFolderHeader(row));
				}

				return list;
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Event which gets triggered when folder is added in root folder.
		/// </summary>
		public	event	SynchFolderEvent						PublicFolderAdded
		{
			// These events keep no state here: handlers go straight onto the session-wide
			// synchronization events, so every root folder instance shares them.
			add
			{
				TSSession.SynchronizationEvents.OnPublicFolderAdded += value;
			}
			remove
			{
				TSSession.SynchronizationEvents.OnPublicFolderAdded -= value;
			}
		}

		/// <summary>
		/// Event which gets triggered when item is added in root folder.
		/// </summary>
		public	event	SynchItemEvent							PrivateItemAdded 
		{
			add 
			{
				TSSession.SynchronizationEvents.OnPrivateItemAdded += value;
			}
			remove 
			{
				TSSession.SynchronizationEvents.OnPrivateItemAdded -= value;
			}
		}

		/// <summary>
		/// Event which gets triggered when shared folder has been added to root folder.
		/// </summary>
		public	event	SynchFolderEvent						SharedFolderAdded	
		{
			add 
			{
				TSSession.SynchronizationEvents.OnSharedFolderAdded += value;
			}
			remove 
			{
				TSSession.SynchronizationEvents.OnSharedFolderAdded -= value;
			}
		}
		#endregion
	}
}
