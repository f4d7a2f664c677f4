using System;
using System.Collections.Generic;
using OutShare.OlItems.Common;
using OutShare.OlItems.Common.OlFilters.Sharing;

namespace TeamServer.Client.OutlookItems.Sharing
{
    /// <summary>
    /// Base of the mail sharing filters (Incoming, Sent): body, the sensitivity codes not shared
    /// and the addresses rule, kept in a MailFilter that the subclasses' createFilter supplies.
    /// </summary>
    [Serializable]
    public class OlMailFilter : OlFilter
    {
        private MailFilter mailFilter;

        protected override Filter createFilter()
        {
            return new MailFilter();
        }

        public bool Body
        { get { return mailFilter.body; } set { mailFilter.body = value; } }

        public List<int> Sensitivity
        { get { return mailFilter.sensitivity; } set { mailFilter.sensitivity = value; } }

        public string Addresses
        { get { return mailFilter.addresses; } set { mailFilter.addresses = value; } }

        public bool ShareOnlyWithAddresses
        { get { return mailFilter.shareOnlyWithAddresses; } set { mailFilter.shareOnlyWithAddresses = value; } }

        public OlMailFilter()
        {
            mailFilter = (MailFilter)filter;
            mailFilter.sensitivity = new List<int>();
        }

        internal override void SetFilter(Filter filter)
        {
            base.SetFilter(filter);
            mailFilter = (MailFilter)filter;
        }
    }

    /// <summary>
    /// The sensitivity codes the mail sharing filters keep in Sensitivity: Outlook's numbers.
    /// </summary>
    public static class OlSensitivityLevels
    {
        public const int Normal = (int)OutlookSensitivity.olNormal;
        public const int Personal = (int)OutlookSensitivity.olPersonal;
        public const int Private = (int)OutlookSensitivity.olPrivate;
        public const int Confidential = (int)OutlookSensitivity.olConfidential;
    }
}
