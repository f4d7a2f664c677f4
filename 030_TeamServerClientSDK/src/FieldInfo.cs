/*
 * Exposes field metadata to the SDK. TSItemFieldsList holds TSItemField entries and finds them by
 * name. TSFieldInfo wraps a factory FieldInfo record: it maps the raw data type through DataTypes
 * and splits the FieldLength text into a length and a precision. Every TSFieldInfo property except
 * Class throws when no FieldInfo was supplied.
 */
using System;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using DataTypes = TeamServer.Classes.Factory.DataTypes;

namespace TeamServer.Client.SDK
{
	public class TSItemFieldsList : TSBaseList<TSItemField, object>
	{
		public TSItemFieldsList() : base(null) { }

		#region Properties
		/// <summary>
		/// Returns the first field whose Name compares equal to name by string.CompareTo, or null
		/// when none matches.
		/// </summary>
		public virtual TSItemField this[string name]
		{
			get
			{
				foreach (TSItemField fieldInfo in List)
					if (fieldInfo.Name.CompareTo(name) == 0)
						return fieldInfo;
				return null;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Does a linear scan with the same CompareTo test as the indexer and returns -1 when no
		/// field matches.
		/// </summary>
		public int IndexOf(string name)
		{
			for (int i = 0; i < List.Count; i++)
			{
				if (((TSItemField)List[i]).Name.CompareTo(name) == 0)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// If the name is already present, the existing field comes back unchanged and fieldType is
		/// ignored, so the list never gains a second field of that name.
		/// </summary>
		public TSItemField Add(string name, Type fieldType)
		{
			TSItemField existFieldInfo = this[name];
			if (existFieldInfo != null)
				return existFieldInfo;
			return base.Add(new TSItemField(name, fieldType));
		}

		/// <summary>
		/// A missing name makes IndexOf return -1, and the call then does nothing.
		/// </summary>
		public void Remove(string name)
		{
			int index = IndexOf(name);
			if (index >= 0 && index < List.Count)
				List.RemoveAt(index);
		}

		/// <summary>
		/// Joins the names with ", ", so two fields give "A, B" and an empty list gives "".
		/// </summary>
		public override string ToString()
		{
			string s = "";
			for (int i = 0; i < List.Count; i++)
			{
				TSItemField field = (TSItemField)List[i];
				if (i > 0) s += ", ";
				s += field.Name;
			}
			return s;
		}
		#endregion
	}

	public class TSFieldInfo
	{
		TeamServer.Classes.Factory.FieldInfo genInfo;
		TSClassInfo classs;

		public TSClassInfo Class{ get {return classs;} }
		public int ID { get { if(genInfo == null) throw new Exception("Info is not initialized."); return genInfo.FieldID; } }
		public string Name { get { if(genInfo == null) throw new Exception("Info is not initialized."); return genInfo.FieldName; } }
		public Type DataType { get {if(genInfo == null) throw new Exception("Info is not initialized.");return DataTypes.GetNETType(genInfo.DataType); } }
		public string SQLDataType { get {if(genInfo == null) throw new Exception("Info is not initialized.");return DataTypes.GetSqlType(genInfo.DataType); }}
		public string DisplayDataType { get {if(genInfo == null) throw new Exception("Info is not initialized.");return DataTypes.GetDisplayType(genInfo.DataType); }}
		public string FieldLength { get {if(genInfo == null) throw new Exception("Info is not initialized."); return genInfo.FieldLength; } }
		public int Length { get {if(genInfo == null) throw new Exception("Info is not initialized."); return getLength(genInfo.FieldLength); } }
		public int Precision { get {if(genInfo == null) throw new Exception("Info is not initialized."); return getPrecision(genInfo.FieldLength); } }
		public bool AllowNull { get {if(genInfo == null) throw new Exception("Info is not initialized."); return genInfo.AllowNull;  } }
		public bool IsBuiltIn { get {if(genInfo == null) throw new Exception("Info is not initialized.");return genInfo.IsBuiltin; } }
		public object DefaultValue { get {if(genInfo == null) throw new Exception("Info is not initialized."); return genInfo.DefaultValue; } }
		public string Description 
		{
			get {if(genInfo == null) throw new Exception("Info is not initialized.");  return genInfo.Description; } 
			set 
			{
				if(genInfo == null) throw new Exception("Info is not initialized.");
				genInfo.Description = value; 
			} 
		}

		/// <summary>
		/// genInfo may be null here, and every property but Class then throws on access.
		/// </summary>
		internal TSFieldInfo(TSClassInfo classInfo, TeamServer.Classes.Factory.FieldInfo genInfo)
		{
			this.classs = classInfo;
			this.genInfo = genInfo;
		}

		/// <summary>
		/// Parses the text before the first '.': "10.2" gives 10 and "50" gives 50. Null or empty
		/// gives -1, and non-numeric text makes int.Parse throw.
		/// </summary>
		private int getLength(string fieldLength)
		{
			int length = -1;
			if (fieldLength == null || fieldLength.Length == 0)
				return length;
			int pointIndex = fieldLength.IndexOf(".");
			if (pointIndex < 0)
				length = int.Parse(fieldLength);
			else
				length = int.Parse(fieldLength.Substring(0, pointIndex));
			return length;
		}

		/// <summary>
		/// Parses the text after the first '.': "10.2" gives 2. Text with no point gives 0, and
		/// null or empty gives -1.
		/// </summary>
		private int getPrecision(string fieldLength)
		{
			int precision = -1;
			if (fieldLength == null || fieldLength.Length == 0)
				return precision;
			int pointIndex = fieldLength.IndexOf(".");
			if (pointIndex < 0)
				return 0;
			precision = int.Parse(fieldLength.Substring(pointIndex + 1, fieldLength.Length - pointIndex - 1));
			return precision;
		}

		public override string ToString()
		{
			// Returns a placeholder here because the properties below would throw.
			if (genInfo == null) return "<Field not initialized>";
			return ID + " / " +
				   Name + " / " +
				   (DataType != null ? DataType.Name : "") + " / " +
				   DefaultValue + " / " +
				   FieldLength;
		}
	}
}
