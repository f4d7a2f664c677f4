using System;
using System.Configuration;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Cryptography;

namespace TeamServer.Configuration
{
	/// <summary>
	/// Contains some internally used constants and methods, and common enums
	/// </summary>
	public static class TSCommon
	{
		/// <summary>
		/// Lower and upper bounds used in place of DateTime.MinValue and MaxValue; the upper bound
		/// stops one year short of 9999.
		/// </summary>
		public static readonly DateTime MinimalDate = new DateTime(1900, 1, 1);
		public static readonly DateTime MaximalDate = new DateTime( 9998, 12, 31 );
		/// <summary>
		/// Address lists may use either ';' or ',' between entries, for use with string.Split.
		/// </summary>
		public static readonly char[] EmailAddressesSeparator = new char[] {';', ','};
		public const char PhoneSeparator = ';';
		public const char FolderPathSeparator = '\\';

		public const string DomainAdminConsoleName = "braveBex OutShare Service Account Administration";
		private const string domainAdminConsoleGuidStr = "{dad83980-84c5-4a26-ad8f-d51bbacb488b}";
		public const string SynchronizerName = "OutShare Synchronizer";
		private const string synchronizerGuidStr = "{63d481fb-58f8-48b4-9c23-09fe35acb09f}";
		public const string WebAccessName = "OutShare Web Access Engine";
		private const string webAccessGuidStr = "{26f488d8-182c-46c6-8d18-72d3920dd094}";

		/// <summary>
		/// Fixed length in characters for a permissions field.
		/// </summary>
		public const int PermissionsLength = 25;
		public const int DefaultDevicesCount = 3;
		// Table and column names the synchronizer (026) reads and writes
		public const string cstrTableItems = "tsItems";
		public const string cstrTableFolders = "tsFolders";
		public const string cstrTableAttachments = "tsAttachments";
		public const string cstrTableBodies = "tsBodies";
		public const string cstrTableCustomProperties = "tsCustomProperties";
		public const string cstrColumnID = "ID";
		public const string cstrColumnItemID = "ItemID";
		public const string cstrColumnParentID = "ParentID";
		public const string cstrColumnClassID = "ClassID";
		public const string cstrColumnOwnerID = "OwnerID";
		public const string cstrColumnName = "Name";
		public const string cstrColumnEntryID = "EntryID";
		public const string cstrColumnBodyID = "BodyID";
		public const string cstrColumnFileName = "FileName";
		public const string cstrColumnAccessMask = "AccessMask";
		public const string cstrColumnAccountName = "AccountName";
		public const string cstrColumnItemState = "ItemState";
		public const string cstrColumnSynchOn = "SynchOn";
		public const string cstrColumnSynchDateSC = "SynchDateSC";
		public const string cstrColumnSynchDateCS = "SynchDateCS";
		public const string cstrColumnSynchFolderSC = "SynchFolderSC";
		public const string cstrColumnSCNeeded = "SCNeeded";
		public const string cstrColumnCSNeeded = "CSNeeded";
		public const string cstrColumnSkip = "Skip";
		public const string cstrColumnLastNew = "LastNew";
		public const string cstrColumnLastDeleted = "LastDeleted";
		public const string cstrColumnLastChanged = "LastChanged";
		public const string cstrColumnLastDateOfAnyChange = "LastDateOfAnyChange";
		public const string cstrColumnTotalChildrenCount = "TotalChildrenCount";
		public const string cstrColumnNegativeChildrenCount = "NegativeChildrenCount";
		public const string cstrColumnItemsWithErrorMarkerCount = "ItemsWithErrorMarkerCount";
		///<summary>
		///Converts permissions to a short string used for the logging/tracing
		///</summary>
		public static string PermissionsToString( TSPermissions perm )
		{
			string showStr = "";
			// Flags are always written in the fixed order Create, Read, Modify, Delete, Free/Busy,
			// whatever order the bits have, so Read|Create (0x9) gives "C\R". The separator is a
			// single backslash in every branch, whether the literal is escaped or verbatim.
			if( (perm & TSPermissions.Create) == TSPermissions.Create )
			{
				if( showStr.Length == 0 )
					showStr = "C";
				else
					showStr += "\\C";
			}
			
			if( (perm & TSPermissions.Read) == TSPermissions.Read )
			{
				if( showStr.Length == 0 )
					showStr = "R";
				else
					showStr += @"\R";
			}
			
			// Modify wins over ModifyOwn: when both bits are set only "M" is written, so the short
			// form never shows both. FullAccess (0x7f) prints as "C\R\M\D", because its own-only
			// bits are hidden.
			if( (perm & TSPermissions.Modify) == TSPermissions.Modify )
			{
				if( showStr.Length == 0 )
					showStr = "M";
				else
					showStr += @"\M";
			}
			else if( (perm & TSPermissions.ModifyOwn) == TSPermissions.ModifyOwn )
			{
				if( showStr.Length == 0 )
					showStr = "MO";
				else
					showStr += @"\MO";
			}
			
			// Delete wins over DeleteOwn in the same way, so at most one of "D" and "DO" appears.
			if( (perm & TSPermissions.Delete) == TSPermissions.Delete )
			{
				if( showStr.Length == 0 )
					showStr = "D";
				else
					showStr += @"\D";
			}
			else if( (perm & TSPermissions.DeleteOwn) == TSPermissions.DeleteOwn )
			{
				if( showStr.Length == 0 )
					showStr = "DO";
				else
					showStr += @"\DO";
			}
			
			if( (perm & TSPermissions.ViewFreeBusy) == TSPermissions.ViewFreeBusy )
			{
				if( showStr.Length == 0 )
					showStr = "F-B";
				else
					showStr += @"\F-B";
			}
			
			// View is reported only when no other flag produced text, so a value holding View plus
			// Read prints just "R". A value of None, or one holding only bits with no text form
			// here, gives an empty string.
			if( showStr.Length == 0 && (perm & TSPermissions.View) == TSPermissions.View )
			{
				showStr = "View";
			}
			
			return showStr;
		}
		
