using System;

namespace WizardSynchAndSharing.SubsequentSynchSharing
{
    /// <summary>
    /// First page of the wizard when folders are already synchronized; leads on like Page2.
    /// </summary>
    public class Page1 : Page2
    {
        public Page1()
        {
            this.Name = "Page1";
            this.label2.Text = "Some of your folders are already synchronized. This wizard helps you choose more " +
                "folders to synchronize with the server and share synchronized folders with other users.\r\n\r\n" +
                "Click \"Next >\" to continue.";
        }
    }
}
