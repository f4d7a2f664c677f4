using System;
using TeamServer.Interfaces;
using TeamServer.Client.Core;
using TeamServer.Client.DataSynchronization;

namespace TeamServer.Client.SDK
{

	/// <summary>
	/// TSUserGroupsList class extends TSBaseList. It contains a specialzed IList implementation for 
	///		a list of user groups.
	/// </summary>
	/// <remarks>
	/// Document version: 1.0.0.16
	/// </remarks>
	public class TSUserGroupsList : TSBaseList<TSUserGroup, TSAccount>
	{
		/// <summary>
		/// Constructs a new TSUserGroupsList instance saving a reference to the TSAccount that contains this object.
		/// </summary>
		/// <param name="parent">A reference to the TSAccount instance that contains this object.</param>
		/// <remarks>
		/// Document version: 1.0.0.16
		/// </remarks>
		internal TSUserGroupsList(TSAccount parent) : base(parent)
		{}

		/// <summary>
		/// Gets the TSUserGroup with the specified name.
		/// </summary>
		/// <value>A reference to the user group whose name matches the argument string.</value>
		/// <remarks>
		/// Document version: 1.0.0.16
		/// </remarks>
		public virtual TSUserGroup this[string name]
		{
			get
			{
				// This is a linear, case-sensitive ordinal-culture search that returns the first
				// match, so with duplicate names later groups are unreachable by name.
				foreach(TSUserGroup group in this.List)
				{
					// A group whose Name is null throws NullReferenceException here, while a null
					// argument simply never matches.
					if(group.Name.CompareTo(name) == 0)
						return group;
				}
				return null;
			}
		}

		/// <summary>
		/// Retrieves the zero-based index of the TSUserGroup with the specified name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		/// <remarks>
		/// Document version: 1.0.0.16
		/// </remarks>
		public int IndexOf(string name)
		{
			// It returns the position of the first group whose name compares equal under the
			// current culture, or -1 when none matches.
			for(int i=0; i < this.List.Count; i++)
			{
				if(((TSUserGroup)this.List[i]).Name.CompareTo(name) == 0)
					return i;
			}
			return -1;
		}
		
		/// <summary>
		/// Returns the zero-based index of the TSUserGroup in the collection. A -1 
		///		value means that there is no object with the specified ID.
		/// </summary>
		/// <param name="group">A strongly typed object with an ID property. </param>
		/// <returns>The zero-based index of the first occurrence of the item 
		///		objects with and ID matching the argument's or -1 if there is no 
		///		object with that ID.</returns>
		/// <remarks>
		/// Document version: 1.0.0.16
		/// </remarks>
		public override int IndexOf(TSUserGroup group)
		{
			// Group equality is by ID, not by reference, so a different instance carrying the same
			// ID is reported at the same index.
			return this.IndexOf(group.ID);
		}

		/// <summary>
		/// Retrieves the zero-based index of the user group that has the specified ID in the list.
		/// </summary>
		/// <param name="ID">An integer representing the user group's ID.</param>
		/// <returns>The zero-based index of the first occurrenCE of the user group objects in the list 
		///		that has the specified ID. A -1 value means no such element was
		///		found in the list.</returns>
		/// <remarks>
		/// Document version: 1.0.0.16
		/// </remarks>
		public int IndexOf(int ID)
		{
			for(int i=0; i < this.List.Count; i++)
			{
				if(((TSUserGroup)this.List[i]).ID == ID)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Creates a new User group and adds it to the underlying TeamServer and to the server 
		///		the client application is currently conencted to.
		/// </summary>
		/// <param name="name">The name of the new User group.</param>
		/// <returns>A TSUserGroup instance representing the new user group.</returns>
		/// <remarks>
		/// Document version: 1.0.0.16
		/// </remarks>
		public TSUserGroup Add(string name)
		{
			// The new group is built against the owning account, then appended locally; its ID is
			// whatever TSUserGroup assigns.
			TSUserGroup group = new TSUserGroup(name, this.Parent);
			List.Add(group);
			return group;
		}

		/// <summary>
		/// Removes a user group from the team server.
		/// </summary>
		/// <param name="name">The name of the user group to remove.</param>
		/// <remarks>
		/// Document version: 1.0.0.16
		/// </remarks>
		public void Remove(string name)
		{
			// Removing an unknown name is a silent no-op; the bounds check only guards the -1
			// returned when nothing matches.
			int index = IndexOf(name);
			if(index >= 0 && index < List.Count)
				this.RemoveAt(index);
			return;
		}

		/// <summary>
		/// Removes the user group at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the user group to remove.</param>
		/// <remarks>
		/// Document version: 1.0.0.16
		/// </remarks>
		public override void RemoveAt(int index)
		{
			// Delete runs before the entry leaves the list, so if Delete throws the group is kept
			// in the collection.
			TSUserGroup group = this[index];
			if(group == null)
				throw new Exception("No object found or incorrect index.");
			group.Delete();
			List.RemoveAt(index);
		}

		/// <summary>
		/// Retrieves a TSUserGroup instance representing the user group with the specified ID.
		/// </summary>
		/// <param name="id">An integer representing the ID of the user group to retrieve.</param>
		/// <returns>A reference to the TSUserGroup matching the requested ID.</returns>
		/// <remarks>
		/// Document version: 1.0.0.16
		/// </remarks>
		public TSUserGroup GetByID(int id)
		{
			// It returns null when no group has this ID; with duplicate IDs the first one wins.
			int index = IndexOf(id);
			if(index == -1) return null;
			else return this[index];
		}

		/// <summary>
		/// It returns the first group of the given type, or null when the list holds none of that
		/// type.
		/// </summary>
		public TSUserGroup GetByType(TSUserGroup.GroupTypesEnum type)
		{
			for(int i = 0;i < this.List.Count;i++)
			{
				if(((TSUserGroup)this.List[i]).Type == type)
					return this[i];
			}
			return null;
		}

	}	// end of TSUserGroupList class

} // end of TeamServer.Client.SDK namespace
