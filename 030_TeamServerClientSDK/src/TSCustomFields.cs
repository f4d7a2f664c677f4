using System;
using System.Collections.Generic;
using TeamServer.Classes;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// This class opens access to custom fields of the Item.
	/// Custom fields are in fact key-value pair of an item.
	/// </summary>
	public class TSCustomFields : System.Collections.Generic.IEnumerable<TSItemField>
	{
		const string NAME_COL = "Name";
		const string VALUE_COL = "CPValue";

		#region Private members.
		private TeamServer.Classes.TSItem origItem;
		#endregion

		#region Constructors
		internal TSCustomFields(TeamServer.Classes.TSItem origItem)
		{
			this.origItem = origItem;
		}
		#endregion

		public TSItemField this[int index]
		{
			get 
			{
				if(origItem == null) throw new System.Exception("Item is not initialized.");
				if (origItem.CustomProperties == null)
					throw new System.Exception("Custom properties of this item are not initialized.");
				// With no rows, indexing throws, while Count returns 0.
				if (origItem.CustomProperties.DataTable == null || origItem.CustomProperties.DataTable.Rows.Count == 0)
					throw new System.Exception("Custom properties of this item are not loaded.");
				if (index < 0 || index >= origItem.CustomProperties.DataTable.Rows.Count)
					throw new System.IndexOutOfRangeException("Index is out of range.");
				TSItemField item = new TSItemField((string)origItem.CustomProperties.DataTable.Rows[index][NAME_COL]);
				// The value cell is read as a string, so a DBNull cell gives a null value.
				item.Value = origItem.CustomProperties.DataTable.Rows[index][VALUE_COL] as string;
				item.FieldType = typeof(string);
				return item;
			}
		}

		/// <summary>
		/// Gets the value of a custom field in item with the specified name.
		/// If a custom field with name <i>name</i>
		/// does not exist in the Item, the named field will be added to the collection.
		/// </summary>
		/// <param name="name">The name of the field whose value to get.
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <returns>The value of the column, as a <see cref="System.String"/>.
		///  </returns>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table.
		/// </exception>
		public string this[string name] 
		{
			get
			{
				if(origItem == null) throw new System.Exception("Item is not initialized.");
				if(name == null || name.Length == 0)
					throw new System.Exception("The name of a custom property cannot be null or of length 0");
				if (origItem.CustomProperties == null)
					throw new System.Exception("Custom properties of this item are not initialized.");
				return origItem.CustomProperties.Get(name);
			}
			// Sets the property: a name whose current value is null is added, and an existing name
			// is changed.
			set 
			{
				if(origItem == null) throw new System.Exception("Item is not initialized.");
				if(name == null || name.Length == 0)
					throw new System.Exception("The name of a custom property cannot be null or of length 0");
				if (origItem.CustomProperties == null)
					throw new System.Exception("Custom properties of this item are not initialized.");
				// A property that exists but holds null is also treated as missing and goes to
				// Add.
				if(origItem.CustomProperties.Get(name) == null)
					origItem.CustomProperties.Add(name, value);
				else
					origItem.CustomProperties.Change(name, value);
			}
		}

		/// <summary>
		/// Removes a specified custom field from the Item.
		/// </summary>
		/// <param name="name">Name of the field to remove.</param>
		public void Remove(string name) 
		{ 
			if(origItem == null) throw new System.Exception("Item is not initialized.");
			if(name == null || name.Length == 0)
				throw new System.Exception("The name of a custom property cannot be null or of length 0");
			if (origItem.CustomProperties == null)
				throw new System.Exception("Custom properties of this item are not initialized.");
			// The name is checked for null or empty before removal.
			origItem.CustomProperties.Remove(name); 
		}

		public System.Collections.Generic.IEnumerator<TSItemField> GetEnumerator()
		{
			return new CustomFieldsEnumerator(this);
		}

		/// <summary>
		/// Throws when the table is not loaded, whereas the indexer also rejects an empty table.
		/// </summary>
		public int Count
		{
			get 
			{
				if(origItem == null) throw new System.Exception("Item is not initialized.");
				if (origItem.CustomProperties == null)
					throw new System.Exception("Custom properties of this item are not initialized.");
				if (origItem.CustomProperties.DataTable == null)
					throw new System.Exception("Custom properties of this item are not loaded.");
				return origItem.CustomProperties.DataTable.Rows.Count; 
			}
		}

		#region IEnumerable<TSItemField> members

		#region IEnumerator<TSItemField> members

		/// <summary>
		/// Enumeration stops after Count items; because the indexer rejects an empty table,
		/// enumeration avoids it by returning false on the first MoveNext when there are no rows.
		/// </summary>
		private class CustomFieldsEnumerator : System.Collections.Generic.IEnumerator<TSItemField>
		{
			TSCustomFields tscf;
			int position = -1;

			internal CustomFieldsEnumerator(TSCustomFields tscf)
			{
				this.tscf = tscf;
			}

			#region IEnumerator members
			public bool MoveNext()
			{
				if (position < tscf.Count-1)
				{
					position++;
					return true;
				}
				return false;
			}

			public void Reset()
			{
				position = -1;
			}

			public TSItemField Current
			{
				get { return tscf[position]; }
			}

			public void Dispose()
			{
			}

			object System.Collections.IEnumerator.Current
			{
				get { return tscf[position]; }
			}
				
			#endregion
		}
		#endregion

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new CustomFieldsEnumerator(this);
		}

		#endregion
	}
}
