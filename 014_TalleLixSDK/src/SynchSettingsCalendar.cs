/*
 * Lets a user edit a calendar sync filter: FillFields loads an OlCalendarFilter into the controls,
 * and ReturnFilter builds a new filter from them. ReturnFilter also keeps that filter, which
 * ModifySharingFilter reads, so ReturnFilter must be called first. The category controls are
 * enabled only while the category checkbox is checked.
 */
using System;
using System.Windows.Forms;

using TeamServer.Client.OutlookItems.Synchronization;
using TeamServer.Classes;
using TeamServer.Client.OutlookItems;

namespace TalleLix.SDK
{
    public partial class SynchSettingsCalendar : UserControl
    {
        OlCalendarFilter synchFilter;
        public SynchSettingsCalendar()
        {
            InitializeComponent();
        }
        public OlCalendarFilter ReturnFilter()
        {
            OlCalendarFilter cf = new OlCalendarFilter();
            cf.PrivateItems = checkBoxPrivateItems.Checked;
            cf.BirthdaysOfMyContacts = checkBoxBirthdays.Checked;
            // Category filtering is on only when the box is checked and categories are entered;
            // checked with empty text gives false.
            cf.SynchCalendarWithCategories = checkBoxSynchOnlyCat.Checked & !string.IsNullOrEmpty(textBox1.Text);
            // With filtering off and no categories, Include is forced to false; if categories
            // exist but the box is unchecked, the radio choice is still kept.
            if (!cf.SynchCalendarWithCategories && string.IsNullOrEmpty(textBox1.Text))
            {// all: marked with categories and unmarked
                cf.Include = false;
            }
            else
            {
                cf.Include = radioButtonIncludes.Checked;
            }
            cf.Categories = textBox1.Text;
            synchFilter = cf;
            return cf;
        }
        public void ModifySharingFilter(TeamServer.Client.OutlookItems.Sharing.OlCalendarFilter shF)
        {
            // Only turns sharing flags off, never on, for items the sync filter already covers.
            if (synchFilter.BirthdaysOfMyContacts)
            {
                shF.BirthdaysOfMyContacts = false;
            }
            if (synchFilter.PrivateItems)
            {
                shF.PrivateItems = false;
            }
        }
        public void FillFields(OlCalendarFilter cf)
        {
            checkBoxPrivateItems.Checked = cf.PrivateItems;
            checkBoxBirthdays.Checked = cf.BirthdaysOfMyContacts;
            checkBoxSynchOnlyCat.Checked = cf.SynchCalendarWithCategories;
            if (cf.Include)
            {
                radioButtonIncludes.Checked = true;
            }
            else
            {
                radioButtonExcludes.Checked = true;
            }
            textBox1.Text = cf.Categories;
            // Called directly so the enabled state matches even when setting Checked raised no
            // event.
            checkBoxSynchOnlyCat_CheckedChanged(null,null);
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // Requires the parent to be a Form; the picker's result replaces the current text.
            textBox1.Text = OlFolderTree.GetOlCategories((Form)this.Parent, textBox1.Text);
        }

        private void checkBoxSynchOnlyCat_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonIncludes.Enabled = checkBoxSynchOnlyCat.Checked;
            radioButtonExcludes.Enabled = checkBoxSynchOnlyCat.Checked;
            textBox1.Enabled = checkBoxSynchOnlyCat.Checked;
            button1.Enabled = checkBoxSynchOnlyCat.Checked;
        }
    }
}
