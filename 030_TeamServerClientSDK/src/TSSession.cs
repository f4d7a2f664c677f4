using System;
using System.IO;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;

using TeamServer.Configuration;

using TeamServer.Logger;
using TeamServer.Interfaces;

using Manager = TeamServer.Client.Core.Manager;
using TeamServer.Client.Core;
using TeamServer.Client.Security;

using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.RemoteDataAdapters;
using TeamServer.ClientAdapters;

namespace TeamServer.Client.SDK
{
///<summary>Represents current user's connection session</summary>
public class TSSession
{
	/// <summary>
	/// Callbacks handed to SynchronizationManager; created lazily by SynchronizationEvents and
	/// pushed to the manager again whenever that property is replaced.
	/// </summary>
	private static SynchEvents synchronizationEvents;

	/// <summary>
	/// Process-wide application GUID; kept between Connect calls, so a later Connect with
	/// Guid.Empty reuses the last non-empty value.
	/// </summary>
	private static Guid appGuid = Guid.Empty;
	private static string appVersion = null;
	private static string productVersion = null;
	/// <summary>Returns unique ID of current SDK</summary>
	public static Guid SDKGuid {get{return new Guid(SDKGuidString);}}
	private static string SDKGuidString = "530d8a39-3b5b-47d6-97f9-064ee7c25f98";

	/// <summary>Returns SDK version string</summary>
	public static string SDKVersion
	{
		get
		{
			// ConfigDir is global state, so it is swapped to the SDK directory only for this read
			// and restored on both the success and the failure path.
			string path = TSCommon.ConfigDir;
			try
			{
				TSCommon.ConfigDir = TSSettings.SDKDirectory;
				string version = TSSettings.GetValue("version");
				TSCommon.ConfigDir = path;
				return version;
			}
			catch
			{
				TSCommon.ConfigDir = path;
				throw;
			}
		}
	}

	/// <summary>
	/// Tri-state cache: -1 means not yet read from settings, 0 means off, 1 means on.
	/// </summary>
	private int autoReconnect = -1;

	protected static TSSession session = null;

	/// <summary>
	/// The client adapters report connection faults, licence failures and expired sessions to the
	/// session through these handlers.
	/// </summary>
	static TSSession()
	{
		BaseAdapterStub.OnServerConectionFault += new EventHandler(BaseAdapterStub_OnServerConectionFault);
		BaseAdapterStub.OnLicenseVerificationFailed += new EventHandler(BaseAdapterStub_OnLicenseVerificationFailed);
		BaseAdapterStub.OnSessionExpired += new SessionExpiredEventHandler(BaseAdapterStub_OnSessionExpired);
	}

	private Thread autoMonitorThread;
	private static Manager manager;

	private ConnectionModeEnum connectionMode;
	/// <summary>Gets or sets SDK connection mode</summary>
	public ConnectionModeEnum ConnectionMode
	{
		get
		{
			return this.connectionMode;
		}
		set
		{
			// Autodetect clears the forced-offline flag and starts the retry thread only when not
			// online and no live monitor exists, so repeated sets never run two monitors.
			if(value == ConnectionModeEnum.Autodetect)
			{
				ClassFactory.WorkOffline = false;
				if (!ClassFactory.Online && (this.autoMonitorThread == null || !this.autoMonitorThread.IsAlive))
				{
					this.autoMonitorThread = new Thread(new ThreadStart(this.DoAutoMonitorConnection));
					this.autoMonitorThread.Name = TeamServer.Utils.Functions.GetUniqueThreadName("AutoMonitorThread_");
					this.autoMonitorThread.Start();
				}
			}
			else if(value == ConnectionModeEnum.Online)
				ClassFactory.WorkOffline = false;
			else
			{
                // Any mode other than Autodetect or Online is treated as offline: forced-offline
                // flag set and the session disconnected.
                ClassFactory.WorkOffline = true;
				this.Disconnect();
			}
			// Stored last, so the setter's side effects run while the previous mode is still
			// visible.
			this.connectionMode = value;
		}
	}

	protected object userHash = "";
	protected object clientIP = "";
	protected object webSessionID = "";