		///<summary>
		///Converts permissions to a string used in the logging/tracing
		///</summary>
		public static string PermissionsToFullString( TSPermissions perm )
		{
			string showStr = "";
			if( (perm & TSPermissions.Create) == TSPermissions.Create )
			{
				if( showStr.Length == 0 )
					showStr = "Create";
				else
					showStr += ", Create";
			}
			
			if( (perm & TSPermissions.Read) == TSPermissions.Read )
			{
				if( showStr.Length == 0 )
					showStr = "Read";
				else
					showStr += ", Read";
			}
			
			// As in the short form, Modify hides ModifyOwn and Delete hides DeleteOwn, so
			// FullAccess (0x7f) gives "Create, Read, Modify, Delete".
			if( (perm & TSPermissions.Modify) == TSPermissions.Modify )
			{
				if( showStr.Length == 0 )
					showStr = "Modify";
				else
					showStr += ", Modify";
			}
			else if( (perm & TSPermissions.ModifyOwn) == TSPermissions.ModifyOwn )
			{
				if( showStr.Length == 0 )
					showStr = "ModifyOwn";
				else
					showStr += ", ModifyOwn";
			}
			
			if( (perm & TSPermissions.Delete) == TSPermissions.Delete )
			{
				if( showStr.Length == 0 )
					showStr = "Delete";
				else
					showStr += ", Delete";
			}
			else if( (perm & TSPermissions.DeleteOwn) == TSPermissions.DeleteOwn )
			{
				if( showStr.Length == 0 )
					showStr = "DeleteOwn";
				else
					showStr += ", DeleteOwn";
			}
			
			if( (perm & TSPermissions.ViewFreeBusy) == TSPermissions.ViewFreeBusy )
			{
				if( showStr.Length == 0 )
					showStr = "View Free/Busy";
				else
					showStr += ", View Free/Busy";
			}
			
			// View is shown only when nothing else was written; None gives an empty string.
			if( showStr.Length == 0 && (perm & TSPermissions.View) == TSPermissions.View )
			{
				showStr = "View";
			}
			return showStr;
		}

		//helper methods
		public static string AppAssemblyName
		{
			get
			{
				return AppDomain.CurrentDomain.FriendlyName;
			}
		}

		public static string AppConfigurationFile
		{
			get
			{
				return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			}
		}

