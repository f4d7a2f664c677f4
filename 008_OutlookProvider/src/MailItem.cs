/*
 * Exposes a MOM mail item in the BaseItem shape by forwarding each property and method to the
 * MOM._MailItem interface of one stored MOM.MailItem. Enum values cross between the two sides as
 * plain numeric casts. MOM objects that come back are returned raw, wrapped in a new wrapper
 * class, or handed to NameSpace.WrapObject. Nothing is cached: each read goes back to the MOM
 * object. Members returning Application, Session, Attachments, UserProperties, Links,
 * ItemProperties or a reply build a new wrapper on every call. The stored object can be replaced
 * through momObject, after which every member works on the new item.
 */
using System;
using System.Collections.Generic;


namespace OutlookProvider
{
    public class MailItem: BaseItem
    {

        private bool disposed = false;

        /// <summary>
        /// Every member casts this field to MOM._MailItem before use, so it must hold a
        /// MOM.MailItem by the time any member is called.
        /// </summary>
        private  MOM.MailItem momMail;

        /// <summary>
        /// Overrides the base class's untyped accessor to the MOM object. The setter's cast throws
        /// InvalidCastException for anything but a MOM.MailItem, and in that case the field keeps
        /// its old value.
        /// </summary>
        protected override object momObject
        {
            get { return (object)momMail; }
            set { momMail = (MOM.MailItem)value; }
        }

        /// <summary>
        /// Internal, so only code in this assembly builds these wrappers from raw MOM objects. A
        /// wrong type throws InvalidCastException here instead of on first member access.
        /// </summary>
        internal MailItem(object obj)
        {
            momMail = (MOM.MailItem)obj;
        }

        public override string Subject
        {
            set { ((MOM._MailItem)momMail).Subject = value; }
            get { return ((MOM._MailItem)momMail).Subject; }
        }

        public string BillingInformation
        {
            set { ((MOM._MailItem)momMail).BillingInformation = value; }
            get { return ((MOM._MailItem)momMail).BillingInformation; }
        }

        public string Categories
        {
            set { ((MOM._MailItem)momMail).Categories = value; }
            get { return ((MOM._MailItem)momMail).Categories; }
        }

        /// <summary>
        /// Copies the MOM categories into a new List&lt;string&gt;. The result does not depend on
        /// the MOM collection once it is returned, and changing the list does not change the item.
        /// </summary>
        public List<string> CategoriesCollection
        {
            get 
            {
                List<string> retVal = new List<string>();
                VBA.Collection rawCollection = ((MOM._MailItem)momMail).CategoriesCollection;
                // Count() and the index are kept as boxed objects because Item takes its index by
                // ref object. The loop unboxes them to compare and add, then reboxes i for the
                // next call.
                object count = rawCollection.Count();
                object i = 1;
                // The collection is read from 1 to Count inclusive. With a count of 3 the loop
                // reads items 1, 2 and 3; with a count of 0 it reads nothing and returns an empty
                // list.
                for (i = 1; ((int)i <= (int)count); i = (int)i + 1)
                {
                    // Each item is turned into text with ToString, so a null item throws
                    // NullReferenceException and the NameSpace.Dispose call below is not reached.
                    retVal.Add((rawCollection.Item(ref i)).ToString());
                }
                // Hands the MOM collection to NameSpace.Dispose only after the copy is complete,
                // because the loop still reads from it; the list being returned holds only
                // strings.
                NameSpace.Dispose(rawCollection);
                return retVal;
            }
        }

        public string Companies
        {
            set { ((MOM._MailItem)momMail).Companies = value; }
            get { return ((MOM._MailItem)momMail).Companies; }
        }

        
        /// <summary>
        /// Both directions are plain enum casts, so OlImportance must keep the same underlying
        /// numbers as MOM.OlImportance. A number with no named member passes through unchanged
        /// rather than failing. The other enum properties here follow the same rule.
        /// </summary>
        public OlImportance Importance
        {
            set { ((MOM._MailItem)momMail).Importance = (MOM.OlImportance)value; }
            get { return (OlImportance)((MOM._MailItem)momMail).Importance; }
        }
        

        public string MessageClass
        {
            set { ((MOM._MailItem)momMail).MessageClass = value; }
            get { return ((MOM._MailItem)momMail).MessageClass; }
        }

        public string Mileage
        {
            set { ((MOM._MailItem)momMail).Mileage = value; }
            get { return ((MOM._MailItem)momMail).Mileage; }
        }

