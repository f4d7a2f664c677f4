/*
 * Describes one field of a class: its name, a numeric data type mapped to .NET, SQL and display
 * types through DataTypes, and a length string in SQL form. The constructors and SetType overloads
 * always set the type together with the length. Without a length, a default is chosen by SQL type;
 * with one, checkLength validates and normalises it. The length text is stored as "len,prec" for
 * NUMERIC, as null for bit, integer and datetime types, and as a plain length otherwise.
 */
using System;
using TeamServer.Classes.Factory;
namespace TeamServer.Client.SDK
{
    public class TSField
    {
        private TSClass classs;
        /// <summary>
        /// Gets the Class by which field is referenced.
        /// </summary>
        public TSClass Class { get { return classs; } }

        private string name;
        /// <summary>
        /// Holds the name of the field as it is in System.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private int dataType;
        /// <summary>
        /// Gets the System data type for the Field as stored in registry.
        /// </summary>
        public int DataType { get { return dataType; } }

        /// <summary>
        /// Gets the .NET type of the Field.
        /// </summary>
        public Type NETDataType { get { return DataTypes.GetNETType(dataType); } }

        /// <summary>
        /// Gets the SQL data type in which Field is stored in database.
        /// </summary>
        public string SQLDataType { get { return DataTypes.GetSqlType(dataType); } }
        public string DisplayDataType { get { return DataTypes.GetDisplayType(dataType); } }

        private string fieldLength;
        public string FieldLength { get { return fieldLength; } }

        private bool allowNull = true;
        public bool AllowNull { get { return allowNull; } set { allowNull = value; } }

        private object defaultValue;
        public object DefaultValue { get { return defaultValue; } set { defaultValue = value; } }

        private string description;
        public string Description { get { return description; } set { description = value; } }

        internal TSField(TSClass classs, string name, Type type)
        {
            this.classs = classs;
            this.name = name;
            // Converts the .NET type to its numeric type ID before the default length is chosen.
            SetType(DataTypes.GetIdByNETType(type));
        }

        internal TSField(TSClass classs, string name, int type)
        {
            this.classs = classs;
            this.name = name;
            SetType(type);
        }

        internal TSField(TSClass classs, string name, Type type, int length)
        {
            this.classs = classs;
            this.name = name;
            SetType(DataTypes.GetIdByNETType(type), length);
        }

        internal TSField(TSClass classs, string name, int type, int length)
        {
            this.classs = classs;
            this.name = name;
            SetType(type, length);
        }

        internal TSField(TSClass classs, string name, Type type, int length, int precision)
        {
            this.classs = classs;
            this.name = name;
            SetType(DataTypes.GetIdByNETType(type), length, precision);
        }

        internal TSField(TSClass classs, string name, int type, int length, int precision)
        {
            this.classs = classs;
            this.name = name;
            SetType(type, length, precision);
        }

        /// <summary>
        /// Sets the Data type of the Field as defined in <see cref="DataTypes"/>.
        /// </summary>
        /// <param name="type">A Data type of the Field.</param>
        public void SetType(int type)
        {
            dataType = type;
            // Resets FieldLength to the default for the new type, replacing any earlier length.
            this.setDefaultLength(dataType);
        }

        public void SetType(int type, int length)
        {
            // Formatted as text so the length runs through the same parsing as a length.precision
            // pair.
            string sqlDataType = string.Format("{0}", length);
            // For fixed-size types checkLength returns null, so a given length is dropped.
            sqlDataType = checkLength(type, sqlDataType);
            dataType = type;
            this.fieldLength = sqlDataType;
        }

        public void SetType(int type, int length, int precision)
        {
            // Built with a dot, then rewritten with a comma for NUMERIC; e.g. length 10 and
            // precision 2 is stored as "10,2".
            string sqlDataType = string.Format("{0}.{1}", length, precision);
            sqlDataType = checkLength(type, sqlDataType);
            dataType = type;
            this.fieldLength = sqlDataType;
        }