		private static string configDir = null;
		public static string ConfigDir
		{
			get
			{
				// A value set through the setter, including an empty string, takes precedence over
				// the assembly location; only null falls back.
				if( configDir != null )
					return configDir;

				// With no override set, the path comes from the assembly that called this getter,
				// not from this library. Code in another assembly can therefore get a different
				// folder, and callers such as the file-name properties below resolve against this
				// assembly.
				return Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
			}
			set
			{
				configDir = value;
			}
		}

		private static string userDir = null;
		public static string UserDir
		{
			get 
			{ 
				// Resolved once on first read and cached for the process; a later change to the
				// environment is not seen.
				if( userDir == null )
					userDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				return userDir; 
			}
		}

		private static string allUsersDir = null;
		public static string AllUsersDir
		{
			get
			{
				// Cached after the first read, like UserDir; this is the machine-wide data folder
				// shared by all users, not the per-user one.
				if( allUsersDir == null )
					allUsersDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				return allUsersDir;
			}
		}

		public static string ComponentUpdateConfigurationFile
		{
			get
			{
				// Each read combines with the current ConfigDir, so changing ConfigDir moves all
				// three config file paths.
				return Path.Combine( ConfigDir, "Components.config" );
			}
		}
	
		public static string ClassesConfigurationFile
		{
			get
			{
				return Path.Combine( ConfigDir, "Classes.config" );
			}
		}

		public static string RemotingConfigurationFile
		{
			get
			{
				return Path.Combine( ConfigDir, "Remote.config" );
			}
		}

		/// <summary>
		/// TeamServer Guid used when applications identifies itself in remoting calls
		/// </summary>
		public static Guid SDKGuid
		{
			get
			{
				// A new Guid is parsed from the literal on every read; the value is fixed and must
				// match what the other side expects in remoting calls.
				return new Guid("{530d8a39-3b5b-47d6-97f9-064ee7c25f98}");
			}
		}

		/// <summary>
		/// TeamServer Guid used when Management Console identifies itself in remoting calls
		/// </summary>
		public static Guid ManagerGuid
		{
			get
			{
				return new Guid("{a4bcd657-bf28-4609-9db4-3a7d1fee6679}");
			}
		}

		/// <summary>
		/// TeamServer Guid used when Domain Admin Console identifies itself in remoting calls
		/// </summary>
		public static Guid DomainAdminConsoleGuid
		{
			get
			{
				// The GUID strings are private constants so that only these parsed Guid properties
				// are exposed.
				return new Guid( domainAdminConsoleGuidStr );
			}
		}

		/// <summary>
		/// TeamServer Guid used when Synchronizer identifies itself in remoting calls
		/// </summary>
		public static Guid SynchronizerGuid
		{
			get
			{
				return new Guid( synchronizerGuidStr );
			}
		}

		/// <summary>
		/// TeamServer Guid used when Web Access Engine identifies itself in remoting calls
		/// </summary>
		public static Guid WebAccessGuid
		{
			get
			{
				return new Guid( webAccessGuidStr );
			}
		}
	}//TSCommon

	public enum AccountType
	{
		Domain = 1,
		Department = 2
	}

	public enum AddressTypesEnum
	{
		General = 0,
		Office = 1,
		Home = 2,
		// Name that the console (004) uses
		Business = Office
	}

	public enum Channels
	{
		None=0,
		TcpChannel=1,
		HttpChannel=2
	}