        public bool NoAging
        {
            set { ((MOM._MailItem)momMail).NoAging = value; }
            get { return ((MOM._MailItem)momMail).NoAging; }
        }

       
        public OlSensitivity Sensitivity
        {
            set { ((MOM._MailItem)momMail).Sensitivity = (MOM.OlSensitivity)value; }
            get { return (OlSensitivity)((MOM._MailItem)momMail).Sensitivity; }
        }

        public bool UnRead
        {
            set { ((MOM._MailItem)momMail).UnRead = value; }
            get { return ((MOM._MailItem)momMail).UnRead; }
        }

        public bool RecipientReassignmentProhibited
        {
            set { ((MOM._MailItem)momMail).RecipientReassignmentProhibited = value; }
            get { return ((MOM._MailItem)momMail).RecipientReassignmentProhibited; }
        }

        public bool AlternateRecipientAllowed
        {
            set { ((MOM._MailItem)momMail).AlternateRecipientAllowed = value; }
            get { return ((MOM._MailItem)momMail).AlternateRecipientAllowed; }
        }

        public bool AutoForwarded
        {
            set { ((MOM._MailItem)momMail).AutoForwarded = value;}
            get  { return ((MOM._MailItem)momMail).AutoForwarded;}
        }

        /// <summary>
        /// The DateTime goes to and from MOM unchanged; this wrapper does no time-zone or Kind
        /// conversion on it or on the other DateTime properties.
        /// </summary>
        public DateTime DeferredDeliveryTime
        {
            set { ((MOM._MailItem)momMail).DeferredDeliveryTime = value; }
            get { return ((MOM._MailItem)momMail).DeferredDeliveryTime; }
        }

        public bool DeleteAfterSubmit
        {
            set { ((MOM._MailItem)momMail).DeleteAfterSubmit = value; }
            get { return ((MOM._MailItem)momMail).DeleteAfterSubmit;}
        }

        public DateTime ExpiryTime
        {
            set { ((MOM._MailItem)momMail).ExpiryTime = value;  }
            get { return ((MOM._MailItem)momMail).ExpiryTime;  }
        }

        public DateTime FlagDueBy
        {
            set { ((MOM._MailItem)momMail).FlagDueBy = value; }
            get { return ((MOM._MailItem)momMail).FlagDueBy; }
        }

        public string FlagRequest
        {
            set { ((MOM._MailItem)momMail).FlagRequest = value; }
            get { return ((MOM._MailItem)momMail).FlagRequest;}
        }

        public OlFlagStatus FlagStatus
        {
            set { ((MOM._MailItem)momMail).FlagStatus = (MOM.OlFlagStatus)value; }
            get { return (OlFlagStatus)((MOM._MailItem)momMail).FlagStatus;}
        }

        public string RTFBody
        {
            set { ((MOM._MailItem)momMail).RTFBody = value; }
            get { return ((MOM._MailItem)momMail).RTFBody;}
        }

        public bool OriginatorDeliveryReportRequested
        {
            set { ((MOM._MailItem)momMail).OriginatorDeliveryReportRequested = value;  }
            get { return ((MOM._MailItem)momMail).OriginatorDeliveryReportRequested;  }
        }

        public bool ReadReceiptRequested
        {
            set { ((MOM._MailItem)momMail).ReadReceiptRequested = value; }
            get { return ((MOM._MailItem)momMail).ReadReceiptRequested; }
        }

        public bool ReminderOverrideDefault
        {
            set { ((MOM._MailItem)momMail).ReminderOverrideDefault = value; }
            get { return ((MOM._MailItem)momMail).ReminderOverrideDefault; }
        }

        public bool ReminderPlaySound
        {
            set { ((MOM._MailItem)momMail).ReminderPlaySound = value; }
            get { return ((MOM._MailItem)momMail).ReminderPlaySound;}
        }

        public bool ReminderSet
        {
            set { ((MOM._MailItem)momMail).ReminderSet = value; }
            get { return ((MOM._MailItem)momMail).ReminderSet;}
        }

        public string ReminderSoundFile
        {
            set { ((MOM._MailItem)momMail).ReminderSoundFile = value;  }
            get { return ((MOM._MailItem)momMail).ReminderSoundFile;}
        }

        public DateTime ReminderTime
        {
            set { ((MOM._MailItem)momMail).ReminderTime = value;  }
            get { return ((MOM._MailItem)momMail).ReminderTime;}
        }

