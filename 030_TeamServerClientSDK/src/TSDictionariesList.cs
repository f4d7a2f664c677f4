/*
 * Exposes the dictionaries held by a TSDictionaryBuilder as a list that can be read by position,
 * by friendly name or by entry ID, and that can be enumerated. A snapshot copy of the builder's
 * first table backs Count and positional access, while lookups by name and by ID filter the
 * builder's own DataSet. TSDictionary objects are built only when first requested and are cached
 * by friendly name, so repeated lookups return the same instance. Add and Remove change the store
 * through the builder and then reload the snapshot.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using TeamServer.Classes;
using TeamServer.Utils;

namespace TeamServer.Client.SDK
{
    public class TSDictionariesList : IEnumerable<TSDictionary>
    {
        private TSDictionaryBuilder genDicBuilder;
        /// <summary>
        /// Snapshot of the dictionary rows, replaced on every loadList call; Count and the int
        /// indexer read only this table.
        /// </summary>
        private DataTable table;
        /// <summary>
        /// Cache of TSDictionary objects keyed by friendly name; entries are added on first lookup
        /// and are taken out only by the Remove overloads.
        /// </summary>
        private Hashtable hash;

        internal TSDictionariesList()
        {
            init();
        }

        private void init()
        {
            genDicBuilder = new TSDictionaryBuilder();
            hash = new Hashtable();
            if (genDicBuilder == null) throw new Exception("Dictionaries are not initialized.");
            loadList();
        }

        private void loadList()
        {
            DataSet ds = genDicBuilder.GetDictionaries();
            if (ds == null || ds.Tables.Count == 0) throw new Exception("Dictionaries are not initialized.");
            // Copy keeps the snapshot separate from the builder's DataSet, so the snapshot changes
            // only when loadList runs again.
            table = (DataTable)ds.Tables[0].Copy();
        }

        private void loadDictionary(string name)
        {
            TSDictionary tsdc = (TSDictionary)hash[name];
            if (tsdc == null)
            {
                DataRow row = GetRow("FriendlyName", name);
                // An unknown name leaves the cache untouched, so the indexers return null for it.
                if (row == null) return;
                tsdc = new TSDictionary(row, this);
                hash[name] = tsdc;
            }
        }

        private DataRow GetRow(string colName, string colValue)
        {
            DataRow[] rows = null;
            try
            {
                // Builds a DataTable.Select filter in which single quotes are doubled, so it's
                // becomes 'it''s', and a null value is matched as an empty string; any Select
                // error is swallowed and treated as no match.
                rows = genDicBuilder.DataSet.Tables[0].Select(string.Format("{0} = '{1}'", colName, (colValue ?? string.Empty).Replace("'", "''")));
            }
            catch { }
            if (rows == null || rows.Length == 0) return null;
            return rows[0];
        }

        private DataRow GetRow(string colName, int colValue)
        {
            DataRow[] rows = null;
            try
            {
                rows = genDicBuilder.DataSet.Tables[0].Select(string.Format("{0} = {1}", colName, colValue));
            }
            catch { }
            if (rows == null || rows.Length == 0) return null;
            return rows[0];
        }

        #region Properties

        public int Count
        {
            get
            {
                if (table == null) throw new Exception("Dictionary is not initialized.");
                // -1 is returned only when reading the row count throws.
                int retVal = -1;
                try
                {
                    retVal = this.table.Rows.Count;
                }
                catch { }
                return retVal;
            }
        }

        public TSDictionary this[string friendlyName]
        {
            get
            {
                TSDictionary tsdc = (TSDictionary)hash[friendlyName];
                if (tsdc == null)   // load it
                {
                    // Builds and caches the dictionary on demand; the second lookup stays null if
                    // no row has this name.
                    loadDictionary(friendlyName);
                    tsdc = (TSDictionary)hash[friendlyName];
                }
                return tsdc;
            }
        }

        public TSDictionary this[int index]
        {
            get
            {
                if (table == null) throw new Exception("Dictionary is not initialized.");
                DataRow dr = null;
                try
                {
                    // The index is a position in the snapshot, so positions shift after any Add or
                    // Remove reloads it; a bad index becomes the generic exception below.
                    dr = (DataRow)this.table.Rows[index];
                }
                catch { throw new Exception("Unable to get the requested row. Please check if the dictionary is loaded and index is within the bounds(?)."); }
                string name = Functions.GetNotNullString(dr["FriendlyName"]);
                TSDictionary tsdc = (TSDictionary)hash[name];
                if (tsdc == null)   // load it
                {
                    loadDictionary(name);
                    tsdc = (TSDictionary)hash[name];
                }
                return tsdc;
            }
        }

        public TSDictionary GetByID(int id)
        {
            DataRow row = GetRow("EntryID", id);
            if (row == null) return null;
            return this[Functions.GetNotNullString(row["FriendlyName"])];
        }
        #endregion Properties

        #region Methods

        public TSDictionary Add(string friendlyName, string description)
        {
            return Add(friendlyName, description, null);
        }

        public TSDictionary Add(string friendlyName, string description, TSDictionary dic)
        {
            // A missing parent is passed as ID 0; a returned ID of 0 means nothing was created.
            int newDicID = genDicBuilder.CreateNew(friendlyName, description, dic != null ? dic.ID : 0);
            // The snapshot is reloaded before the result check, so Count matches the store even
            // when creation returned 0.
            loadList();
            if (newDicID == 0) return null;
            return this.GetByID(newDicID);
        }

        public void Remove(TSDictionary dic)
        {
            Remove(dic.ID);
        }

        /// <summary>
        /// These overloads reload the list and drop the removed dictionary from the cache.
        /// </summary>
        public void Remove(string friendlyName)
        {
            genDicBuilder.Remove(friendlyName);
            hash.Remove(friendlyName);
            loadList();
        }

        public void Remove(int id)
        {
            // The friendly name is read before the builder removes the entry, because the cache is
            // keyed by name and not by ID.
            DataRow row = GetRow("EntryID", id);
            string name = row != null ? Functions.GetNotNullString(row["FriendlyName"]) : null;
            genDicBuilder.Remove(id);
            if (name != null) hash.Remove(name);
            loadList();
        }
        #endregion Methods

        #region IEnumerable Members

        public IEnumerator<TSDictionary> GetEnumerator()
        {
            return new DictionariesEnumerator(this);
        }

        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new DictionariesEnumerator(this);
        }

        class DictionariesEnumerator : IEnumerator<TSDictionary>
        {

            private TSDictionariesList tsdcl;
            private int position = -1;
            internal DictionariesEnumerator(TSDictionariesList tsdcl)
            {
                this.tsdcl = tsdcl;
            }

            public bool MoveNext()
            {
                // Count is read on every step, so a reload during enumeration changes where it
                // stops.
                if (position < tsdcl.Count-1)
                {
                    position++;
                    return true;
                }
                else return false;
            }

            public void Reset()
            {
                position = -1;
            }

            public TSDictionary Current
            {
                get
                {
                    // Each item is fetched through the int indexer, which loads and caches it on
                    // demand.
                    return this.tsdcl[position]; 
                }
            }

            public void Dispose()
            {

            }

            object IEnumerator.Current
            {
                get
                {
                    return this.tsdcl[position];
                }
            }
        }

        #endregion
    }
}
