/*
 * Wraps one dictionary description row and gives access to its entries as TSDictionaryEntry
 * objects, backed by a TeamServer.Classes.TSDictionary that is loaded only when first needed. The
 * ID, owner, reference, name, table name and description come from that row at construction. Entry
 * data is loaded by Refresh using the dictionary Name, the first time a member goes through
 * GenDic, GenTable or Table. Lookups run DataTable.Select filters built from the column constants,
 * and Row2Entry turns the matching row into an entry. Indexing, Count and enumeration use a
 * current-rows view, while IndexOf returns positions in the table's Rows collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using TeamServer.Utils;

namespace TeamServer.Client.SDK
{
    /// <summary>
    /// Represents class dictionary.
    /// </summary>
    public class TSDictionary : IEnumerable<TSDictionaryEntry>
    {
        #region private variables

        /// <summary>
        /// Stays false from init until Refresh succeeds; every lazy accessor checks it before
        /// touching genDic data.
        /// </summary>
        private bool dictionaryLoaded;
        /// <summary>
        /// Created empty by init in the constructor, so it is non-null from then on; it holds no
        /// rows until Refresh calls GetData.
        /// </summary>
        private TeamServer.Classes.TSDictionary genDic;
        private TSDictionariesList dictionariesList;
        /// <summary>
        /// Cached view built on the first GenTable access and reused afterwards; the indexer,
        /// Count, Remove(int) and the enumerator all read positions from it.
        /// </summary>
        private DataView genTable;
        private int id;
        private int ownerID;
        private int refID;
        private string name;
        private string tableName;
        private string description;


        #endregion // private variables

        #region private properties

        /// <summary>
        /// Returns the loaded generic dictionary, calling Refresh first if no data has been loaded
        /// yet.
        /// </summary>
        private TeamServer.Classes.TSDictionary GenDic
        {
            get
            {
                if (!dictionaryLoaded)
                {
                    Refresh();
                }
                return genDic;
            }
        }

        /// <summary>
        /// Loads the data if needed, then creates the shared view once; limiting it to CurrentRows
        /// leaves rows marked deleted out of positions and Count.
        /// </summary>
        private DataView GenTable
        {
            get
            {
                if (!dictionaryLoaded)
                {
                    Refresh();
                }
                if (this.genTable == null)
                {
                    genTable = new DataView(genDic.DataTable);
                    genTable.RowStateFilter = DataViewRowState.CurrentRows;
                }
                return genTable;
            }
        }

		/// <summary>
		/// Returns a DataView containing dictionary entries.
		/// </summary>
		/// <returns>A DataView of dictionary entries.</returns>
        public DataView Table
        {
            // Unlike GenTable, this builds a fresh view on every call, so a caller's sort or
            // filter never changes the positions the indexer uses.
            get
            {
                if (!dictionaryLoaded)
                {
                    Refresh();
                }
                DataView view = new DataView(genDic.DataTable);
                view.RowStateFilter = DataViewRowState.CurrentRows;
                return view;
            }
        }

        #endregion // private properties

        #region public properties

        public int ID
        {
            get
            {
                return id;
            }
        }

        public int OwnerID
        {
            get
            {
                return ownerID;
            }
        }

        public int RefID
        {
            get
            {
                return refID;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string TableName
        {
            get
            {
                return tableName;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        /// <summary>
        /// Reading Count can trigger the first load; it counts only rows visible in the
        /// current-rows view.
        /// </summary>
        public int Count
        {
            get
            {
                if (GenDic == null)
                {
                    throw new Exception("Dictionary is not initialized.");
                }
                if (GenTable == null)
                {
                    throw new Exception("Dictionary is not initialized.");
                }

                return GenTable.Count;
            }
        }

        #endregion // public properties

        #region constructors

        /// <summary>
        /// Construction reads only the description row; no entry data is fetched until a member
        /// needs it.
        /// </summary>
        internal TSDictionary(DataRow row, TSDictionariesList dictionariesList)
        {
            this.dictionariesList = dictionariesList;
            init();
            setData(row);
        }

        /// <summary>
        /// Every value is taken from the dictionary description row, not from the entry rows, whose
        /// columns share some of the same names.
        /// </summary>
        private void setData(DataRow row)
        {
            id = Functions.GetNotNullInt(row[ID_COLUMN]);
            ownerID = Functions.GetNotNullInt(row[OWNER_ID_COLUMN]);
            refID = Functions.GetNotNullInt(row[REFERENCE_ID_COLUMN]);
            name = Functions.GetNotNullString(row[FRIENDLY_NAME_COLUMN]);
            tableName = Functions.GetNotNullString(row[TABLE_NAME_COLUMN]);
            description = Functions.GetNotNullString(row[DESCRIPTION_COLUMN]);
        }

        private void init()
        {
            dictionaryLoaded = false;
            this.genDic = new TeamServer.Classes.TSDictionary();
        }

        #endregion // constructors

        #region public methods

        /// <summary>
        /// The index is a position in the cached current-rows view; a position outside its range
        /// fails inside DataView.
        /// </summary>
        public TSDictionaryEntry this[int index]
        {
            get
            {
                if (GenDic == null)
                {
                    throw new Exception("Dictionary is not initialized.");
                }

                DataRow row = GenTable[index].Row;
                if (row == null)
                {
                    throw new Exception("Dictionary is not loaded properly.");
                }
                return Row2Entry(row);
            }
            set
            {
                // The setter ignores the index and updates whichever row has the entry's ID.
                UpdateEntry(value);
            }
        }

        /// <summary>
        /// AddData returns the new entry's ID; 0 is taken as failure and gives null, and any other
        /// ID is looked up again so the entry is built from the stored row.
        /// </summary>
        public TSDictionaryEntry Add(string data)
        {
            if (GenDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }
            int entryID = GenDic.AddData(data);
            if (entryID == 0)
            {
                return null;
            }
            return GetByID(entryID);
        }

        /// <summary>
        /// Same as Add(string) but passes a reference ID, so the new entry points at an entry of
        /// the referenced dictionary.
        /// </summary>
        public TSDictionaryEntry Add(string data, int refID)
        {
            if (GenDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }
            int entryID = GenDic.AddData(data, refID);
            if (entryID == 0)
            {
                return null;
            }
            return GetByID(entryID);
        }

        public TSDictionaryEntry Get(int index)
        {
            return this[index];
        }

        /// <summary>
        /// Returns null when no row carries the ID; with several matches, the first row Select
        /// returns is used.
        /// </summary>
        public TSDictionaryEntry GetByID(int id)
        {
            if (GenDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }

            DataRow row=GetRow(ID_COLUMN,id);
            if(row==null)
                return null;
            return Row2Entry(row);
        }

        /// <summary>
        /// Matches the Data column exactly; the value is quoted and escaped by GetRow, and the
        /// first match wins if values repeat.
        /// </summary>
        public TSDictionaryEntry GetByValue(string data)
        {
            if (GenDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }
            DataRow row= GetRow(DATA_VALUE_COLUMN, data);
            if(row ==null)
                return null;
            return Row2Entry(row);
        }

        /// <summary>
        /// Both the value and the reference ID must match, so the same text can be found once under
        /// each referenced entry.
        /// </summary>
        public TSDictionaryEntry GetByValue(string data, int refID)
        {
            if (GenDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }
            DataRow row = GetRow(DATA_VALUE_COLUMN, data, refID);
            if (row == null)
                return null;
            return Row2Entry(row);
        }

		/// <param name="entry">Dictionary entry to be updated.</param>
        public void UpdateEntry(TSDictionaryEntry entry)
        {
            if (GenDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }

            if (entry == null)
            {
                throw new Exception("Parameter entry cannot be null");
            }
            DataRow row=GetRow(ID_COLUMN,entry.ID);
            if(row == null)
                return;
			
			// Writes the same ID back, so only the value and reference actually change.
			row[ID_COLUMN] = entry.ID;
            row[DATA_VALUE_COLUMN] = entry.Data;
			// The reference column is written only when the table has it, and a null
			// ReferencedEntry is stored as 0.
			if(row.Table.Columns.Contains(DATA_REFERENCE_ID_COLUMN))
				row[DATA_REFERENCE_ID_COLUMN] = (entry.ReferencedEntry!=null)?(entry.ReferencedEntry.ID):0;	

        }

        /// <summary>
        /// Turns a view position into an entry ID and removes by ID, so the index must be counted
        /// as the indexer counts.
        /// </summary>
        public void Remove(int index)
        {
            if (GenTable == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }
            DataRow currentRow = GenTable[index].Row;
            int entryID=Functions.GetNotNullInt(currentRow[ID_COLUMN]);
            GenDic.RemoveData(entryID);
        }

        public void Remove(TSDictionaryEntry dicEntry)
        {
            if (GenDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }

            GenDic.RemoveData(dicEntry.ID);
        }

        /// <summary>
        /// Returns a position in the underlying Rows collection, or -1 when the value is absent.
        /// </summary>
        public int IndexOf(string data)
        {
            DataRow row = GetRow(DATA_VALUE_COLUMN, data);
            if (row == null)
            {
                return -1;
            }
            return GenDic.DataTable.Rows.IndexOf(row);
        }

        internal int IndexOf(int id)
        {
            DataRow row = GetRow(ID_COLUMN, id);
            if (row == null)
            {
                return -1;
            }
            return GenDic.DataTable.Rows.IndexOf(row);
        }

        /// <summary>
        /// Uses the genDic field rather than GenDic, because GenDic calls Refresh while unloaded
        /// and would recurse.
        /// </summary>
        public void Refresh()
        {
            if (this.genDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }
            this.genDic.GetData(this.Name);
            dictionaryLoaded = true;
        }

        public void Save()
        {
            if (GenDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }
            GenDic.UpdateData();
        }

        /// <summary>
        /// This dictionary's RefID selects the referenced dictionary from the owning list, and the
        /// refID argument is an entry ID inside it; a RefID of 0 or less means no reference and
        /// gives null.
        /// </summary>
        internal TSDictionaryEntry GetReferencedEntry(int refID)
        {
            if (GenDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }
            if (this.RefID <= 0)
            {
                return null;
            }
            TSDictionary refDictionary=dictionariesList.GetByID(this.RefID);

            return refDictionary.GetByID(refID);
        }

		/// <summary>
		/// Returns a new DataView containing dictionary entries referenced to given entry.
		/// </summary>
		/// <param name="refID">The ID of the entry to which dictionary entries are referenced.</param>
        public DataView GetReferencedTable(int refID)
        {
            if (this.genDic == null)
            {
                throw new Exception("Dictionary is not initialized.");
            }
            // Going through GenDic loads the data first; the filter compares numbers, for refID 7
            // it reads "RefID = 7".
            DataView newView = new DataView(GenDic.DataTable);
            newView.RowStateFilter = DataViewRowState.CurrentRows;
            newView.RowFilter = string.Format("{0} = {1}",DATA_REFERENCE_ID_COLUMN, refID);
            return newView;
        }

        #endregion // public methods
        #region enumerators
        /// <summary>
        /// Walks the dictionary by view position and builds each entry through the indexer, so
        /// every Current call makes a new TSDictionaryEntry.
        /// </summary>
        private class DictionaryEnumerator : IEnumerator<TSDictionaryEntry>
        {
            private TSDictionary tsdc;
            private int position = -1;
            internal DictionaryEnumerator(TSDictionary tsdc)
            {
                this.tsdc = tsdc;
            }
            public bool MoveNext()
            {
                // Count is read again on each call, so rows added or removed during enumeration
                // change where it stops; with Count 3 it yields positions 0, 1, 2, then returns
                // false.
                if (position < tsdc.Count - 1)
                {
                    position++;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            public void Reset()
            {
                position = -1;
            }
            #region IEnumerator Members

            object IEnumerator.Current
            {
                get { return tsdc[position]; }
            }
            public TSDictionaryEntry Current
            {
                get { return tsdc[position]; }
            }
            #endregion

            #region IEnumerator Members

            public void Dispose()
            {
            }

            #endregion
        }

		#endregion //enumerators
        #region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that can iterate through the <see cref="TSDictionaryEntry"/>s
		/// </summary>
		/// <returns>IEnumerator instance.</returns>
        public IEnumerator<TSDictionaryEntry> GetEnumerator()
        {
            return new DictionaryEnumerator(this);
        }

		/// <summary>
		/// Returns an enumerator that can iterate through the <see cref="TSDictionaryEntry"/>s
		/// </summary>
		/// <returns>IEnumerator instance.</returns>
        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new DictionaryEnumerator(this);
        }

        #endregion // IEnumerable Members

        #region private methods

        /// <summary>
        /// Passes this dictionary as the entry's owner; when the table has no reference column the
        /// reference ID is 0.
        /// </summary>
        private TSDictionaryEntry Row2Entry(DataRow row)
        {
			return new TSDictionaryEntry(Functions.GetNotNullInt(row[ID_COLUMN]), 
				Functions.GetNotNullString(row[DATA_VALUE_COLUMN]),
				row.Table.Columns.Contains(DATA_REFERENCE_ID_COLUMN)?Functions.GetNotNullInt(row[DATA_REFERENCE_ID_COLUMN]):0,
				this);

        }

        /// <summary>
        /// Doubles single quotes so a value cannot close the quoted literal early: it's becomes
        /// it''s inside the filter.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private DataRow GetRow(string colName, string colValue)
        {
            DataRow[] rows = null;
            try
            {
                // Any error from Select, such as an unknown column, is swallowed and ends as a
                // null result, the same as no match.
                rows = GenDic.DataTable.Select(string.Format("{0} = '{1}'", colName, EscapeFilterValue(colValue)));
            }
            catch { }
            if (rows == null || rows.Length == 0)
                return null;
            return rows[0];
        }

        private DataRow GetRow(string colName, string colValue,  int refID)
        {
            DataRow[] rows = null;
            try
            {
                // Builds a filter such as Data = 'x' AND RefID = 7, with the text quoted and the
                // reference ID left as a number.
                rows = GenDic.DataTable.Select(string.Format("{0} = '{1}' AND {2} = {3}",
                    colName, EscapeFilterValue(colValue),
                    TSDictionary.DATA_REFERENCE_ID_COLUMN, refID));
            }
            catch { }
            if (rows == null || rows.Length == 0)
                return null;
            return rows[0];
        }

        private DataRow GetRow(string colName, int colValue)
        {
            DataRow[] rows=null;
            try
            {
                // Integer values are put into the filter unquoted, as in EntryID = 12.
                rows = GenDic.DataTable.Select(string.Format("{0} = {1}",colName,colValue));
            }
            catch { }
            if (rows == null || rows.Length == 0)
                return null;
            return rows[0];
        }

        #endregion // private methods

        #region internals
        /// <summary>
        /// The description-row constants and the entry-row constants partly share column names:
        /// EntryID for both IDs and RefID for both references.
        /// </summary>
        internal const string ID_COLUMN = "EntryID";
        internal const string TABLE_NAME_COLUMN = "TableName";
        internal const string FRIENDLY_NAME_COLUMN = "FriendlyName";
        internal const string OWNER_ID_COLUMN = "OwnerID";
        internal const string DESCRIPTION_COLUMN = "Description";
        internal const string REFERENCE_ID_COLUMN = "RefID";

		public const string DATA_ID_COLUMN = "EntryID";

		public const string DATA_VALUE_COLUMN = "Data";

		internal const string DATA_REFERENCE_ID_COLUMN="RefID";
		#endregion // internals
    }
}
