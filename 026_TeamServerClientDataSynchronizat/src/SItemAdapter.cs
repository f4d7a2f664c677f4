/*
 * Item adapter for the synchronizing client. Both constructors switch permission checks off, and
 * GetTrigger replaces the base adapter's trigger choice with client-side triggers selected by
 * class ID.
 */
using System.Data.SqlClient;
using System.Data.Common;

using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.Logger;
using TeamServer.Classes.Factory;
using TeamServer.Utils;

using TeamServer.Client.DataSynchronization.SAdapters;
using TeamServer.Classes;
using TeamServer.Data;

namespace TeamServer.Client.DataSynchronization
{
    internal class SItemAdapter : TeamServer.DataAdapters.ItemAdapter
    {
 
        public SItemAdapter() : base()
        {
            DoNotCheckPermissions = true;
        }

        public SItemAdapter(DBConnection conn)
            : base(conn)
        {
            this.DoNotCheckPermissions = true;
        }

        override protected ITrigger GetTrigger(int classID, string tableName)
        {
            switch (classID)
            {
                case 1: // item
                    return new SItemTrigger(Connection);
                case 3: // container
                    return new SContainerTrigger(Connection, classID, tableName);
                case 10: // person
                    return new PersonTriggers(Connection, tableName);
                case 4: // file
                    return new FileTriggers(Connection, tableName);
                // Any other class ID gets the generic triggers, which receive the class ID and
                // table name; the item trigger receives only the connection.
                default:
                    return new SBaseTriggers(Connection, classID, tableName);
            }
        }
    }
}