	private ConnectionStateEnum connectionState;
	/// <summary> Get current connection state</summary>
	public ConnectionStateEnum ConnectionState
	{
		get
		{
			return this.connectionState;
		}

		// Raises the change event only on a real transition; setting the same state twice is
		// silent.
		protected internal set
		{
			if(this.connectionState != value)
			{
				this.connectionState = value;
				this.OnStateChanged();
			}
		}
	}

	/// <summary> Get or set connection monitoring frequency (in minutes )</summary>
	public int ConnectionMonitorFrequency
	{
		get
		{
			return TSSettings.ConnectionMonitoringFrequency;
		}
		set
		{
			if(TSSettings.ConnectionMonitoringFrequency != value)
			{
				TSSettings.ConnectionMonitoringFrequency = value;
				// The monitor thread is skipped so it never aborts itself; any other caller
				// restarts the monitor so the new interval takes effect at once.
				if(this.ConnectionMode == ConnectionModeEnum.Autodetect && !Thread.CurrentThread.Equals(this.autoMonitorThread))
				{
					if(this.autoMonitorThread != null && this.autoMonitorThread.IsAlive)
					{
						this.autoMonitorThread.Abort();
					}
					this.autoMonitorThread = new Thread(new ThreadStart(this.DoAutoMonitorConnection));
					this.autoMonitorThread.Name = TeamServer.Utils.Functions.GetUniqueThreadName("AutoMonitorThread_");
					this.autoMonitorThread.Start();
				}				
			}
		}
	}

	/// <summary>Determine SDK auto-relogin state </summary>
	public bool AutoRelogin
	{
		get
		{
			// Missing setting defaults to 1, so auto-relogin is on unless configured otherwise.
			if(this.autoReconnect < 0)
			{
				this.autoReconnect = TSSettings.GetIntValue("AutoReconectFlag", 1);
			}
			return (this.autoReconnect > 0);
		}
		set
		{
			this.autoReconnect = value?1:0;
		}
	}

	private TSClasses classes;
	///<summary>Returns collection of server datasources or <code>null</code> if no connection made yet</summary>
	public TSClasses Classes {get{return this.classes;}}

	/// <summary>
	/// Mode is applied before connecting, so an Autodetect session starts its monitor thread even
	/// when the first connect fails.
	/// </summary>
	internal TSSession(string login, string password, ConnectionModeEnum mode, string appGuidString)
	{
		this.classes = new TSClasses();
        ConnectionMode = mode;
        PerformConnect(login, password, mode, appGuidString);
	}

	/// <summary>
	/// Finalizer stops the background monitor, which would otherwise keep retrying for a collected
	/// session.
	/// </summary>
	~TSSession()
	{
		if(this.autoMonitorThread != null && this.autoMonitorThread.IsAlive)
		{
			this.autoMonitorThread.Abort();
		}
	}

	#region Periodic connection
	private static bool InOfflineMode
	{
		get
		{
			return TSSettings.Offline;
		}
	}

	/// <summary>
	/// Uses the static manager, so Initialise must have run before any disconnect.
	/// </summary>
	protected void PerformDisconnect()
	{
		manager.DisconnectServer();
		this.ConnectionState = ConnectionStateEnum.Offline;
	}

