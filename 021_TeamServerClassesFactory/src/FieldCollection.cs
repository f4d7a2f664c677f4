/*
 * Holds FieldInfo objects keyed by field name on top of DictionaryBase, with extra lookups by
 * FieldID and friendly name done by scanning every value. Enumerating the collection yields
 * FieldInfo values rather than key/value entries.
 */
using System;
using TeamServer.Interfaces;
using System.Collections;

namespace TeamServer.Classes.Factory
{
	[Serializable]
	public class FieldCollection: DictionaryBase
	{
		public FieldCollection()
		{
		}
		
		public FieldInfo this[String fieldName]
		{
			get
			{
				// An unknown name returns null instead of throwing.
				return ((FieldInfo)(Dictionary[fieldName]));
			}
			set
			{
				Dictionary[fieldName] = value;
			}
		}

		public FieldInfo this[int fieldID]
		{
			get
			{
				// Linear scan; with duplicate IDs the first one met in dictionary order wins, and
				// no match gives null.
				foreach (FieldInfo fieldInfo in this.Values)
				{
					if (fieldInfo.FieldID == fieldID)
						return fieldInfo;
				}
				return null;
			}
		}

		public FieldInfo GetFieldInfoByFriendlyName(string friendlyName)
		{
			foreach (FieldInfo fieldInfo in this)
			{
				if (fieldInfo.FriendlyName != null)
				{
					// String.Equals here is case-sensitive; entries with no friendly name are
					// skipped.
					if (fieldInfo.FriendlyName.Equals(friendlyName))
					{
						return fieldInfo;
					}
				}
			}
			return null;
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			// Returning values lets foreach loops such as GetFieldInfoByFriendlyName cast items
			// straight to FieldInfo.
			return Dictionary.Values.GetEnumerator();
		}
		
		public System.Collections.ICollection Keys
		{
			get
			{
				return (Dictionary.Keys);
			}
		}
		
		public System.Collections.ICollection Values
		{
			get
			{
				return (Dictionary.Values);
			}
		}
		
		public void Add(String fieldName, FieldInfo fieldInfo)
		{
			// Throws on a duplicate name, whereas the string indexer's setter replaces the entry.
			Dictionary.Add(fieldName, fieldInfo);
		}
		
		public bool Contains(String fieldName)
		{
			return (Dictionary.Contains(fieldName));
		}
		
		public void Remove(String fieldName)
		{
			Dictionary.Remove(fieldName);
		}
	}
}
