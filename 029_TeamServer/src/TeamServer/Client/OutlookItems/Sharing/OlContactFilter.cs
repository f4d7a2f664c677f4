/*
 * Sharing filter for contacts: it has the base constructor create a Sharing ContactFilter, keeps a
 * typed reference to that same object and exposes its fields as properties. ToString turns the
 * settings into a short description, while ClearFilters, Clone and SetFilter keep the wrapper and
 * the wrapped object consistent.
 */
using System;

namespace TeamServer.Client.OutlookItems.Sharing
{
    /// <summary>
    /// Contact filter (Sharing)
    /// </summary>
    [Serializable]
    public class OlContactFilter : OlFilter
    {

        #region Variables

        /// <summary>
        /// Same object as the base filter field, cast once; all properties below read and write
        /// through it.
        /// </summary>
        private OutShare.OlItems.Common.OlFilters.Sharing.ContactFilter contactFilter;
        #endregion

        #region Properties

        public bool Body
        { get { return contactFilter.body; } set { contactFilter.body = value; } }

        public bool PrivateItems
        { get { return contactFilter.privateItems; } set { contactFilter.privateItems = value; } }

        public bool ShareWithCategories
        { get { return contactFilter.shareWithCategories; } set { contactFilter.shareWithCategories = value; } }

        public bool Include
        { get { return contactFilter.include; } set { contactFilter.include = value; } }

        public string Categories
        { get { return contactFilter.categories; } set { contactFilter.categories = value; } }

        #endregion

        #region Constructors

        /// <summary>
        /// By now the base constructor has called createFilter and set attachment to true; these
        /// defaults also hide private items and bodies and turn category sharing off. Any failure
        /// here, such as a subclass filter that cannot be cast, is swallowed.
        /// </summary>
        public OlContactFilter()
        {
			try
			{
				contactFilter = (OutShare.OlItems.Common.OlFilters.Sharing.ContactFilter)filter;
				contactFilter.privateItems = true;
				contactFilter.body = true;
				contactFilter.shareWithCategories = false;
				contactFilter.categories = null;
				contactFilter.include = false;
			}
			catch (Exception)
			{
			}
        }

		protected override OutShare.OlItems.Common.Filter createFilter()
		{
			return new OutShare.OlItems.Common.OlFilters.Sharing.ContactFilter();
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

                    // Drops the trailing comma and space; for example, Attachment and Body set
                    // give "Do not share: Attachments, Body".
                    text = text.Substring(0, text.Length - 2);
                }

                // Added only when category sharing is on and a category string is present; for
                // example, Include true and Categories "Work" give "Share contacts whose
                // categories include: Work".
                if (ShareWithCategories == true 
                    && String.IsNullOrEmpty(Categories) == false)
                {
                    if(text != "") text += "\r\n";
                    text += "Share contacts whose categories ";

                    if (Include == true) text += "include: ";
                    else text += "exclude: ";
                    text += Categories;
                }
            }
            catch (Exception)
            {
            }

            return text;
        }

        public override void ClearFilters()
        {
            Attachment = false;
            Body = false;
            PrivateItems = false;
            Categories = null;
            Include = false;
            ShareWithCategories = false;
        }

        public override object Clone()
        {
            // A fresh instance starts with constructor defaults, so every setting is copied over
            // explicitly.
            OlContactFilter f = new OlContactFilter();
            f.Attachment = this.Attachment;
            f.Body = this.Body;
            f.Categories = this.Categories;
            f.Include = this.Include;
            f.PrivateItems = this.PrivateItems;
            f.ShareWithCategories = this.ShareWithCategories;

            return f;
        }

		internal override void SetFilter(OutShare.OlItems.Common.Filter filter)
		{
			base.SetFilter(filter);
			// Re-cast after the base assignment so the properties act on the new object rather
			// than the old one.
			contactFilter = (OutShare.OlItems.Common.OlFilters.Sharing.ContactFilter)filter;
		}

    }
}