        public OlRemoteStatus RemoteStatus
        {
            set { ((MOM._MailItem)momMail).RemoteStatus = (MOM.OlRemoteStatus)value;}
            get { return (OlRemoteStatus)((MOM._MailItem)momMail).RemoteStatus; }
        }

        public string VotingOptions
        {
            set { ((MOM._MailItem)momMail).VotingOptions = value; }
            get { return ((MOM._MailItem)momMail).VotingOptions;}
        }

        public string VotingResponse
        {
            set { ((MOM._MailItem)momMail).VotingResponse = value; }
            get { return ((MOM._MailItem)momMail).VotingResponse;}
        }

        public int InternetCodepage
        {
            set { ((MOM._MailItem)momMail).InternetCodepage = value; }
            get { return ((MOM._MailItem)momMail).InternetCodepage;}
        }

        /// <summary>
        /// Reuses OlRemoteStatus, the same enum as RemoteStatus, cast numerically to
        /// MOM.OlRemoteStatus in both directions.
        /// </summary>
        public OlRemoteStatus MarkForDownload
        {
            set { ((MOM._MailItem)momMail).MarkForDownload = (MOM.OlRemoteStatus)value; }
            get { return (OlRemoteStatus)((MOM._MailItem)momMail).MarkForDownload; }
        }

        public bool IsIPFax
        {
            set { ((MOM._MailItem)momMail).IsIPFax = value; }
            get { return ((MOM._MailItem)momMail).IsIPFax;}
        }

        public OlFlagIcon FlagIcon
        {
            set { ((MOM._MailItem)momMail).FlagIcon = (MOM.OlFlagIcon)value;}
            get { return (OlFlagIcon)((MOM._MailItem)momMail).FlagIcon;}
        }

        public bool HasCoverSheet
        {
            set { ((MOM._MailItem)momMail).HasCoverSheet = value;}
            get { return ((MOM._MailItem)momMail).HasCoverSheet;}
        }
        
        public bool EnableSharedAttachments
        {
            set { ((MOM._MailItem)momMail).EnableSharedAttachments = value; }
            get { return ((MOM._MailItem)momMail).EnableSharedAttachments;}
        }

        public OlPermission Permission
        {
            set { ((MOM._MailItem)momMail).Permission = (MOM.OlPermission)value;}
            get { return (OlPermission)((MOM._MailItem)momMail).Permission; }
        }

        public OlPermissionService PermissionService
        {
            set { ((MOM._MailItem)momMail).PermissionService = (MOM.OlPermissionService)value; }
            get { return (OlPermissionService)((MOM._MailItem)momMail).PermissionService;}
        }

        public MAPIFolder SaveSentMessageFolder
        {
            // Unwraps the MAPIFolder to its MOM folder and passes it as object to
            // set_SaveSentMessageFolder. A null value throws NullReferenceException before MOM is
            // called.
            set { object var = value.momMAPIFolder; ((MOM._MailItem)momMail).set_SaveSentMessageFolder(var); }
            // Wraps the MOM result through NameSpace.WrapObject and casts it, so a wrapped result
            // that is not a MAPIFolder throws InvalidCastException.
            get { return (MAPIFolder)NameSpace.WrapObject(((MOM._MailItem)momMail).get_SaveSentMessageFolder()); }
        }
        
        public OlBodyFormat BodyFormat
        {
	        set
	        {
                // olFormatUnspecified is ignored, so the item keeps whatever format it already
                // had. Every other value is cast and passed to MOM, including numbers with no
                // named member.
                if ((int)value != (int)OlBodyFormat.olFormatUnspecified)
                {
                    ((MOM._MailItem)momMail).BodyFormat = (MOM.OlBodyFormat)value;  
                }
	        }
            get { return (OlBodyFormat)((MOM._MailItem)momMail).BodyFormat; }
        }

        /// <summary>
        /// Builds a new Application wrapper on every read, so two reads return distinct wrapper
        /// instances over what MOM returns; Session does the same.
        /// </summary>
        public Application Application
        {
            get {return new Application(((MOM._MailItem)momMail).Application); }
        }

        public OlObjectClass Class
        {
            get { return (OlObjectClass)((MOM._MailItem)momMail).Class; }
        }

        public NameSpace Session
        {
            get { return new NameSpace(((MOM._MailItem)momMail).Session); } 
        }

