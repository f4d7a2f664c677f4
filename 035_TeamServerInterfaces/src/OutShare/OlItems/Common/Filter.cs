using System;
using System.Collections.Generic;

namespace OutShare.OlItems.Common
{
	/// <summary>
	/// The settings of a folder's filter; OlFilter serializes only this object, so every setting of
	/// a filter lives in it (true: the part is withheld).
	/// </summary>
	[Serializable]
	public class Filter
	{
		public bool attachment;
		public bool body;
	}
}

namespace OutShare.OlItems.Common.OlFilters.Sharing
{
	[Serializable]
	public class ContactFilter : Filter
	{
		public bool privateItems;
		public bool shareWithCategories;
		public bool include;
		public string categories;
	}

	[Serializable]
	public class TaskFilter : ContactFilter
	{
		public bool shareAssigned;
		public bool assignedTo;
		public string users;
	}

	[Serializable]
	public class CalendarFilter : ContactFilter
	{
		public bool birthdaysOfMyContacts;
		public bool shareCalendarEventsRelated;
		public bool related;
		public string calendarEvents;
		public bool shareCalendarEventsWithLabels;
		public bool includeLabels;
		public List<int> labels;
	}

	/// <summary>
	/// What the mail sharing filters (Incoming, Sent) keep besides attachment and body: the
	/// sensitivity levels not shared and the addresses rule.
	/// </summary>
	[Serializable]
	public class MailFilter : Filter
	{
		public List<int> sensitivity;
		public string addresses;
		public bool shareOnlyWithAddresses;
	}

	[Serializable]
	public class IncomingFilter : MailFilter
	{
		public bool from;
	}

	[Serializable]
	public class SentFilter : MailFilter
	{
		public bool sentTo;
	}
}
