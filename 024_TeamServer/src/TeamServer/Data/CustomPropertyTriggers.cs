/*
 * Insert hooks for custom property rows: both hooks stamp DateCreated with the local time, and
 * BeforeInsert also rejects a row whose Name is empty.
 */
using System;
using System.Data;

namespace TeamServer.Data
{
    public class CustomPropertyTriggers
    {
        #region Instance Variables

        private string table;
        private DBConnection conn;

        #endregion Instance Variables


        #region Constructors

        /// <summary>
        /// If no connection was passed to the constructor or set since, the getter fetches
        /// DBConnection.GetConnection() once and keeps it. A later set replaces it.
        /// </summary>
        public DBConnection Connection
        {
            get
            {
                if (conn == null)
                {
                    conn = DBConnection.GetConnection();
                    return conn;
                }
                else
                {
                    return conn;
                }
            }
            set
            {
                conn = value;
            }
        }

        public CustomPropertyTriggers(DBConnection conn, string tableName)
        {
            this.conn = conn;
            this.table = tableName;
        }

        public void OnInsert(DataRow row)
        {
            row["DateCreated"] = DateTime.Now;
        }
        public void BeforeInsert(DataRow row)
        {
            row["DateCreated"] = DateTime.Now;
            // DateCreated is written before this check, so the row is already changed when the
            // exception is thrown. Convert.ToString turns DBNull and null into an empty string, so
            // a missing Name fails the same as an empty one, while whitespace passes.
            if (Convert.ToString(row["Name"]).Length == 0)
                throw new System.IO.InvalidDataException("Custom property name can not be empty");
        }
        #endregion Constructor
    }
}
