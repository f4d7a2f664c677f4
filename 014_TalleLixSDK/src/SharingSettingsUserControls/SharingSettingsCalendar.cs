/*
 * Presents a calendar sharing filter as a WinForms panel of check boxes, include/exclude radio
 * pairs and text boxes, and writes the user's edits back. FillFields must run first: it stores the
 * filter in sharingF and pushes its values into the controls. ReturnFilter then writes the control
 * state back into that stored filter and returns it. Three CheckedChanged handlers enable or
 * disable the category, related-event and label groups. The picker buttons rewrite the group text
 * boxes.
 */
using System;
using System.Windows.Forms;
using TeamServer.Client.OutlookItems;
using TeamServer.Utils;
using TeamServer.Logger;

namespace TalleLix.SDK.SharingSettingsUserControls
{
	public partial class SharingSettingsCalendar : UserControl
	{
        private TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter sharingF;
        private TeamServer.Client.OutlookItems.Synchronization.OlCalendarFilter synchTaskF;
        private TeamServer.Client.OutlookItems.OlFolder olFolder;
        private string[] synch_categories;

		public SharingSettingsCalendar()
		{
			InitializeComponent();
		}

        private void SharingSettingsCalendar_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the result from the filter kept by FillFields, so calling it before FillFields
        /// leaves nothing to update.
        /// </summary>
        public TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter ReturnFilter()
        {
            TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter f = sharingF;
            // A disabled check box leaves the stored value as it was instead of overwriting it.
            if (checkBoxBody.Enabled)
                f.Body = checkBoxBody.Checked;
            if (checkBoxPrivateItems.Enabled)
                f.PrivateItems = checkBoxPrivateItems.Checked;
            if (checkBoxBirthdays.Enabled)
                f.BirthdaysOfMyContacts = checkBoxBirthdays.Checked;
            // Category sharing counts as on only when the box is checked and at least one category
            // is typed.
            f.ShareWithCategories = checkBoxShareByCategories.Checked && (textBox1.Text.Length > 0);
            // With an empty category list and sharing off, Include is forced to false. If the box
            // is unchecked but text remains, the radio choice is still recorded. Related events
            // and labels below follow the same pattern.
            if (!f.ShareWithCategories && (textBox1.Text.Length == 0))
                f.Include = false;
            else
                f.Include = radioButtonInclude1.Checked;
            f.Categories = textBox1.Text;

            f.ShareCalendarEventsRelated = checkBoxShareByRelated.Checked && (textBox2.Text.Length > 0);
            if (!f.ShareCalendarEventsRelated && (textBox2.Text.Length == 0))
                f.Related = false;
            else
                f.Related = radioButtonRelated.Checked;
            f.CalendarEvents = textBox2.Text;

            f.ShareCalendarEventsWithLabels = checkBoxByLabels.Checked && (textBox3.Text.Length > 0);
            if (!f.ShareCalendarEventsWithLabels && (textBox3.Text.Length == 0))
                f.IncludeLabels = false;
            else
                f.IncludeLabels = radioButtonInclude2.Checked;
            // Labels are rebuilt from scratch so names removed from the text box drop out of the
            // list.
            f.Labels.Clear();
            // Splits on the exact "; " separator, so "A; B" gives two names, while "A;B" stays one
            // name.
            string[] splittedLabels = textBox3.Text.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string label in splittedLabels)
            {
                // Stores each name's position in LabelsArray. A name not in the array gives -1,
                // which FillFields later skips by its range check.
                f.Labels.Add(Array.IndexOf(OlAppointmentItem.LabelsArray, label));
            }

            return f;
        }

