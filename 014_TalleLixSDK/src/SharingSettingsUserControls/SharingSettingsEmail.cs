/*
 * Edits an e-mail sharing filter. FillFields copies an OlMailFilter into the checkboxes, radio
 * buttons and address box and keeps that object. ReturnFilter later writes the control state back
 * into the same object and casts it to Incoming or Sent. FillFields must run before ReturnFilter:
 * until then sharingF is null, so the first access throws, the error is logged and null is
 * returned. The share-only checkbox switches the address controls on and off.
 */
using System;
using System.Windows.Forms;
using TeamServer.Logger;
using TeamServer.Client.OutlookItems.Sharing;
using TeamServer.Client.OutlookItems;

namespace TalleLix.SDK.SharingSettingsUserControls
{
    public partial class SharingSettingsEmail : UserControl
    {
        public enum TypeOfEmail : int
        {
            incoming, outgoing 
        };
        public static TypeOfEmail typeOfEmail;

        /// <summary>
        /// Set by FillFields and changed in place by ReturnFilter, so the caller's filter object is
        /// the one that gets updated.
        /// </summary>
        OlMailFilter sharingF;

        /// <summary>
        /// For outgoing mail the two radio buttons are relabelled to recipient wording; incoming
        /// mail keeps the designer's "Are from:" labels.
        /// </summary>
        public SharingSettingsEmail(TypeOfEmail toe)
        {
            InitializeComponent();
            if(toe == TypeOfEmail.outgoing)
            {
                radioButtonFrom.Text = "Are sent to:";
                radioButtonNotFrom.Text = "Are not sent to:"; 
            }
        }
        public SharingSettingsEmail()
        {
            InitializeComponent();            
        }
        
        public OlMailFilter ReturnFilter(TypeOfEmail toe)
        {
            try
            {
                if (checkBoxBody.Enabled)
                {
                    sharingF.Body = checkBoxBody.Checked;
                }
                // True only when the box is checked and addresses exist, so checked with an empty
                // address box gives false.
                sharingF.ShareOnlyWithAddresses = checkBoxShareEmails.Checked & !string.IsNullOrEmpty(textBox1.Text);
                sharingF.Addresses = textBox1.Text;

                // Cleared and rebuilt so that levels the user unchecked are dropped rather than
                // kept from the loaded filter.
                sharingF.Sensitivity.Clear();
                if (checkBoxNormal.Checked)
                {
                    sharingF.Sensitivity.Add(OlSensitivityLevels.Normal);
                }
                if (checkBoxPersonal.Checked)
                {
                    sharingF.Sensitivity.Add(OlSensitivityLevels.Personal);
                }
                if (checkBoxPrivate.Checked)
                {
                    sharingF.Sensitivity.Add(OlSensitivityLevels.Private);
                }
                if (checkBoxConfidential.Checked)
                {
                    sharingF.Sensitivity.Add(OlSensitivityLevels.Confidential);
                }
                
                if (toe == TypeOfEmail.incoming)
                {
                    // The cast needs sharingF's runtime type to match toe; a mismatch throws, is
                    // caught below and yields null.
                    Incoming retVal = (Incoming)sharingF;

                    //if only with the addresses selected don't send "From" value, as it's not applicable (ever)
                    if (!sharingF.ShareOnlyWithAddresses && string.IsNullOrEmpty(textBox1.Text))
                    {
                        // With share-only off and no addresses, From is forced false whatever the
                        // radio shows. With share-only off but addresses present, the else branch
                        // still reads the radio.
                        retVal.From = false;
                    }
                    else
                    {
                        retVal.From = radioButtonFrom.Checked;
                    }
                    return retVal;
                }
                else
                {
                    Sent retVal = (Sent)sharingF;

                    //if only with the addresses selected don't send "From" value, as it's not applicable (ever)
                    if (!sharingF.ShareOnlyWithAddresses && string.IsNullOrEmpty(textBox1.Text))
                    {
                        retVal.SentTo = false;
                    }
                    else
                    {
                        // radioButtonFrom carries the "Are sent to:" label in outgoing mode, so
                        // its state maps to SentTo.
                        retVal.SentTo = radioButtonFrom.Checked;
                    }
                    return retVal;
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("OutShare.SDK::SharingSettingsEmail::ReturnFilter", ex);
            }

            return null;
        }
        
        public void FillFields(OlMailFilter cf, TypeOfEmail toe, TeamServer.Client.OutlookItems.Synchronization.OlMailFilter synchCF, OlFolder fld)
        {
            sharingF = cf;

            checkBoxBody.Checked = cf.Body;

            checkBoxNormal.Checked = cf.Sensitivity.Contains(OlSensitivityLevels.Normal);

            checkBoxPersonal.Checked = cf.Sensitivity.Contains(OlSensitivityLevels.Personal);
            
            checkBoxPrivate.Checked = cf.Sensitivity.Contains(OlSensitivityLevels.Private);

            checkBoxConfidential.Checked = cf.Sensitivity.Contains(OlSensitivityLevels.Confidential);

            checkBoxShareEmails.Checked = cf.ShareOnlyWithAddresses;
            
            //set from radioButton
            bool retVal = true;
            // A filter that is neither Sent nor Incoming leaves retVal true, which selects the
            // first radio button.
            if (cf is Sent)
            {
                retVal = ((Sent)cf).SentTo;                
            }
            else if (cf is Incoming)
            {
                retVal = ((Incoming)cf).From;                
            }
            radioButtonFrom.Checked = retVal;
            radioButtonNotFrom.Checked = !retVal;

            // The handler is then called directly because setting Checked raises CheckedChanged
            // only when the value changes, and the enabled state must match either way.
            textBox1.Text = cf.Addresses;

            //call checked changed event
            checkBoxShareEmails_CheckedChanged(null, null);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The current addresses go in, and the returned string replaces the box's contents.
            textBox1.Text = OlFolderTree.GetOlNames((Form)this.Parent, textBox1.Text);
        }

        /// <summary>
        /// Address controls are editable only while share-only is checked; their values are kept
        /// when disabled.
        /// </summary>
        private void checkBoxShareEmails_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonFrom.Enabled = checkBoxShareEmails.Checked;
            radioButtonNotFrom.Enabled = checkBoxShareEmails.Checked;
            textBox1.Enabled = checkBoxShareEmails.Checked;
            button1.Enabled = checkBoxShareEmails.Checked;
        }
        
    }
}
