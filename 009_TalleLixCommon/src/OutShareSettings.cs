/*
 * Gives every part of the program one static place for product identity and user options. Product
 * names, GUIDs and the registry key path are fixed; the installed version and the display and
 * folder names are read once and cached in static fields. Most options are thin properties that
 * store strings under fixed keys through AppSettings.SetValue and convert them back on read, with
 * Save passing on to AppSettings.Save. The PST folder comes from the current user's registry, is
 * made absolute under UserDir, written back and created on demand. A few setters write to
 * TSSettings as well as, or instead of, AppSettings.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using TeamServer.Utils;
using TeamServer.Logger;
using TeamServer.Configuration;
using TeamServer.Licensing;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Security;

using OutShare.Common.Properties;

namespace TalleLix.Common
{
	/// <summary>
	/// OutShare settings class
	/// </summary>
	/// <seealso cref="TeamServer.Utils.TSSettingsEx"/>
	public static class OutShareSettings
	{
		/// <summary>
		/// Each product name pairs with a private GUID string that the Guid properties below parse.
		/// </summary>
		public const string DomainAdminConsoleName = "braveBex OutShare Service Account Administration";
		private const string domainAdminConsoleGuidStr = "{dad83980-84c5-4a26-ad8f-d51bbacb488b}";
		public const string SynchronizerName = "OutShare Synchronizer";
		private const string synchronizerGuidStr = "{63d481fb-58f8-48b4-9c23-09fe35acb09f}";
		public const string WebAccessName = "OutShare Web Access Engine";
		private const string webAccessGuidStr = "{26f488d8-182c-46c6-8d18-72d3920dd094}";


		/// <summary>
		/// Same value as SynchronizerGuid, not a separate identifier.
		/// </summary>
		public static Guid OutShareGuid
		{
			get { return SynchronizerGuid; }
		}

		public static string REG_KEY_PRODUCT_NAME = "braveBex OutShare";
		/// <summary>
		/// Static fields initialize in textual order, so this path is built once from the initial
		/// REG_KEY_PRODUCT_NAME; assigning that field later does not change the path.
		/// </summary>
		public static string REG_PRODUCT_KEY = TSSettings.REG_KEY_SOFTWARE + "\\" + TSSettings.REG_KEY_COMPANY_NAME + "\\" + REG_KEY_PRODUCT_NAME;
		
		public static string KEY_NAME_VERSION = "Version";

		/// <summary>
		/// Caches for the version properties; null means not read yet or not found.
		/// </summary>
		static string outShareVersion = null;
		static Version outShareVersionV = null;

		/// <summary>
		/// Stored as an int: leaveLocal 0, replaceLocal 1, saveAsCopy 2; the aliases share those
		/// numbers.
		/// </summary>
		public enum ResolveType
		{
			leaveLocal = 0,
			replaceLocal,
			saveAsCopy,
			// Names of the same in other programs: the client's (local) or the server's version loses
			ClientLose = replaceLocal,
			ServerLose = leaveLocal
		}

		/// <summary>
		/// Timing values 0 to 2 and scope values 3 to 8 share one enum and one stored int; each
		/// alias reuses the number of the value it names.
		/// </summary>
		public enum SynchronizeData
		{
			immediately = 0,
			periodically,
			byRequest,
			// What the synchronizer programs synchronize (as TeamServer.Client.SDK.SynchronizationTypeEnum):
			// everything, a filtered part, the archive, the items without their content, only the
			// content; and SYNCH_NEW, under which saving folder settings starts no synchronization
			All = 3,
			Custom = 4,
			Archieve = 5,
			NoContent = 6,
			OnlyContent = 7,
			SYNCH_NEW = 8,
			// Names of the same in other programs
			Full = All,
			SynchronizeAll = All,
			SynchronizeFilteredData = Custom,
			SelecteByRule = Custom,
			MetadataSynchOnly = NoContent
		}

		/// <summary>
		/// Each access parses the string again and returns a new Guid.
		/// </summary>
		public static Guid DomainAdminConsoleGuid
		{
			get { return new System.Guid(domainAdminConsoleGuidStr); }
		}

		public static Guid SynchronizerGuid
		{
			get { return new Guid(synchronizerGuidStr); }
		}

		public static Guid WebAccessGuid
		{
			get { return new Guid(webAccessGuidStr); }
		}

		/// <summary>
		/// get OutShare product version
		/// </summary>
		public static string OutShareVersion
		{
			get
			{
				// A missing key, or a value that isn't a string and so fails the cast, leaves the
				// cache null, so every later call queries the registry again.
				if (outShareVersion == null)
				{
					using (RegistryKey hkLocalMachine = Registry.LocalMachine.OpenSubKey(REG_PRODUCT_KEY, false))
					{
						if (hkLocalMachine == null)
							outShareVersion = null;
						else
						{
							try
							{
								outShareVersion = (string)hkLocalMachine.GetValue(KEY_NAME_VERSION);
							}
							catch
							{
								outShareVersion = null;
							}
						}
					}
				}
				return outShareVersion;
			}
		}

		public static Version OutShareVersionV
		{
			get
			{
				// A string that Version can't parse, e.g. "1.2.x", leaves this null and is retried
				// on the next access; OutShareVersion itself is served from its cache.
				if (outShareVersionV == null && OutShareVersion != null)
					try
					{
						outShareVersionV = new Version(OutShareVersion);
					}
					catch
					{
					}

				return outShareVersionV;
			}
		}

		static string productName;
		public static string ProductName
		{
			get
			{
				// The TSSettingsEx value wins, then the resource string; an empty result is not
				// cached as found, so both are consulted again next time.
				if (string.IsNullOrEmpty(productName))
					productName = TSSettingsEx.GetStringValue("ProductName");

				if (string.IsNullOrEmpty(productName))
					productName = OutShare.Common.Properties.Resources.ProductName;
				return productName;
			}
		}
		
		static string productNameForFolders;
		public static string ProductNameForFolders
		{
			get
			{
				// This name forms the last segment of UserDir and AllUsersDir, so changing it
				// moves both, and the default PST folder with them.
				if (string.IsNullOrEmpty(productNameForFolders))
					productNameForFolders = TSSettingsEx.GetStringValue("ProductNameForFolders");

				if (string.IsNullOrEmpty(productNameForFolders))
					productNameForFolders = OutShare.Common.Properties.Resources.ProductNameForFolders;
				return productNameForFolders;
			}
		}

		/// <summary>
		/// Save settings 
		/// </summary>
		public static void Save()
		{
			// All setters below write through AppSettings.SetValue; this forwards to
			// AppSettings.Save.
			AppSettings.Save();
		}
	
		#region OutShare settings
		
		const string SETTING_LOGIN_AUTOMATIC = "autologin";

		public static bool AutoLogin
		{
			get
			{
				// Booleans are stored as "True" or "False" by bool.ToString; Convert.ToBoolean of
				// a null string gives false, so an unset option reads false.
				return Convert.ToBoolean(AppSettings.GetValue(SETTING_LOGIN_AUTOMATIC));
			}
			set
			{
				AppSettings.SetValue(SETTING_LOGIN_AUTOMATIC, value.ToString());
			}
		}
		const string SETTINGS_STARTSYNCH_AUTOMATICALLY = "auto_startSynch";
		public static bool AutoSynch
		{
			get
			{
				return Convert.ToBoolean(AppSettings.GetValue(SETTINGS_STARTSYNCH_AUTOMATICALLY));
			}
			set
			{
				AppSettings.SetValue(SETTINGS_STARTSYNCH_AUTOMATICALLY, value.ToString());
			}
		}
		const string SETTING_LOGIN_NAME = "userlogin";
		/// <summary>
		/// The key constant is declared below; declaration order of class constants doesn't matter
		/// in C#.
		/// </summary>
		public static bool RememberPassword
		{
			get
			{
				return Convert.ToBoolean(AppSettings.GetValue(SETTING_LOGIN_REMEMBERPASSWORD));
			}
			set
			{
				AppSettings.SetValue(SETTING_LOGIN_REMEMBERPASSWORD, value.ToString());
			}
		}
		const string SETTING_LOGIN_REMEMBERPASSWORD = "rememberPsw";
		public static string LoginName
		{
			get
			{
				return AppSettings.GetValue(SETTING_LOGIN_NAME);
			}
			set
			{
				AppSettings.SetValue(SETTING_LOGIN_NAME, value);
			}
		}

		/// <summary>
		/// get OutShare user folder
		/// </summary>
		public static string UserDir
		{
			get
			{
				// Path.Combine of TSCommon.UserDir and ProductNameForFolders.
				return Path.Combine(TSCommon.UserDir, ProductNameForFolders);
			}
		}
		
	
		public static string AllUsersDir
		{
			get
			{
				return Path.Combine(TSCommon.AllUsersDir, ProductNameForFolders);
			}
		}

		public static string PSTDir
		{
			get
			{
				string pstDir;
				// Trace with no registry value: "PSTDir" is not rooted, becomes
				// Path.Combine(UserDir, "PSTDir"), is written back, and the next read finds a
				// rooted path and skips the write.
				pstDir = GetPSTDirFromRegistry();

				if (string.IsNullOrEmpty(pstDir))
				{
					pstDir = "PSTDir";					
				}
				if (!Path.IsPathRooted(pstDir))
				{
					pstDir = Path.Combine(UserDir, pstDir);
					// Exceptions from writing the registry are not caught here and leave the
					// getter.
					SetPSTDirToRegistry(pstDir);
				}
				if (!Directory.Exists(pstDir))
				{
					try
					{
						// A creation failure is swallowed, so the returned path may not exist.
						Directory.CreateDirectory(pstDir);
					}
					catch
					{ }
				}
				return pstDir;
			}
		}
		public static string REG_KEY_PST_DIR = "PSTDir";
		/// <summary>
		/// Returns null for a missing key, a missing value, a non-string value or any registry
		/// error.
		/// </summary>
		private static string GetPSTDirFromRegistry()
		{
			try
			{
				using (RegistryKey hkCurrentUser = Registry.CurrentUser.OpenSubKey(REG_PRODUCT_KEY, false))
				{
					if (hkCurrentUser == null)
						return null;

					return (string)hkCurrentUser.GetValue(REG_KEY_PST_DIR);
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Opens the product key writable under the current user, creating it when absent, and
		/// wraps a SetValue failure in an Exception that keeps the original as inner exception.
		/// </summary>
		private static void SetPSTDirToRegistry(string dbPath)
		{
			RegistryKey hkCurrentUser = Registry.CurrentUser;
			RegistryKey key = hkCurrentUser.OpenSubKey(REG_PRODUCT_KEY, true);
			if (key == null)
				key = hkCurrentUser.CreateSubKey(REG_PRODUCT_KEY);

			if (key == null)
				throw new Exception(string.Format("Error creating registry key '{0}' name: '{1}'",
					key.ToString(), REG_PRODUCT_KEY));

			try
			{
				key.SetValue(REG_KEY_PST_DIR, dbPath);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Error setting value to registry key '{0}' name: '{1}'",
					key.ToString(), REG_KEY_PST_DIR), ex);
			}
		}

		#region Sharing folders settings
		const string SETTING_SHARING_MODE = "sharing_mode";
		public static int SharedFolderType
		{
			get
			{
				// Convert.ToInt32 of a null string gives 0, so an unset mode reads 0.
				return Convert.ToInt32(AppSettings.GetValue(SETTING_SHARING_MODE));
			}
			set
			{
				AppSettings.SetValue(SETTING_SHARING_MODE, value.ToString());
			}
		}
		#endregion

		/// <summary>
		/// get Synchronizer path
		/// </summary>
		public static string OutShareSynchronizerPath
		{
			get
			{
				// Follows TSSettings.SDKDirectory; nothing here checks that the file exists.
				return Path.Combine(TSSettings.SDKDirectory, "OutshareSynchronizer.exe");
			}
		}
		#region Synchronization settings
		const string SETTING_SYNCHRONIZE_TYPE = "synch_type";
		public static SynchronizeData SynchronizeDataType
		{
			get
			{
				// The stored int is cast without a range check, so a number outside the enum comes
				// back as an unnamed SynchronizeData value.
				return (SynchronizeData)Convert.ToInt32(AppSettings.GetValue(SETTING_SYNCHRONIZE_TYPE));
			}
			set
			{
				AppSettings.SetValue(SETTING_SYNCHRONIZE_TYPE, Convert.ToInt32(value).ToString());
			}
		}
		const string SETTING_SYNCHRONIZE_PERIOD = "synch_period";
		public static int SynchronizationPeriod
		{
			get
			{
				return Convert.ToInt32(AppSettings.GetValue(SETTING_SYNCHRONIZE_PERIOD));
			}
			set
			{
				// The setter updates TSSettings.SynchronizationFrequency too, but the getter reads
				// only the AppSettings value.
				TSSettings.SynchronizationFrequency = value;
				AppSettings.SetValue(SETTING_SYNCHRONIZE_PERIOD, value.ToString());
			}
		}
		#endregion

		/// <summary>
		/// Duplicates and conflicts each use three keys: an auto-resolve flag, a ResolveType and a
		/// replace-empty flag.
		/// </summary>
		const string SETTING_DUPL_REPLACEEMPTY = "duplicates_empty";
		const string SETTING_DUPL_AUTORESOLVE = "duplicates_autoresolve";

		const string SETTING_DUPLICATES_OPTION = "duplicates_resolving";
		const string SETTING_CONFLICT_OPTION = "conflicts_resolving";

		const string SETTING_CONFL_AUTORESOLVE = "conflicts_autoresolve";
		const string SETTING_CONFL_REPLACEEMPTY = "conflicts_empty";

		public static bool DuplicatesAutoResolve
		{
			get
			{
				return Convert.ToBoolean(AppSettings.GetValue(SETTING_DUPL_AUTORESOLVE));
			}

			set
			{
				AppSettings.SetValue(SETTING_DUPL_AUTORESOLVE, value.ToString());
			}
		}

		public static ResolveType DuplicatesResolveType
		{
			get
			{
				// An unset option reads 0, which is leaveLocal, the same value as ServerLose.
				return (ResolveType)Convert.ToInt32(AppSettings.GetValue(SETTING_DUPLICATES_OPTION));
			}
			set
			{
				AppSettings.SetValue(SETTING_DUPLICATES_OPTION, Convert.ToInt32(value).ToString());
			}
		}

		public static bool DuplicatesReplaceEmpty
		{
			get
			{
				return Convert.ToBoolean(AppSettings.GetValue(SETTING_DUPL_REPLACEEMPTY));
			}
			set
			{
				AppSettings.SetValue(SETTING_DUPL_REPLACEEMPTY, value.ToString());
			}
		}

		public static bool ConflictsAutoResolve
		{
			get
			{
				return Convert.ToBoolean(AppSettings.GetValue(SETTING_CONFL_AUTORESOLVE));
			}
			set
			{
				AppSettings.SetValue(SETTING_CONFL_AUTORESOLVE, value.ToString());
			}
		}

		public static ResolveType ConflictsResolveType
		{
			get
			{
				return (ResolveType)Convert.ToInt32(AppSettings.GetValue(SETTING_CONFLICT_OPTION));
			}
			set
			{
				AppSettings.SetValue(SETTING_CONFLICT_OPTION, Convert.ToInt32(value).ToString());
			}
		}

		public static bool ConflictsReplaceEmpty
		{
			get
			{
				return Convert.ToBoolean(AppSettings.GetValue(SETTING_CONFL_REPLACEEMPTY));
			}
			set
			{
				AppSettings.SetValue(SETTING_CONFL_REPLACEEMPTY, value.ToString());
			}
		}
		const string SETTINGS_DEACTIVATE_OUTLOOK = "deactiv_outlook";
		const string SETTINGS_ACTIVATE_WINDOWS = "activ_win";
		const string SETTINGS_ACTIVATE_WAIT = "activ_wait";
		const string SETTINGS_ACTIVATE_WAITMIN = "activ_waitmin";

		/// <summary>
		/// get/set deactivation mode upon startup
		/// </summary>
		public static bool DeactivateWithOutlook
		{
			get
			{
				return Convert.ToBoolean(AppSettings.GetValue(SETTINGS_DEACTIVATE_OUTLOOK));
			}
			set
			{
				AppSettings.SetValue(SETTINGS_DEACTIVATE_OUTLOOK, value.ToString());
			}
		}
		/// <summary>
		/// get/set mode to start Outshare with Windows upon starup
		/// </summary>
		public static bool ActivateWithWindows
		{
			get
			{
				return Convert.ToBoolean(AppSettings.GetValue(SETTINGS_ACTIVATE_WINDOWS));
			}
			set
			{
				AppSettings.SetValue(SETTINGS_ACTIVATE_WINDOWS, value.ToString());
			}
		}
		/// <summary>
		/// Minutes before synchronizer starts
		/// </summary>
		public static int MinutesBeforeStart
		{
			get
			{
				// Used together with WaitBeforeSynch; an unset value reads 0.
				return Convert.ToInt32(AppSettings.GetValue(SETTINGS_ACTIVATE_WAITMIN));
			}
			set
			{
				AppSettings.SetValue(SETTINGS_ACTIVATE_WAITMIN, value.ToString());
			}
		}
		/// <summary>
		/// get/set whether to wait before synchronization starts
		/// </summary>
		public static bool WaitBeforeSynch
		{
			get
			{
				return Convert.ToBoolean(AppSettings.GetValue(SETTINGS_ACTIVATE_WAIT));
			}
			set
			{
				AppSettings.SetValue(SETTINGS_ACTIVATE_WAIT, value.ToString());
			}
		}
		const string SETTING_CONNECTIONMODE = "conn_mode";
		#region Network setting
		/// <summary>
		/// get working mode - online/disconnected
		/// </summary>
		public static bool ConnectionMode
		{
			get
			{
				// Not stored in AppSettings: true means online and maps to TSSettings.Offline
				// inverted.
				return !TSSettings.Offline;
			}
			set
			{
				TSSettings.Offline = !value;
			}
		}

		const string SETTINGS_RECONNECT = "try_reconnect";

		public static bool TryToReconnect
		{
			get
			{
				// Reconnection is controlled by this flag plus ReconnectionPeriod below; both read
				// false or 0 when unset.
				return Convert.ToBoolean(AppSettings.GetValue(SETTINGS_RECONNECT));
			}
			set
			{
				AppSettings.SetValue(SETTINGS_RECONNECT, value.ToString());
			}
		}

		const string SETTINGS_RECONNECT_PERIOD = "reconnect_period";

		/// <summary>
		/// get reconnection period
		/// </summary>
		public static int ReconnectionPeriod
		{
			get
			{
				return Convert.ToInt32(AppSettings.GetValue(SETTINGS_RECONNECT_PERIOD));
			}
			set
			{
				AppSettings.SetValue(SETTINGS_RECONNECT_PERIOD, value.ToString());
			}
		}
		#endregion

		const string SETTINGS_DISCONNECTEDMODEREQUEST = "remember_pasw";
		const string SETTINGS_REMEMBERPASSWORD = "remember_pasw";

		public static bool PromtOnDisconnect
		{
			get
			{
				// Reads the key held by SETTINGS_REMEMBERPASSWORD, which differs from the
				// "rememberPsw" key behind RememberPassword.
				return Convert.ToBoolean(AppSettings.GetValue(SETTINGS_REMEMBERPASSWORD));
			}
			set
			{
				AppSettings.SetValue(SETTINGS_REMEMBERPASSWORD, value.ToString());
			}
		}

		const string SETTINGS_SYNCHHISTORY_PERIOD = "synchhistory";
		public static int DefaultSynchHistoryPeriod
		{
			get
			{
				// An unset period reads 0.
				return Convert.ToInt32(AppSettings.GetValue(SETTINGS_SYNCHHISTORY_PERIOD));
			}
			set
			{
				AppSettings.SetValue(SETTINGS_SYNCHHISTORY_PERIOD, value.ToString());
			}
		}

		const string ADMIN_MAIL = "admin_mail";
		public static string AdminMail
		{
			get
			{
				// Convert.ToString returns the stored string unchanged, or null when unset.
				return Convert.ToString(AppSettings.GetValue(ADMIN_MAIL));
			}
			set
			{
				AppSettings.SetValue(ADMIN_MAIL, value.ToString());
			}
		}
		#endregion
	}
}
