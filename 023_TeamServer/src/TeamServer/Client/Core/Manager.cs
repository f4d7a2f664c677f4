using System;
using System.IO;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Data;
using System.Collections;
using System.Threading;

using TeamServer.Classes.Factory;
using TeamServer.Interfaces;
using TeamServer.Client.Security;
using TeamServer.Configuration;
using TeamServer.Logger;
using TeamServer.Licensing;

namespace TeamServer.Client.Core
{
	/// <summary>
	/// Process-wide client entry point; most state is static, so every instance path shares the
	/// same flags and server URL.
	/// </summary>
	public class Manager
	{
		#region Singleton and thread-safety

		/// <summary>
		/// Volatile so the unlocked first check in GetInstance sees a fully constructed instance.
		/// </summary>
		private static volatile Manager instance = null;
		private static object syncRoot = new Object();

		#endregion

		#region Private and protected members
		private static bool useLocalData = false;
		private static bool workDisconnected = true;

		private static string serverURL;
		#endregion

		#region Public properties

		public static string ServerURL
		{
			get { return serverURL; }
			set { serverURL = value; }
		}

		public bool WorkDisconnected
		{
			get { return workDisconnected; }
			set 
			{
				workDisconnected = value;
				ClassFactory.WorkDisconnected = workDisconnected;
			}
		}
		#endregion

		#region Protected constructor
		private Manager()
		{
			Configure();
		}
		#endregion
    
