/*
 * Turns four sensitivity check boxes into a synchronization mail filter listing the sensitivities
 * to leave out, and back again. ReturnFilter builds that filter from the boxes and keeps it in
 * synchFilter. ModifySharingFilter then reads synchFilter to take the same sensitivities out of a
 * sharing filter, so ReturnFilter must run first. FillFields goes the other way, checking boxes
 * from a stored filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace TalleLix.SDK
{
    public partial class SynchSettingsEmail : UserControl
    {
        public SynchSettingsEmail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds one sensitivity per checked box; with no box checked the returned filter has an
        /// empty Sensitivity list.
        /// </summary>
        public TeamServer.Client.OutlookItems.Synchronization.OlMailFilter ReturnFilter()
        {
            TeamServer.Client.OutlookItems.Synchronization.OlMailFilter mailFilter = new TeamServer.Client.OutlookItems.Synchronization.OlMailFilter();
            if (checkBoxConfidential.Checked)
            {
                mailFilter.Sensitivity.Add(OutShare.OlItems.Common.OutlookSensitivity.Confidential);
            }
            if (checkBoxNormal.Checked)
            {
                mailFilter.Sensitivity.Add(OutShare.OlItems.Common.OutlookSensitivity.Normal);
            }
            if (checkBoxPersonal.Checked)
            {
                mailFilter.Sensitivity.Add(OutShare.OlItems.Common.OutlookSensitivity.Personal);
            }
            if (checkBoxPrivate.Checked)
            {
                mailFilter.Sensitivity.Add(OutShare.OlItems.Common.OutlookSensitivity.Private);
            }
            // Keeps the built filter so that ModifySharingFilter can read it later.
            this.synchFilter = mailFilter;
            return mailFilter;
        }

        /// <summary>
        /// For each sensitivity in the last filter built by ReturnFilter, passes that sensitivity,
        /// cast to int, to Remove on the sharing filter's Sensitivity list. Sensitivities that
        /// ReturnFilter did not add are left in the sharing filter.
        /// </summary>
        public void ModifySharingFilter(TeamServer.Client.OutlookItems.Sharing.OlMailFilter shF)
        {
            if (synchFilter.Sensitivity.Contains(OutShare.OlItems.Common.OutlookSensitivity.Confidential))
            {
                shF.Sensitivity.Remove((int)OutShare.OlItems.Common.OutlookSensitivity.Confidential);
            }
            if (synchFilter.Sensitivity.Contains(OutShare.OlItems.Common.OutlookSensitivity.Normal))
            {
                shF.Sensitivity.Remove((int)OutShare.OlItems.Common.OutlookSensitivity.Normal);
            }
            if (synchFilter.Sensitivity.Contains(OutShare.OlItems.Common.OutlookSensitivity.Personal))
            {
                shF.Sensitivity.Remove((int)OutShare.OlItems.Common.OutlookSensitivity.Personal);
            }
            if (synchFilter.Sensitivity.Contains(OutShare.OlItems.Common.OutlookSensitivity.Private))
            {
                shF.Sensitivity.Remove((int)OutShare.OlItems.Common.OutlookSensitivity.Private);
            }
        }

        /// <summary>
        /// Assigned only in ReturnFilter; it stays null until that method has run.
        /// </summary>
        TeamServer.Client.OutlookItems.Synchronization.OlMailFilter synchFilter;

        /// <summary>
        /// Only ever sets boxes to checked, so a box that is already checked stays checked even
        /// when cf lacks its sensitivity.
        /// </summary>
        public void FillFields(TeamServer.Client.OutlookItems.Synchronization.OlMailFilter cf)
        {
            if (cf.Sensitivity.Contains(OutShare.OlItems.Common.OutlookSensitivity.Confidential))
            {
                this.checkBoxConfidential.Checked = true;
            }
            if (cf.Sensitivity.Contains(OutShare.OlItems.Common.OutlookSensitivity.Normal))
            {
                this.checkBoxNormal.Checked = true;
            }
            if (cf.Sensitivity.Contains(OutShare.OlItems.Common.OutlookSensitivity.Personal))
            {
                this.checkBoxPersonal.Checked = true;
            }
            if (cf.Sensitivity.Contains(OutShare.OlItems.Common.OutlookSensitivity.Private))
            {
                this.checkBoxPrivate.Checked = true;
            }
        }
    }
}
