/*
 * Collects the program's settings from four places and serves them through static members, most of
 * which read lazily and cache the result. TSSettingsEx reads connection strings and appSettings
 * from the application configuration, and turns memory-scaled threshold lists into thread, CPU and
 * delay values. TSSettings reads and writes the XML Settings.config through TSConfigFile, opening
 * the file for one operation at a time under a lock, writing defaults back and retrying failed
 * writes. AppSettings keeps a per-user key/value table in a binary file whose folder comes from
 * TSSettings, and TSSettings also keeps device and install GUIDs and a database path in the
 * Windows registry. Sentinel values such as 0, -1, null or an empty string mark a cached value as
 * not yet read.
 */
using System;
using System.IO;
using System.Collections;
using System.Security.Cryptography;
using System.Xml;
using System.Configuration;

using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Threading;
using System.Text;
using System.Collections.Generic;

using TeamServer.Utils.SystemMonitor;

namespace TeamServer.Configuration
{
	/// <summary>
	/// We use this class for system configuration
	/// </summary>
	public static class TSSettingsEx
	{
        /// <summary>
        /// Set once by the static constructor from the LogEnabled app setting; stays false when
        /// that key is missing or not a bool, because the read failure is swallowed.
        /// </summary>
        private static bool logEnabled = false;

        /// <summary>
        /// Guards GetSystemMonitorParameters so that later reads skip the parsing; it is set only
        /// after a full pass.
        /// </summary>
        private static bool systemMonitorParametersLoaded = false;

        /// <summary>
        /// Cache of TSSystemMemory.TotalPhysicalMemory; zero means not yet fetched, so a source
        /// that reports zero is queried again on every read.
        /// </summary>
        private static int totalMemoryInMB = 0;

        /// <summary>
        /// Defaults for the system-monitor values. Each is kept when its setting is missing or no
        /// list entry matches, and threadCount starts at zero, the unread marker that ThreadCount
        /// checks.
        /// </summary>
        private static int cpuThreshold = 50;
        private static int delayFactor = 1;
        private static int avgCount = 3;
        private static int threadCount = 0;

        /// <summary>
        /// Holds the timeout already converted to milliseconds; null means ThreadTimeout has not
        /// been read or set yet. defaultThreadTimeout is in minutes and goes through the same
        /// setter clamping.
        /// </summary>
        private static int? millisecondsTimeout = null;
        private static int defaultThreadTimeout = 5; //in minutes (5 minutes)

        /// <summary>
        /// Taken from ConfigurationManager once, in the static constructor, and used by every
        /// ConnectionSettings lookup.
        /// </summary>
        private static ConnectionStringSettingsCollection connStringSettings;

        public static readonly string DefaultConnectionName = "DbConnectionString";
        public static readonly string AdminConnectionName = "AdminDbConnectionString";
        public static readonly string UserConnectionName = "UserDbConnectionString";
        /// <summary>
        /// Resolved in the static constructor; each falls back to the DbConnectionString entry when
        /// its own name is absent, and is null if that entry is absent too. The setters replace
        /// them for the rest of the process.
        /// </summary>
        static ConnectionStringSettings adminConnectionSettings;
        static ConnectionStringSettings dbConnectionSettings;
        /// <summary>
        /// Constructor
        /// </summary>
        static TSSettingsEx()
        {
            // Must be assigned before the ConnectionSettings calls below, which throw when it is
            // null; an exception escaping a static constructor surfaces as
            // TypeInitializationException and leaves the whole type unusable.
            connStringSettings = ConfigurationManager.ConnectionStrings;

            ConnectionStringSettings defSettings;
            defSettings = ConnectionSettings(DefaultConnectionName);

            adminConnectionSettings = ConnectionSettings(AdminConnectionName);
            if (adminConnectionSettings == null)
                adminConnectionSettings = defSettings;

            dbConnectionSettings = ConnectionSettings(UserConnectionName);
            if (dbConnectionSettings == null)
                dbConnectionSettings = defSettings;

            // AppSettingsReader.GetValue throws when the key is missing or cannot be converted to
            // bool; the empty catch keeps logEnabled false in that case.
            AppSettingsReader reader = null;
            try
            {
                reader = new AppSettingsReader();
                try
                {
                    logEnabled = (bool)reader.GetValue("LogEnabled", typeof(bool));
                }
                catch
                {
                }
            }
            finally
            {
                reader = null;
            }
        }

        /// <summary>
        /// Passes null, which the overload below maps to DbConnectionString.
        /// </summary>
        public static ConnectionStringSettings ConnectionSettings()
        {
            return ConnectionSettings(null);
        }

        /// <summary>
        /// Returns the named connectionStrings entry, or null when no entry has that name; a null
        /// or empty name selects DbConnectionString. Only a missing collection throws.
        /// </summary>
        public static ConnectionStringSettings ConnectionSettings(string name)
        {
            if (connStringSettings == null)
            {
                throw new ConfigurationErrorsException("connectionStrings section not defined");
            }

            if (String.IsNullOrEmpty(name))
                name = DefaultConnectionName;

            ConnectionStringSettings settings = connStringSettings[name];
            if (settings == null)
            {
                return null;
            }
            
            return settings;
        }

        public static ConnectionStringSettings AdminConnectionSettings
        {
            get
            {
                return adminConnectionSettings;
            }
            set
            {
                adminConnectionSettings = value;
            }
        }

        public static ConnectionStringSettings DbConnectionSettings
        {
            get
            {
                return dbConnectionSettings;
            }
            set
            {
                dbConnectionSettings = value;
            }
        }

        public static bool LogEnabled
        {
            get
            {
                return logEnabled;
            }
        }

