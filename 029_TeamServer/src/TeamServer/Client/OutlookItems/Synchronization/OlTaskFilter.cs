using System;
using System.Collections.Generic;

namespace TeamServer.Client.OutlookItems.Synchronization
{
    [Serializable]
    public class OlTaskFilter:OlFilter
    {
        private bool privateItems;
        private string categories;
        private bool synchTasksWithCategories;
        private bool include;

        public bool PrivateItems
        {
            get { return privateItems; }
            set { privateItems = value; }
        }

        public string Categories
        {
            get { return categories; }
            set { categories = value; }
        }

        public bool SynchTasksWithCategories
        {
            get { return synchTasksWithCategories; }
            set { synchTasksWithCategories = value; }
        }

        public bool Include
        {
            get { return include; }
            set { include = value; }
        }

        public OlTaskFilter() {
            PrivateItems = false;
            Categories = null;
           
            SynchTasksWithCategories = false;

        }


        public override string ToString()
        {
            string strResult = "";
            try
            {
                if (Attachment || privateItems)
                {
                    strResult += "Do not synchronize: ";
                    if (Attachment)
                    {
                        strResult += "Attachments, ";
                    }
                    if (privateItems)
                    {
                        strResult += "Private items, ";
                    }
                    strResult = strResult.Substring(0, strResult.Length - 2);
                }
                if (!string.IsNullOrEmpty(categories) && synchTasksWithCategories)
                {

                    if (strResult != "")
                        strResult += "\r\n";

                    strResult += "Synchronize tasks whose categories ";
                    if (include)
                    {
                        strResult += "include: ";
                    }
                    else
                    {
                        strResult += "exclude: ";
                    }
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
            Categories = null;
            SynchTasksWithCategories = false;
            Include = false;
            privateItems = false;
        }
        public override object Clone()
        {
            OlTaskFilter newFilter = new OlTaskFilter();
            newFilter.Attachment = this.Attachment;
            newFilter.Categories = this.Categories;
            newFilter.Include = this.Include;
            newFilter.PrivateItems = this.PrivateItems;
            newFilter.SynchTasksWithCategories = this.SynchTasksWithCategories;
            return newFilter;
        }


        public override bool Check(OlItem item)
        {
            if (!base.Check(item))
                return false;

            if (privateItems &&
                item.Sensitivity == OutShare.OlItems.Common.OutlookSensitivity.olPrivate)
                return false;

            if (synchTasksWithCategories)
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