	protected void ConnectServer(string login, string password, string appGuidString)
	{
		// A globally configured offline setting suppresses every server connect, including those
		// from the monitor thread.
		if(InOfflineMode)
		{
			return;
		}
		if(TSSettingsEx.LogEnabled)
		{
			TSLogger.LogData("TeamServer.Client.SDK.TSSession::ConnectServer", "( login="+login+", appGuidString="+appGuidString+") " );
		}		
		try
		{
			// save sent login string if user connected
			string loginString = null;
			if ( this.currentUser != null)
			{
				loginString = this.currentUser.ID.ToString();
			}
			manager.ConnectServer(login, password, appGuidString, AppVersion, ProductVersion, ref loginString);

			// get web-related credentials
			this.userHash = CallContext.GetData("User");
			this.webSessionID = CallContext.GetData("WebSessionID");
			this.clientIP = CallContext.GetData("ClientIP");
			
			// update adapter with current login string (if received from server)
			if ( this.currentUser != null && !string.IsNullOrEmpty(loginString))
			{
				try
				{
					IUserAdapter adapter = (IUserAdapter)TeamServer.Classes.Factory.ClassFactory.GetRemoteDataAdapter(Class.User);
					((TeamServer.Classes.TSItem)this.currentUser.GenericUser).DataSet = adapter.GetCurrentUserData();
					this.currentUser.Password = password;
					this.currentUser.LoginString = loginString;
				}
				catch(Exception updateError)
				{
					TSLogger.LogError("Error updating user data", updateError);
				}
			}
			
			// Cleared only after a successful connect; PerformConnect sets it true beforehand.
			ClassFactory.WorkDisconnected = false;
		}
		catch(Exception e)
		{
			TSLogger.LogError("TeamServer.Client.SDK.TSSession::connectServer( login="+login+", appGuidString="+appGuidString+") ", e);
			
			// Authorization, access, license and pre-connect errors propagate to the caller;
			// ConnectionException switches to offline handling; any other exception is logged and
			// swallowed.
			if(e is AuthorizationException)
			{
				throw e;
			}
			else if(e is UnauthorizedAccessException)
			{
				throw e;
			}
			else if(e is ConnectionException)
			{
                OnConnectionFailed();
			}
			else if(e is LicenseVerificationFailedException)
			{
				throw e;
			}
			else if(e is PreconnectCheckException)
			{
				throw e;
			}
		}
	}

