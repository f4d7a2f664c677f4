using System.Windows;
using System.Windows.Forms;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Shows the application configuration dialog.
	/// </summary>
	public class AppConfig
	{
		/// <summary>
		/// Method which should be called at the application start
		/// <br>
		/// Note: the window should be shown modally only.
		/// </br>
		/// </summary>
		public static void ShowConfigurationPannel()
		{	
			ShowConfigurationPannel("Configuration");
		}
		/// <summary>
		/// Method which should be called at the application start
		/// <param name="dialogName">Dialog form name</param>
		/// <br>
		/// Note: the window should be shown modally only.
		/// </br>
		/// </summary>
		public static void ShowConfigurationPannel(string dialogName)
		{	
			// ShowDialog blocks until the form closes, which keeps the window modal as the summary
			// requires.
			AppConfiguration appConfig = new AppConfiguration();
			appConfig.Text=dialogName;
			appConfig.ShowDialog();
		}
	}
}
