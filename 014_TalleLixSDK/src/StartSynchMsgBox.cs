using System;
using System.Windows.Forms;
using TalleLix.Common;

namespace TalleLix.SDK
{
	/// <summary>
	/// Asks whether to synchronize now after folder settings were saved. With the box ticked, a Yes
	/// is remembered in OutShareSettings.AutoSynch and the question is not asked again.
	/// </summary>
	public class StartSynchMsgBox : MsgBoxWithCheckBox
	{
		public StartSynchMsgBox()
		{
			Message = "The folder settings have been saved. Do you want to start synchronization now?";
			CheckBoxText = "Always start synchronization after saving, without asking";
			FormClosed += new FormClosedEventHandler(StartSynchMsgBox_FormClosed);
		}

		private void StartSynchMsgBox_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.Yes && CheckBoxChecked)
			{
				OutShareSettings.AutoSynch = true;
				OutShareSettings.Save();
			}
		}
	}
}
