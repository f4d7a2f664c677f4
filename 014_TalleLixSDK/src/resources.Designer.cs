namespace TalleLix.SDK {
    /// <summary>
    ///    Strongly-typed and parameterized string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal resources() {
        }
        
        /// <summary>
        ///    Returns the cached ResourceManager instance usedByresource class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalleLix.SDK.resources", typeof(resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///    Overrides currentThreadwCurrentUICulture property for all
        ///    resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Share this folder with everyone..
        /// </summary>
        internal static string CHECKBOX_SHARE_THIS_FOLER {
            get {
                return ResourceManager.GetString("CHECKBOX_SHARE_THIS_FOLER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Synchronize this folder for offline access.
        /// </summary>
        internal static string CHECKBOX_SYCH_THIS_FOLDER {
            get {
                return ResourceManager.GetString("CHECKBOX_SYCH_THIS_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon connect {
            get {
                object obj = ResourceManager.GetObject("connect", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply to all sub-folders.
        /// </summary>
        internal static string IDD_APPLYTOCHILDREN {
            get {
                return ResourceManager.GetString("IDD_APPLYTOCHILDREN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t apply sharing settings in Offline mode..
        /// </summary>
        internal static string IDD_CANTAPPLYSHARINGINOFFLINE {
            get {
                return ResourceManager.GetString("IDD_CANTAPPLYSHARINGINOFFLINE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation of disabling the account cannot be completed..
        /// </summary>
        internal static string IDD_CANTDISABLEUSERACCOUNT {
            get {
                return ResourceManager.GetString("IDD_CANTDISABLEUSERACCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TalleLix for Outlook.
        /// </summary>
        internal static string IDD_CAPTION {
            get {
                return ResourceManager.GetString("IDD_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in disabling of connection with service account..
        /// </summary>
        internal static string IDD_DISABLEDUSERACCOUNT {
            get {
                return ResourceManager.GetString("IDD_DISABLEDUSERACCOUNT", resourceCulture);
            }
        }
        
        internal static string IDD_ERR_LOADING_OUTLOOK_FOLDERS {
            get {
                return ResourceManager.GetString("IDD_ERR_LOADING_OUTLOOK_FOLDERS", resourceCulture);
            }
        }
        
        internal static string IDD_ERR_ONLY_INT_ALLOW {
            get {
                return ResourceManager.GetString("IDD_ERR_ONLY_INT_ALLOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred in TalleLix Client for Outlook. You can proceed to work with TalleLix client for outlook..
        /// </summary>
        internal static string IDD_ERR_OUTLOOK_ERR {
            get {
                return ResourceManager.GetString("IDD_ERR_OUTLOOK_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred when trying to save synchronization settings..
        /// </summary>
        internal static string IDD_ERR_SAVING_SYNCHSHARINGSETTINGS {
            get {
                return ResourceManager.GetString("IDD_ERR_SAVING_SYNCHSHARINGSETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to share and Sync this Folder.
        /// </summary>
        internal static string IDD_ERR_SHARINGTOCHILDREN {
            get {
                return ResourceManager.GetString("IDD_ERR_SHARINGTOCHILDREN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not establish a connection with server!.
        /// </summary>
        internal static string IDD_ERR_SOCKETEXCEPTION {
            get {
                return ResourceManager.GetString("IDD_ERR_SOCKETEXCEPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string IDD_ERROR {
            get {
                return ResourceManager.GetString("IDD_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;phone&gt;.
        /// </summary>
        internal static string IDD_ERRPHONE {
            get {
                return ResourceManager.GetString("IDD_ERRPHONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The region can not be empty..
        /// </summary>
        internal static string IDD_ERRPHONE_CODE {
            get {
                return ResourceManager.GetString("IDD_ERRPHONE_CODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The country can not be empty..
        /// </summary>
        internal static string IDD_ERRPHONE_COUNTRY {
            get {
                return ResourceManager.GetString("IDD_ERRPHONE_COUNTRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only numeric and not empty string is allowed..
        /// </summary>
        internal static string IDD_ERRPHONE_EXTENTION {
            get {
                return ResourceManager.GetString("IDD_ERRPHONE_EXTENTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The account number can not be empty..
        /// </summary>
        internal static string IDD_ERRPHONE_NUMBER {
            get {
                return ResourceManager.GetString("IDD_ERRPHONE_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;No filtration applied&gt;.
        /// </summary>
        internal static string IDD_FIRSTSYNCFILTER_OFF {
            get {
                return ResourceManager.GetString("IDD_FIRSTSYNCFILTER_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Either login email or machine passwords needs to be specified..
        /// </summary>
        internal static string IDD_LOGINFIELDSEMPTY {
            get {
                return ResourceManager.GetString("IDD_LOGINFIELDSEMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation of disabling the account can not be completed. Service account has members..
        /// </summary>
        internal static string IDD_NOTALLOWEDISABLEUSERACCOUNT {
            get {
                return ResourceManager.GetString("IDD_NOTALLOWEDISABLEUSERACCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sorry, can&apos;t make call now. Please try again later..
        /// </summary>
        internal static string IDD_NOW_FAILED {
            get {
                return ResourceManager.GetString("IDD_NOW_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This folder is currently not synchronized to your computer..
        /// </summary>
        internal static string IDD_PUBLIC_DONOTSYNC {
            get {
                return ResourceManager.GetString("IDD_PUBLIC_DONOTSYNC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore Folder to It&apos;s original settings..
        /// </summary>
        internal static string IDD_PUBLIC_RESTOREFOLDER {
            get {
                return ResourceManager.GetString("IDD_PUBLIC_RESTOREFOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This folder is synchronized to your computer..
        /// </summary>
        internal static string IDD_PUBLIC_SYNCH {
            get {
                return ResourceManager.GetString("IDD_PUBLIC_SYNCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sync to Outlook Online by &lt;USER&gt;..
        /// </summary>
        internal static string IDD_PUBLIC_SYNCHOWNER_FOLDER {
            get {
                return ResourceManager.GetString("IDD_PUBLIC_SYNCHOWNER_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Sync to Outlook Online by &lt;USER&gt;).
        /// </summary>
        internal static string IDD_PUBLIC_SYNCHOWNER_PARENTFOLDER {
            get {
                return ResourceManager.GetString("IDD_PUBLIC_SYNCHOWNER_PARENTFOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sync to Outlook Online by &lt;USER&gt;..
        /// </summary>
        internal static string IDD_PUBLIC_SYNCHOWNER_USER {
            get {
                return ResourceManager.GetString("IDD_PUBLIC_SYNCHOWNER_USER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can not remove inheritance. Primary folder is shared. Please remove sharing first..
        /// </summary>
        internal static string IDD_REMOVEINHERRITANFROMPARENT {
            get {
                return ResourceManager.GetString("IDD_REMOVEINHERRITANFROMPARENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have made changes to some folders in the left column, but they have not been saved yet. Do you wish to save these folders now?.
        /// </summary>
        internal static string IDD_SAVESETTINGS {
            get {
                return ResourceManager.GetString("IDD_SAVESETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Another user with login email &lt;USER&gt; is found in your account! This could be an alternative person.
        /// </summary>
        internal static string IDD_WRN_ALTERNATE_LOGIN_EXIST {
            get {
                return ResourceManager.GetString("IDD_WRN_ALTERNATE_LOGIN_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t apply sharing settings for this folder due to settings of parent folder..
        /// </summary>
        internal static string IDD_WRN_CANNOTAPPLYSHARING {
            get {
                return ResourceManager.GetString("IDD_WRN_CANNOTAPPLYSHARING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You may want this TalleLix account to log in either by Login Email or by Service Account..
        /// </summary>
        internal static string IDD_WRN_CANT_CHANGE_LOGIN_INFO {
            get {
                return ResourceManager.GetString("IDD_WRN_CANT_CHANGE_LOGIN_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronization cannot be performed in Offline mode..
        /// </summary>
        internal static string IDD_WRN_CANT_PERFORM_SYNCHRONIZATION_OFFLINE {
            get {
                return ResourceManager.GetString("IDD_WRN_CANT_PERFORM_SYNCHRONIZATION_OFFLINE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TalleLix For Outlook.
        /// </summary>
        internal static string IDD_WRN_CAPTION {
            get {
                return ResourceManager.GetString("IDD_WRN_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TalleLix will remove all set Filters. Continue?.
        /// </summary>
        internal static string IDD_WRN_CLEARFILTERS {
            get {
                return ResourceManager.GetString("IDD_WRN_CLEARFILTERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To disable service account, you must remove all members first..
        /// </summary>
        internal static string IDD_WRN_DISABLESERVICEACCOUNT {
            get {
                return ResourceManager.GetString("IDD_WRN_DISABLESERVICEACCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to disable TalleLix access to this user account?.
        /// </summary>
        internal static string IDD_WRN_DISABLEUSERACCOUNT {
            get {
                return ResourceManager.GetString("IDD_WRN_DISABLEUSERACCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Login Email Address is already associated with another account..
        /// </summary>
        internal static string IDD_WRN_EMAIL_EXIST_IN_ACCOUNT {
            get {
                return ResourceManager.GetString("IDD_WRN_EMAIL_EXIST_IN_ACCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to save folder settings. Do you want to continue without saving?.
        /// </summary>
        internal static string IDD_WRN_ERR_SAVING_FOLDER_SETTINGS {
            get {
                return ResourceManager.GetString("IDD_WRN_ERR_SAVING_FOLDER_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to save folders settings.
        /// </summary>
        internal static string IDD_WRN_FAILED_TO_SAVE_CHILD_FOLDERS {
            get {
                return ResourceManager.GetString("IDD_WRN_FAILED_TO_SAVE_CHILD_FOLDERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Either MS Login Email or Service Account specification must be entered..
        /// </summary>
        internal static string IDD_WRN_LOGIN_EMAIL_EMPTY {
            get {
                return ResourceManager.GetString("IDD_WRN_LOGIN_EMAIL_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TalleLix for Outlook failed to create a shortcut in Outlook. You are not connected to TalleLix Team Server..
        /// </summary>
        internal static string IDD_WRN_NOCONNECTION {
            get {
                return ResourceManager.GetString("IDD_WRN_NOCONNECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service account is not Connected to TalleLix Team Server..
        /// </summary>
        internal static string IDD_WRN_NOTCONNECTED {
            get {
                return ResourceManager.GetString("IDD_WRN_NOTCONNECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currently you have no allowed Users. TalleLix will use only the service account to synchornize and share the chosen folders..
        /// </summary>
        internal static string IDD_WRN_NOUSERS {
            get {
                return ResourceManager.GetString("IDD_WRN_NOUSERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline Mode of TalleLix may result the following problems:
        ///Inability to share folders;
        ///Inability to send invitations;
        ///Inability to transmit contacts directory;
        ///In general, operation of TalleLix may be negatively affected..
        /// </summary>
        internal static string IDD_WRN_OFFLINEMODE {
            get {
                return ResourceManager.GetString("IDD_WRN_OFFLINEMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TalleLix for Outlook is not connected to TalleLix Team Server. Try again later when connection is recovered..
        /// </summary>
        internal static string IDD_WRN_ONCONNECT {
            get {
                return ResourceManager.GetString("IDD_WRN_ONCONNECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The two passwords do not match. Enter the same password in both textboxes..
        /// </summary>
        internal static string IDD_WRN_PWD_DIFFERING {
            get {
                return ResourceManager.GetString("IDD_WRN_PWD_DIFFERING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine Password entered is incorrect. 
        ///Please Re-enter Machine Password..
        /// </summary>
        internal static string IDD_WRN_PWD_INCORRECT {
            get {
                return ResourceManager.GetString("IDD_WRN_PWD_INCORRECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To enable sharing on this folder at first remove sharing setting from the parent folder..
        /// </summary>
        internal static string IDD_WRN_REMOVESHARINGFROMPARENTFIRST {
            get {
                return ResourceManager.GetString("IDD_WRN_REMOVESHARINGFROMPARENTFIRST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action removes all apllied filters from that folder. Continue?.
        /// </summary>
        internal static string IDD_WRN_RESETFILTERSTODEFAULT {
            get {
                return ResourceManager.GetString("IDD_WRN_RESETFILTERSTODEFAULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation cannot be performed. Please return to Online mode and try again..
        /// </summary>
        internal static string IDD_WRN_SET_OFFLINE_MODE {
            get {
                return ResourceManager.GetString("IDD_WRN_SET_OFFLINE_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation cannot be performed. Please wait until operation will be finished..
        /// </summary>
        internal static string IDD_WRN_SET_ONLINE_MODE {
            get {
                return ResourceManager.GetString("IDD_WRN_SET_ONLINE_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TalleLix removes folders settings for these folders:
        ///&lt;LIST&gt;
        ///Are you sure?.
        /// </summary>
        internal static string IDD_WRN_SETTINGS_REMOVEFOLDE {
            get {
                return ResourceManager.GetString("IDD_WRN_SETTINGS_REMOVEFOLDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Sharing: All invitations will be Canceled and Participants will loose access to the shared folder.
        ///
        ///Permanently Stop Sharing Folder?.
        /// </summary>
        internal static string IDD_WRN_SHARINGSTOP {
            get {
                return ResourceManager.GetString("IDD_WRN_SHARINGSTOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Synchronization: Cached copy of the synchronized folder will be deleted.
        ///
        ///Permanently Disable Synchronization?.
        /// </summary>
        internal static string IDD_WRN_SYNCHRONIZATIONSTOP {
            get {
                return ResourceManager.GetString("IDD_WRN_SYNCHRONIZATIONSTOP", resourceCulture);
            }
        }
        
        internal static string IDD_WRN_TRIAL_MAXDAYS {
            get {
                return ResourceManager.GetString("IDD_WRN_TRIAL_MAXDAYS", resourceCulture);
            }
        }
        
        internal static string IDD_WRN_TRIAL_TURNOFFFILTER {
            get {
                return ResourceManager.GetString("IDD_WRN_TRIAL_TURNOFFFILTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon INFO32 {
            get {
                object obj = ResourceManager.GetObject("INFO32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Learn more about .
        /// </summary>
        internal static string LEARN_MORE_DISABLING_SYNCH {
            get {
                return ResourceManager.GetString("LEARN_MORE_DISABLING_SYNCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Learn more about .
        /// </summary>
        internal static string LEARN_MORE_OFFLINEMODE {
            get {
                return ResourceManager.GetString("LEARN_MORE_OFFLINEMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If email is not passed the operation cannot be completed..
        /// </summary>
        internal static string WRN_EMAIL_NOT_PASSED {
            get {
                return ResourceManager.GetString("WRN_EMAIL_NOT_PASSED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email can not be empty..
        /// </summary>
        internal static string WRN_EMAIL_NOT_VALID {
            get {
                return ResourceManager.GetString("WRN_EMAIL_NOT_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finishing previous operation..
        /// </summary>
        internal static string WRN_RESEND_IN_PROCESS {
            get {
                return ResourceManager.GetString("WRN_RESEND_IN_PROCESS", resourceCulture);
            }
        }
    }
}
