using System;
using System.Runtime.InteropServices;
using TeamServer.Configuration;
using TeamServer.Logger;

namespace OutlookProvider
{
    /// <summary>
    /// Outlook Application class
    /// </summary>
    public class Application : IDisposable
    {
        /// <summary>
        /// Built by plain concatenation with a trailing backslash, so the value names a folder; the
        /// file name is kept separately.
        /// </summary>
        public static readonly string momLogLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)+ @"\braveBex\MOM\";
        public static readonly string momLogFileName = "MOMlog.log";

        //Disposing
        bool disposed;

        private MOM.ApplicationClass momApplication;
        /// <summary>
        /// Default class constructor
        /// </summary>
        public Application()
        {
            // The log location is applied straight after the COM object is created, so logs go to
            // the shared folder before any other call.
            this.momApplication = new MOM.ApplicationClass();
            this.momApplication.LogLocation = Application.momLogLocation;
        }

        /// <summary>
        /// Worker constructor
        /// </summary>
        /// <param name="obj"></param>
        internal Application(object obj)
        {
            // Wraps an existing COM object without setting a log location; a non-null object of
            // another type throws InvalidCastException here.
            this.momApplication = (MOM.ApplicationClass)obj;
        }

        /// <summary>
        /// Application class type
        /// </summary>
        public OlObjectClass Class
        {
            get { return (OlObjectClass)this.momApplication.Class; }
        }

        /// <summary>
        /// Get namespace
        /// </summary>
        public NameSpace Session
        {
            // Each read builds a new wrapper around the COM session rather than returning a cached
            // one.
            get { return new NameSpace(this.momApplication.Session); }
        }

        /// <summary>
        /// Application object’s creator. 
        /// </summary>
        public object Parent
        {
            get { return NameSpace.WrapObject(this.momApplication.Parent); }
        }

        /// <summary>
        /// Get application name
        /// </summary>
        public string Name
        {
            get { return this.momApplication.Name; }
        }

        /// <summary>
        /// Get application version
        /// </summary>
        public string Version
        {
            get { return this.momApplication.Version; }
        }

        /// <summary>
        /// Get/Set log size
        /// </summary>
        public Int32 LogSize
        {
            get { return this.momApplication.LogSize; }
            set { this.momApplication.LogSize = value; }
        }

        /// <summary>
        /// Get/Set log file location
        /// </summary>
        public string LogLocation
        {
            get { return this.momApplication.LogLocation; }
            set { this.momApplication.LogLocation = value; }
        }

        /// <summary>
        /// Get product code
        /// </summary>
        public string ProductCode
        {
            get { return this.momApplication.ProductCode; }
        }

        /// <summary>
        /// Get reminders
        /// </summary>
        public Reminders Reminders
        {
            // Each read returns a new Reminders wrapper.
            get { return new Reminders(this.momApplication.Reminders); }
        }

        /// <summary>
        /// Quit 
        /// </summary>
        public void Quit()
        {
            // Quit does not release the COM reference; Dispose is still needed for that.
            this.momApplication.Quit();
        }

        /// <summary>
        /// Get new nick names
        /// </summary>
        /// <param name="pvar"></param>
        public void GetNewNickNames(object pvar)
        {
            this.momApplication.GetNewNickNames(pvar);
        }

        /// <summary>
        /// Get Active Inspector
        /// </summary>
        /// <returns></returns>
        public object ActiveInspector()
        {
            return this.momApplication.ActiveInspector();
        }

        /// <summary>
        /// Create Item
        /// </summary>
        /// <param name="ItemType"></param>
        /// <returns></returns>
        public object CreateItem(OlItemType ItemType)
        {
            // The raw COM item is passed through BaseItem.CreateItem rather than returned as is,
            // unlike CreateItemFromTemplate.
            return BaseItem.CreateItem(this.momApplication.CreateItem((MOM.OlItemType)ItemType));
        }

        /// <summary>
        /// Create Item From Template
        /// </summary>
        /// <param name="TemplatePath"></param>
        /// <param name="InFolder"></param>
        /// <returns></returns>
        public object CreateItemFromTemplate(string TemplatePath, object InFolder)
        {
            return this.momApplication.CreateItemFromTemplate(TemplatePath, InFolder);
        }

        /// <summary>
        /// Create Object
        /// </summary>
        /// <param name="ObjectName"></param>
        /// <returns></returns>
        public object CreateObject(string ObjectName)
        {
            return this.momApplication.CreateObject(ObjectName);
        }

        /// <summary>
        /// Return a NameSpace object of the specified type
        /// </summary>
        /// <param name="strType"></param>
        /// <returns></returns>
        public NameSpace GetNamespace(string strType)
        {
            // The cast throws if WrapObject returns anything other than a NameSpace.
            return (NameSpace)NameSpace.WrapObject(this.momApplication.GetNamespace(strType));
        }

        /// <summary>
        /// Return active window
        /// </summary>
        /// <returns></returns>
        public object ActiveWindow()
        {
            return this.momApplication.ActiveWindow();
        }

        /// <summary>
        /// Copy file
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="DestFolderPath"></param>
        /// <returns></returns>
        public object CopyFile(string FilePath, string DestFolderPath)
        {
            return this.momApplication.CopyFile(FilePath, DestFolderPath);
        }

        /// <summary>
        /// Performs an advanced asynchronous search. 
        /// The Search object’s Results collection property will contain the results.
        /// </summary>
        /// <param name="Scope"></param>
        /// <param name="Filter"></param>
        /// <param name="SearchSubFolders"></param>
        /// <param name="Tag"></param>
        public Search AdvancedSearch(string Scope, object Filter, object SearchSubFolders, object Tag)
        {
            // The search runs asynchronously, so the results may still be incomplete when this
            // returns.
            return new Search(this.momApplication.AdvancedSearch(Scope, Filter, SearchSubFolders, Tag));
        }

        /// <summary>
        /// Returns whether a search will be performed synchronously
        /// </summary>
        /// <param name="LookInFolders"></param>
        /// <returns></returns>
        public bool IsSearchSynchronous(string LookInFolders)
        {
            return this.momApplication.IsSearchSynchronous(LookInFolders);
        }

        /// <summary>
        /// Dispose the current instance of COM object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        private void Dispose(bool managed)
        {
            // Logging sits before the disposed check, so every call writes this debug line,
            // including calls after the object is already disposed.
            if (TSSettingsEx.LogEnabled == true)
                TSLogger.LogDebug("MOM:::Application.Dispose", "XXXXXXXXX --- Disposing Application object...");

            // Repeated calls are no-ops, so Dispose may be called more than once without releasing
            // the COM object twice.
            if (!disposed)
            {
                try
                {
                    if (this.momApplication != null)
                    {
                        // Clearing the field after the release keeps a later call from releasing
                        // the same runtime callable wrapper again; any member used after this
                        // point dereferences null.
                        Marshal.ReleaseComObject(this.momApplication);
                        this.momApplication = null;
                    }
                    // Runs only when the release path does not throw.
                    GC.SuppressFinalize(this);
                }
                catch { }

                // Set even when the release threw inside the try, so a failed release is never
                // retried.
                disposed = true;
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~Application()
        {
        }
    }
}