        /// <summary>
        /// The switch cases below match only when DataTypes.GetSqlType returns exactly these
        /// strings.
        /// </summary>
        private const string SQL_BOOLEAN = "BIT";
        private const string SQL_DOUBLE = "NUMERIC";
        private const string SQL_INT32 = "INTEGER";
        private const string SQL_INT16 = "SMALLINT";
        private const string SQL_DATETIME = "DATETIME";
        private const string SQL_NVARCHAR = "NVARCHAR";
        private const string SQL_VARCHAR = "VARCHAR";
        private const string SQL_CHARACTER = "CHAR";

        private int getLength(string fieldLength)
        {
            int length = -1;
            // Null or empty text gives -1.
            if (fieldLength == null || fieldLength.Length == 0) return length;
            string delim = ".";
            // Accepts a comma or a dot as separator, taking the comma when both appear, so input
            // and stored forms both parse; "10.2" and "10,2" both give 10. Non-numeric text makes
            // Int32.Parse throw.
            if (fieldLength.Contains(","))
            {
                delim = ",";
            }
            int i = fieldLength.IndexOf(delim);
            if (i < 0) length = Int32.Parse(fieldLength);
            else
                length = Int32.Parse(fieldLength.Substring(0, i));
            return length;
        }

        private int getPrecision(string fieldLength)
        {
            int prec = -1;
            if (fieldLength == null || fieldLength.Length == 0) return prec;
            string delim = ".";
            if (fieldLength.Contains(","))
            {
                delim = ",";
            }
            int i = fieldLength.IndexOf(delim);
            // No separator means precision 0; e.g. "50" gives 0.
            if (i < 0)
                return 0;
            else
                prec = Int32.Parse(fieldLength.Substring(i + 1, fieldLength.Length - i - 1));
            return prec;
        }

        private string checkLength(int type, string length)
        {
            // Null or empty length text gives -1 here and so throws just below.
            int len = getLength(length);
            int prec = 0;
            if (len < 0)
                throw new Exception("Field cannot have a negative Length.");
            string sqlDataType = DataTypes.GetSqlType(type);
            string sqlDataTypeStr;
            switch (sqlDataType)
            {
                case SQL_DOUBLE:
                    prec = getPrecision(length);
                    if (prec < 0)
                        throw new Exception("Field cannot have a negative Precision.");
                    // For example 10.2 passes and becomes "10,2", while 5.5 throws because the
                    // precision must be below the length.
                    if (prec >= len)
                        throw new Exception("Field cannot have a Precision longer than or equal the length");
                    sqlDataTypeStr = string.Format("{0},{1}", len, prec);
                    break;
                case SQL_BOOLEAN:
                case SQL_INT16:
                case SQL_INT32:
                case SQL_DATETIME:
                    // Bit, integer and datetime types store no length at all.
                    sqlDataTypeStr = null;
                    break;
                default:
                    // Other types keep only the part before a dot, so "50.0" becomes "50".
                    if (length != null && length.Contains("."))
                        sqlDataTypeStr = length.Substring(0, length.IndexOf('.'));
                    else
                        sqlDataTypeStr = length;
                    break;
            }

            return sqlDataTypeStr;
        }

        private void setDefaultLength(int type)
        {
            string sqlDataType = DataTypes.GetSqlType(type);
            switch (sqlDataType)
            {
                case SQL_DOUBLE:
                    // NUMERIC defaults to 10 digits in total, 5 of them after the point.
                    fieldLength = string.Format("{0},{1}", 10, 5);
                    break;
                case SQL_BOOLEAN:
                case SQL_INT16:
                case SQL_INT32:
                case SQL_DATETIME:
                    fieldLength = null;
                    break;
                case SQL_NVARCHAR:
                case SQL_VARCHAR:
                case SQL_CHARACTER:
                    // Character types default to length 50.
                    fieldLength = string.Format("{0}", 50);
                    break;
                default:
                    // Any other type gets the length "0".
                    fieldLength = string.Format("{0}", 0);
                    break;
            }
        }
    }
}
