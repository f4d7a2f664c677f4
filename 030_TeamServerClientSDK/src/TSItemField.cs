using System;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Field of an Item Object.
	/// </summary>
    public class TSItemField : ICloneable
    {
        /// <summary>
        /// Name and type are set at construction; the value is set only inside this assembly.
        /// </summary>
        private string name;
        private System.Type fieldType;
        private object _value;

        #region Properties
        /// <summary>
        /// Name of the field.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Data type of the field.
        /// </summary>
        public System.Type FieldType
        {
            get { return fieldType; }
			internal set {fieldType = value;}
        }
        /// <summary>
        /// The value of the field.
        /// </summary>
        public object Value
        {
            get { return _value; }
            internal set { _value = value; }
        }
        #endregion

        /// <summary>
		/// Creates TSItemField object of type Object.
		/// </summary>	
		/// <param name="name">Name of the field.</param>
        public TSItemField(string name)
            :this(name, System.Type.GetType("System.Object"))
        {
        }

        /// <summary>
		/// Creates TSItemField object.
		/// </summary>	
		/// <param name="name">Name of the field.</param>
		/// <param name="fieldType">Type of the field.</param>
        public TSItemField(string name, System.Type fieldType)
        {
			this.name = name;
			this.fieldType = fieldType;
        }

        /// <summary>
        /// Creates a copy of the instance.
        /// </summary>		
		/// <returns>Copy of the instance.</returns>
        public object Clone()
        {
            // The clone gets a copy of the name and the same type, but the value is not copied and
            // stays null.
            TSItemField clone = new TSItemField((string)name.Clone(), fieldType);
            return clone;
        }
    }
}
