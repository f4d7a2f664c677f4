/*
 * Extends the contact sharing filter with task-assignment rules and swaps in a Sharing TaskFilter
 * as the wrapped object. The inherited contact properties and the task properties here both act on
 * that one object through two typed references. The constructors and SetFilter set up those
 * references in base-to-derived order.
 */
using System;

namespace TeamServer.Client.OutlookItems.Sharing
{
    [Serializable]
    public class OlTaskFilter : OlContactFilter
    {
        #region Variables

        private OutShare.OlItems.Common.OlFilters.Sharing.TaskFilter taskFilter;

        #endregion

        #region implemented members
		protected override OutShare.OlItems.Common.Filter createFilter()
		{
			return new OutShare.OlItems.Common.OlFilters.Sharing.TaskFilter();
		}
        #endregion


        #region Properties

        public bool ShareAssigned
        { get { return taskFilter.shareAssigned; } set { taskFilter.shareAssigned = value; } }

        public bool AssignedTo
        { get { return taskFilter.assignedTo; } set { taskFilter.assignedTo = value; } }

        public string Users
        { get { return taskFilter.users; } set { taskFilter.users = value; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Runs after both base constructors, so the attachment, private-item and body defaults are
        /// already set; this cast is unguarded, so a wrapped object of another type throws here.
        /// </summary>
        public OlTaskFilter()
        {
            taskFilter = (OutShare.OlItems.Common.OlFilters.Sharing.TaskFilter)filter;
            taskFilter.users = null;
            taskFilter.assignedTo = false;
            taskFilter.shareAssigned = false;
        }

        #endregion

		public override string ToString()
        {
            string text = "";
            try
            {
                if (Attachment == true 
                    || PrivateItems == true
                    || Body == true)
                {
                    text += "Do not share: ";

                    if (Attachment == true) text += "Attachments, ";
                    if (PrivateItems == true) text += "Private items, ";
                    if (Body == true) text += "Body, ";

                    text = text.Substring(0, text.Length - 2);
                }

                // Needs ShareAssigned and a non-empty Users string; for example, AssignedTo false
                // with Users "teamA" gives "Share tasks not assigned to: teamA". This line sits
                // between the "Do not share" line and the category line, each separated by CRLF.
                if (ShareAssigned == true 
                    && String.IsNullOrEmpty(Users) == false)
                {
                    if(text != "") text += "\r\n";
                    text += "Share tasks ";

                    if (taskFilter.assignedTo == true) text += "assigned to: ";
                    else text += "not assigned to: ";

                    text += Users;
                }

                if (ShareWithCategories == true 
                    && String.IsNullOrEmpty(Categories) == false)
                {
                    if(text != "") text += "\r\n";
                    text += "Share tasks whose categories ";
                    if (Include == true) text += "include: ";
                    else text += "exclude: ";
                    text += Categories;
                }
            }
            catch(Exception)
            {
            }  

            return text;
        }

        /// <summary>
        /// Resets the inherited contact settings and the three task settings, so nothing is hidden
        /// or restricted afterwards.
        /// </summary>
        public override void ClearFilters()
        {
            Attachment = false;
            Body = false;
            PrivateItems = false;
            Categories = null;
            Include = false;
            ShareWithCategories = false;
            ShareAssigned = false;
            AssignedTo = false;
            Users = null;
        }

        public override object Clone()
        {
            // Copies all nine settings onto a fresh instance, overriding its constructor defaults.
            OlTaskFilter f = new OlTaskFilter();
            f.Attachment = this.Attachment;
            f.AssignedTo = this.AssignedTo;
            f.Body = this.Body;
            f.Categories = this.Categories;
            f.Include = this.Include;
            f.PrivateItems = this.PrivateItems;
            f.ShareAssigned = this.ShareAssigned;
            f.ShareWithCategories = this.ShareWithCategories;
            f.Users = this.Users;

            return f;
        }

		internal override void SetFilter(OutShare.OlItems.Common.Filter filter)
		{
			// The base call replaces the wrapped object and re-casts contactFilter, then the task
			// reference is refreshed; the argument must therefore cast to both types.
			base.SetFilter(filter);
			taskFilter = (OutShare.OlItems.Common.OlFilters.Sharing.TaskFilter)filter;
		}

    }
}