	public enum Class
	{
		/// <summary>
		/// used to identify invalid classes
		/// </summary>
		None = 0,
		//predefined class identifiers
		/// <summary>
		/// base class of all classes
		/// </summary>
		Item = 1,
		/// <summary>
		/// used to identify projects
		/// </summary>
		Project = 2,
		/// <summary>
		/// used to identify folders
		/// </summary>
		Folder = 3,
		/// <summary>
		/// used to identify files
		/// </summary>
		File = 4,
		/// <summary>
		/// used to identify user groups
		/// </summary>
		UserGroup = 5,
		/// <summary>
		/// used to identify users
		/// </summary>
		User = 6,
		/// <summary>
		/// used to identify companies
		/// </summary>
		Company = 7,
		/// <summary>
		/// used to identify departments
		/// </summary>
		Departament = 8,
		/// <summary>
		/// used to identify employments
		/// </summary>
		Employment = 9,
		/// <summary>
		/// used to identify persons
		/// </summary>
		Person = 10,
		/// <summary>
		/// used to identify reminders
		/// </summary>
		Reminder = 11,
		/// <summary>
		/// used to identify schedulers
		/// </summary>
		Scheduler = 12,
		/// <summary>
		/// used to identify classes
		/// </summary>
		Class = 15,
		/// <summary>
		/// used to identify class fields
		/// </summary>
		ClassField = 16,
		/// <summary>
		/// used to identify mail
		/// </summary>
		Mail = 17,
		/// <summary>
		/// used to identify component updates
		/// </summary>
		ComponentUpdates = 18,
		/// <summary>
		/// used to specify custom user classes
		/// </summary>
		Custom = 99,
		/// <summary>
		/// used to identify Items in a mail
		/// </summary>
		MailItem = 19,
		/// <summary>
		/// used to identify client application folders
		/// </summary>
		ClientAppFolder = 20,
		/// <summary>
		/// used to identify user accounts
		/// </summary>
		Account = 21,
		// Names that callers use for the classes above
		BPMItem = Item,
		BPMFolder = Folder,
		BPMFile = File,
		Contact = Person,
		ClassBuilder = Class,
		Update = ComponentUpdates,
		ComponentsUpdate = ComponentUpdates,
		Updatecomponent = ComponentUpdates,
		Users = User,
		UserAdapter = User,
		Container = Folder,
		folder = Folder,
		// Names that the data adapters (025) use
		tsUser = User,
		tsFolder = Folder,
		tsPerson = Person,
		PersonInfo = Person,
		Class_User = User,
		Class_Project = Project,
		Class_Element = Item,
		Class_Application = ClientAppFolder,
		Class_Applications_Folder = ClientAppFolder,
		// Classes this system does not have: libraries and source-control items (left out of the
		// folder sizes), temporary users and event items (which the SDK does not offer, 030
		// TSClasses); below zero, so that no real class (the Outlook items are 22 to 27) is taken
		Class_Library = -2,
		Class_SourceControl = -3,
		TempUserInfo = -4,
		Event = -5,
		// Names that the console (004) uses: the class of user items (tsItems, with LockedBy) and
		// the Outlook item class (22, tsOlItem, with Subject) the enum lacks
		clUser = Item,
		clMessage = 22
	}

	public enum DefaultIDs
	{		
		/// <summary>
		/// Static ID for Root Folder
		/// </summary>
		RootFolder = 1,

		//User Groups
		UserGroup_Administrators = 101,
		/// <summary>
		/// These IDs match the first two UserGroupType values numerically, but UserGroup_Users is
		/// 102 while UserGroupType.Users is 104, so the two enums must not be cast into each other.
		/// </summary>
		UserGroup_Users = 102
	}

	public enum DefaultPermissions
	{
		/// <summary>
		/// 14719 is 0x397f, which is FullAccess (0x7f) plus the three SetPermissions bits; 1 is
		/// Read alone. These values are read as TSPermissions bit sets.
		/// </summary>
		PublicFolder_Admin = 14719,
		PublicFolder_User = 1
	}

	/// <summary>
	/// Used by TeamServer API internally
	/// </summary>
	public enum DictionaryIDs
	{
		Countries = 1,
		States = 2,
		Cities = 3,
		ReccurenceTypes = 4,
		Questions = 5,
		CompanyProfiles = 6,
		PersonTitles = 7
	}

	public enum EMailTypesEnum
	{
		General = 0,
		Private = 1,
		Corporate = 2,
		// Name that the console (004) uses for the first (general) address
		Primary = General
	}