	/// <summary> Creates and initializes a TSSession connection. </summary>
	protected void PerformConnect(string login, string password, ConnectionModeEnum mode, string appGuidString)
	{
		bool connectedToServer = false;

		// Marked disconnected until ConnectServer succeeds or the local store is used.
		ClassFactory.WorkDisconnected = true;

		// Field set directly so no state-changed event fires during setup.
		this.connectionState = ConnectionStateEnum.Offline;

		if ( mode != ConnectionModeEnum.Offline && !InOfflineMode)
		{
			ConnectServer(login, password, appGuidString);			
		}
		
        // With local data, a server failure is tolerated as long as the login can be verified
        // locally.
        if (ClassFactory.UseLocalData)
        {
            connectedToServer = manager.ConnectLocal(login);
            // The thread's cached admin connection takes the user ConnectLocal put in the thread slot.
            TeamServer.Data.DBConnection.GetConnection(TSSettingsEx.AdminConnectionSettings).SetCurrentUser();
            ClassFactory.WorkDisconnected = false;
            if (!connectedToServer)
            {
                throw new Exception("Connection error: unable to connect to server and verify the user. Please, establish connection and try again.");
            }
        }
		else
		{
			// Without local data, a failed server connect throws ConnectionException.
			connectedToServer = ClassFactory.Online;
			if(!connectedToServer)
			{
				throw new ConnectionException();
			}
		}

		ClassFactory.ConfigureClasses();

        IUserAdapter adapter = ClassFactory.GetDataAdapter(Class.User) as IUserAdapter;
        DataSet ds;

        ds = adapter.GetCurrentUserData();

		currentUser = new TSCurrentUser(ds);
		currentUser.Password = password;

		// A login containing both a backslash and an @ is kept verbatim as the login string for
		// later reconnects.
		if(login.Contains(@"\") && login.Contains("@"))
		{
			currentUser.LoginString = login;
		}

		// Published as the current session before the Online transition, because OnStateChanged
		// marshals handlers using the static session.
		session = this;
        
        // The state is raised only when online; otherwise it stays Offline with no event.
        if (ClassFactory.Online)
        {
            ConnectionState = ConnectionStateEnum.Online;
        }
	}

	/// <summary>Connects to remote server by login & password.</summary>
	public bool Reconnect()
	{
		// Password is read before the null check on currentUser, so a session with no user throws
		// NullReferenceException here.
		if (currentUser.Password == null)
		{
			throw new AuthorizationException();
		}
		else if ( this.currentUser != null )
		{
			ConnectServer(this.currentUser.Password);
		}
		return (this.connectionState == ConnectionStateEnum.Online);
	}

	/// <summary>Connects to remote server by password.</summary>
	public bool ConnectServer(string password)
	{
		if(InOfflineMode)
		{
			return false;            
		}
		
        if ( this.currentUser != null )
		{
			ConnectServer(this.currentUser.LoginString, password, appGuid.ToString());
			if (ClassFactory.Online)
			{
				this.ConnectionMode = ConnectionModeEnum.Online;
				this.ConnectionState = ConnectionStateEnum.Online;
			}
			// Password is stored even when the connect fails, so later automatic retries use it.
			this.currentUser.Password = password;
        }
		return (this.connectionState == ConnectionStateEnum.Online);
	}

    /// <summary> Disconnects current session</summary>
    public void Disconnect()
    {
        if (this.autoMonitorThread != null && this.autoMonitorThread.IsAlive)
        {
            this.autoMonitorThread.Abort();
        }
        
        // Synchronization is stopped before the online check, so it ends even when the server is
        // already unreachable.
        SynchronizationManager.Abort();
        if(!ClassFactory.Online)
            return;

        PerformDisconnect();
    }

	private void DoAutoMonitorConnection()
	{
		while(true)
		{
			int threshold = TSSettings.ConnectionMonitoringFrequency;
			// Frequency is in minutes; it is read each pass so changes apply from the next sleep,
			// e.g. 5 gives 300000 ms. Zero means no wait between attempts.
			System.Threading.Thread.Sleep(threshold*60*1000);
			try
			{
				// Exits when another path has already reconnected or there is no user to reconnect
				// with.
				if(ClassFactory.Online || (this.currentUser == null))
				{
					break;
				}
				this.ConnectServer(this.currentUser.LoginString, this.currentUser.Password, appGuid.ToString());
				if (ClassFactory.Online)
				{
					this.ConnectionState = ConnectionStateEnum.Online;
					OnPeriodicConnectionDone(this.ConnectionState);
					break;
				}
				// Listeners are told of every failed attempt, including those that throw.
				OnPeriodicConnectionDone(this.ConnectionState);
			}
			catch(ThreadAbortException)
			{
				break;
			}
			catch
			{
				OnPeriodicConnectionDone(this.ConnectionState);
			}
		}
	}
	private static event EventStateChangedHandler connectionStateChanged;
	/// <summary>Occurs when session connection state is changed</summary>
	public static event EventStateChangedHandler ConnectionStateChanged
	{
		// Synchronized accessors lock on the type for static events, so add and remove are
		// serialized.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add{
			{
				connectionStateChanged+=value;
			}}

		[MethodImpl(MethodImplOptions.Synchronized)]
		remove{
			{
				connectionStateChanged-=value;
			}}

	}
	internal void OnStateChanged()
	{
		// Keeps the factory's online flag in step with the session state before any handler runs.
		ClassFactory.Online = this.connectionState == ConnectionStateEnum.Online;

		if(connectionStateChanged != null)
		{
			// Each handler runs separately, so one throwing handler is logged and does not stop
			// the rest.
			Delegate[] dels = connectionStateChanged.GetInvocationList();
			foreach(EventStateChangedHandler del in dels)
			{
				try
				{
					// Handlers owned by a Windows Forms control are marshalled to its UI thread
					// with a synchronous Invoke; all others run on the calling thread.
					if(del.Target is System.Windows.Forms.Control)
					{
						if(((System.Windows.Forms.Control)del.Target).InvokeRequired)
						{
							((System.Windows.Forms.Control)del.Target).Invoke(del,new object[]{session.connectionState});
						}
						else
						{
							del.Method.Invoke(del.Target, new object[] { this.connectionState });
						}
					}
					else
					{
						del.Method.Invoke(del.Target, new object[] { this.connectionState });
					}
				}
				catch(Exception e)
				{
					TSLogger.LogError("TSSession.OnStateChanged -> invoke event handler",e);
				}
			}
		}
	}

	private static event EventStateChangedHandler periodicConnectionDone;
	/// <summary>Occurs upon completion of the periodic connection to the server</summary>
	public static event EventStateChangedHandler PeriodicConnectionDone
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			periodicConnectionDone+=value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			periodicConnectionDone-=value;
		}
	}

