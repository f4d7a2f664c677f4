using System;
using System.Collections.Generic;
using TeamServer.Classes;
using ClassCollection = TeamServer.Classes.Factory.ClassCollection;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// This class helps you to access fields of the Item.
	/// Fields of Item class are both with simple fieldnames and alias names as Table_Field.
	/// Since the fieldnames of TSItem can be duplicated, it helps to access necessary
	/// field with its actual name.
	/// </summary>
	public class TSDataParser : System.Collections.Generic.IEnumerable<TSItemField>
	{
		#region Private members.
		private TeamServer.Classes.TSItem origItem;
		private ClassCollection ccol;
		private List<string> columnNames;
		private List<string> columnFullNames;
		private List<Type> types;
		#endregion

		#region Constructors
		internal TSDataParser(TeamServer.Classes.TSItem origItem)
		{
			this.origItem = origItem;

			// The item's own class is added to the base-class collection, so its fields are listed
			// after those of the base classes.
			ccol = origItem.ClassInfo.BaseClasses;
			ccol.Add(origItem.ClassInfo);
			columnNames = new List<string>();
			columnFullNames = new List<string>();
			types = new List<Type>();

			foreach (TeamServer.Classes.Factory.ClassInfo cs in ccol)
				foreach (TeamServer.Classes.Factory.FieldInfo fs in cs.ClassFields)
				{
					// Built-in fields are skipped, so indices and Count cover only user-defined
					// fields.
					if (!fs.IsBuiltin)
					{
						columnNames.Add(fs.FieldName);
						// The full name is TableAlias_FieldName, for example alias "T1" and field
						// "Price" give "T1_Price".
						columnFullNames.Add(String.Format("{0}_{1}", cs.TableAlias, fs.FieldName));
						types.Add(TeamServer.Classes.Factory.DataTypes.GetNETType(fs.DataType));
					}
				}
		}
		#endregion

		public TSItemField this[int index]
		{
			get 
			{
				if(origItem == null) throw new System.Exception("Item fields are not initialized.");
				// Guards against the three lists getting out of step, since indexing relies on
				// them being parallel.
				if (columnNames.Count != columnFullNames.Count && columnNames.Count != types.Count)
					throw new Exception("TSDataParser inner structures are corrupted.");
				if(index < 0 || index >= columnNames.Count)
					throw new IndexOutOfRangeException(String.Format("Index is out of range: {0}.", index));
				// Each call builds a new TSItemField holding the current value; changing that
				// object does not write back to the item.
				TSItemField item = new TSItemField(columnNames[index]);
				item.Value = origItem.GetProperty(columnFullNames[index]);
				item.FieldType = types[index];
				return item;
			}
		}

		public int Count
		{
			get { return columnNames.Count; }
		}

		public System.Collections.Generic.IEnumerator<TSItemField> GetEnumerator()
		{
			return new ItemFieldsEnumerator(this);
		}

		#region TSItem.GetProperty() equivalents

		/// <summary>
		/// Gets the value of a column with the specified name.
		/// </summary>
		/// <param name="name">The name of the column whose value to get.
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <returns>The value of the column, as an <see cref="System.Object"/>.
		///  </returns>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table.
		/// </exception>
		public object Get(string name)
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			// A name with no underscore gets the alias of the first class whose table has that
			// column. If no table has it, the result is an empty string.
			string fullName = addFromBases(name);
			object value = origItem.GetProperty(fullName);
			return value;
		}

		/// <summary>
		/// Gets the value of a column with the specified name.
		/// </summary>
		/// <param name="name">The name of the column whose value to get.
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <returns>The value of the column, as an <see cref="System.Boolean"/>.
		///  </returns>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table or the value of the column
		/// could not be convert to bool value.
		/// </exception>
		public bool GetBool(string name)
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			string fullName = addFromBases(name);
			object value = origItem.GetProperty(fullName);
			// A null value throws here instead of being converted to a default.
			if (value == null) throw new NullReferenceException("Column with name " + name + " has undefined (null) value.");

			return Convert.ToBoolean(value);
		}

		/// <summary>
		/// Gets the value of a column with the specified name.
		/// </summary>
		/// <param name="name">The name of the column whose value to get.
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <returns>The value of the column.</returns>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table or the value of the column
		/// could not be convert to byte value.
		/// </exception>
		public byte GetByte(string name)
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			string fullName = addFromBases(name);
			object value = origItem.GetProperty(fullName);
			if (value == null) throw new NullReferenceException("Column with name " + name + " has undefined (null) value.");

			return Convert.ToByte(value);
		}

		/// <summary>
		/// Gets the value of a column with the specified name.
		/// </summary>
		/// <param name="name">The name of the column whose value to get.
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <returns>The value of the column, as an <see cref="System.DateTime"/>.
		///  </returns>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table or the value of the column
		/// could not be convert to DateTime value.
		/// </exception>
		public DateTime GetDateTime(string name)
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			string fullName = addFromBases(name);
			object value = origItem.GetProperty(fullName);
			if (value == null) throw new NullReferenceException("Column with name " + name + " has undefined (null) value.");

			return Convert.ToDateTime(value);
		}

		/// <summary>
		/// Gets the value of a column with the specified name.
		/// </summary>
		/// <param name="name">The name of the column whose value to get.
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <returns>The value of the column, as an <see cref="System.Double"/>.
		///  </returns>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table or the value of the column
		/// could not be convert to double value.
		/// </exception>
		public double GetDouble(string name)
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			string fullName = addFromBases(name);
			object value = origItem.GetProperty(fullName);
			if (value == null) throw new NullReferenceException("Column with name " + name + " has undefined (null) value.");

			return Convert.ToDouble(value);
		}

		/// <summary>
		/// Gets the value of a column with the specified name.
		/// </summary>
		/// <param name="name">The name of the column whose value to get.
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <returns>The value of the column.</returns>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table or the value of the column
		/// could not be convert to int value.
		/// </exception>
		public int GetInt(string name)
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			string fullName = addFromBases(name);
			object value = origItem.GetProperty(fullName);
			if (value == null) throw new NullReferenceException("Column with name " + name + " has undefined (null) value.");

			return Convert.ToInt32(value);
		}

		/// <summary>
		/// Gets the value of a column with the specified name.
		/// </summary>
		/// <param name="name">The name of the column whose value to get.
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <returns>The value of the column.</returns>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table or the value of the column
		/// could not be convert to the Int64 value.
		/// </exception>
		public Int64 GetLong(string name)
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			string fullName = addFromBases(name);
			object value = origItem.GetProperty(fullName);
			if (value == null) throw new NullReferenceException("Column with name " + name + " has undefined (null) value.");

			return Convert.ToInt64(value);
		}

		/// <summary>
		/// Gets the value of a column with the specified name.
		/// </summary>
		/// <param name="name">The name of the column whose value to get.
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <returns>The value of the column.</returns>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table or the value of the column
		/// could not be convert to Uint16 value.
		/// </exception>
		public Int64 GetShort(string name)
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			string fullName = addFromBases(name);
			object value = origItem.GetProperty(fullName);
			if (value == null) throw new NullReferenceException("Column with name " + name + " has undefined (null) value.");

			// The value is converted through Int16 and widened to the Int64 return type.
			return Convert.ToInt16(value);
		}

		/// <summary>
		/// Gets the value of a column with the specified name.
		/// </summary>
		/// <param name="name">The name of the column whose value to get.
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <returns>The value of the column.</returns>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table.
		/// </exception>
		public string GetString(string name)
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			string fullName = addFromBases(name);
			object value = origItem.GetProperty(fullName);
			// Convert.ToString turns a null value into an empty string, so this getter does not
			// throw on null.
			return Convert.ToString(value);
		}
		#endregion

		/// <summary>
		/// Determines whether the value of the column with the specified name is Null or not.
		/// </summary>
		/// <param name="name">The name of the column whose value to check for null reference. The name
		/// could be both full wuth table prefix or just column name. In this case, class will automatically
		/// add a "standard" prefix to the given name.</param>
		/// <returns><b>true</b> if value of the column with specified name is null; otherwise it returns false.</returns>
		public bool IsNull(string name)
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			string fullName = addFromBases(name);
			object value = origItem.GetProperty(fullName);
			return value == null ? true : false;
		}

		/// <summary>
		/// Sets the value of a column with the specified name.
		/// </summary>
		/// <param name="name">The name of the column to set the value to. 
		/// The name could be both full with table prefix or just column name.
		/// In this case, class will automatically add a "standard" prefix to
		/// the given name.
		/// </param>
		/// <param name="value">The value to set to the column.</param>
		/// <exception cref="System.Exception">
		/// The column does not exists in the named table or the type of the
		/// <i>value</i> does not match the type of the column.
		/// </exception>
		public void Set(string name, object value) 
		{
			if(origItem == null) throw new System.Exception("Item fields are not initialized.");
			// The prefix is resolved the same way as in Get, so a simple name sets the field on
			// the first class that has the column.
			string fullName = addFromBases(name);

			origItem.SetProperty(fullName, value);
		}
		/// <summary>
		/// Searches for the column name in the current class fields
		/// and fields of the base classes.
		/// </summary>
		/// <param name="fieldName">Prefixed fieldname to search.</param>
		/// <returns>Fullname of the searched column.</returns>
		private string addFromBases(string fieldName)
		{
			string name = "";
			if (isSimpleName(fieldName))
				name = addAlias(fieldName);
			else name = fieldName;
			return name; 
		}

		/// <summary>
		/// Checks is the name fullname (Table_Column) or simple name (name).
		/// </summary>
		/// <param name="fieldName">Name of the field to check.</param>
		/// <returns><b>True</b> if the name is simple and class will
		/// have to search for the field.</returns>
		private bool isSimpleName(string fieldName)
		{
			// An underscore marks the name as already prefixed, unless a class table has a
			// column with exactly that name.
			if (fieldName.Contains("_"))
			{
				foreach (TeamServer.Classes.Factory.ClassInfo cs in ccol)
					if (cs.DataTable.Columns.Contains(fieldName))
						return true;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Adds an alias to the name.
		/// </summary>
		/// <param name="name">The fieldname to add alias to.</param>
		/// <returns>The fullname of the searched field.</returns>
		private string addAlias(string name)
		{
			// Classes are searched in collection order with base classes first, so a column name
			// shared with a base class resolves to the base class's table.
			TeamServer.Classes.Factory.ClassInfo ci = origItem.ClassInfo;
			TeamServer.Classes.Factory.ClassCollection col = ci.BaseClasses;
			col.Add(ci);

			string res = "";
			foreach(TeamServer.Classes.Factory.ClassInfo cs in col)
				if (cs.DataTable.Columns.Contains(name))
				{
					res = cs.TableAlias + "_" + name;
					return res;
				}
			return res;
		}
		#region IEnumerable<TSItemField> members

		#region IEnumerator<TSItemField> members

		/// <summary>
		/// Reads through the parser's indexer, so every access to Current builds a fresh field
		/// object. Current is invalid before MoveNext is called.
		/// </summary>
		private class ItemFieldsEnumerator : System.Collections.Generic.IEnumerator<TSItemField>
		{
			TSDataParser tsdp;
			int position = -1;

			internal ItemFieldsEnumerator(TSDataParser tsdp)
			{
				this.tsdp = tsdp;
			}

			#region IEnumerator members
			public bool MoveNext()
			{
				// Count is checked on each step, so a change in field count during enumeration
				// alters how many fields are visited.
				if (position < tsdp.Count-1)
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
				get {return tsdp[position]; }
			}

			public void Dispose()
			{
			}

			object System.Collections.IEnumerator.Current
			{
				get { return tsdp[position]; }
			}
				
			#endregion
		}
		#endregion

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new ItemFieldsEnumerator(this);
		}

		#endregion
	}
}