	public enum EmailExistStateEnum
	{
		/// <summary>
		/// E-mail exists in Exchange Server.
		/// </summary>
		ExistsOnServer = 0,
		/// <summary>
		/// E-mail exists in OutShare.
		/// </summary>
		Exists = 1,
		/// <summary>
		/// E-mail doesn't exist
		/// </summary>
		NotExists = 2,
		/// <summary>
		/// E-mail doesn't exist but it is already passed valid state.
		/// </summary>
		NotExists_Passed = 3
	}
	/// <summary>
	/// Notification kinds are single bits so several can be pending at once, for example
	/// Expired|SizeExceeded = 10.
	/// </summary>
	[FlagsAttribute() ]
	public enum EmailNotificationTypes {
		Expiring = 1,
		Expired = 2,
		SizeNearsMaximum = 4,
		SizeExceeded = 8
	}
	public enum EmailValidityState 
	{
		Valid= 0,
		Invalid= 1,
		Passed= 2
	}
	/// <summary>
	/// Contains string literals of the names of predefined Folders
	/// </summary>
	public struct FolderName
	{
		public const string Private = "Private Folder";
		public const string Public = "Public Folders";
		public const string Shared = "Shared Folders";
		public const string Personal = "Personal Folders";
		public const string OutSharePST = "OutShare Folders";
		public const string Journal    = "Journal";
		public const string Mail       = "EMails and Posts";
		public const string Task       = "Tasks";
		public const string Contact    = "Contacts";
		public const string Calendar   = "Calendar";
		public const string Note       = "Notes";
	}

	public enum FolderType
	{
		RootFolder = 1,
		Users = 2,
		UserGroups = 3,
		Components = 4,
		/// <summary>
		/// SharedFolder (503) lies outside the 1 to 4 run of the others; stored values must keep
		/// this number.
		/// </summary>
		SharedFolder = 503,
		// Folders the enum lacks: of the users' personal (person) items and of the users' own
		// system folders; and the "FolderType" custom property value of a deleted-items folder
		// (FolderAdapter.GetDeletedItemsFolderID looks for 2)
		PersonalInfo = 5,
		EncodedSystemFolder = 6,
		DeletedItems = 2
	}

	public enum InstallType
	{
		copy=1,
		run=2
	}

	public enum IsAdminTypes
	{
		NotAdmin = 0,
		IsAccountAdmin = 1,
		IsDepartmentAdmin = 2,
		None = NotAdmin
	}

	/// <summary>
	/// Values are distinct bits, but the enum has no Flags attribute, so combined values print as
	/// numbers.
	/// </summary>
	public enum ItemActionsEnums
	{
		NotFound = 0x1,
		OK = 0x2,
		NotAccessible = 0x4,
		CouldNotLock = 0x8,
		// Change states of tsUpdatedItems (its Status values, UpdatedItemStatus)
		DELETED = (int)UpdatedItemStatus.Deleted,
		NEW = (int)UpdatedItemStatus.New,
		UPDATED = (int)UpdatedItemStatus.Updated,
		STOPSYNCH = (int)UpdatedItemStatus.StopSynch,
		// Whether a submitted row is added or overwrites a stored one (ItemAdapter.Exists)
		AddRequest = 0x20,
		OverWriteRequest = 0x40,
		ACTION_MODIFY = OverWriteRequest,
		Failed = 0x80,
		// States of SynchronizationAdapter.Delete that the synchronizer (026) names, and a
		// downloaded row not stored locally, which it checks for a duplicate of a local item
		LockCollision = CouldNotLock,
		DeleteFailed = NotAccessible,
		DuplicateExists = AddRequest
	}

	public enum MailTypes
	{
		DomainLogin=0,
		SendLogin=1,
		SendPassword=2,
		UserRegistered=3
	}

	public enum PhoneTypesEnum
	{
		General = 0,
		Fax = 1,
		Mobile = 2,
		Office = 3,
		Home = 4,
		IPPhone = 5,
		// Names that 022 (Active Directory import) uses
		Tel = General,
		HomePhone = Home,
		IpPhone = IPPhone,
		// Name that the console (004) uses
		Business = Office
	}

	public enum ReferenceTypes
	{
		AccountTransfer=1,
		UserTransfer=2
	}

