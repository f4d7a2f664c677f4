using System;
using System.IO;
using System.Data;

namespace TeamServer.Data
{
    public class CustomPropertyTriggers
    {
        #region Private properties

        /// <summary>
        /// Database connection to use for all communication with the DB
        /// </summary>
        private DBConnection conn;

        /// <summary>
        /// Database table for all action to be made on
        /// </summary>
        private string table;

        #endregion

        public CustomPropertyTriggers(DBConnection conn, string tableName)
        {
            this.conn = conn;
            table = tableName;
        }

        public void OnInsert(DataRow row)
        {
            row["DateCreated"] = System.DateTime.Now;
        }

        public void BeforeInsert(DataRow row)
        {
            row["DateCreated"] = System.DateTime.Now;
            if (Convert.ToString(row["Name"]).Length == 0) {
                throw new InvalidDataException("Custom property name can not be empty");
            }
        }


    }
}