        public static int ThreadCount
        {
            get
            {
                // Zero marks "not yet read". A ThreadCount that is not a plain integer is parsed
                // as the memory-scaled list, which gives 1 or 2.
                if (threadCount == 0)
                {
                    // GetIntValue yields 0 both when the key is absent and when its text is not an
                    // integer, such as "0:1,4096:2", so both cases fall through to the loader.
                    threadCount = GetIntValue("ThreadCount");
                }
                if (threadCount == 0)
                {
                    // The loader returns at once if it has already run; in that case an earlier
                    // CpuThreshold, DelayFactor or AvgCount read has already set threadCount to 1
                    // or 2 through the loader's own clamp.
                    GetSystemMonitorParameters();
                }
                return threadCount;
            }
            set
            {
                // Not clamped; assigning zero makes the next get read the configuration again.
                threadCount = value;
            }
        }

        /// <summary>
        /// Cached total physical memory, the quantity that every threshold in the memory-scaled
        /// lists is compared against.
        /// </summary>
        private static int TotalPhysicalMemory
        {
            get
            {
                if (totalMemoryInMB == 0)
                {
                    totalMemoryInMB = TSSystemMemory.TotalPhysicalMemory;
                }
                return totalMemoryInMB;
            }
        }

        /// <summary>
        /// Parses ThreadCount, CpuThreshold and DelayFactor as comma-separated threshold:value
        /// pairs and reads AvgCount as a plain integer, all in one pass. In each list, every entry
        /// whose threshold is at or below the machine memory overwrites the value, so the last
        /// matching entry wins and lists should be written in ascending threshold order. A missing
        /// key gives an empty string, no entries, and the existing default.
        /// </summary>
        private static void GetSystemMonitorParameters()
        {
            if (systemMonitorParametersLoaded)
                return;

            int memory = TotalPhysicalMemory;
            
            //GetThreadCount
            string str;
            string[] arrayString;
            string[] subArray;
            try
            {
                // Example: "0:1,4096:2" with memory 8192 matches both entries and leaves
                // threadCount at 2; with memory 2048 only the first matches, giving 1. A malformed
                // entry throws, which ends the loop but keeps any value already taken from earlier
                // entries.
                str = GetStringValue("ThreadCount");
                arrayString = str.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string current in arrayString)
                {
                    subArray = current.Split(new Char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (memory >= Convert.ToInt32(subArray[0]))
                    {
                        threadCount = Convert.ToInt32(subArray[1]);
                    }
                }
            }
            catch
            {
            }
            // The clamp applies to whatever threadCount holds, including a plain integer read
            // earlier by the ThreadCount getter, so a stored 8 becomes 2 once this loader runs;
            // zero or negative becomes 1.
            if (threadCount <= 0)
                threadCount = 1;
            if (threadCount > 2)
                threadCount = 2;

            //GetCpuThreshold
            string subArg;
            string[] subArgArray;
            string[] subArgN;
            try
            {
                // Same threshold:value scheme: with "0:50,8192:80" and memory 4096 only the first
                // entry matches, so cpuThreshold is 50. There is no clamp here, so any integer is
                // accepted.
                subArg = GetStringValue("CpuThreshold");
                subArgArray = subArg.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string current in subArgArray)
                {
                    subArgN = current.Split(new Char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (memory >= Convert.ToInt32(subArgN[0]))
                    {
                        cpuThreshold = Convert.ToInt32(subArgN[1]);
                    }
                }
            }
            catch
            {
            }


            //GetDelayFactor
            string strParam;
            string[] strParamArray;
            string[] subParamN;
            try
            {
                // DelayFactor follows the same scheme and, like cpuThreshold, is not
                // range-checked.
                strParam = GetStringValue("DelayFactor");
                strParamArray = strParam.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string current in strParamArray)
                {
                    subParamN = current.Split(new Char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (memory >= Convert.ToInt32(subParamN[0]))
                    {
                        delayFactor = Convert.ToInt32(subParamN[1]);
                    }
                }
            }
            catch
            {
            }

            //GetAvarageCount
            try
            {
                // A missing or non-integer AvgCount makes GetIntValue return 0, which the clamp
                // turns into 1; the result always lies in 1..9.
                avgCount = GetIntValue("AvgCount");
                if (avgCount <= 0)
                    avgCount = 1;

                if (avgCount > 9)
                    avgCount = 9;
            }
            catch
            {
                avgCount = 3;
            }

            systemMonitorParametersLoaded = true;
        }
        #region --- SYSTEM MONITOR ---
        /// <summary>
        /// Each of these getters triggers the one-time loader before returning its field, so the
        /// first read of any of them also fixes threadCount.
        /// </summary>
        public static int CpuThreshold
        {
            get
            {
                GetSystemMonitorParameters();
                return cpuThreshold;
            }
        }

        public static int DelayFactor
        {
            get
            {
                GetSystemMonitorParameters();
                return delayFactor;
            }
        }

        public static int AvgCount
        {
            get
            {
                GetSystemMonitorParameters();
                return avgCount;
            }
        }
        #endregion --- SYSTEM MONITOR ---

        /// <summary>
        /// Set thread timeout in minutes, get it in milliseconds
        /// </summary>
        public static int ThreadTimeout
        {
            get
            {
                if (millisecondsTimeout == null)
                {
                    // GetValue returns null when ThreadTimeout is missing or not an integer, so
                    // the five-minute default applies; assigning through the setter clamps and
                    // converts the value exactly like an explicit assignment.
                    object val = GetValue("ThreadTimeout", typeof(int));
                    if (val == null) val = defaultThreadTimeout;
                    ThreadTimeout = Convert.ToInt32(val);
                }
                return millisecondsTimeout.Value;
            }
            set
            {
                // Takes minutes. A negative value means no timeout and maps to Timeout.Infinite
                // (-1), and values above 30 are capped. Examples: 5 gives 300000 ms, 45 is capped
                // to 30 and gives 1800000 ms, and 0 gives 0 ms.
                if (value < 0)
                    value = -1;
                else if (value > 30)
                    value = 30;

                millisecondsTimeout = value < 0 ? Timeout.Infinite : value * 60 * 1000;
            }
        }

