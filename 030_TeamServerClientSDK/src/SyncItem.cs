/*
 * Wraps a person or an item together with its own ID and a second parent ID, so it can answer the
 * ISynchronizable ID lookup and the DataSet filter check.
 */
using System;
using TeamServer.Interfaces;
using System.Data;

namespace TeamServer.Client.SDK
{
    class SyncItem : ISynchronizable
    {
        private TSGenericObject obj;
        private int parentID;
        internal int ParentItem_ParentID;

        internal int ParentItemID
        {
            get { return parentID; }
        }

        /// <summary>
        /// For a person the stored ID is the person's ID, and the parentID argument goes to
        /// ParentItem_ParentID instead.
        /// </summary>
        internal SyncItem(TSPerson item, int parentID)
        {
            obj = item;
            this.parentID = item.ID;
            this.ParentItem_ParentID = parentID;
        }

        internal SyncItem(TSItem item, int parentID)
        {
            obj = item;
            this.parentID = item.ItemID;
            this.ParentItem_ParentID = parentID;

        }

        #region ISynchronizable Members

        public object Contains(int id)
        {
            // Returns the wrapped object only when id equals its stored ID; any other id gives
            // null.
            if (id == this.ParentItemID) return obj;
            return null;
        }

        public bool isMatchFilter(DataSet item)
        {
            // Reads ItemID from the first row of the tsItems table, so a DataSet without that
            // table or row makes this throw.
            return Convert.ToInt32(item.Tables["tsItems"].Rows[0]["ItemID"]) == this.ParentItemID;
        }

        #endregion


        
    }
}