        /// <summary>
        /// Typed object because NameSpace.WrapObject decides the wrapper, so callers must test the
        /// type before casting.
        /// </summary>
        public object Parent
        {
            get { return NameSpace.WrapObject(((MOM._MailItem)momMail).Parent); }
        }

        /// <summary>
        /// A fresh Attachments wrapper is built on each read around whatever collection object MOM
        /// returns at that moment.
        /// </summary>
        public Attachments Attachments
        {
            get { return new Attachments(((MOM._MailItem)momMail).Attachments); }
        }

        public string ConversationIndex
        {
            get { return ((MOM._MailItem)momMail).ConversationIndex;}
        }

        public string ConversationTopic
        {
            get { return ((MOM._MailItem)momMail).ConversationTopic;}
        }

        public override DateTime CreationTime
        {
            get { return ((MOM._MailItem)momMail).CreationTime;}
        }

        public string EntryID
        {
            get { return ((MOM._MailItem)momMail).EntryID;}
        }

        /// <summary>
        /// Returned raw, not wrapped, unlike Parent or Attachments; callers get the MOM object
        /// itself. MAPIOBJECT below is returned the same way.
        /// </summary>
        public object GetInspector
        {
            get { return ((MOM._MailItem)momMail).GetInspector;}
        }

        public override DateTime LastModificationTime
        {
            get { return ((MOM._MailItem)momMail).LastModificationTime;}
        }

        public object MAPIOBJECT
        {
            get { return ((MOM._MailItem)momMail).MAPIOBJECT;}
        }

        public long OutlookInternalVersion
        {
            get { return ((MOM._MailItem)momMail).OutlookInternalVersion;}
        }

        public string OutlookVersion
        {
            get { return ((MOM._MailItem)momMail).OutlookVersion;}
        }

        public bool Saved
        {
            get { return ((MOM._MailItem)momMail).Saved;}
        }

        public int Size
        {
            get { return ((MOM._MailItem)momMail).Size;}
        }

        public UserProperties UserProperties
        {
            get { return new UserProperties(((MOM._MailItem)momMail).UserProperties); }
        }

        public string ReceivedByEntryID
        {
            get { return ((MOM._MailItem)momMail).ReceivedByEntryID;}
        }

        public string ReceivedOnBehalfOfEntryID
        {
            get { return ((MOM._MailItem)momMail).ReceivedOnBehalfOfEntryID;}
        }

        public DateTime ReceivedTime
        {
            get { return ((MOM._MailItem)momMail).ReceivedTime;}
        }

        /// <summary>
        /// Cast to Recipients after NameSpace.WrapObject, so it throws InvalidCastException if a
        /// wrapper of another type comes back. The Recipients property takes the same path.
        /// </summary>
        public Recipients ReplyRecipients
        {
            get { return (Recipients)NameSpace.WrapObject(((MOM._MailItem)momMail).ReplyRecipients); }
        }

        public bool Sent
        {
            get { return ((MOM._MailItem)momMail).Sent;}
        }

        public DateTime SentOn
        {
            get { return ((MOM._MailItem)momMail).SentOn;}
        }

        public bool Submitted
        {
            get { return ((MOM._MailItem)momMail).Submitted;}
        }

        public Links Links
        {
            get { return new Links(((MOM._MailItem)momMail).Links); }
        }

       
        
        public ItemProperties ItemProperties
        {
            get { return new ItemProperties(((MOM._MailItem)momMail).ItemProperties); }
        }

        public OlDownloadState DownloadState
        {
            get { return (OlDownloadState)((MOM._MailItem)momMail).DownloadState;}
        }

        public bool IsConflict
        {
            get { return ((MOM._MailItem)momMail).IsConflict;}
        }

        public bool AutoResolvedWinner
        {
            get { return ((MOM._MailItem)momMail).AutoResolvedWinner;}
        }

        public string SenderEmailType
        {
            get { return ((MOM._MailItem)momMail).SenderEmailType; }
        }

        public override string Body
        {
            set { ((MOM._MailItem)momMail).Body = value;}
            get { return ((MOM._MailItem)momMail).Body;}
        }

        

        public string SentOnBehalfOfName
        {
            set { ((MOM._MailItem)momMail).SentOnBehalfOfName = value;}
            get { return ((MOM._MailItem)momMail).SentOnBehalfOfName;}
        }

        /// <summary>
        /// Reads and writes the MOM member momTo; there is no MOM member named To used here.
        /// </summary>
        public string To
        {
            set { ((MOM._MailItem)momMail).momTo = value; }
            get { return ((MOM._MailItem)momMail).momTo; }
        }

