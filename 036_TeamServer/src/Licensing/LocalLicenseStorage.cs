using System;
using System.Data;
using System.IO;

namespace TeamServer.Licensing
{
    /// <summary>
    /// License types
    /// </summary>
    public enum LicenseType
    {
        /// <summary>
        /// Values start at 1, so a default of 0 matches no license type.
        /// </summary>
        per_user = 1,
        per_device = 2,
        per_connection = 3,
        trial = 4,
        per_user_device = 5,
    }

    /// <summary>
    /// Remoting Interface
    /// </summary>
    public interface ILicenseAdapter
    {
        /// <summary>
        /// Retrieve an app MDA license
        /// </summary>
        /// <param name="appGuid">assembly GUID referring to the mda app</param>
        /// <returns>License information</returns>
        [TSServer]
        DataSet GetAccAppLicense(string appGuid);

        /// <summary>
        /// Retrieve an app MDA license
        /// </summary>
        /// <param name="appGuid">assembly GUID referring to the mda app</param>
        /// <returns>License information</returns>
        [TSServer]
        DataSet GetAccAppLicense(Guid appGuid);

        /// <summary>
        /// Retrieve an account MOC license
        /// </summary>
        /// <returns>License information</returns>
        [TSServer]
        DataSet GetAccLicense();

        /// <summary>
        /// Update table (substituting or inserting a record) in license table
        /// </summary>
        /// <param name="dataSet">Dataset containing the license record.</param>
        [TSSubmit]
        DataSet UpdateLicense(
            DataSet dataSet);

    }

    /// <summary>
    /// Provides access to Local Store
    /// </summary>
    public class LocalLicenseStorage
    {
        /// <summary>
        /// Captured once at type initialization, so later changes to the working directory do not
        /// move the store.
        /// </summary>
        private static string targetPath = Directory.GetCurrentDirectory();

        private static ILicenseAdapter licenseAdapter;
        private static ILicenseAdapter LicenseAdapter
        {
            get
            {
                // Created lazily on first use; no locking, so concurrent first calls may each
                // create an adapter.
                if (licenseAdapter == null)
                    licenseAdapter = new RemoteLicensingAdapter();
                return licenseAdapter;
            }
        }

        /// <summary>
        /// Default target path
        /// </summary>
        public static string TargetPath
        {
            get { return targetPath; }
            set
            {
                // The folder is created before being accepted, so later WriteXml calls do not fail
                // on a missing directory.
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                targetPath = value;
            }
        }

        /// <summary>
        /// Loads account license
        /// </summary>
        public static void LoadLicense()
        {
            // A null result from the server makes WriteXml throw, and the previous cache file
            // stays in place.
            DataSet license = LicenseAdapter.GetAccLicense();
            // save to local file.
            license.WriteXml(GetLicenseFullPath(Guid.Empty));
        }

        /// <summary>
        /// Loads License incl. App Data for the given guid.
        /// </summary>
        /// <param name="appGuid"></param>
        public static void LoadLicense(Guid appGuid)
        {
            // Each app license is cached in its own file named after its Guid, overwriting any
            // earlier copy.
            DataSet license = LicenseAdapter.GetAccAppLicense(appGuid);
            // save to local file.
            license.WriteXml(GetLicenseFullPath(appGuid));
        }

        /// <summary>
        /// Loads License from Local Storage
        /// returns null if no license
        /// </summary>
        /// <returns>Account License information</returns>
        public static DataSet GetLicense()
        {
            return GetLicense(Guid.Empty);
        }

        /// <summary>
        /// Loads License from Local Storage
        /// returns null if no license
        /// </summary>
        /// <param name="appGuid"></param>
        /// <returns></returns>
        public static DataSet GetLicense(Guid appGuid)
        {
            // Only the cache file is read; nothing is fetched from the server here, so LoadLicense
            // must run first.
            string fullPath = GetLicenseFullPath(appGuid);
            DataSet license = null;
            if (File.Exists(fullPath))
            {
                license = new DataSet();
                // ReadXml infers the schema from the file, so column types may differ from the
                // data set the server sent.
                license.ReadXml(fullPath);
            }
            return license;
        }

        private static string GetLicenseFullPath(Guid appGuid)
        {
            // The file name is the Guid in its default hyphenated form with no extension.
            return Path.Combine(targetPath, appGuid.ToString());
        }
    }

}