        static string userAppDataRegistryPath = null;
        public static string UserAppDataRegistryPath
        {
            get
            {
                // An empty result, which a missing key produces, is not cached, so the setting is
                // read again on the next access.
                if (String.IsNullOrEmpty(userAppDataRegistryPath))
                {
                    userAppDataRegistryPath = GetStringValue("UserAppDataRegistryPath");
                }
                return userAppDataRegistryPath;
            }
            set
            {
                userAppDataRegistryPath = value;
            }
        }

        #region --- SETTINGS ---
       
        /// <summary>
        /// Get Boolean value from config
        /// </summary>
        public static bool GetBooleanValue(string key)
        {
            // GetValue returns null on any failure and Convert maps null to a neutral value, so
            // these helpers never signal a missing key: they give false, DateTime.MinValue, 0 and
            // an empty string respectively.
            return Convert.ToBoolean(GetValue(key, typeof(bool)));
        }

        /// <summary>
        /// Get DateTime value from config
        /// </summary>
        public static DateTime GetDateValue(string key)
        {
            return Convert.ToDateTime(GetValue(key, typeof(DateTime)));
        }

        public static decimal GetDecimalValue(string key)
        {
            return Convert.ToDecimal(GetValue(key, typeof(decimal)));
        }

        public static string GetStringValue(string key)
        {
            return Convert.ToString(GetValue(key, typeof(string)));
        }

        public static int GetIntValue(string key)
        {

            return Convert.ToInt32(GetValue(key, typeof(int)));
        }

        /// <summary>
        /// Get value from config
        /// </summary>
        public static object GetValue(string key, Type type)
        {
            // AppSettingsReader.GetValue throws when the key is absent from appSettings or its
            // text cannot be converted to the requested type; both cases become null here, so
            // callers cannot tell them apart.
            AppSettingsReader reader = new AppSettingsReader();
            object res = null;
            try
            {
                try
                {
                    res = reader.GetValue(key, type);
                }
                catch
                {
                    res = null;
                }
            }
            finally
            {
                reader = null;
            }
            return res;
        }
        #endregion --- SETTINGS ---
    }

	 /// <summary>
	 /// Summary description for AppSettings.
	 /// </summary>
	 public static class AppSettings
	 {
		  /// <summary>
		  /// _hash is the in-memory table, _fileFolder ends up caching the full settings file path
		  /// rather than only the folder, and _stream is the open file, which Save and Load close
		  /// and reset on every exit.
		  /// </summary>
		  private static Hashtable _hash;
        private static string _fileFolder;
        private static System.IO.Stream _stream;

		  /// 
		  /// Use this field to turn on auto saving of the settings each time SetValue is called.  If true, this can be a problem
		  /// for applications that are spread across multiple files and across multiple users.  The recomendation is to use Auto save = false
		  /// only while initially desiging the application then set it to true when opperational.
		  /// 
		  public static bool AutoSave;

		  /// 
		  /// The main Hashtable that holds all the settings for the application
		  /// 
		  private static Hashtable  hash
		  {
			  get
			  {
				  // Loads lazily on first use. When the file is new, empty or unreadable, Load
				  // leaves _hash null and an empty table is created instead, so this getter does
				  // not return null.
				  if (_hash == null)
				  {
					  //Load
					  Load();

					  if (_hash == null)
						  _hash = new Hashtable(10);
				  }
				  return _hash;
			  }
			  set
			  {
				  _hash = value;
			  }
		  }

        /// <summary>
        /// Returns file name
        /// </summary>
        public static string cfgFile
        {
            get
            {
                // Resolved once: the UserSettingsPath value from Settings.config, with any failure
                // such as a missing file ignored, else a fixed folder name. A relative path is
                // placed under the roaming application data folder, and the folder is created if
                // needed before the file name is appended.
                if (_fileFolder == null)
                {
                    try
                    {
                        _fileFolder = TSSettings.GetValue("UserSettingsPath");
                    }
                    catch
                    {
                    }

                    if (String.IsNullOrEmpty(_fileFolder))
                        _fileFolder = @"braveBex\DALVINIA ClientSDK";

                    if (!Path.IsPathRooted(_fileFolder))
                        _fileFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _fileFolder);

                    if (!Directory.Exists(_fileFolder))
                        Directory.CreateDirectory(_fileFolder);

                    _fileFolder = Path.Combine(_fileFolder, "oshSettings.cfg");
                }

                return _fileFolder;
            }
        }

        /// <summary>
        /// Returns settings stream
        /// </summary>
        private static System.IO.Stream cfgStream
        {
            get
            {
                // Opened with OpenOrCreate, so the first access creates an empty file; the stream
                // stays open only until Save or Load closes it.
                if (_stream == null)
                    _stream = new FileStream(cfgFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);

                return _stream;
            }
        }

		  /// 
		  /// This method saves all settings to the settings file so they persist accross application runs
		  /// 
		  public static void Save()
		  {
			  // Writes the whole table in BinaryWriter format: an Int32 entry count, then for each
			  // entry the key as a length-prefixed UTF-8 string, a bool telling whether a value
			  // follows, and the value string if it does. Keys and values must be strings, because
			  // they are cast before writing.
			  try
			  {
				  // Read first: if the table has not been loaded yet, this runs Load, which opens
				  // and closes the file itself, before Save takes the stream it writes to.
				  Hashtable table = hash;

				  //Write entries
				  System.IO.Stream output = cfgStream;
				  // Truncates the old contents before writing, so a shorter table leaves no
				  // trailing bytes from the previous save.
				  output.SetLength(0);
				  BinaryWriter writer = new BinaryWriter(output, Encoding.UTF8);
				  writer.Write(table.Count);
				  foreach (DictionaryEntry entry in table)
				  {
					  writer.Write((string)entry.Key);
					  writer.Write(entry.Value != null);
					  if (entry.Value != null)
						  writer.Write((string)entry.Value);
				  }

				  //Save Data
				  writer.Flush();
			  }
			  finally
			  {
				  // Closing and clearing _stream on every exit makes the next Save or Load reopen
				  // the file.
				  cfgStream.Close();
                _stream = null;
			  }
		  }

