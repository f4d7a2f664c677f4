using System;
using System.Collections.Generic;

namespace TeamServer.Client.OutlookItems.Synchronization
{
    /// <summary>
    /// Calendar synchronization filter: private items, contacts' birthdays and a category rule
    /// (as the task filter's).
    /// </summary>
    [Serializable]
    public class OlCalendarFilter : OlFilter
    {
        private bool privateItems;
        private bool birthdaysOfMyContacts;
        private string categories;
        private bool synchCalendarWithCategories;
        private bool include;

        public bool PrivateItems
        {
            get { return privateItems; }
            set { privateItems = value; }
        }

        public bool BirthdaysOfMyContacts
        {
            get { return birthdaysOfMyContacts; }
            set { birthdaysOfMyContacts = value; }
        }

        public string Categories
        {
            get { return categories; }
            set { categories = value; }
        }

        public bool SynchCalendarWithCategories
        {
            get { return synchCalendarWithCategories; }
            set { synchCalendarWithCategories = value; }
        }

        public bool Include
        {
            get { return include; }
            set { include = value; }
        }

        public override string ToString()
        {
            string strResult = "";
            try
            {
                if (Attachment || privateItems || birthdaysOfMyContacts)
                {
                    strResult += "Do not synchronize: ";
                    if (Attachment)
                        strResult += "Attachments, ";
                    if (privateItems)
                        strResult += "Private items, ";
                    if (birthdaysOfMyContacts)
                        strResult += "Birthdays, ";
                    strResult = strResult.Substring(0, strResult.Length - 2);
                }
                if (!string.IsNullOrEmpty(categories) && synchCalendarWithCategories)
                {
                    if (strResult != "")
                        strResult += "\r\n";
                    strResult += "Synchronize Calendar items whose categories ";
                    strResult += include ? "include: " : "exclude: ";
                    strResult += categories;
                }
            }
            catch (Exception)
            {
            }
            return strResult;
        }

        public override void ClearFilters()
        {
            Attachment = false;
            PrivateItems = false;
            BirthdaysOfMyContacts = false;
            Categories = null;
            SynchCalendarWithCategories = false;
            Include = false;
        }

        public override object Clone()
        {
            OlCalendarFilter newFilter = new OlCalendarFilter();
            newFilter.Attachment = this.Attachment;
            newFilter.PrivateItems = this.PrivateItems;
            newFilter.BirthdaysOfMyContacts = this.BirthdaysOfMyContacts;
            newFilter.Categories = this.Categories;
            newFilter.SynchCalendarWithCategories = this.SynchCalendarWithCategories;
            newFilter.Include = this.Include;
            return newFilter;
        }

        public override bool Check(OlItem item)
        {
            if (!base.Check(item))
                return false;

            if (privateItems &&
                item.Sensitivity == OutShare.OlItems.Common.OutlookSensitivity.olPrivate)
                return false;

            if (synchCalendarWithCategories)
            {
                string[] filterCategories = categories.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                List<string> oItemCategories =
                    new List<string>(
                        item.Categories.Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries));

                bool result = false;
                foreach (string filterCategory in filterCategories)
                    if (oItemCategories.Contains(filterCategory))
                    {
                        result = true;
                        break;
                    }

                if (include ^ result)
                    return false;
            }

            return true;
        }
    }
}