        public string BCC
        {
            set { ((MOM._MailItem)momMail).BCC = value; }
            get { return ((MOM._MailItem)momMail).BCC; }
        }

        public string CC
        {
            set { ((MOM._MailItem)momMail).CC = value; }
            get { return ((MOM._MailItem)momMail).CC;}
        }

        public string HTMLBody
        {
            set { ((MOM._MailItem)momMail).HTMLBody = value; }
            get { return ((MOM._MailItem)momMail).HTMLBody; }
        }

        
        public string SenderName
        {
            get { return ((MOM._MailItem)momMail).SenderName; }
        }

        public string ReceivedByName
        {
            get { return ((MOM._MailItem)momMail).ReceivedByName; }
        }

        public string ReceivedOnBehalfOfName
        {
            get { return ((MOM._MailItem)momMail).ReceivedOnBehalfOfName; }
        }

        
        public string ReplyRecipientNames
        {
            get { return ((MOM._MailItem)momMail).ReplyRecipientNames; }
        }

        public string SenderEmailAddress
        {
            get { return ((MOM._MailItem)momMail).SenderEmailAddress; }
        }

        public Recipients Recipients
        {
            get { return (Recipients)NameSpace.WrapObject(((MOM._MailItem)momMail).Recipients); }
        }
        
        public void ClearConversationIndex()
        {
            ((MOM._MailItem)momMail).ClearConversationIndex();
        }

        public void Send()
        {
            ((MOM._MailItem)momMail).Send();
        }

        public void Close(OlInspectorClose SaveMode)
        {
            ((MOM._MailItem)momMail).doClose((MOM.OlInspectorClose)SaveMode);
        }

        public void Delete()
        {
            ((MOM._MailItem)momMail).Delete();
        }

        /// <summary>
        /// Modal goes to MOM as an object without any check in this wrapper, null included.
        /// </summary>
        public void Display(Object Modal)
        {
            ((MOM._MailItem)momMail).Display(Modal);
        }

        public void PrintOut()
        {
            ((MOM._MailItem)momMail).PrintOut();
        }

        public override void Save()
        {
            ((MOM._MailItem)momMail).Save();
        }

        public override void SaveAs(string Path, Object varType)
        {
            ((MOM._MailItem)momMail).SaveAs(Path, varType);
        }

        public void ShowCategoriesDialog()
        {
            ((MOM._MailItem)momMail).ShowCategoriesDialog();
        }

        /// <summary>
        /// Returns the raw MOM copy, not a MailItem wrapper, unlike Forward, Reply and ReplyAll;
        /// callers must wrap it themselves.
        /// </summary>
        public Object Copy()
        {
            return ((MOM._MailItem)momMail).Copy();
        }

        /// <summary>
        /// Unwraps DestFldr to its MOM folder, so a null DestFldr throws NullReferenceException
        /// before MOM is called. The moved item comes back raw, as with Copy.
        /// </summary>
        public Object Move(MAPIFolder DestFldr)
        {
            return ((MOM._MailItem)momMail).Move(DestFldr.momMAPIFolder);
        }

        /// <summary>
        /// Wraps the new MOM item in a MailItem, so the result can be edited and sent with the same
        /// members as this one; Reply and ReplyAll do likewise.
        /// </summary>
        public MailItem Forward()
        {
            return new MailItem(((MOM._MailItem)momMail).Forward());
        }

        public MailItem Reply()
        {
            return new MailItem(((MOM._MailItem)momMail).Reply());
        }

        public MailItem ReplyAll()
        {
            return new MailItem(((MOM._MailItem)momMail).ReplyAll());
        }

        /// <summary>
        /// Forwards the property tag straight to MOM, while NoteItem overrides this same base
        /// member to throw NotSupportedException instead.
        /// </summary>
        public override Object get_Fields(int PropTag)
        {
            return ((MOM._MailItem)momMail).get_Fields(PropTag);
        }

        public override void set_Fields(int PropTag, Object Value)
        {
            ((MOM._MailItem)momMail).set_Fields(PropTag, Value); 
        }

        

        /// <summary>
        /// Forwards to MOM's GetIDsFromName, whose name differs from this method's. GUID and ID
        /// pass unchanged, and the int MOM returns is the result.
        /// </summary>
        public override int GetIDsFromNames(String GUID, Object ID)
        {
            return ((MOM._MailItem)momMail).GetIDsFromName(GUID, ID);
        }
    }
}
