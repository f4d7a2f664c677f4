/*
 * A mail-specific synchronization filter: beyond the base filter's checks, it rejects messages
 * whose sensitivity is in a configured list. It can also describe its settings as text, clear them
 * and deep-copy them.
 */
using System;
using System.Collections.Generic;
using OutShare.OlItems.Common;

namespace TeamServer.Client.OutlookItems.Synchronization
{
    [Serializable]
	public class OlMailFilter : OlFilter
    {

        /// <summary>
        /// Sensitivities to exclude; an empty list filters none. The setter can replace the list
        /// reference outright.
        /// </summary>
        private List<OutlookSensitivity> sensitivity;
        public List<OutlookSensitivity> Sensitivity
        {
            get { return sensitivity; }
            set { sensitivity = value; }
        }


        public OlMailFilter()
		{
            Sensitivity = new List<OutlookSensitivity>();
		}

        /// <summary>
        /// Builds a readable summary, putting the attachment and sensitivity parts on separate
        /// lines with CRLF. Names are appended in a fixed order, each followed by ", ", and the
        /// final two characters are trimmed. Example: Attachment true and {olPrivate} yields two
        /// lines, the second ending in "private".
        /// </summary>
        public override string ToString()
        {
            string tmp = "";

            try
            {
                if (Attachment)
                {
                    tmp += "Do not synchronize: ";
                    tmp += "Attachments";
                }
                if (Sensitivity.Count > 0)
                {
                    if (tmp != "")
                        tmp += "\r\n";

                    tmp += "Do not Synchronize e-mail messages with sensitivity: ";

                    if (Sensitivity.Contains(OutlookSensitivity.olConfidential))
                        tmp += "confidential, ";

                    if (Sensitivity.Contains(OutlookSensitivity.olNormal))
                        tmp += "normal, ";

                    if (Sensitivity.Contains(OutlookSensitivity.olPersonal))
                        tmp += "personal, ";

                    if (Sensitivity.Contains(OutlookSensitivity.olPrivate))
                        tmp += "private, ";

                    tmp = tmp.Substring(0, tmp.Length - 2);
                }
            }
            catch (Exception)
            {
            }

            return tmp;
        }

        public override void ClearFilters()
        {
            this.Attachment = false;
            this.Sensitivity = new List<OutlookSensitivity>();
        }

        public override Object Clone()
        {
            OlMailFilter cloneItem = new OlMailFilter();

            cloneItem.Attachment = this.Attachment;
            // The list is copied element by element, so changes to the clone's list do not affect
            // this filter.
            cloneItem.Sensitivity = new List<OutlookSensitivity>();
            for (int i = 0; i < this.Sensitivity.Count; i++)
            {
                cloneItem.Sensitivity.Add(this.Sensitivity[i]);
            }
            return cloneItem;
        }

        /// <summary>
        /// False means the item is excluded: either the base filter rejects it or its sensitivity
        /// equals one in the list.
        /// </summary>
        public override bool Check(OlItem item)
        {
            if (!base.Check(item))
                return false;

            foreach (OutlookSensitivity s in this.Sensitivity)
                if (item.Sensitivity == s)
                    return false;

            return true;
        }
	}
}
