/*
 * Presents a cursor-style attachment store as an indexed list. Each index access moves the store's
 * shared cursor to a row and builds a TSAttachment from the current attachment ID. Add and Remove
 * also go through that cursor, so they change the cursor position for later reads.
 */
using System;
using System.Collections.Generic;
using TeamServer.Classes;

namespace TeamServer.Client.SDK
{
    public class TSAttachmentsList
    {
        private TSItem parent;
        public TSItem Parent { get { return parent; } }

        private TeamServer.Classes.TSAttachment attachments;

        internal TSAttachmentsList(TSItem parent, TeamServer.Classes.TSAttachment attachments)
        {
            this.parent = parent;
            this.attachments = attachments;
        }

        public TSAttachment this[int index]
        {
            get
            {
                // An out-of-range index returns null rather than throwing.
                if (index >= 0 && index < attachments.Count)
                {
                    attachments.MoveToIndex(index);
                    TSAttachment tsa = new TSAttachment(this, this.attachments, this.attachments.AttachmentID);
                    return tsa;
                }
                return null;
            }
        }

        public int IndexOf(int ID)
        {
            // Returns -1 when MoveTo finds no attachment with that ID.
            if (attachments.MoveTo(ID)) return attachments.CurrentRowIndex;
            return -1;
        }

        public int Count { get { return attachments.Count; } }

        public TSAttachment Add(string fileName)
        {
            attachments.AddNew(fileName);
            // Returns the attachment at whatever row the cursor points to after AddNew.
            return this[attachments.CurrentRowIndex];
        }

        public TSAttachment Add(string fileName, byte[] body)
        {
            attachments.AddNew(fileName, body);
            return this[attachments.CurrentRowIndex];
        }


        public void Remove(string filename)
        {
            attachments.Remove(filename);
        }

        public void Remove(int index)
        {
            // The cursor must be moved first so that AttachmentID names the row at index; the
            // removal itself goes by that ID.
            attachments.MoveToIndex(index);
            attachments.Remove(attachments.AttachmentID);
        }

    }
}