        public void FillFields(TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter cf,
            TeamServer.Client.OutlookItems.Synchronization.OlCalendarFilter synchCF,
            TeamServer.Client.OutlookItems.OlFolder fld)
        {
            olFolder = fld;

            checkBoxBody.Checked = cf.Body;

            checkBoxPrivateItems.Checked = cf.PrivateItems;
            checkBoxBirthdays.Checked = cf.BirthdaysOfMyContacts;

            checkBoxShareByCategories.Checked = cf.ShareWithCategories;
            // Exclude is selected first so that, when cf.Include is false, one option of the pair
            // still ends up selected.
            radioButtonExclude1.Checked = true;
            radioButtonInclude1.Checked = cf.Include;
            sharingF = cf;

            checkBoxShareByRelated.Checked = cf.ShareCalendarEventsRelated;
            radioButtonNotRelated.Checked = true;
            radioButtonRelated.Checked = cf.Related;
            textBox2.Text = cf.CalendarEvents;

            checkBoxByLabels.Checked = cf.ShareCalendarEventsWithLabels;
            radioButtonExclude2.Checked = true;
            radioButtonInclude2.Checked = cf.IncludeLabels;
            string ls = "";
            // Joins the valid label indices back into names, e.g. indices 0 and 2 give "n0; n2; "
            // before trimming. Out-of-range indices are dropped.
            foreach (int l in cf.Labels)
            {
                if (l >= 0 && l < OlAppointmentItem.LabelsArray.Length)
                    ls += OlAppointmentItem.LabelsArray[l] + "; ";
            }
            // Removes the trailing "; " so the text matches the format ReturnFilter splits on.
            if (ls.Length > 2)
            {
                ls = ls.Substring(0, ls.Length - 2);
            }
            textBox3.Text = ls;

            textBox1.Text = cf.Categories;

            // Calls the handlers directly because setting Checked to its current value raises no
            // CheckedChanged. Without these calls the enabled state of each group could disagree
            // with its box.
            checkBoxShareByCategories_CheckedChanged(null, null);
            checkBoxShareByRelated_CheckedChanged(null, null);
            checkBoxByLabels_CheckedChanged(null, null);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The category picker starts from the typed text. Its result goes both into the stored
            // filter and into the text box.
            sharingF.Categories = OlFolderTree.GetOlCategories(this.Parent as Form, textBox1.Text);
            textBox1.Text = sharingF.Categories;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            textBox2.Text = OlFolderTree.GetOlNames(this.Parent as Form, textBox2.Text);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is prefilled with the current labels, and its selection is read back
                // only after the modal dialog closes.
                SelectLabels sl = new SelectLabels(textBox3.Text);
                sl.SelectedLabels = textBox3.Text;
                sl.ShowDialog(this);
                textBox3.Text = sl.SelectedLabels;
                sl.Dispose();
                sl = null;
            }
            catch (Exception ex)
            {
                // On any error the label text is left as it was and the exception is only logged.
                TSLogger.LogError("TalleLix.SDK::SharingSettingsCalendar::button3_Click", ex);
            }
        }

        private void SynchronizeCategories()
        {
            try
            {
                // Without a synchronization filter, the text box just mirrors the sharing
                // categories.
                if (synchTaskF == null)
                {
                    textBox1.Text = sharingF.Categories;
                    return;
                }
                
                if ((synchTaskF.Categories != null) && (synchTaskF.Categories.Length > 0))
                {
                    synch_categories = synchTaskF.Categories.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                    if ((sharingF.Categories != null) && (sharingF.Categories.Length > 0))
                    {
                        // Include mode keeps only synchronization categories found in the sharing
                        // string. For example, sync "A; B" with sharing "B; C" gives "B; ",
                        // trimmed to "B".
                        if(synchTaskF.Include)
                        {
                            string newCategories = "";
                            foreach(string s in synch_categories)
                                if (sharingF.Categories.Contains(s))
                                    newCategories += s + "; ";
                            sharingF.Categories = newCategories;
                            if (sharingF.Categories.Length >= 2)
                                sharingF.Categories = sharingF.Categories.Substring(0, sharingF.Categories.Length - 2);
                        }
                        else
                        {
                            // Exclude mode appends "; " so every entry ends with the separator,
                            // then removes each synchronization category. For example, sharing "A;
                            // C" with sync "A" gives "A; C; ", then "C; ", trimmed to "C".
                            sharingF.Categories += "; ";
                            foreach (string s in synch_categories)
                                sharingF.Categories = sharingF.Categories.Replace(s + "; ", "");
                            if (sharingF.Categories.Length >= 2)
                                sharingF.Categories = sharingF.Categories.Substring(0, sharingF.Categories.Length - 2);
                        }
                    }
                }
                textBox1.Text = sharingF.Categories;
            }
            catch (Exception ex)
            {
                TSLogger.LogError("TalleLix.SDK::SharingSettingsCalenar::SynchronizeCategories", ex);
            }
        }

        private void checkBoxShareByCategories_CheckedChanged(object sender, EventArgs e)
        {
            // Each handler ties the enabled state of its radio pair, text box and picker button to
            // its check box. ReturnFilter reads the typed text whether or not the group is
            // enabled.
            radioButtonInclude1.Enabled = checkBoxShareByCategories.Checked;
            radioButtonExclude1.Enabled = checkBoxShareByCategories.Checked;
            textBox1.Enabled = checkBoxShareByCategories.Checked;
            button1.Enabled = checkBoxShareByCategories.Checked;
        }

        private void checkBoxShareByRelated_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonRelated.Enabled = checkBoxShareByRelated.Checked;
            radioButtonNotRelated.Enabled = checkBoxShareByRelated.Checked;
            textBox2.Enabled = checkBoxShareByRelated.Checked;
            button2.Enabled = checkBoxShareByRelated.Checked;
        }

        private void checkBoxByLabels_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonInclude2.Enabled = checkBoxByLabels.Checked;
            radioButtonExclude2.Enabled = checkBoxByLabels.Checked;
            textBox3.Enabled = checkBoxByLabels.Checked;
            button3.Enabled = checkBoxByLabels.Checked;
        }
	}
}
