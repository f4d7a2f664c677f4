/*
 * Supplies the shareLite library with its settings through IShareLiteExt; OdSessionBin passes an
 * instance to Library.Logon. Construction makes sure a per-user registry key holds a log file path
 * and a ResumeJobs value. DatabasePath provides a database file that is copied from a template on
 * first use. The event callbacks are empty, so they leave ignoreEvent unchanged.
 */
using System;
using System.IO;
using System.Data;
using shareLite;
using Microsoft.Win32;
using TeamServer.Configuration;
using TeamServer.Logger;

namespace TeamServer.Client.OutlookItems
{
	public class OdShareLiteBin :  IShareLiteExt
	{
		public OdShareLiteBin()
		{
			CheckRegistry();
		}
		#region Registry
		/// <summary>
		/// Opens the key for writing, creating it if missing. If Logs is already set it returns
		/// without changing anything. Otherwise it creates the log folder and an empty log file,
		/// then writes Logs and ResumeJobs = 0.
		/// </summary>
		private void CheckRegistry()
		{
			RegistryKey key = Registry.CurrentUser;
			string path = @"SOFTWARE\braveBex\ShareLite\1.0\4TES\Settings";
			RegistryKey subkey = key.OpenSubKey(path,true);
			if (subkey == null)
			{
				subkey = key.CreateSubKey(path);
			}
			if (subkey == null)
			{
				throw new Exception(String.Format(@"Error creating registry key '{0}'", path));
			}
			
			if(subkey.GetValue("Logs")!=null)
			{
				return;
			}
			
			string logFile = Path.Combine(TSCommon.AllUsersDir,"4TES");
			logFile = Path.Combine(logFile,"Logs");
			if(!Directory.Exists(logFile))
			{
				Directory.CreateDirectory(logFile);
			}
			logFile = Path.Combine(logFile,"ShareLite.log");

			if(!File.Exists(logFile))
			{
				// Close releases the handle that File.Create opens, so the log file is not left
				// locked.
				File.Create(logFile).Close();
			}

			try
			{
				subkey.SetValue("Logs", logFile, RegistryValueKind.String);
				subkey.SetValue("ResumeJobs", 0, RegistryValueKind.DWord);
			}
			catch(Exception ex)
			{
				TSLogger.LogError("TeamServer.Client.OutlookItems.OdShareLiteBin::CheckRegistry", ex);
				throw new Exception(String.Format(@"Error setting value to registry key '{0}'", subkey));
			}
		}
		#endregion
		#region ISharelite members
		/// <summary>
		/// Each read checks for the file. When it is missing, the folder is created and the
		/// template is copied from the SDK's DB directory; File.Copy throws if the template is
		/// absent.
		/// </summary>
		public string DatabasePath
		{
			get
			{
				string tesPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				tesPath = Path.Combine(tesPath,"braveBex");

				string path = Path.Combine(tesPath,"sharelite4TES-Binary.mdb");

				if(!File.Exists(path))
				{
					if(!Directory.Exists(tesPath))
					{
						Directory.CreateDirectory(tesPath);
					}
					
					string defaultDatabaseDir = Path.Combine(TSSettings.SDKDirectory, "DB");
					File.Copy(Path.Combine(defaultDatabaseDir,"shareliteTemplate.mdb"),path);
					TSLogger.LogData("TeamServer.Client.OutlookItems.OdShareLiteBin::DatabasePath",
						String.Format("File copied from {0} to {1}", defaultDatabaseDir,path));
				}
				return path;
			}
		}

		public string ProductCode
		{
			get {return "4TES";}
		}

		/// <summary>
		/// Empty handlers: events are neither acted on nor suppressed.
		/// </summary>
		public void onFolderReceived(shareLite.Folder folder, string tag)
		{
		}
		
		public void onItemAdded(shareLite.Item item, ref bool ignoreEvent)
		{
		}
		
		public void onItemChanged(shareLite.Item item, ref bool ignoreEvent)
		{
		}
		
		public void onItemDeleted(shareLite.Item item, ref bool ignoreEvent)
		{
		}
	
		public void onItemReceived(shareLite.Item item, string tag, ref bool ignoreEvent)
		{
		}
		
		public void onItemResend(shareLite.Item item, string jobID, ref bool ignoreEvent)
		{
		}
		public void onPostprocess(string itemID, string storeID)
		{
		}
		#endregion
	}
}
