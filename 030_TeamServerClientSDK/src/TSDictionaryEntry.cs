/*
 * Holds one dictionary entry: its ID, its text, the ID of another entry it refers to, and the
 * TSDictionary that owns it.
 */
using System;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Represents one word/expression in the dictionary.
	/// </summary>
	public class TSDictionaryEntry
	{
		private int id;
		private string data;
		/// <summary>
		/// Kept as an ID only; the referenced entry is looked up through the parent every time
		/// ReferencedEntry is read.
		/// </summary>
		private int refID;

        private TSDictionary parent;

        #region Properties
		public int ID 
		{ 
			get{ return id; }
            internal set { id = value; }
		}
		public string Data 
		{ 
			get{ return data; }
			set{ data=value; }
		}
		public TSDictionaryEntry ReferencedEntry 
		{ 
			get
            {
                if (parent == null) throw new Exception("Dictionary is not initialized.");
                return parent.GetReferencedEntry(refID);
            }
            set
            {
                // Stores value's own ID; a null value throws.
                refID = value.ID;
            }
		}
		public TSDictionary Dictionary { get{ return parent; } }
        #endregion Properties

        internal TSDictionaryEntry(int id, string data, int refID, TSDictionary parent)
		{
			this.id=id;
			this.data=data;
			this.refID=refID;
			
			this.parent = parent;
		}

        #region Methods
        public override string ToString()
		{
			// Returns the entry text unchanged, so a null Data gives a null string.
			return data;
		}
		#endregion Methods

	}
}
