/*
 * Opens the help for whichever program is running, chosen by the product type that must be set
 * beforehand through SetProductType. ShowHelp builds a local .chm path, taken from the startup
 * folder for the synchronizer and manager or from the executing assembly's folder for the add-in.
 * If that file is missing it falls back to a web help page and strips a folder prefix from the
 * topic. Any exception is swallowed, so a help failure never reaches the caller.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

using TeamServer.Logger;
using TeamServer.Configuration;

namespace TalleLix.Common
{
	public class OutShareHelp
	{

		public enum ProductType
		{
			Synchronizer,
			Manager,
			AddIn,
			// The add-in's name where it runs, in Outlook
			Outlook = AddIn
		}

		/// <summary>
		/// Until SetProductType is called this keeps the enum default 0, which is Synchronizer.
		/// </summary>
		static ProductType productType;

		public static ProductType SetProductType
		{
			set { productType = value; }
		}

		public static void ShowHelp(IWin32Window parent)
		{
			ShowHelp(parent, null);
		}

		public static void ShowHelp(IWin32Window parent, string topic)
		{
			string path1 = "";
			string path2 = "";

			// A value outside the three cases leaves both parts empty, so File.Exists("") fails
			// and the web page is used.
			switch (productType)
			{
				case ProductType.Synchronizer:
					path2 = Application.StartupPath;
					path1 = @"\Help\OutShareSynchronizerHelp.chm";
					break;
				case ProductType.Manager:
					path2 = Application.StartupPath;
					path1 = @"\Help\OutShareSynchronizerHelp.chm";
					break;
				case ProductType.AddIn:
					// Application.StartupPath would name the hosting process's executable folder,
					// so the add-in uses its own assembly's folder.
					path2 = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
					path1 = @"\Help\OutShareSynchronizerHelp.chm";
					break;
				default:
					break;
			}

			try
			{
				// path1 starts with a backslash, so plain concatenation works, e.g. "C:\App" +
				// "\Help\OutShareSynchronizerHelp.chm".
				path2 += path1;
				if (!File.Exists(path2))
				{
					path2 = "http://www.synchhelp.example/WebHelp/OutShare_Synchronizer_Help.htm";
					// E.g. "OutShare_Synchronizer/Sync.htm" becomes "Sync.htm" for the web page.
					if (!string.IsNullOrEmpty(topic) && topic.StartsWith("OutShare_Synchronizer/"))
					{
						topic = topic.Replace("OutShare_Synchronizer/", "");
					}
				}

				if (TSSettingsEx.LogEnabled)
				{
					TSLogger.LogDebug("OutShare.Common.OutshareHelp.ShowHelp()", "path = " + path2);
				}

				Control c = null;
				if (parent != null)
					c = Control.FromHandle(parent.Handle);

				if (!string.IsNullOrEmpty(topic))
					Help.ShowHelp(c, path2, topic);
				else
					Help.ShowHelp(c, path2);
			}
			catch
			{
			}
		}
	}
}
