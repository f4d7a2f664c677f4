/*
 * Holds the contact-synchronization filter settings and decides for each item whether a contact
 * passes. Check first applies the base filter, then rejects private items when PrivateItems is
 * set, then applies the category rule. ToString describes the same settings as up to two
 * CRLF-separated lines. Clone and ClearFilters copy or reset the five settings, including the
 * inherited Attachment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using OutShare.OlItems.Common;

namespace TeamServer.Client.OutlookItems.Synchronization
{
	[Serializable]
	public class OlContactFilter : OlFilter
	{
		bool privateItems = false;
		string categories = null;
		bool synchContactsWithCategories = false;
		/// <summary>
		/// When category filtering is on, true keeps only contacts sharing a listed category and
		/// false keeps only those sharing none.
		/// </summary>
		bool include = false;

		public bool PrivateItems
		{
			get
			{
				return privateItems;
			}
			set
			{
				privateItems = value;
			}
		}

		public string Categories
		{
			get
			{
				return categories;
			}
			set
			{
				categories = value;
			}
		}

		public bool SynchContactsWithCategories
		{
			get
			{
				return synchContactsWithCategories;
			}
			set
			{
				synchContactsWithCategories = value;
			}
		}

		public bool Include
		{
			get
			{
				return include;
			}
			set
			{
				include = value;
			}
		}

		public OlContactFilter()
			:base()
		{
			PrivateItems = false;
			SynchContactsWithCategories = false;
		}

		public override string ToString()
		{
			string result = "";
			try
			{
			if (Attachment || privateItems)
			{
				result += "Do not synchronize: ";
				if (Attachment)
				{
					result += "Attachments, ";
				}
				if (privateItems)
				{
					result += "Private items, ";
				}
				// Trims the trailing ", " left by the last label.
				result = result.Substring(0, result.Length-2);
			}

			if (!string.IsNullOrEmpty(categories) && synchContactsWithCategories)
			{
				if (result != "")
				{
					result += "\r\n";
				}
				result += "Synchronize contacts whose categories ";
				if (include)
				{
					result += "include: ";
				}
				else
				{
					result += "exclude: ";
				}
				result += categories;
			}
			}
			catch (Exception e)
			{
			}
			return result;
		}

		public override void ClearFilters()
		{
			this.Attachment = false;
			this.PrivateItems = false;
			this.Categories = null;
			this.SynchContactsWithCategories = false;
			this.Include = false;
		}

		public override object Clone()
		{
			OlContactFilter clone = new OlContactFilter();
	
			clone.Attachment = this.Attachment;
			clone.Categories = this.Categories;
			clone.Include = this.Include;
			clone.PrivateItems = this.PrivateItems;
			clone.SynchContactsWithCategories = this.SynchContactsWithCategories;

			return clone;
		}

		public override bool Check(OlItem item)
		{
			if (!base.Check(item))
				return false;

			if (privateItems)
			{
				// Only olPrivate is rejected; other sensitivities fall through to the category
				// rule.
				if (item.Sensitivity == OutlookSensitivity.olPrivate)
					return false;
			}

			if (synchContactsWithCategories)
			{
				// Both lists are split on "; " exactly, dropping empty entries, and compared with
				// case-sensitive string equality.
				string[] filterCategories = this.categories.Split(new string[] { "; "}, StringSplitOptions.RemoveEmptyEntries);
				List<string> itemCategories = new List<string>(item.Categories.Split(new string[] { "; "}, StringSplitOptions.RemoveEmptyEntries));
				bool contains = false;
				foreach (string filterCategory in filterCategories)
				{
					if (itemCategories.Contains(filterCategory))
					{
						contains = true;
						break;
					}
				}
				// Rejects on mismatch: with filter "A; B" and item "B; C", contains is true, so
				// include=true passes and include=false rejects.
				if (include ^ contains)
					return false;
			}
			return true;
		}
	}
}
