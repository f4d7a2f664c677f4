/*
 * Hands out and closes DBConnection objects by connection string. Get builds a new connection
 * through DBConnection.CreateNew on each call, and ConnectionClose passes the connection to
 * InternalClose. The connections property creates one Hashtable per thread on first access.
 */
namespace TeamServer.Data
{
    using System;
    using System.Collections;
    using System.Resources;

    public abstract class ConnectionHash
    {
        [ThreadStatic]
        static volatile Hashtable _connections;


        private static Hashtable connections
        {
            get
            {
                if (_connections == null)
                { 
                    _connections = new Hashtable(); 
                }
                return _connections; 
            }
        }


        public static DBConnection Get(string connString)
        {
            DBConnection conn = null;

                conn = DBConnection.CreateNew(connString);

            return conn;
        }

        public static void Remove(string connString)
        { 
        
        }


        /// <summary>
        /// Takes the Data Source value after its last backslash, e.g. "x;Data Source=srv\db1;y"
        /// gives "db1"; Substring throws if either marker is absent.
        /// </summary>
        private static string GetDBName(string connString)
        {
            string dbStr = connString.Substring(connString.IndexOf("Data Source="));
            dbStr = dbStr.Substring(0, dbStr.IndexOf(";"));
            dbStr = dbStr.Substring(dbStr.LastIndexOf(@"\")+1);
            return dbStr;
        }




        public static void ConnectionClose(DBConnection conn)
        {
                conn.InternalClose();

        }

        protected ConnectionHash() { }
    }
}