	private void OnPeriodicConnectionDone(ConnectionStateEnum state)
	{
		// Handlers run on the monitor thread with no UI marshalling, unlike
		// ConnectionStateChanged.
		if(periodicConnectionDone != null)
		{
			periodicConnectionDone(state);
		}
	}

	private static event EventHandler licenseVerificationFailed;
	/// <summary>Occurs when client license verification failed</summary>
	public static event EventHandler LicenseVerificationFailed
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			licenseVerificationFailed+=value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			licenseVerificationFailed-=value;
		}
	}

	internal static void OnLicenseVerificationFailed(Exception licenseException)
	{
		// Marked offline before the event, so license handlers already see the offline flag.
		ClassFactory.Online = false;

		if(licenseVerificationFailed != null)
			licenseVerificationFailed(licenseException, null);
		if (CurrentSession != null)
		{
			CurrentSession.ConnectionState = ConnectionStateEnum.Offline;
		}
	}
	
	internal void OnConnectionFailed()
	{
		ClassFactory.Online = false;
		// In Autodetect mode a failure goes offline and makes sure a retry monitor is running.
		if(this.connectionMode == ConnectionModeEnum.Autodetect)
		{
			if(this.ConnectionState != ConnectionStateEnum.Offline)
			{
				this.ConnectionState = ConnectionStateEnum.Offline;
			}
			if(this.autoMonitorThread == null || !this.autoMonitorThread.IsAlive)
			{
				this.autoMonitorThread = new Thread(new ThreadStart(this.DoAutoMonitorConnection));
				this.autoMonitorThread.Name = TeamServer.Utils.Functions.GetUniqueThreadName("AutoMonitorThread_");
				this.autoMonitorThread.Start();
			}
		}
		else
		{
            // In the other modes an already offline session or a global offline setting ends here,
            // so repeated failures raise nothing.
            if (this.connectionState == ConnectionStateEnum.Offline || InOfflineMode)
			{
				return;
			}
			this.ConnectionState = ConnectionStateEnum.Offline;
            if (this.ConnectionState == ConnectionStateEnum.Offline)
            {
                // Restores the thread's call context and user data so adapters can keep serving
                // this thread after going offline.
                AttachThreadToSession();
            }
		}
	}

	#endregion

	#region Classes
	private TSAccount account;
	///<summary>Returns <code>TSAccount</code> instance with accout information or <code>null</code> if not connected to server</summary>
	public TSAccount Administration
	{
		get
		{
			if(this.account == null)
			{
				this.InitAccount();
			}
			return this.account;
		}
	}
	#endregion

	private TSCompany company;
	///<summary>Returns <code>TSCompany</code> instance with accout information or <code>null</code> if not connected to server</summary>
	public TSCompany Company
	{
		get
		{
			if(this.company == null)
			{
				this.company = new TSCompany();
			}
			return this.company;
		}
	}

	private TSAccountSettings accountSettings;
	///<summary>Returns account settings if connected to server</summary>
	public TSAccountSettings AccountSettings
	{
		get
		{
			if(accountSettings == null)
			{
				accountSettings = new TSAccountSettings();
			}
			return accountSettings;
		}
	}
    
	private TSCurrentUser currentUser;
	///<summary>Returns information about current user</summary>
	public TSCurrentUser CurrentUser{get{return this.currentUser;}}

	/// <summary> Returs current user account ID</summary>
	public int CurrentUserID
	{
		get
		{
			if(this.currentUser != null)
			{
				return this.currentUser.ID;
			}
			return 0;
		}
	}
	
	TSAccessControl accessControl;
	/// <summary>Returns global access settings object</summary>
	public TSAccessControl AccessControl
	{
		get
		{
			if(accessControl == null)
			{
				accessControl = new TSAccessControl();
			}
			return accessControl;
		}
	}    

	private TSRootFolder rootFolder;
	///<summary>Returns <code>TSRootFolder</code> instance of server that can be used to browse the hierarchy of available data and create new TSFolder objects, or <code>null</code> if not connected to server.</summary>
	public TSRootFolder RootFolder
	{
		get
		{
			if(rootFolder == null)
			{
				rootFolder = new TSRootFolder();
			}
			return rootFolder;
		}
	}

	private TSDictionariesList dictionaries;
	///<summary>Returns <code>TSDictionariesList</code> collection of dictionaries or <code>null</code> if not connected to server</summary>
	public TSDictionariesList Dictionaries
	{
		get
		{
			if (this.dictionaries == null)
			{
				this.InitDictionaries();
			}
			return this.dictionaries;
		}
	}

	private void InitAccount()
	{
		// Account data needs the session's call context on the calling thread.
		AttachThreadToSession();
		this.account = new TSAccount();
	}

	private void InitDictionaries()
	{
		this.dictionaries = new TSDictionariesList();
	}

	/// <summary>
	/// Set nowhere, so Initialise fetches the manager and re-registers sync events on every
	/// Connect.
	/// </summary>
	private static bool initialised = false;
    
    /// <summary>
    /// Set by either public Initialize overload; Connect calls Initialize only while it is false.
    /// </summary>
    private static bool Initialized = false;

	/// <summary>Returns current <code>TSSession</code> or <code>null</code> if not connected to server</summary>
	public static TSSession CurrentSession {get{return session;}}

	private static void Initialise()
	{
		if(initialised)
		{
			return;
		}
        SynchronizationManager.SetEvents(TSSession.SynchronizationEvents);
        try
        {
            manager = Manager.GetInstance();
        }
        catch(Exception e)
        {
            throw e;
        }
		
	}

    /// <summary>Initializes TeamServer Client SDK  with values from TeamServer_sdk.conf file.</summary>
    public static void Initialize()
    {
        // When the config directory still points at the SDK assembly's folder, it moves to the
        // caller's folder so the host application's config file is used.
        if (TeamServer.Configuration.TSCommon.ConfigDir == System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))
            TeamServer.Configuration.TSCommon.ConfigDir = System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);

        TeamServer.Client.Core.Manager.GetInstance();

        Initialized = true;
    }

	/// <summary>Initializes TeamServer Client SDK.</summary>
	/// <param name="path">Path to TeamServer_sdk.conf file</param>
	public static void Initialize(string path)
	{
		TeamServer.Configuration.TSCommon.ConfigDir = path;
		TeamServer.Client.Core.Manager.GetInstance();
		Initialized = true;
	}

    /// <summary>Closes current <code>TSSession</code></summary>
    public static void CloseSession()
    {
        if (session == null)
            return;
        // Disconnect also aborts synchronization; the session is cleared last so Disconnect can
        // still use it.
        session.Disconnect();
        SynchronizationManager.Abort();
        session = null;
    }

    /// <summary>Connects to remote server by login, password , mode and currently set application GUID. You should call SetApplicationVersion before making connection.</summary>
	/// <param name="login">User's login</param>
	/// <param name="password">User's password</param>
	/// <param name="mode">Connection mode</param>
	public static TSSession Connect(string login, string password, ConnectionModeEnum mode)
	{
		return Connect(login, password, mode, Guid.Empty);
	}

	/// <summary>Connects to server using login, password, mode and application version.</summary>
	/// <param name="login">User's login</param>
	/// <param name="password">User's password</param>
	/// <param name="mode">Connection mode</param>
	/// <param name="appGuidString">TeamServer Application GUID</param>
	/// <returns>Returns <code>TSSession</code> instance</returns>
	/// <remarks>If application GUID is not defined - exception will be thrown</remarks>
	public static TSSession Connect(string login, string password, ConnectionModeEnum mode, Guid appGuidString)
	{
        if (TeamServer.Configuration.TSCommon.ConfigDir == System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))
            TeamServer.Configuration.TSCommon.ConfigDir = System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);

        
	    if (!Initialized)
			Initialize();
        
        Initialise();
        
		// Guid.Empty keeps the GUID set earlier by SetApplicationData or a previous Connect.
		if (appGuidString != Guid.Empty)
		{
			appGuid = appGuidString;
		}

		// Connecting needs a GUID from this call or from SetApplicationData.
		if(appGuid == Guid.Empty)
		{
			throw new Exception("Cannot connect because application guid is not set.");
		}

    	// Replaces any earlier session without disconnecting it; PerformConnect has already stored
    	// it unless it threw.
    	session = new TSSession(login, password, mode, appGuid.ToString());    
        return session;
    }

    /// <summary>Activates retrieved license.</summary>
    /// <param name="appGuid">TeamServer Application GUID</param>
    /// <param name="activationFile">Path to activation file</param>
    public static void ActivateLicense(string appGuid, string activationFile)
    {
        byte[] activationCode = File.ReadAllBytes(activationFile);
        ActivateLicense(appGuid, activationCode);
    }

	/// <summary> Activates retrieved license. </summary>
	/// <param name="appGuid">TeamServer Application GUID</param>
	/// <param name="activationCode">Activation code content</param>
	public static void ActivateLicense(string appGuid, byte[] activationCode)
    {
        try
        {
            manager = Manager.GetInstance();
        }
        catch(Exception e)
        {
            throw e;
        }
		manager.ActivateLicense(appGuid, activationCode);
    }

    /// <summary>Retrieves site license for the specified account.</summary>
    /// <param name="accountName">Account name</param>
    /// <param name="orderID">Retrieval order number</param>
    /// <param name="appGuid">TeamServer Application GUID</param>
    public static void RetrieveLicense(string accountName, string orderID, string appGuid)
    {
        try
        {
            manager = Manager.GetInstance();
        }
        catch(Exception e)
        {
            throw e;
        }
		manager.RetrieveLicense(accountName, orderID, appGuid);
    }

    /// <summary> Retrieves site license for the specified account. </summary>
    /// <param name="orderID">Retrieval order number</param>
    /// <param name="appGuid">TeamServer Application GUID</param>
    public static void RetrieveLicense(string orderID, string appGuid)
    {
        try
        {
            manager = Manager.GetInstance();
        }
        catch(Exception e)
        {
            throw e;
        }       
		manager.RetrieveLicense(orderID, appGuid);
    }
	/// <summary>Returns current TeamServer Application Server version (assuming that everything works fine)</summary>
	/// <returns>Returns current TeamServer Application Server version (assuming that everything works fine)</returns>
	public static Version GetServerVersion()
	{
		try
		{
			manager = Manager.GetInstance();
			return manager.GetServerVersion();
		}
		catch(Exception e)
		{
			throw e;
		}
	}

    /// <summary> Sets TeamServer application version and application GUID for all further connections </summary>
    /// <param name="appGuid">TeamServer application GUID assigned to your application</param>
    /// <param name="appVersion">Current version of your application</param>
    public static void SetApplicationData(Guid appGuid, string appVersion)
    {
        SetApplicationData(appGuid, appVersion, null);
    }

	/// <summary> Sets TeamServer application version and application GUID for all further connections </summary>
	/// <param name="appGuid">TeamServer application GUID assigned to your application</param>
	/// <param name="appVersion">Current version of your application</param>
	/// <param name="productVersion">Product version to be sent to server. If this parameter is NULL, appVersion value is used</param>
	public static void SetApplicationData(Guid appGuid, string appVersion, string productVersion)
	{
        TSSession.appGuid = appGuid;
		TSSession.appVersion = appVersion;
		// A null product version is kept as null here.
		TSSession.productVersion = productVersion;
	}

    /// <summary> Handles license verification failure reported by data adapters</summary>
    private static void BaseAdapterStub_OnLicenseVerificationFailed(object sender, EventArgs e)
    {
        // The exception is expected as the sender; any other sender is ignored.
        if(sender is LicenseVerificationFailedException)
		{
            OnLicenseVerificationFailed((Exception)sender);
        }
    }

	/// <summary>Occurs when server connection cannot be established in current working mode</summary>
    private static void BaseAdapterStub_OnServerConectionFault(object sender, EventArgs e)
    {
		if(TSSession.CurrentSession != null)
		{
			TSSession.CurrentSession.OnConnectionFailed();
		}
    }

	/// <summary>Handles authorization failure when cached data is obsolete or no cached data found</summary>
    /// <remarks>Returns <code>true</code> if auto-relogin is OK and <code>false</code> otherwise</remarks>
    private static bool BaseAdapterStub_OnSessionExpired()
    {
        if (CurrentSession == null)
            return false;
        if (CurrentSession.AutoRelogin)
        {
            // The Reconnect result is ignored; true means only that auto-relogin was tried.
            CurrentSession.Reconnect();
            return true;
        }
		CurrentSession.OnConnectionFailed();
        return false;
    }

	/// <summary> Check if connection is ok adn logged user matches current sdk user</summary>
	/// <param name="reconnect">Flag that request reconnection</param>
	/// <returns>Returs <code>true</code> if connection is OK, <code>false</code> otherwise</returns>
    public bool CheckConnection(bool reconnect)
    {
		if(InOfflineMode)
		{
			return false;
		}
		// On a thread without a call-context user, the session's web credentials are set first so
		// the check runs as this session.
		if (string.IsNullOrEmpty(Convert.ToString(CallContext.GetData("User") )))
        {
			// aim is to set call context user and other session data
            CallContext.SetData("User", this.userHash);
			// be sure that web session params are set - important for web sessions 
            CallContext.SetData("WebSessionID", this.webSessionID);
            CallContext.SetData("ClientIP", this.clientIP);
        }
		IAccountAdapter adapter;
        try
        {
            adapter = (IAccountAdapter)new RemoteAccountAdapter();

			int currentId = adapter.GetUserID();
            adapter.Dispose();
			adapter = null;

			// A server user ID of zero or a different user counts as a broken session and
			// reconnects only when asked.
			if(currentId == 0 || currentId != TSSession.CurrentSession.currentUser.ID)
			{
				if(reconnect)
					return this.Reconnect();
				return false;
			}
		}
		catch(ConnectionException)
		{
			this.OnConnectionFailed();
			return false;
		}
        catch
        {
            if (reconnect)
                return this.Reconnect();
            return false;
        }
		
		return true;
	}

    /// <summary>
    /// Send ping to server
    /// </summary>
    /// <returns></returns>
    public static bool Ping()
    {
        TeamServer.Interfaces.IAccountAdapter adapter=null;

        try
        {
            adapter = (IAccountAdapter)new RemoteAccountAdapter();

            adapter.Ping();
            // The adapter is not disposed when Ping throws; the error is logged and false
            // returned.
            adapter.Dispose();
            adapter = null;
            return true;
        }
        catch (Exception e)
        {
            TSLogger.LogError("TSSession.Ping()", e);
            return false;
        }
    }

    /// <summary> Dataadapter override for disconnection failover </summary>
    public void AttachThreadToSession()
    {
        CallContext.SetData("User", this.userHash);
		// be sure that web session params are set - important for web sessions
        CallContext.SetData("WebSessionID", this.webSessionID);
        CallContext.SetData("ClientIP", this.clientIP);
        // The user ID goes into a named thread slot, so it applies only to the calling thread.
        Thread.SetData(Thread.GetNamedDataSlot("CurrentUserID"), this.CurrentUserID);

		// be sure that user is authenticated
		ClientConfiguration clientConfiguration = null;
		LocalDataStoreSlot configurationSlot = Thread.GetNamedDataSlot("ClientConfiguration");
		// Only an existing configuration in the slot is marked authenticated; none is created.
		if(configurationSlot != null)
		{
            clientConfiguration = (ClientConfiguration)Thread.GetData(configurationSlot);
			if(clientConfiguration != null)
			{
				clientConfiguration.Authenticated = true;
				Thread.SetData(configurationSlot, clientConfiguration);
			}
		}
    }

    public static SynchEvents SynchronizationEvents
    {
        get 
        {
            if (synchronizationEvents == null)
            {
                synchronizationEvents = new SynchEvents();
            }
            return synchronizationEvents;
        }
        set 
        { 
            synchronizationEvents = value;
            SynchronizationManager.SetEvents(synchronizationEvents);
        }
    }
	/// <summary>Returns current application GUID or Guid.Empty if no application version was set with SetApplicationData</summary>
    public static Guid ApplicationGuid {get{ return appGuid;}}
	/// <summary>Returns current value for application version. If <code>ProductVersion</code> is null application version  value is used for authorisation</summary>
	public static string AppVersion {get{return appVersion;}}
	/// <summary>Returns current value ussed for product version authorisation</summary>
	public static string ProductVersion {get{return productVersion;}}
}
}