		#region Static methods(initialization)
		public static Manager GetInstance()
		{
			if (instance == null) 
			{
				lock (syncRoot) 
				{
					if (instance == null)
					{
						instance = new Manager();
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// The flags are written before GetInstance, but on first creation Configure replaces
		/// useLocalData with the setting value, so only workDisconnected survives from these
		/// arguments.
		/// </summary>
		public static Manager GetInstance(bool bUseLocalData, bool bWorkDisconnected)
		{
			useLocalData = bUseLocalData;
			workDisconnected = bWorkDisconnected;
			return GetInstance();
		}

		private void Configure()
		{
			// Overrides any value set through GetInstance(bool, bool).
			useLocalData = DBManager.LocalDBStatus;
			// Channels and remote types must be registered before the class factory is
			// initialized, which may hand out remote adapters.
			ConfigureConnection();
			ClassFactory.InitializeClassFactory(useLocalData);
			ClassFactory.WorkDisconnected = workDisconnected;
		}
		
		public static void ConfigureConnection()
		{
			// Any configuration failure, including a missing file or no active channel, is
			// swallowed here, so startup continues without remoting set up.
			try
			{
				Configuration configure = Configuration.Load();
				ConfigureChannels(configure);
				ConfigureRemoteObjects(configure);
				configure = null;
			}
			catch {}
		}

		private static void ConfigureRemoteObjects(Configuration configuration) 
		{
			Configuration.Channel configChannel = null;

			// Get active channel's definition.
			foreach (Configuration.Channel item in configuration.Channels) 
			{
				if (item.Active) 
				{
					configChannel = item;
					break;
				}
			}
			
			if (configChannel == null)
				throw new System.Configuration.ConfigurationException("There are no channels configured as active.");

			serverURL = string.Format("{0}://{1}:{2}/", configChannel.Protocol, configuration.ServerAddress, configChannel.Port);
			Type _type;

			// Keeps only the last unresolved type so every resolvable type is still registered
			// before the error is thrown.
			Exception exception = null;

			// Configuring remote objects.
			foreach (Configuration.RemoteObject item in configuration.RemoteObjects) 
			{
				_type = Type.GetType(item.Type);
                if(_type == null)
					exception = new Exception("Remoting configuration error: " + item.Type.Split(',')[1] + ".dll is missing or corrupted.");
				else
					RemotingConfiguration.RegisterWellKnownClientType(_type, serverURL + item.Url);
			}

			if (exception != null)
				throw exception;
		}

		private static void ConfigureChannels(Configuration configuration) 
		{
			Hashtable properties = new Hashtable();
			// Shared by every registered channel; milliseconds, so 60000 is one minute.
			properties.Add("timeout", 60000);

			// Every active channel is registered; inactive channels and unknown protocols are
			// ignored and protocol matching is case-sensitive.
			foreach (Configuration.Channel item in configuration.Channels)
			{
				if (!item.Active)
					continue;
				if (item.Protocol == "tcp") 
				{
					ChannelServices.RegisterChannel(new TcpChannel(properties, new SecurityClientChannelSinkProvider(), null));
				} 
				else if (item.Protocol == "http") 
				{
					ChannelServices.RegisterChannel(new HttpChannel(properties, new SecurityClientChannelSinkProvider(), null));
				}
			}
		}
		#endregion


		#region Public API methods
		public string Connect(string login, string password)
		{
            string userHc = "";

			ClientConfiguration conf = ClientConfiguration.AppClientConfiguration;
			
			conf.Login = login;
            // An empty password is sent as null.
            conf.Password = password == null || password.Length == 0 ? null : password;
			conf.Authenticated = false;
			conf.DevGuid = DeviceGuid("Connect");

			//--- Authenticate current user;
			IUserAdapter provider = (IUserAdapter)ClassFactory.GetDataAdapter(TeamServer.Configuration.Class.UserAdapter); 
			provider.Verify(conf.Login, conf.Password);
			// Verify is expected to fill UserHC; an empty value means the sign-in failed and
			// classes are not reconfigured.
			userHc = ClientConfiguration.AppClientConfiguration.UserHC;
			
			if (!String.IsNullOrEmpty(userHc))
			{
				ClassFactory.WorkDisconnected = false;
				ClassFactory.ConfigureClasses();
			}

			return userHc;
		}

		public string ConnectServer(string login, string password, string appGuid, string appVersion, string productVersion, ref string identifier)
		{
			ClientConfiguration conf = ClientConfiguration.AppClientConfiguration;
			
			conf.Login = login;
			// Any previously known login is sent along and, on success, replaced by the confirmed
			// login.
			conf.LoginID = identifier == null ? "" : identifier.ToString();
			conf.Password = password == null || password.Length == 0 ? null : password;
			conf.Authenticated = false;
			conf.AppGuid = appGuid;
			conf.DevGuid = DeviceGuid("ConnectServer");
			conf.AppVersion = appVersion;
			conf.ProductVersion = productVersion;

			//--- Authenticate current user;
			IUserAdapter provider = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(TeamServer.Configuration.Class.UserAdapter); 
			provider.Verify(conf.Login, conf.Password);
			// The user handle comes back through the remoting call context rather than the return
			// value.
			string userHc = Convert.ToString(CallContext.GetData("User"));

			if (!String.IsNullOrEmpty(userHc))
			{
				ClassFactory.WorkDisconnected = false;
				ClassFactory.WorkOffline = false;
				identifier = conf.Login;
            }
            // Set on both success and failure, so a failed attempt clears Online.
            ClassFactory.Online = !String.IsNullOrEmpty(userHc);

			return userHc;
		}

		/// <summary>
		/// Points the process at the per-user local database, creating and seeding it when it does
		/// not exist yet.
		/// </summary>
		public bool ConnectLocal(string login)
		{
			bool result = true;
			if (login == null)
			{
				if(TSSettingsEx.LogEnabled)
					TSLogger.LogData("TeamServer.Client.Core.Manager.ConnectLocal", "login == null");
				return false;
			}

			if (TSSettingsEx.LogEnabled)
				TSLogger.LogData("TeamServer.Client.Core.Manager.ConnectLocal", "login: \"" + login + "\"");

			string password = null; 
			int userID = 0;
			string dbName = null;

			// Resolved before the thread slot is read so it can seed an empty slot and be compared
			// with the remembered user.
			int newUserID = DBManager.GetUserID(login);

			// Get current user's login from the Thread's Data Slot.
			LocalDataStoreSlot slot = Thread.GetNamedDataSlot("CurrentUserID");
			if (slot != null)
			{
				// An unset slot yields null, which converts to 0.
				userID = Convert.ToInt32(Thread.GetData(slot));
				if (userID == 0)
				{
					userID = newUserID;
					Thread.SetData(slot, userID);
				}
			}

			// Check: Whether user login changed.
			if (userID == 0 || userID != newUserID)
			{
				if (ClassFactory.WorkDisconnected || ClassFactory.WorkOffline)
				{
					return false;
				}
				IUserAdapter _provider = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(TeamServer.Configuration.Class.UserAdapter);
				DataSet _userDS = _provider.GetCurrentUserData();
				// Assumes the server returns at least one row in tsUsers; an empty table throws.
				userID = Convert.ToInt32(_userDS.Tables["tsUsers"].Rows[0]["ItemID"]);
				slot = Thread.GetNamedDataSlot("CurrentUserID");
				Thread.SetData(slot, userID);
				// password is still null here.
				DBManager.CorrectUser(_userDS, password);
			}

			// Compose new connection settings according to specific userID
			string userDBNameFormat = "TSUser{0}.mdb";
			string userPassword = TSSettings.DbAdminPsw;

			ConnectionStringSettings defaultUserConnSettings = TSSettingsEx.ConnectionSettings(TSSettingsEx.UserConnectionName);

			string dataSource = Path.Combine(TSSettings.UserDbDir, string.Format(userDBNameFormat, userID));

			StringBuilder connStringSB = new StringBuilder();
			// The configured connection string is a format with placeholders {0} for the file path
			// and {1} for the password; user 42 gives a file named "TSUser42.mdb" under UserDbDir.
			connStringSB.AppendFormat(defaultUserConnSettings.ConnectionString, dataSource, userPassword);

			ConnectionStringSettings newConnSettings = new ConnectionStringSettings(defaultUserConnSettings.Name, connStringSB.ToString(), defaultUserConnSettings.ProviderName);
			connStringSB = null;

			// Must be set before GetDBName and CreateLocalDB, which work against the current
			// connection settings.
			TSSettingsEx.DbConnectionSettings = newConnSettings;

			dbName = DBManager.GetDBName(userID);
			if (dbName == null || dbName.Length == 0)
			{
				dbName = DBManager.CreateLocalDB(userID, login, password);
				if (dbName == null)
				{
					return false;
				}
				// Classes are reconfigured so the new database is used before personal info is
				// written locally.
				ClassFactory.ConfigureClasses();
				if (ClassFactory.Online)
				{
					// Failure to download personal info is logged only; the local database is
					// still kept and true returned.
					try
					{
						// Download the user's personal info from the server
						IUserAdapter provider = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(TeamServer.Configuration.Class.UserAdapter);
						DataSet dsPersonInfo = provider.GetPersonalInfo(userID);
						if (dsPersonInfo != null)
						{
							provider = (IUserAdapter)ClassFactory.GetLocalDataAdapter(TeamServer.Configuration.Class.UserAdapter);
							provider.SetPersonalInfo(userID, dsPersonInfo);
							dsPersonInfo.Dispose();
							dsPersonInfo = null;
						}
					}
					catch (Exception ex)
					{
						TSLogger.LogError("TeamServer.Client.Core.Manager::ConnectLocal", ex);
					}
				}
			}

			return result;
		}


		public void DisconnectServer()
		{
			ClientConfiguration conf = ClientConfiguration.AppClientConfiguration;

			// The flag travels with the disconnect call; any error from the server is ignored so
			// the client always ends up offline.
			conf.WantDisconnect = true;
			conf.DevGuid = DeviceGuid("DisconnectServer");
			
			IUserAdapter provider = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(TeamServer.Configuration.Class.UserAdapter);
			
			try
			{
				provider.Disconnect();
			}
			catch
			{ }
            ClassFactory.Online = false;
			// With local data the remembered user stays in the thread slot so offline work can
			// continue.
			if (!ClassFactory.UseLocalData)
			{
				ClassFactory.WorkDisconnected = true;

				LocalDataStoreSlot slot = Thread.GetNamedDataSlot("CurrentUserID");
				Thread.SetData(slot, 0);
			}
            
		}

		#region License methods
		/// <summary>
        /// Activates license using another license agreement attaching to current user.
        /// </summary>
        /// <param name="activationCode">Activation code.</param>
        public void ActivateLicense(string appGuid, byte[] activationCode)
        {
            ClientConfiguration conf = ClientConfiguration.AppClientConfiguration;
            conf.Activate = true;
            conf.DevGuid = DeviceGuid("ActivateLicense");

            TeamServer.Interfaces.ILicenseActivationAdapter provider = new TeamServer.Licensing.RemoteLicensingAdapter();
            provider.ActivateLicense(appGuid, activationCode);
        }

		/// <summary>
		/// Retrieves license using another license agreement.  
		/// </summary>
        /// <param name="accountName">New account name.</param>
		/// <param name="orderID">License agreement number.</param>
        public void RetrieveLicense(string accountName, string orderID, string appGuid)
        {
            ClientConfiguration conf = ClientConfiguration.AppClientConfiguration;
            conf.Activate = true;
            conf.DevGuid = DeviceGuid("RetrieveLicense");

            TeamServer.Interfaces.ILicenseActivationAdapter provider = new TeamServer.Licensing.RemoteLicensingAdapter();
            provider.RetrieveLicense(accountName, orderID, appGuid);
        }

        /// <summary>
        /// Retrieves license using another license agreement attaching to current user.  
        /// </summary>
        /// <param name="orderID">License agreement number.</param>
        public void RetrieveLicense(string orderID, string appGuid)
        {
            ClientConfiguration conf = ClientConfiguration.AppClientConfiguration;
            conf.Activate = true;
            conf.AppGuid = appGuid;
            conf.DevGuid = DeviceGuid("RetrieveLicense2");

            // This overload attaches the license to the signed-in user, so it needs a user handle
            // from a prior server sign-in.
            string userHc = Convert.ToString(CallContext.GetData("User"));
            if (string.IsNullOrEmpty(userHc))
            {
                throw new Exception("Unable to activate license.");
            }

            conf.UserHC = userHc;

            TeamServer.Interfaces.ILicenseActivationAdapter provider = new TeamServer.Licensing.RemoteLicensingAdapter();
            provider.RetrieveLicense(orderID, appGuid);
        }

        /// <summary>
        /// Retrieves the server version.
        /// </summary>
        public Version GetServerVersion()
        {
            ClientConfiguration conf = ClientConfiguration.AppClientConfiguration;
            conf.Activate = true;
            conf.DevGuid = DeviceGuid("GetServerVersion");

            TeamServer.Interfaces.ILicenseActivationAdapter provider = new TeamServer.Licensing.RemoteLicensingAdapter();

            return provider.GetServerVersion();
        }
		#endregion

		public void ClearUsers()
		{
			DBManager.ClearUsers();
		}

		public void ClearUser(int userID)
		{
			DBManager.ClearUser(userID);
		}

		public void ClearUser(string login)
		{
			DBManager.ClearUser(login);
		}
		#endregion
        
		#region Private and Protected methods
		
		/// <summary>
		/// Returns the device ID stored in the registry, creating and storing one when missing; on
		/// any error returns the all-zero GUID string.
		/// </summary>
		private string DeviceGuid(string callingMethod)
		{
			try
			{
				string devGuid = TSSettings.GetDevGuidFromRegistry();

				if (string.IsNullOrEmpty(devGuid))
				{
					string message = "DevGuid is empty.";
					devGuid = TSSettings.SetDevGuidToRegistry();
					message = message + " New DevGuid = " + devGuid;
					if(TSSettingsEx.LogEnabled)
						TSLogger.LogData(callingMethod, message);
				}

				return devGuid;
			}
			catch(Exception exc)
			{
				TSLogger.LogError("Manager.DeviceGuid", exc);
				return Guid.Empty.ToString();
			}
		}
		#endregion
	}
}
