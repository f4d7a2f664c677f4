using System;
using System.Collections.Generic;
using TeamServer.Classes;
using TeamServer.Configuration;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Class represent list of custom fields defined for class
	/// </summary>
	public class TSFieldsList : TSBaseList<TSField, TSClass>
	{
		public TSFieldsList(TSClass parent)
			: 
			base(parent)
		{}

		/// <summary>
		/// Returns the specific item identified with name.
		/// </summary>
		/// <returns>Field with the given name or null if there is none.</returns>
		/// <param name="name">Name of the field which user wants.</param>
		public								virtual		TSField					this		[string		name		]	
		{
			get 
			{
				foreach (TSField field in this.List)
				{
					// Ordinal, case-sensitive match; the first field with that name wins when
					// names repeat, and a field whose Name is null throws.
					if (field.Name.CompareTo(name) == 0)
						return field;
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the index for specific field name, or -1 if there is none.
		/// </summary>
		public												int						IndexOf		(string		name		)
		{
			// Same comparison as the indexer, so IndexOf and the indexer always find the same
			// field.
			for (int i = 0; i < List.Count; i ++)
			{
				if (((TSField)this.List[i]).Name.CompareTo(name) == 0)
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Creates the field object and adds it to the collection of fields
		/// </summary>
		public												TSField					Add			(string	name, 
																															 int	type		)
		{
			// Every overload builds the field with this list's parent class as owner and returns
			// what the base Add returns.
			return this.Add(new TSField(this.Parent, name, type));
		}

		/// <summary>
		/// Creates the field object and adds it to the collection of fields
		/// </summary>
		public												TSField					Add			(string	name, 
																															 Type	type		)
		{				
			return this.Add(new TSField(this.Parent, name, type));
		}

		/// <summary>
		/// Creates the field object and adds it to the collection of fields
		/// </summary>		
		public												TSField					Add			(string	name, 
																															 Type	type,
																															 int	length		)
		{				
			return this.Add(new TSField(this.Parent, name, type, length));
		}

		/// <summary>
		/// Creates the field object and adds it to the collection of fields
		/// </summary>		
		public												TSField					Add			(string	name, 
																															 int	type,
																															 int	length		)
		{			
			return this.Add(new TSField(this.Parent, name, type, length));
		}

		/// <summary>
		/// Creates the field object and adds it to the collection of fields
		/// </summary>		
		public												TSField					Add			(string	name, 
																															 Type	type,
																															 int	length,
																															 int	precision	)
		{				
			return this.Add(new TSField(this.Parent, name, type, length, precision));
		}

		/// <summary>
		/// Creates the field object and adds it to the collection of fields
		/// </summary>		
		public												TSField					Add			(string	name, 
																															 int	type,
																															 int	length,
																															 int	precision	)
		{
			return this.Add(new TSField(this.Parent, name, type, length, precision));
		}


		/// <summary>
		/// Removes specific item from the collection.
		/// </summary>
		/// <param name="name">Name of the field to be removed.</param>
		public												void					Remove					(	string	name			)
		{
			int index = this.IndexOf(name);

			// IndexOf returns -1 when the name is absent, so removing an unknown name does
			// nothing.
			if (index >= 0 && index < List.Count)
				List.RemoveAt(index);			
		}
	}
}