		 ///
		 /// This reads the settings out of the settings file into the hash used for acces via the keys
		 /// 
		 public static void Load()
		 {
			  // Reads the format written by Save. The table is replaced only after every entry has
			  // been read, so a truncated or empty file (ReadInt32 hits the end of the stream)
			  // leaves the current table unchanged, and the exception is swallowed.
			  try
			  {
				  //Read entries
				  BinaryReader reader = new BinaryReader(cfgStream, Encoding.UTF8);
				  int count = reader.ReadInt32();
				  Hashtable loaded = new Hashtable(10);
				  for (int i = 0; i < count; i++)
				  {
					  string key = reader.ReadString();
					  string value = reader.ReadBoolean() ? reader.ReadString() : null;
					  // Indexer assignment lets a repeated key in the file overwrite the earlier
					  // one instead of throwing.
					  loaded[key] = value;
				  }

				  //Load Data
				  hash = loaded;
			  }
			  catch
			  {}
			  finally
			  {
				  cfgStream.Close();
                _stream = null;
			  }
		  }

		  /// <summary>
		  /// Inserts or replaces the value; with AutoSave on, each call rewrites the whole file.
		  /// </summary>
		  public static void SetValue(string key, string value)
		  {
			  //Keeping with the Hashtable family design, add if not found otherwise update
			  if (!hash.ContainsKey(key))
				  hash.Add(key, value);
			  else
				  hash[key] = value;

			  if (AutoSave)
				  Save();
		  }