	/// <summary>
	/// Enumerates settings names
	/// </summary>
	public struct SettingsFields
	{
		public const string WebAppPath="WebAppPath";
		public const string ExternalLinkWebPath="ExternalLinkWebPath";
		public const string ExpiredAccountsRemoval="ExpiredAccountsRemoval";
		public const string ExpirationNotification="ExpirationNotification";
		public const string LicenseRequestB4Expiration="LicenseRequestB4Expiration";
		public const string LicenseTrialPeriod="LicenseTrialPeriod";
		public const string LicenseTrialSizeLimit="LicenseTrialSizeLimit";
		public const string ExpiredTrialAccountsRemoval="ExpiredTrialAccountsRemoval";
		public const string ExpirationTrialNotification="ExpirationTrialNotification";
		public const string ExpiredAccountsRemovalNumberPerTime="ExpiredAccountsRemovalNumberPerTime";
		public const string SizeTreshold="SizeTreshold";
		public const string SizeNotificationRemoval="SizeNotificationRemoval";
		public const string ReplyToEmail_Support="ReplyToEmail_Support";
		public const string ReplyToEmail_SalesAndLicensing="ReplyToEmail_SalesAndLicensing";
		public const string ReplyToEmail_Newsletter="ReplyToEmail_Newsletter";
		public const string ReplyToName_Support = "ReplyToName_Support";
		public const string ReplyToName_SalesAndLicensing="ReplyToName_SalesAndLicensing";
		public const string ReplyToName_Newsletter = "ReplyToName_Newsletter";
		public const string ZalveLinCustomerDB_Address="ZalveLinCustomerDB_Address";
		public const string ZalveLinCustomerDB_Emails="ZalveLinCustomerDB_Emails";
		public const string ForTES_TechSupport_Emails="ForTES_TechSupport_Emails";
		public const string ForTES_TechSupport_ThisServerCode="ForTES_TechSupport_ThisServerCode";
	}

	public enum SharedFoldersViewTypesEnum
	{
		// Shared folders not grouped at all (020 TSAccount: the root account's view)
		FlatView = 0,
		ByUser = 1,
		ByType = 2
	}

	public enum SynchronizationType
	{
		Unknown = 0,
		Private = 1,
		Public = 2,
		Shared = 3,
		Personal = 4,
		// Names that the synchronizer (026) uses: a folder of no given kind, the private folder
		// (synchronized whatever its SynchOn), and the folder kinds of Updater and SyncConfirmationEvents
		Default = Unknown,
		Manual = Private,
		NONE = Unknown,
		PRIVATE = Private,
		PUBLIC = Public,
		SHARED = Shared,
		stPrivate = Private,
		stPublic = Public,
		stShared = Shared
	}

	[Flags]
	public enum TSPermissions
	{
		/// <summary>
		/// Bitflag None.
		/// </summary>
		None = 0,
		/// <summary>
		/// Bitflag to indicate that the object can be opened and read.
		/// </summary>
		Read = 0x1,
		/// <summary>
		/// Bitflag to indicate that the object can be modified.
		/// </summary>
		Modify = 0x2,
		/// <summary>
		/// Bitflag to indicate that the object can be deleted.
		/// </summary>
		Delete = 0x4,
		/// <summary>
		/// Bitflag to indicate that a new object can be created in the folder.
		/// </summary>
		Create = 0x8,
		/// <summary>
		/// Bitflag to indicate that the folder is visible in a hierarchy list.
		/// </summary>
		View = 0x10,
		/// <summary>
		/// Bitflag to indicate that the user can modify the objects that they create.
		/// </summary>
		ModifyOwn = 0x20,
		/// <summary>
		/// Bitflag to indicate that the user can delete the objects that they create.
		/// </summary>
		DeleteOwn = 0x40,
		/// <summary>
		/// Bitflag to indicate that a user is allowed to see free/busy information for a folder.
		/// </summary>
		ViewFreeBusy = 0x100,

		SetPermissionsLocal = 0x0800,
		SetPermissionsGlobal = 0x1000,
		SetPermissionsExternal = 0x2000,
		/// <summary>
		/// Bitflag to indicate user Full Access permissions.
		/// </summary>
		FullAccess = 0x7f,
		/// <summary>
		/// Bitflag to indicate user Full Control permissions.
		/// </summary>
		FullControl = 0x399f,
		/// <summary>
		/// Bitflag to indicate that the permissions level is unknown.
		/// </summary>
		ByParent = 0x1000000,
		// Meanings the rights above lack: the owner's bit (within FullControl), locating an item
		// without reading it, the remote view, and the levels the permission adapter requires
		Ownership = 0x80,
		LocateItem = 0x200,
		RemoveView = 0x400,
		AsOwner = 0x4000,
		AsSibling = 0x8000,
		AsSysAdmin = 0x10000
	}

