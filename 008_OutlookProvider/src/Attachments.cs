/*
 * Wraps a MOM attachments collection so callers work with Attachment wrappers instead of raw MOM
 * objects. Every member casts the stored object to the MOM._Attachments interface and forwards the
 * call. The indexers and Add wrap the returned MOM item in a new Attachment on each call, and
 * Parent goes through NameSpace.WrapObject.
 */
using System;
using System.Collections.Generic;



namespace OutlookProvider
{
    public class Attachments
    {
        private bool disposed = false;
        
        private MOM.Attachments momAttachments;

        /// <summary>
        /// Throws InvalidCastException when obj is not a MOM.Attachments, so a bad object fails
        /// here rather than on first use.
        /// </summary>
        internal Attachments(object obj)
        {
            momAttachments = (MOM.Attachments)obj;
        }

        public int Count
        {
            get { return ((MOM._Attachments)momAttachments).Count; }
        }

        public Attachment this[int index]
        {
            get 
            {
                //by initializing a variable to index, we can cast that object as an int when it gets to COM land
                //(the same for the code below).
                Object oIndex = index; 
                return new Attachment(((MOM._Attachments)momAttachments).Item(oIndex));
            }
        }

        public Attachment this[object index]
        {
            get 
            {
                Object oIndex = index; 
                return new Attachment(((MOM._Attachments)momAttachments).Item(oIndex));
            }
        }

        public object Parent
        {
            get { return NameSpace.WrapObject(((MOM._Attachments)momAttachments).Parent); }
        }

        public void Remove(int Index)
        {
            ((MOM._Attachments)momAttachments).Remove(Index);
        }

        /// <summary>
        /// All four arguments reach MOM exactly as given, and the new MOM attachment it returns
        /// comes back wrapped.
        /// </summary>
        public Attachment Add(object Source, object varType, object Position, object DisplayName)
        {
            return new Attachment(((MOM._Attachments)momAttachments).Add(Source, varType, Position, DisplayName)); 
        }
    }
}
