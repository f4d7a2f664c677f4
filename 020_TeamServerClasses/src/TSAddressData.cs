/*
 * TSAddressData exposes the columns of the address row currently selected in the list as typed
 * properties. Each accessor checks IsValid with the column name first. When the column is not
 * valid, a setter does nothing and a getter returns 0 or an empty string. The owning TSAddress
 * creates one instance in its createEntryData and repositions it through its indexer, so the
 * properties always read whichever row was selected last.
 */
using System;
using System.Data;

namespace TeamServer.Classes
{
    /// <summary>
    /// Summary description for TSAddressData.
    /// </summary>
    public class TSAddressData : TSEntryData
    {
        /// <summary>
        /// The owning TSAddress list, passed in as this by TSAddress.createEntryData.
        /// </summary>
        private TSAddress parent;

        internal TSAddressData(TSAddress parent, DataTable table)
            : base(table)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Hides the base Type with a version bound to AddrTypeID; an invalid column and a DBNull
        /// value both read as 0, so 0 cannot be told apart from "no type".
        /// </summary>
        public new int Type
        {
            set
            {
                if (IsValid("AddrTypeID"))
                    CurrentRow["AddrTypeID"] = value;
            }
            get
            {
                if (IsValid("AddrTypeID") && !(CurrentRow["AddrTypeID"] is System.DBNull))
                    return Convert.ToInt32(CurrentRow["AddrTypeID"]);
                else
                    return 0;
            }
        }

        /// <summary>
        /// The setter stores DBNull for -1, but the getter turns DBNull into 0, so writing -1 reads
        /// back as 0 rather than -1.
        /// </summary>
        public int Country
        {
            set
            {
                if (IsValid("CountryID"))
                    CurrentRow["CountryID"] = ((value != -1) ? (object)value : System.DBNull.Value);
            }
            get 
            {
                if (IsValid("CountryID") && !(CurrentRow["CountryID"] is System.DBNull))
                    return Convert.ToInt32(CurrentRow["CountryID"]);
                else
                    return 0;
            }
        }

        /// <summary>
        /// Here 0 is the "no state" marker in both directions: writing 0 stores DBNull, and DBNull
        /// reads back as 0.
        /// </summary>
        public int State
        {
            set
            {
                if (IsValid("StateID"))
                    CurrentRow["StateID"] = ((value != 0) ? (object)value : System.DBNull.Value);
            }
            get 
            {
                if (IsValid("StateID") && !(CurrentRow["StateID"] is System.DBNull))
                    return Convert.ToInt32(CurrentRow["StateID"]);
                else
                    return 0;
            }
        }

        /// <summary>
        /// Convert.ToString turns a DBNull column into an empty string, so a null city reads the
        /// same as an invalid column.
        /// </summary>
        public string City
        {
            set
            {
                if (IsValid("City"))
                    CurrentRow["City"] = value;
            }
            get 
            {
                if (IsValid("City"))
                    return Convert.ToString(CurrentRow["City"]);
                else
                    return "";
            }
        }

        public string Street
        {
            set
            {
                if (IsValid("Street"))
                    CurrentRow["Street"] = value;
            }
            get 
            {
                if (IsValid("Street"))
                    return Convert.ToString(CurrentRow["Street"]);
                else
                    return "";
            }
        }

        public string PostalCode
        {
            set
            {
                if (IsValid("PostalCode"))
                    CurrentRow["PostalCode"] = value;
            }
            get 
            {
                if (IsValid("PostalCode"))
                    return Convert.ToString(CurrentRow["PostalCode"]);
                else
                    return "";
            }
        }

        public string POBox
        {
            set
            {
                if (IsValid("POBox"))
                    CurrentRow["POBox"] = value;
            }
            get 
            {
                if (IsValid("POBox"))
                    return Convert.ToString(CurrentRow["POBox"]);
                else
                    return "";
            }
        }

        public string HomePage
        {
            set
            {
                if (IsValid("HomePage"))
                    CurrentRow["HomePage"] = value;
            }
            get 
            {
                if (IsValid("HomePage"))
                    return Convert.ToString(CurrentRow["HomePage"]);
                else
                    return "";
            }
        }
    }
}