		  /// <summary>
		  /// Returns null both for an absent key and for a key stored with a null value.
		  /// </summary>
		  public static string GetValue(string key)
		  {
			  return (string)hash[key];
		  }

     }

    /// <summary>
    /// Zapis podatkov v konfiguracijsko datoteko
    /// </summary>
    public class TSConfigFile
    {
        /// <summary>
        /// Returns the raw value attribute text, or null when the element or attribute is missing;
        /// XML load errors propagate to the caller.
        /// </summary>
        public static string GetValue(string key, System.IO.Stream file)
        {
            return (string)GetValue(key, typeof(string), file);
        }

        /// <summary>
        /// Any failure returns defValue: a missing element (unboxing null to int throws),
        /// unparsable text, or an XML load error.
        /// </summary>
        public static int GetIntValue(string key, int defValue, System.IO.Stream file)
        {
            int r = 0;
            bool loaded = false;
            try
            {
                r = (int)GetValue(key, typeof(int), file);
                loaded = true;
            }
            catch
            {
                //tiho
            }

            if (!loaded)
                r = defValue;

            return r;
        }

        /// <summary>
        /// Rewinds the stream before parsing, so the same open stream can be queried repeatedly.
        /// The key is inserted into an XPath descendant:: step, so it must be a valid element name,
        /// and the first matching element anywhere under the root is used. Example: with
        /// &lt;settings&gt;&lt;Offline value="True"/&gt;&lt;/settings&gt;, key Offline and type
        /// string give "True".
        /// </summary>
        public static object GetValue(string key, Type type, System.IO.Stream stream)
        {
            //ConfigXmlDocument
            ConfigXmlDocument doc = new ConfigXmlDocument();
            // With XmlResolver set to null, loading does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            XmlNode node = null;

            stream.Seek(0, SeekOrigin.Begin);
            doc.Load(stream);
            node = doc.DocumentElement.SelectSingleNode("descendant::" + key);

            object value = null;
            if (node != null)
            {
                XmlAttribute atr = node.Attributes["value"];
                if (atr != null)
                {
                    string val = node.Attributes["value"].Value;
                    // Convert.ChangeType uses the current culture and throws for text that does
                    // not fit the type, for example "abc" with int.
                    value = Convert.ChangeType(val, type);
                }
            }

            node = null;
            doc = null;
            return value;
        }

        /// <summary>
        /// Loads from the stream's current position rather than from the start, so callers pass a
        /// freshly opened stream. A missing element is appended directly under the root, and an
        /// existing element gets its value attribute created or overwritten; the whole document is
        /// then written back.
        /// </summary>
        public static void SetValue(string key, string value, System.IO.Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(stream);
            XmlNode root = doc.DocumentElement;
            XmlNode nkey = root.SelectSingleNode("descendant::" + key);

            if (nkey == null)
            {
                // add section
                XmlElement sec = doc.CreateElement(key);
                XmlAttribute atr = doc.CreateAttribute("value");
                atr.Value = value;
                sec.Attributes.Append(atr);
                root.AppendChild(sec);
            }
            else
            {
                XmlAttribute atr = nkey.Attributes["value"];
                if (atr == null)
                {
                    atr = doc.CreateAttribute("value");
                    nkey.Attributes.Append(atr);
                }

                nkey.Attributes["value"].Value = value;
            }

            // After Load the position is at the end; truncating to zero moves it back to the
            // start, so the saved document replaces the old text instead of following it.
            stream.SetLength(0);
            doc.Save(stream);
            stream.Flush();
        }
    }

	/// <summary>
	/// Zapis nastavitev
	/// </summary>
	public static class TSSettings
	{
		#region --- CONFIG FILE ---
        /// <summary>
        /// lockObject serializes every read and write of Settings.config; stream is the file opened
        /// for the current operation and is closed and set back to null after each one.
        /// </summary>
        private static object lockObject = new object();
        private static System.IO.Stream stream = null;

        /// <summary>
        /// Configuration file stream
        /// </summary>
        private static System.IO.Stream FileStream(System.IO.FileAccess faccess)
        {
            // Opens Settings.config from TSCommon.ConfigDir with the requested access only when no
            // stream is open, and throws if the file does not exist. While a stream is already
            // open, the access argument is not used.
            if (stream == null)
            {
                string fileName = System.IO.Path.Combine(TSCommon.ConfigDir, "Settings.config");
                if (!System.IO.File.Exists(fileName))
                    throw new Exception("Settings.config file does not exist. (" + fileName + ")");

                System.IO.FileStream tempStr = new System.IO.FileStream(fileName, System.IO.FileMode.Open, faccess);

                stream = tempStr;
            }

            return stream;
        }

        /// <summary>
        /// A new Guid parsed from the constant below on each read.
        /// </summary>
        public static Guid TeamServerGuid
        {
            get
            {
                return new Guid(teamServerGuid);
            }
        }

        /// <summary>
        /// Avtomatsko genriran TeamServer GUID.
        /// </summary>
        static String teamServerGuid = "4f400e1b-fa34-4dac-9215-86cbb6cae030";
			
        /// <summary>
        /// Public and writable, but sdkKey and ServerInstallGuidKey are composed from these once at
        /// type initialization (static field initializers run in textual order, after these), so
        /// later changes reach only SDKDirectory, which builds its path on each call.
        /// </summary>
        public static string REG_KEY_SOFTWARE = "SOFTWARE";
        public static string REG_KEY_COMPANY_NAME = "braveBex";
        public static string REG_KEY_PRODUCT_NAME = "braveBex Exchange Server";
        public static string REG_KEY_CLIENT_SDK = "ClientSDK";
        public static string REG_KEY_SERVER = "Server";

        public static string KEY_NAME_SDK_INSTALL_DIR = "SDKInstallDir";
        public static string KEY_NAME_DEV_GUID = "DeviceGUID";
        public static string KEY_NAME_SERVER_INSTALL_GUID = "ServerGUID";
        public static string KEY_NAME_DB_PATH = "DBPath";

        private static string sdkKey = String.Format("{0}\\{1}\\{2}\\{3}"
            , REG_KEY_SOFTWARE
            , REG_KEY_COMPANY_NAME
            , REG_KEY_PRODUCT_NAME
            , REG_KEY_CLIENT_SDK
            );

        //sekunde
        private static int SynchTimeout = -1;

        //sekunde
        private static int conMonitorTimeout = -1;

        /// <summary>
        /// Cached resolved paths; null or empty means resolve again on the next read.
        /// </summary>
        private static string filesPath;
        private static string mainDbDir;
        private static string userDbDir;

        /// <summary>
        /// Geslo administratorja, ki se uporablja za dostop
        /// do rezervnega konetksta znotraj baze, ki je viden
        /// tudi pri neprijavljenem uporabniku
        /// </summary>
        public static string DbAdminPsw;

		/// <summary>
		/// Get the Xml schemas path
		/// </summary>
		public static string XmlSchemasPath
		{
			get
			{
                try
                {
                    // GetValue without a default never writes to the file; any failure, such as a
                    // missing Settings.config, gives null.
                    return GetValue("XmlSchemasPath");
                }
                catch
                {
                    return null;
                }
			}
		}

		/// <summary>
		/// Set Offline (true) or Online (false) working mode
		/// </summary>
		public static bool Offline
		{
			get
            {
                try
                {
                    // A missing key gives null, which Convert.ToBoolean turns into false; text
                    // other than True or False throws and also gives false.
                    return Convert.ToBoolean(GetValue("Offline"));
                }
                catch
                {
                    return false;
                }
			}
			set
			{
				// bool.ToString writes "True" or "False", which the getter reads back.
				SetValue("Offline", value.ToString());
			}
		}

        /// <summary>
        /// Ciklanje sinhronizacije
        /// </summary>
        public static int SynchronizationFrequency
        {
            get
            {
                // Negative means not yet read. GetIntValue writes the default 2 into
                // Settings.config when the key is missing, and a missing file makes this getter
                // throw. Assigning a negative value forces a re-read on the next get.
                if (SynchTimeout < 0)
                {
                    SynchTimeout = GetIntValue("SynchronizationFrequency", 2);
                }
                return SynchTimeout;
            }
            set
            {
                SynchTimeout = value;
            }
        }

        /// <summary>
        /// Ciklanje monitoringa povezanosti.
        /// </summary>
        public static int ConnectionMonitoringFrequency
        {
            get
            {
                // Same pattern as SynchronizationFrequency, with default 5 and the setting named
                // ConnectionMonitorFrequency, which differs from the property name.
                if (conMonitorTimeout < 0)
                {
                    conMonitorTimeout = GetIntValue("ConnectionMonitorFrequency", 5);
                }
                return conMonitorTimeout;
            }
            set
            {
                conMonitorTimeout = value;
            }
        }

        /// <summary>
        /// Pot do datotek. Obiti se spremeni v absolutno
        /// pot na userDir podlagi. (..\user\username\DALVINIA ClientSDK\Files)
        /// </summary>
        public static string FilesPath
        {
            get
            {
                // Resolution order: the FilesPath setting (failures ignored), else a default
                // subfolder of TSCommon.UserDir. A relative value is made absolute under
                // TSCommon.UserDir, and the directory is created on first read.
                if (String.IsNullOrEmpty(filesPath))
                {
                    try
                    {
                        filesPath = GetValue("FilesPath");
                    }
                    catch
                    {
                    }

                    if (String.IsNullOrEmpty(filesPath))
                        filesPath = Path.Combine(TSCommon.UserDir, "DALVINIA ClientSDK" + "\\Files");

                    if (!Path.IsPathRooted(filesPath))
                        filesPath = Path.Combine(TSCommon.UserDir, filesPath);

                    if (!Directory.Exists(filesPath))
                        Directory.CreateDirectory(filesPath);
                }

                return filesPath;

            }
        }

        public static string TempFilesPath
        {
            get
            {
                // Only combined with FilesPath; unlike FilesPath, this folder is not created here.
                return System.IO.Path.Combine(FilesPath, "Temp");
            }
        }

        /// <summary>
        /// Glavna baza s podatki o serverju v spisku uporabnikov itd.
        /// </summary>
        public static string MainDbDir
        {
            get
            {
                // Read from the application's appSettings through TSSettingsEx, not from
                // Settings.config. An absent AdminDbPath throws, a relative path is placed under
                // TSCommon.AllUsersDir, and the directory is created if needed.
                if (String.IsNullOrEmpty(mainDbDir))
                {
                    mainDbDir = TSSettingsEx.GetStringValue("AdminDbPath");
                    if (String.IsNullOrEmpty(mainDbDir))
                        throw new Exception("Product is not installed properly. Try to reinstall.");

                    if (!Path.IsPathRooted(mainDbDir))
                        mainDbDir = Path.Combine(TSCommon.AllUsersDir, mainDbDir);

                    if (!Directory.Exists(mainDbDir))
                        Directory.CreateDirectory(mainDbDir);
                }

                return mainDbDir;
            }
        }

        /// <summary>
        /// File with database for specific user.
        /// </summary>
        public static string UserDbDir
        {
            get
            {
                // Like MainDbDir but based on TSCommon.UserDir. Only when the configured path is
                // relative is the resolved absolute path also written to the current user's
                // registry, and a failure there propagates out of this getter.
                if (String.IsNullOrEmpty(userDbDir))
                {
                    userDbDir = TSSettingsEx.GetStringValue("UserDbPath");
                    if (String.IsNullOrEmpty(userDbDir))
                        throw new Exception("Product is not installed properly. Try to reinstall.");

                    if (!Path.IsPathRooted(userDbDir))
                    {
                        userDbDir = Path.Combine(TSCommon.UserDir, userDbDir);
                        SetDBPathToRegistry(userDbDir);
                    }

                    if (!Directory.Exists(userDbDir))
                        Directory.CreateDirectory(userDbDir);
                }

                return userDbDir;
            }
        }

        public static string ComponentsStore
        {
            get
            {
                // Returns null when the key is missing, because no default is passed; "database"
                // is returned only when reading throws, for example when Settings.config is
                // absent.
                try
                {
                    return GetValue("ComponentsStore");
                }
                catch
                {
                    return "database";
                }
            }
        }

        public static bool StoreComponentsIntoDatabase
        {
            get
            {
                string store = ComponentsStore;
                return store == null || store.ToLower().Equals("database") || true;
            }
        }

        public static string SmtpServer
        {
            get
            {
                // Null both when the key is missing and when Settings.config cannot be read.
                try
                {
                    return GetValue("SmtpServer");
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Get SDK Directory (Registry)
        /// </summary>
        public static string SDKDirectory
        {
            get
            {
                // Opened read-only under HKEY_LOCAL_MACHINE. A missing key or a missing value
                // gives null, and a value that is not a string fails the cast and is rethrown
                // wrapped with the key path.
                Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;

                string keyName = String.Format("{0}\\{1}\\{2}\\{3}"
                    , REG_KEY_SOFTWARE
                    , REG_KEY_COMPANY_NAME
                    , REG_KEY_PRODUCT_NAME
                    , REG_KEY_CLIENT_SDK
                    );
                Microsoft.Win32.RegistryKey skey = localMachine.OpenSubKey(keyName);
                if (skey == null)
                    return null;

                String res;
                try
                {
                    res = (string)skey.GetValue(KEY_NAME_SDK_INSTALL_DIR);
                }
                catch (Exception ex)
                {
                    throw new Exception(
                        String.Format("Error reading registry key '{0}' name: '{1}'"
                                , skey.ToString()
                                , KEY_NAME_SDK_INSTALL_DIR)
                        , ex);
                }

                return res;                    
            }

        }

        public static string DeviceGuid
        {
            get
            {
                
                //Get DEV guid               
                string devGuid = GetDevGuidFromRegistry();
                if (devGuid == null)
                {
                    //generate DevGUID and write to registry
                    devGuid = SetDevGuidToRegistry();

                }
                return devGuid;
            }
        }
        /// <summary>
        /// Get DevGuid value from registry
        /// </summary>
        /// <returns>Device ID</returns>
        public static String GetDevGuidFromRegistry()
        {
            // Opens the ClientSDK key read-only under HKEY_LOCAL_MACHINE; a missing key, a missing
            // value or a non-string value all give null.
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
            string keyName = sdkKey;

            Microsoft.Win32.RegistryKey keyObj;
            keyObj = localMachine.OpenSubKey(keyName);

            if (keyObj == null)
                return null;

            try
            {
                return (string)keyObj.GetValue(KEY_NAME_DEV_GUID);
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Generate and store DevGuid value to registry. 
        /// </summary>
        /// <returns>Device ID value</returns>
        public static String SetDevGuidToRegistry()
        {
            // Opens the key for writing, creating it if absent, then generates a fresh GUID on
            // every call and overwrites any stored value. Errors from opening or creating the key
            // are not wrapped; only a failing SetValue is.
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
            string keyName = sdkKey;

            Microsoft.Win32.RegistryKey keyObj;
            keyObj = localMachine.OpenSubKey(keyName, true);
            if (keyObj == null)
            {
                keyObj = localMachine.CreateSubKey(keyName);
            }
            if (keyObj == null)
            {
                throw new Exception(String.Format("Error creating registry key '{0}' name: '{1}'"
                        , keyName
                        , KEY_NAME_DEV_GUID
                        )
                    );
            }

            //generate
            System.Guid devGuid = System.Guid.NewGuid();
            //store
            try
            {
                keyObj.SetValue(KEY_NAME_DEV_GUID, devGuid.ToString(), Microsoft.Win32.RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Error setting value to registry key '{0}' name: '{1}'"
                        , keyObj.ToString()
                        , KEY_NAME_DEV_GUID)
                    , ex
                );
            }

            // Guid.ToString gives the hyphenated 36-character form, which is what
            // GetDevGuidFromRegistry later returns.
            return devGuid.ToString();
        }


        public static string TeamServerInstallGuid
        {
            get
            {

                //Get server install guid               
                string serverInstallGuid = GetServerIntstallGuidFromRegistry();
                if (serverInstallGuid == null)
                {
                    //generate server install guid and write to registry
                    serverInstallGuid = SetServerIntstallGuidToRegistry();

                }
                return serverInstallGuid;
            }
        }

        /// <summary>
        /// Built once at type initialization from the REG_KEY_* fields declared above it.
        /// </summary>
        private static string ServerInstallGuidKey = String.Format("{0}\\{1}\\{2}\\{3}"
                , REG_KEY_SOFTWARE
                , REG_KEY_COMPANY_NAME
                , REG_KEY_PRODUCT_NAME
                , REG_KEY_SERVER
                );
        /// <summary>
        /// Mirrors GetDevGuidFromRegistry for the ServerGUID value.
        /// </summary>
        private static String GetServerIntstallGuidFromRegistry()
        {
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
            string keyName = ServerInstallGuidKey;


            Microsoft.Win32.RegistryKey keyObj;
            keyObj = localMachine.OpenSubKey(keyName);

            if (keyObj == null)
                return null;
            try
            {
                return (string)keyObj.GetValue(KEY_NAME_SERVER_INSTALL_GUID);
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Generate and store Server install guid to registry. 
        /// </summary>
        /// <returns>Server Install Guid</returns>
        private static String SetServerIntstallGuidToRegistry()
        {
            // Mirrors SetDevGuidToRegistry: each call replaces the stored install GUID with a new
            // one.
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
            string keyName = ServerInstallGuidKey;

            Microsoft.Win32.RegistryKey keyObj;
            keyObj = localMachine.OpenSubKey(keyName, true);
            if (keyObj == null)
            {
                keyObj = localMachine.CreateSubKey(keyName);
            }
            if (keyObj == null)
            {
                throw new Exception(String.Format("Error creating registry key '{0}' name: '{1}'"
                        , keyName
                        , KEY_NAME_SERVER_INSTALL_GUID
                        )
                    );
            }

            //generate
            System.Guid serverInstallGuid = System.Guid.NewGuid();
            //store
            try
            {
                keyObj.SetValue(KEY_NAME_SERVER_INSTALL_GUID, serverInstallGuid.ToString(), Microsoft.Win32.RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Error setting value to registry key '{0}' name: '{1}'"
                        , keyObj.ToString()
                        , KEY_NAME_SERVER_INSTALL_GUID)
                    , ex
                );
            }

            return serverInstallGuid.ToString();
        }
        /// <summary>
        /// Get database path from registry (separates settings per windows user).
        /// </summary>
        private static string GetDBPathFromRegistry()
        {
            // The local named localMachine holds HKEY_CURRENT_USER here, so DBPath is read per
            // Windows user from the same subkey path as the device ID; any failure returns null.
            try
            {
                Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.CurrentUser;
                string keyName = sdkKey;

                Microsoft.Win32.RegistryKey keyObj;
                keyObj = localMachine.OpenSubKey(keyName);

                if (keyObj == null)
                    return null;

                return (string)keyObj.GetValue(KEY_NAME_DB_PATH);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Set database path to current user registry
        /// </summary>
        /// <param name="dbPath">path, where files are stored</param>
        private static void SetDBPathToRegistry(String dbPath)
        {
            // Writes to HKEY_CURRENT_USER, the hive the local named localMachine holds here, and
            // creates the subkey if needed; UserDbDir calls this only for a relative configured
            // path.
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.CurrentUser;
            string keyName = sdkKey;

            Microsoft.Win32.RegistryKey keyObj;
            keyObj = localMachine.OpenSubKey(keyName, true);
            if (keyObj == null)
            {
                keyObj = localMachine.CreateSubKey(keyName);
            }
            if (keyObj == null)
            {
                throw new Exception(String.Format("Error creating registry key '{0}' name: '{1}'"
                        , keyName
                        , KEY_NAME_DB_PATH)
                    );
            }

            try
            {
                keyObj.SetValue(KEY_NAME_DB_PATH, dbPath, Microsoft.Win32.RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Error setting value to registry key '{0}' name: '{1}'"
                        , keyObj.ToString()
                        , KEY_NAME_DB_PATH)
                    , ex
                );
            }

        }

        /// <summary>
        /// Retry counter shared by all SetValue calls; it returns to zero only after a write
        /// completes.
        /// </summary>
        private static int retrySetValueCount = 0;

        /// <summary>
        /// Set value of setting
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetValue(string key, string value)
        {
            // Monitor locks are reentrant, so the recursive retry below can take lockObject again
            // on the same thread while other threads keep waiting.
            lock (lockObject)
            {
                try
                {
                    TSConfigFile.SetValue(key, value, FileStream(System.IO.FileAccess.ReadWrite));
                }
                catch
                {
                    // The stream is closed before retrying so the next attempt reopens the file.
                    // With the counter starting at 0 there are up to 31 attempts and 30 pauses of
                    // 100 ms, about 3 seconds, before the exception is thrown.
                    if (stream != null)
                    {
                        stream.Close();
                        stream = null;
                    }
                    if (retrySetValueCount >= 30)
                    {
                        throw new Exception("Cannot SetValue into config file");
                    }

                    System.Threading.Thread.Sleep(100);
                    retrySetValueCount++;
                    SetValue(key, value);
                }
                finally
                {
                    // Runs for every attempt, successful or not, so no stream remains open once
                    // SetValue returns or throws.
                    if (stream != null)
                    {
                        stream.Close();
                        stream = null;
                    }
                }
                retrySetValueCount = 0;
            }
        }

        /// <summary>
        /// Get string from setting
        /// </summary>
        /// <param name="key">setting name</param>
        /// <param name="defValue">default value</param>
        /// <returns>value</returns>
        public static string GetValue(string key, string defValue)
        {
            // Reads the string under the lock and closes the file afterwards; failures such as a
            // missing Settings.config or malformed XML are rethrown. When the key is missing and a
            // default is given, the default is returned and also written back, so the file gains
            // the entry.
            string ret = null;
            lock (lockObject)
            {
                try
                {
                    ret = TSConfigFile.GetValue(key, FileStream(System.IO.FileAccess.Read));
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                        stream = null;
                    }
                }
            }

            // The write-back runs after the lock is released, inside SetValue's own lock; a failed
            // write is ignored and the default is still returned. Example:
            // GetIntValue("SynchronizationFrequency", 2) on a file without that element returns
            // "2" and appends <SynchronizationFrequency value="2"/> under the root.
            if (ret == null && defValue != null)
            {
                ret = defValue;
                //writes default value to config file
                try
                {
                    SetValue(key, ret);
                }
                catch { }
            }

            return ret;

        }

        /// <summary>
        /// Get string value from the setting
        /// </summary>
        /// <param name="key">name of the settings to query for</param>
        /// <returns>string value</returns>
        public static string GetValue(string key)
        {
            return GetValue(key, null);
        }

        /// <summary>
        /// Get int value from settings
        /// </summary>
        /// <param name="key">name of setting</param>
        /// <param name="defValue">default setting to use</param>
        /// <returns>value</returns>
        public static int GetIntValue(string key, int defValue)
        {
            // Text that is present but not an integer yields defValue without being replaced in
            // the file, because the write-back happens only when the value is missing; errors
            // reading the file are not caught here.
            int res = defValue;
            string value = GetValue(key, defValue.ToString());
            try
            {
                res = Convert.ToInt32(value);
            }
            catch
            {
                //ignore
            }
            return res;
        }

        public  struct Keys
        {
            /// <summary>
            /// Setting kjey to define the database provider
            /// </summary>
            public const string DB_PROVIDER = "DbProvider";
        }
        #endregion --- CONFIG FILE ---
	}

    /// <summary>
    /// The Serializable attribute allows runtime serialization of the single byte-array field.
    /// </summary>
    [Serializable]
    public class ActivationStruct
    {
        public byte[] activationCode;

    }

    /// <summary>
    /// Fixed GUID constants, grouped by the comments below; all are static readonly, so the empty
    /// instance constructor adds no state.
    /// </summary>
    public class ClassGUID
    {
        public ClassGUID()
        {
        }
        public static readonly Guid
                ClassFields = new Guid("0b220023-ae7c-4b7f-9665-6f19755b1b2f"),
                Item = new Guid("f12c0de4-4d3f-4c63-b653-d5275ed0b8ac"),
                Attachment = new Guid("f5ac0024-09bb-4ca9-9dfa-1fa600d9f9d4"),
                CustomProperties = new Guid("15e169f9-e64c-4fac-8cbe-d529acca83c4"),
                User = new Guid("3072f49e-2409-4afb-b322-f6af145c19ee"),
        //user related CGUIDs
                UserClient = new Guid("8bf6edb1-49e5-44fe-bbaf-2150aaa16bca"),
                UserProfile = new Guid("7d640b82-fa01-4a31-80e6-9f611021d818"),
                File = new Guid("48dc9ba8-bd12-4cb9-a38b-11ed16bb0df3"),
                Folder = new Guid("364d6774-0504-428d-8325-58fc5765a5ad"),
                UserGroup = new Guid("a36fd284-2b75-4c2c-817c-107df77d25c6"),
                UserInGroup = new Guid("230a1ee8-d8ef-435d-9a5a-0cca31cb0c19"),
        //person related CGUIDs
                Person = new Guid("b6db3897-c035-40a8-bba6-9a3e54847960"),
                Phone = new Guid("41a4c3f2-f45a-4338-bc3b-e99ac7669d8e"),
                AddressTable = new Guid("f5a84a42-f194-45a7-be51-3cd66d111285"),
                MailAddress = new Guid("57a06f7d-d0ad-4427-9f54-3ebecad02b30"),
        //other
                Reminder = new Guid("41afd2a7-7c96-4a7c-8974-5f850c15d34c"),
                Scheduller = new Guid("e9c03419-ca17-4415-87f3-df3f761eff34"),
                Mail = new Guid("19b314d2-ddd6-456c-9762-13af02dc83c4"),
                MailItem = new Guid("563ec01e-39e0-45d5-a01b-4bf4e800295f"),
                Project = new Guid("bab8a06f-b79b-45b4-bd5f-772bde7d70ca"),
                Company = new Guid("d43e9120-d994-4923-afb8-684d0f7f13d8"),
                Department = new Guid("77e2a38f-33a6-470c-92b1-f66c53c5eb21"),
                Employment = new Guid("bf8986de-9da6-4d0c-a610-75e04e2cbf7c"),
                Body = new Guid("a7fb547f-95fe-419a-9d0e-90847ecca59b"),
        //client activation
                ClientAppActivation = new Guid("507e767f-2b73-45c9-8972-a29708f68655"),
                //application runtime settings
                ClientAppTypes = new Guid("a7628abd-ccf2-436b-a497-7dc8c2cfffa2"),
                DataTypes = new Guid("9595f1c1-a52e-4875-b057-383a511d4858"),
                Dictionary = new Guid("e2c47442-d51c-44f6-832c-7b083b69c426"),
                Reference = new Guid("0831cd1d-de87-464c-9c48-b8e40a4e3728"),
                DictionaryBuilder = new Guid("8e472058-9406-4d87-913e-a95fb746141d"),
                //import/export
                ImportExport = new Guid("51c1bd9e-7d31-494f-a7a7-3d39ab162b49"),
                ClassBuilder = new Guid("c4d396af-b5d7-4682-aa6c-7fb7a2bdb4a8"),
                //other
                ComponentsUpdate = new Guid("5172d59a-5331-4cec-b2da-f1ecf915635d"),
                ClientAppFolder = new Guid("bfd16e80-b7e3-48a6-89ba-0070d3b8b833"),
                Account = new Guid("0DC0FF28-71AC-4da1-B35D-79F180995EC8"); //finance
    }
}
