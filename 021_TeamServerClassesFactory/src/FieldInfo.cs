/*
 * Holds the settable description of one field: its ID, name, type ID, length, null and builtin
 * flags, default value and description. The type is stored as an integer ID and is converted to a
 * .NET Type and back only through DataTypes.
 */
using System;

namespace TeamServer.Classes.Factory {
	[Serializable]
	public class FieldInfo {

		private int fieldID;
		private string fieldName;
		private int dataType;
		private string dataTypeName;
		private string length;
		private bool isBuiltin;
		private bool allowNull;
		private object defaultValue;
		private string description;
		private string friendlyName;


		#region Properties
		public int FieldID {
			get { return fieldID; }
			set { fieldID = value; }
		}
		public string FieldName {
			get { return fieldName; }
			set { fieldName = value; }
		}
		public string FriendlyName {
			get { return friendlyName; }
			set { friendlyName = value; }
		}
		public int DataType {
			get { return dataType; }
			set { dataType = value; }
		}
		/// <summary>
		/// An ID with no row in the types table yields typeof(string) instead of null.
		/// </summary>
		public Type GetDataType() {
			Type type = DataTypes.GetNETType(dataType);
			if (type != null)
				return type;

			return typeof(string);
		}

		/// <summary>
		/// A null type, or one with no matching NETType row, stores -1; string maps to the NVARCHAR
		/// row's ID.
		/// </summary>
		public void SetDataType(Type type) {
			this.dataType = DataTypes.GetIdByNETType(type);
		}

		public string DataTypeName {
			get { return dataTypeName; }
			set { dataTypeName = value; }
		}
		/// <summary>
		/// The length is kept as text rather than as a number.
		/// </summary>
		public string FieldLength {
			get{return length;}
			set {length = value;}
		}

		public bool IsBuiltin {
			get { return isBuiltin; }
			set { isBuiltin = value; }
		}
		public bool AllowNull {
			get { return allowNull; }
			set { allowNull = value; }
		}
		public object DefaultValue {
			get { return defaultValue; }
			set { defaultValue = value; }
		}
		public string Description {
			get { return description; }
			set { description = value; }
		}

		#endregion

		#region Constructors
		public FieldInfo() {
		}

		public FieldInfo(int fieldID, string fieldName) {
			this.fieldID = fieldID;
			this.fieldName = fieldName;
		}

		/// <summary>
		/// Assigns through the properties. The data type name, length, default value, description
		/// and friendly name stay null.
		/// </summary>
		public FieldInfo(int fieldID, string fieldName, bool isBuiltin, bool allowNull, 
			int dataType) {
			FieldID = fieldID;
			FieldName = fieldName;
			IsBuiltin = isBuiltin;
			AllowNull = allowNull;
			DataType = dataType;
		}

		#endregion

	}
}
