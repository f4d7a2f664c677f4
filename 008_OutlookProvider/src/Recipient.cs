/*
 * Wraps one MOM recipient and forwards each member to its MOM._Recipient interface, casting enums
 * numerically. Related objects come back in three ways: AddressEntry as a fresh wrapper, Parent
 * through BaseItem.CreateItem, and everything else as plain values.
 */
using System;



namespace OutlookProvider
{
    public class Recipient
    {
        private bool disposed = false;
        
        /// <summary>
        /// Internal rather than private, so other classes in this assembly can reach the MOM
        /// recipient directly, the same way the AddressEntry setter reads momAddressEntry from its
        /// argument.
        /// </summary>
        internal MOM.Recipient momRecipient;

        internal Recipient(object obj)
        {
            momRecipient = (MOM.Recipient)obj;
        }

        public AddressEntry AddressEntry
        {
            // Unwraps the AddressEntry to its MOM object, so a null value throws
            // NullReferenceException. The getter builds a new AddressEntry wrapper on each read.
            set { ((MOM._Recipient)momRecipient).AddressEntry = value.momAddressEntry;  }
            get { return new AddressEntry(((MOM._Recipient)momRecipient).AddressEntry); }
        }

        public string AutoResponse
        {
            set { ((MOM._Recipient)momRecipient).AutoResponse = value;}
            get { return ((MOM._Recipient)momRecipient).AutoResponse;}
        }

        

        public OlTrackingStatus TrackingStatus
        {
            set { ((MOM._Recipient)momRecipient).TrackingStatus = (MOM.OlTrackingStatus)value; }
            get { return (OlTrackingStatus)((MOM._Recipient)momRecipient).TrackingStatus;}
        }

        public DateTime TrackingStatusTime
        {
            set { ((MOM._Recipient)momRecipient).TrackingStatusTime = value; }
            get { return ((MOM._Recipient)momRecipient).TrackingStatusTime; }
        }

        /// <summary>
        /// A plain int mapped to MOM's momType with no enum in between, so any integer passes
        /// through to MOM.
        /// </summary>
        public int Type
        {
            set { ((MOM._Recipient)momRecipient).momType = value; }
            get { return ((MOM._Recipient)momRecipient).momType; }
        }

        public object Parent
        {
            // Uses BaseItem.CreateItem rather than the NameSpace.WrapObject call that the other
            // wrappers use for Parent.
            get { return BaseItem.CreateItem(((MOM._Recipient)momRecipient).Parent); }
        }

        public string Address
        {
            get { return ((MOM._Recipient)momRecipient).Address;}
        }

        public OlDisplayType DisplayType
        {
            get { return (OlDisplayType)((MOM._Recipient)momRecipient).DisplayType;}
        }

        public string EntryID
        {
            get { return ((MOM._Recipient)momRecipient).EntryID;}
        }

        public Int64 Index
        {
            get { return ((MOM._Recipient)momRecipient).Index;}
        }

        

        public OlResponseStatus MeetingResponseStatus
        {
            get { return (OlResponseStatus)((MOM._Recipient)momRecipient).MeetingResponseStatus;}
        }

        public string Name
        {
            get { return ((MOM._Recipient)momRecipient).Name; }
        }

        public bool Resolved
        {
            get { return ((MOM._Recipient)momRecipient).Resolved;}
        }

        public void Delete()
        {
            ((MOM._Recipient)momRecipient).Delete();
        }

        public string FreeBusy(DateTime Start, int MinPerChar, Object CompleteFormat)
        {
            return ((MOM._Recipient)momRecipient).FreeBusy(Start, MinPerChar, CompleteFormat);
        }

        public bool Resolve()
        {
            return ((MOM._Recipient)momRecipient).Resolve();
        }
    }
}
