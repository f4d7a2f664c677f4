using System;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Specifies SDK TSItemsList object.
	/// </summary>
	public class TSItemsList : TSBaseList<TSItemHeader, TSFolder>
	{
		#region SyncEvents
		/// <summary>
		/// Created in the constructor, so events can be subscribed to at any time after
		/// construction.
		/// </summary>
		private SynchItemEvents events;

		public event TeamServer.Client.SDK.SynchItemEvent OnAdded
		{
			add {events.OnAdded += value;}
			remove {events.OnAdded -= value;}
		}

		public event TeamServer.Client.SDK.SynchItemEvent OnDeleted
		{
			add {events.OnDeleted += value;}
			remove {events.OnDeleted -= value;}
		}

		public event TeamServer.Client.SDK.SynchItemsEvent OnModified
		{
			add {events.OnModified += value;}
			remove {events.OnModified -= value;}
		}

		internal void ReleaseEvents()
		{
			events.ReleaseEvents();
		}
		#endregion

		public TSItemsList(TSFolder parent):
			base(parent)
		{
			events = new SynchItemEvents(this);
		}

		/// <summary>
		/// Returns an item by its name.
		/// </summary>
		public virtual TSItemHeader this[string name]
		{
			// Exact, case-sensitive ordinal name match; the first match wins and null is returned
			// when none is found.
			get
			{
				foreach (TSItemHeader fi in List)
					if (fi.Name.CompareTo(name) == 0)
						return fi;
				return null;
			}
		}

		public int IndexOf(string name)
		{
			for (int i = 0; i < List.Count; i++)
				if (((TSItemHeader)List[i]).Name.CompareTo(name) == 0)
					return i;
			return -1;
		}

		public int IndexOf(int ID)
		{
			for (int i = 0; i < List.Count; i++)
				if (((TSItemHeader)List[i]).ID == ID)
					return i;
			return -1;
		}

		public override int IndexOf(TSItemHeader item)
		{
			// Unlike the users list, a null item throws instead of returning -1.
			if (item == null)
				throw new Exception("Item may not be null.");
			return IndexOf(item.ID);
		}

		/// <summary>
		/// Creates and adds a new empty item to the list.
		/// </summary>
		public TSItemHeader Add(string name, int classID)
		{
			return Add(new TSItemHeader(name, classID, Parent));
		}
		/// <summary>
		/// Creates and adds a new empty file to the list.
		/// </summary>
		public TSItemHeader AddFile(string name)
		{
			// Class ID 4 is used for files.
			return Add(new TSItemHeader(name, 4, Parent));
		}

		/// <summary>
		/// Removes and deletes the item specified by name.
		/// </summary>
		public void Remove(string name)
		{
			int i = IndexOf(name);
			if (i >= 0 && i < List.Count)
				RemoveAt(i);
		}

		/// <summary>
		/// Removes and deletes the given item.
		/// </summary>
		public override void Remove(TSItemHeader item)
		{
			int i = IndexOf(item);
			if (i >= 0 && i < List.Count)
				RemoveAt(i);
		}

		/// <summary>
		/// The item is deleted through its header first and removed from the local list only
		/// afterwards, so a failed delete leaves the list unchanged.
		/// </summary>
		public override void RemoveAt(int index)
		{
			TSItemHeader h = (TSItemHeader)List[index];
			h.Delete();
			List.RemoveAt(index);			
			h = null;
		}

		/// <summary>
		/// Returns null for an unknown ID rather than throwing.
		/// </summary>
		public TSItemHeader GetByID(int id)
		{
			int i = IndexOf(id);
			if (i == -1)
				return null;
			else
				return this[i];
		}
	}
}
