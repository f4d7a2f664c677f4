namespace DomainAdminConsole.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DomainAdminConsole.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Icon ico_empty {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_empty")));
            }
        }
        
        internal static System.Drawing.Icon ico_domain {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_domain")));
            }
        }
        
        internal static System.Drawing.Icon ico_domain_8bit {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_domain_8bit")));
            }
        }
        
        internal static System.Drawing.Icon ico_department {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_department")));
            }
        }
        
        internal static System.Drawing.Icon ico_department_new {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_department_new")));
            }
        }
        
        internal static System.Drawing.Icon ico_userGroup {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_userGroup")));
            }
        }
        
        internal static System.Drawing.Icon ico_user {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_user")));
            }
        }
        
        internal static System.Drawing.Icon ico_user_add {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_user_add")));
            }
        }
        
        internal static System.Drawing.Icon ico_user_disable {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_user_disable")));
            }
        }
        
        internal static System.Drawing.Icon ico_user_enable {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_user_enable")));
            }
        }
        
        internal static System.Drawing.Icon ico_user_disabled {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_user_disabled")));
            }
        }
        
        internal static System.Drawing.Icon ico_user_enabled {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_user_enabled")));
            }
        }
        
        internal static System.Drawing.Icon ico_user_new {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_user_new")));
            }
        }
        
        internal static System.Drawing.Icon ico_user_remove {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_user_remove")));
            }
        }
        
        internal static System.Drawing.Icon ico_user_details {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_user_details")));
            }
        }
        
        internal static System.Drawing.Icon ico_folder_default {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_folder_default")));
            }
        }
        
        internal static System.Drawing.Icon ico_folder_calendar {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_folder_calendar")));
            }
        }
        
        internal static System.Drawing.Icon ico_folder_contact {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_folder_contact")));
            }
        }
        
        internal static System.Drawing.Icon ico_folder_mail {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_folder_mail")));
            }
        }
        
        internal static System.Drawing.Icon ico_folder_new {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_folder_new")));
            }
        }
        
        internal static System.Drawing.Icon ico_folder_task {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_folder_task")));
            }
        }
        
        internal static System.Drawing.Icon ico_folder_public {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_folder_public")));
            }
        }
        
        internal static System.Drawing.Icon ico_folder_public_8bit {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_folder_public_8bit")));
            }
        }
        
        internal static System.Drawing.Icon ico_licenses {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_licenses")));
            }
        }
        
        internal static System.Drawing.Icon ico_licenses_8bit {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_licenses_8bit")));
            }
        }
        
        internal static System.Drawing.Icon ico_permissions {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_permissions")));
            }
        }
        
        internal static System.Drawing.Icon ico_domain_transfer {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_domain_transfer")));
            }
        }
        
        internal static System.Drawing.Icon ico_help {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_help")));
            }
        }
        
        internal static System.Drawing.Icon ico_back {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_back")));
            }
        }
        
        internal static System.Drawing.Icon ico_forward {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_forward")));
            }
        }
        
        internal static System.Drawing.Icon ico_refresh {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_refresh")));
            }
        }
        
        internal static System.Drawing.Icon ico_up {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_up")));
            }
        }
        
        internal static System.Drawing.Icon ico_copy {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_copy")));
            }
        }
        
        internal static System.Drawing.Icon ico_cut {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_cut")));
            }
        }
        
        internal static System.Drawing.Icon ico_delete {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_delete")));
            }
        }
        
        internal static System.Drawing.Icon ico_paste {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("ico_paste")));
            }
        }
        
        internal static System.Drawing.Bitmap img_signIn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("img_signIn")));
            }
        }
        
        internal static System.Drawing.Bitmap img_signOut {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("img_signOut")));
            }
        }
        
        internal static string MSG_CAPTION {
            get {
                return ResourceManager.GetString("MSG_CAPTION");
            }
        }
        
        internal static string ERR_CAPTION {
            get {
                return ResourceManager.GetString("ERR_CAPTION");
            }
        }
        
        internal static string MAIN_TITLE {
            get {
                return ResourceManager.GetString("MAIN_TITLE");
            }
        }
        
        internal static string MAIN_DOMAIN {
            get {
                return ResourceManager.GetString("MAIN_DOMAIN");
            }
        }
        
        internal static string MAIN_PUBLIC_FOLDERS {
            get {
                return ResourceManager.GetString("MAIN_PUBLIC_FOLDERS");
            }
        }
        
        internal static string MAIN_DEPS_USERS {
            get {
                return ResourceManager.GetString("MAIN_DEPS_USERS");
            }
        }
        
        internal static string MAIN_LICENSES {
            get {
                return ResourceManager.GetString("MAIN_LICENSES");
            }
        }
        
        internal static string MAIN_SELECT_STATE {
            get {
                return ResourceManager.GetString("MAIN_SELECT_STATE");
            }
        }
        
        internal static string MAIN_CREATE_ANOTHER_USER {
            get {
                return ResourceManager.GetString("MAIN_CREATE_ANOTHER_USER");
            }
        }
        
        internal static string ERR_MAIN_CONNECTING {
            get {
                return ResourceManager.GetString("ERR_MAIN_CONNECTING");
            }
        }
        
        internal static string ERR_MAIN_ONLINE {
            get {
                return ResourceManager.GetString("ERR_MAIN_ONLINE");
            }
        }
        
        internal static string ERR_MAIN_DISCONNECTED {
            get {
                return ResourceManager.GetString("ERR_MAIN_DISCONNECTED");
            }
        }
        
        internal static string ERR_NO_CONNECTION_IN_DIALOG {
            get {
                return ResourceManager.GetString("ERR_NO_CONNECTION_IN_DIALOG");
            }
        }
        
        internal static string MSG_LINK_DELETE {
            get {
                return ResourceManager.GetString("MSG_LINK_DELETE");
            }
        }
        
        internal static string ERR_LINK_ROW_NOT_FOUND {
            get {
                return ResourceManager.GetString("ERR_LINK_ROW_NOT_FOUND");
            }
        }
        
        internal static string ERR_LINK_TABLE_URL_READ {
            get {
                return ResourceManager.GetString("ERR_LINK_TABLE_URL_READ");
            }
        }
        
        internal static string ERR_LINK_UPDATE_FAILED {
            get {
                return ResourceManager.GetString("ERR_LINK_UPDATE_FAILED");
            }
        }
        
        internal static string ERR_LINK_UPDATE_FAILED_VALIDITYEXCEED {
            get {
                return ResourceManager.GetString("ERR_LINK_UPDATE_FAILED_VALIDITYEXCEED");
            }
        }
        
        internal static string USERDETAILSDLG_PASSWORD_SEND {
            get {
                return ResourceManager.GetString("USERDETAILSDLG_PASSWORD_SEND");
            }
        }
        
        internal static string USERDETAILSDLG_PASSWORD_SEND_FAILED {
            get {
                return ResourceManager.GetString("USERDETAILSDLG_PASSWORD_SEND_FAILED");
            }
        }
        
        internal static string USERDETAILSDLG_REMOVE_LICENSE {
            get {
                return ResourceManager.GetString("USERDETAILSDLG_REMOVE_LICENSE");
            }
        }
        
        internal static string USERDETAILSDLG_LOGIN_FIELDS_NOT_ENTERED {
            get {
                return ResourceManager.GetString("USERDETAILSDLG_LOGIN_FIELDS_NOT_ENTERED");
            }
        }
        
        internal static string USERDETAILSDLG_EMAIL_NOT_VALID {
            get {
                return ResourceManager.GetString("USERDETAILSDLG_EMAIL_NOT_VALID");
            }
        }
        
        internal static string USERDETAILSDLG_ALTERNATE_LOGIN_NOT_VALID {
            get {
                return ResourceManager.GetString("USERDETAILSDLG_ALTERNATE_LOGIN_NOT_VALID");
            }
        }
        
        internal static string USERDETAILSDLG_FULL_NAME_INVALID {
            get {
                return ResourceManager.GetString("USERDETAILSDLG_FULL_NAME_INVALID");
            }
        }
    }
}
