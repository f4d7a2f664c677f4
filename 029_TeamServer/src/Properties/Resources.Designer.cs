namespace TeamServer.Client.OutlookItems.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TeamServer.Client.OutlookItems.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up the text put in place of a body the sharing filter withholds.
        /// </summary>
        internal static string BODY_NOT_SHARED {
            get {
                return ResourceManager.GetString("BODY_NOT_SHARED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the error when the user's private root folder is missing.
        /// </summary>
        internal static string ERR_PRIVATE_FOLDER_NOT_FOUND {
            get {
                return ResourceManager.GetString("ERR_PRIVATE_FOLDER_NOT_FOUND", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the error when the public root folder is missing.
        /// </summary>
        internal static string ERR_PUBLIC_FOLDER_NOT_FOUND {
            get {
                return ResourceManager.GetString("ERR_PUBLIC_FOLDER_NOT_FOUND", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the warning when the Outlook events cannot be subscribed.
        /// </summary>
        internal static string WRN_CANNOT_REGISTER_FOR_EVENTS {
            get {
                return ResourceManager.GetString("WRN_CANNOT_REGISTER_FOR_EVENTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the caption of the warnings.
        /// </summary>
        internal static string WRN_CAPTION {
            get {
                return ResourceManager.GetString("WRN_CAPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the question before Outlook is closed.
        /// </summary>
        internal static string WRN_CLOSE_OL_FORCELY {
            get {
                return ResourceManager.GetString("WRN_CLOSE_OL_FORCELY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the question before the add-in is disabled.
        /// </summary>
        internal static string WRN_DISABLE_FORCELY {
            get {
                return ResourceManager.GetString("WRN_DISABLE_FORCELY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the warning when the user's folders are missing from the local database.
        /// </summary>
        internal static string WRN_USER_FOLDERS_NOT_FOUND_IN_DATABASE {
            get {
                return ResourceManager.GetString("WRN_USER_FOLDERS_NOT_FOUND_IN_DATABASE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the question after the folder check failed.
        /// </summary>
        internal static string WRN_CHECK_FOLDERS_FAILED {
            get {
                return ResourceManager.GetString("WRN_CHECK_FOLDERS_FAILED", resourceCulture);
            }
        }
    }
}