	/// <summary>
	/// Contains string literals of the table names used to give a table name when executing SQL commands
	/// </summary>
	public struct Tables
	{
		public const string Classes="tsClasses";
		public const string ClassFields="tsClassFields";
		public const string ACL="tsACL";
		public const string ItemTable="tsItems";
		public const string Attachment="tsAttachments";
		public const string CustomProperties="tsCustomProperties";
		public const string CustomPropertiesArchive="tsCustomPropertiesArchive";
		public const string User="tsUsers";
		public const string UserClientTable="tsUserClients";
		public const string UserProfileTable="tsUserProfiles";
		public const string File="tsFiles";
		public const string Folder="tsFolders";
		public const string ErrorItems="tsErrorItems";
		public const string UserGroups="tsUserGroups";
		public const string UserInGroups="tsUserInGroups";
		public const string Person="tsPersons";
		public const string PhoneTable="tsPhones";
		public const string AddressTable="tsAddresses";
		public const string MailAddress="tsMailAddresses";
		public const string Reminder="tsReminders";
		public const string Scheduller="tsSchedullers";
		public const string Mail="tsMails";
		public const string MailItem="tsMailItems";
		public const string Project="tsProjects";
		public const string Company="tsCompanies";
		public const string Department="tsDepartments";
		public const string Employment="tsEmployments";
		public const string ClientAppUpdate="tsClientAppUpdates";
		public const string ClientAppFolder="tsClientAppFolders";
		public const string Body="tsBodies";
		public const string ClientAppActivation="tsClientAppActivations";
		public const string ClientAppTypes="tsClientAppTypes";
		public const string DataTypes="tsDataTypes";
		public const string Dictionary="tsDictionaries";
		public const string Employe2Project="tsEmploye2Projects";
		public const string NextID="tsNextIDs";
		public const string Reference="tsReferences";
		public const string Tree="tsTree";
		public const string UpdatedField="tsUpdatedFields";
		public const string Reserved="tsReserved";
		public const string Account="tsAccounts";
		public const string LoginHistory="tsLoginHistory";
	}

	/// <summary>
	/// Status bits combine, for example New|Unread = 10; None means that no bit is set.
	/// </summary>
	[Flags]
	public enum UpdatedItemStatus
	{
		/// <summary>
		/// Normal item
		/// </summary>
		None = 0,
		/// <summary>
		/// Item was deleted
		/// </summary>
		Deleted = 1,
		/// <summary>
		/// Item is new
		/// </summary>
		New = 2,
		/// <summary>
		/// Item was updated
		/// </summary>
		Updated = 4,
		/// <summary>
		/// This item has not been opened yet
		/// </summary>
		Unread = 8,
		/// <summary>
		/// received update from PIM about deleted item
		/// </summary>
		StopSynch = 16,
		/// <summary>
		/// Item is duplicate
		/// </summary>
		Duplicate = 32,
		/// <summary>
		/// Item is in conflict
		/// </summary>
		Conflict = 64,
		// The data layer (024 UpdatedItemsTrigger) marks a changed item Modified; the synchronisation's
		// queries (025 SynchronizationAdapter: GetFolderChanges, the updated items) find changed items
		// by status 2, the status 024 also spreads to a changed item's ancestors.
		Modified = New,
		No = None
	}

	public enum UserGroupType
	{
		Administrators	= 101,
		Power			= 102,
		Limited			= 103,
		Users			= 104,
		UpdateSubscribers = 105,
		Custom			= 106,
		// Names that callers use for the group types above; 105 is the group every user joins
		Administrator	= Administrators,
		Admin			= Administrators,
		AccountAdministrator = Administrators,
		PERSONAL_MODIFY	= Power,
		PERSONAL_READ	= Limited,
		Default			= Users,
		Everyone		= UpdateSubscribers,
		General			= Custom,
		Guest			= Limited
	}

	public enum UserType
	{
		/// <summary>
		/// Used for users who are administrators maintaing the Manager application
		/// </summary>
		TSAdmin			= 100
	}

	public enum UserTypesEnum
	{
		Normal			= 1,
		Temporary		= 2,
		/// <summary>
		/// None is 0 and is declared last; the numeric values, not the declaration order, are what
		/// get stored.
		/// </summary>
		None			= 0,
		ValidUser		= Normal
	}
}
