/*
 * Builds the sent-mail variant of the sharing filter: a SentFilter held by the base class, with
 * its sentTo flag surfaced as SentTo. The typed sentFilter field is set from base.filter in the
 * constructor and again in SetFilter, so SentTo tracks whichever filter is active. ToString
 * renders the settings as CRLF-separated lines, Clone copies them into a fresh Sent, and
 * ClearFilters resets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OutShare.OlItems.Common.OlFilters.Sharing;
using OutShare.OlItems.Common;

namespace TeamServer.Client.OutlookItems.Sharing
{
	[Serializable]
	public class Sent: OlMailFilter
	{
		private SentFilter sentFilter;

		protected override Filter createFilter()
		{
			return new SentFilter();
		}

		public bool SentTo
		{
			get
			{
				return sentFilter.sentTo;
			}
			set
			{
				sentFilter.sentTo = value;
			}
		}

		public Sent()
			:base()
		{
			// The cast fails with InvalidCastException unless base.filter is a SentFilter.
			this.sentFilter = (SentFilter)base.filter;
			sentFilter.sentTo = false;
		}

		public override string ToString()
		{
			string result = "";
			try
			{
			if (Attachment || Body)
			{
				result += "Do not share: ";
				if (Attachment)
				{
					result += "Attachments, ";
				}
				if (Body)
				{
					result += "Body, ";
				}
				result = result.Substring(0, result.Length-2);
			}
			
			if (Sensitivity.Count > 0)
			{
				if (result != "")
				{
					result += "\r\n"; 
				}
				result += "Do not share e-mail messages with sensitivity: ";
				// Labels are appended in the fixed order 3, 0, 1, 2 whatever the list order, and
				// the final Substring strips the last ", "; a list of {2, 3} yields "confidential,
				// private".
				if (Sensitivity.Contains(3))
				{
					result += "confidential, ";
				}
				if (Sensitivity.Contains(0))
				{
					result += "normal, ";
				}
				if (Sensitivity.Contains(1))
				{
					result += "personal, ";
				}
				if (Sensitivity.Contains(2))
				{
					result += "private, ";
				}
				result = result.Substring(0, result.Length-2);

			}
			
			if (ShareOnlyWithAddresses && !string.IsNullOrEmpty(Addresses))
			{
				if (result != "")
				{
					result += "\r\n";
				}
				result += "Share e-mail messages ";
				// Selects "sent to: " or "not sent to: " before the Addresses text, which is
				// appended unchanged.
				if (sentFilter.sentTo)
				{
					result += "sent to: ";
				}
				else
				{
					result += "not sent to: ";
				}
				result += Addresses;
			}
			}
			catch (Exception e)
			{
			}
			return result;
		}

		public override object Clone()
		{
			Sent clone = new Sent();
			clone.Attachment = this.Attachment;;
			clone.SentTo = this.SentTo;
			clone.Addresses = this.Addresses;
			clone.Body = this.Body;
			clone.Sensitivity = new List<int>();
			for (int i=0; i<this.Sensitivity.Count; i++)
			{
				clone.Sensitivity.Add(this.Sensitivity[i]);
			}
			clone.ShareOnlyWithAddresses = this.ShareOnlyWithAddresses;
			return clone;
		}

		public override void ClearFilters()
		{
			this.Attachment = false;
			this.Body = false;
			this.Sensitivity.Clear();
			this.Addresses = null;
			this.SentTo = false;
		}

		internal override void SetFilter(Filter filter)
		{
			base.SetFilter(filter);
			// Re-points the typed field at the replacement filter; without it SentTo would keep
			// editing the old one.
			sentFilter = (SentFilter)filter;
		}
	}
}
