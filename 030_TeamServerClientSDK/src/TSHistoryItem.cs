/*
 * Records one revision of an item: its number, comment, date and editor. It also gives access to
 * that revision's item, loading it on first access by item ID, class ID and revision number unless
 * an item was passed in.
 */
using System;

namespace TeamServer.Client.SDK
{
    public class TSHistoryItem
    {
        private int revNumber;
        public int RevNumber { get { return revNumber; } }

        private string revComment;
        public string RevComment { get { return revComment; } }

        private DateTime revDate;
        public DateTime RevDate { get { return revDate; } }

        private int editorID;
        public int EditorID { get { return editorID; } }

        private int revItemID;
        private int revClassID;
        private TSItem revItem;

        public TSItem RevItem
        {
            get
            {
                // Loaded once and cached, so later reads return the same instance.
                if (revItem == null) revItem = TSItemHeader.GetItem(revItemID, revClassID, revNumber);
                return revItem;
            }
        }



        internal TSHistoryItem(int revNumber, string revComment, DateTime revDate, int revItemID, int revClassID, int editorID)
        {

            this.revNumber = revNumber;
            this.revComment = revComment;
            this.revDate = revDate;
            this.revItemID = revItemID;
            this.revClassID = revClassID;
            this.editorID = editorID;
        }

        internal TSHistoryItem(int revNumber, string revComment, DateTime revDate, TSItem revItem, int editorID)
            : this(revNumber, revComment, revDate, revItem.ItemID, revItem.ClassID, editorID)
        {
            this.revItem = revItem;
        }
    }
}
