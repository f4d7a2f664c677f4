/*
 * Exposes a MOM note item in the BaseItem shape by forwarding members to the MOM._NoteItem
 * interface of one stored MOM.NoteItem. It follows the mail wrapper's pattern: numeric enum casts,
 * fresh wrappers for Application, Session, Links and ItemProperties, NameSpace.WrapObject for
 * Parent, and raw objects from Copy and Move. The three property-tag members of the base class are
 * not forwarded; each throws NotSupportedException.
 */
using System;



namespace OutlookProvider
{
    public class NoteItem: BaseItem
    {

        private bool disposed = false;

        /// <summary>
        /// Every member casts this field to MOM._NoteItem, so it must hold a MOM.NoteItem whenever
        /// a member runs.
        /// </summary>
        private  MOM.NoteItem momNoteItem;

        /// <summary>
        /// The setter's cast throws InvalidCastException for anything but a MOM.NoteItem, and in
        /// that case the field keeps its old value.
        /// </summary>
        protected override object momObject
        {
            get { return (object)momNoteItem; }
            set { momNoteItem = (MOM.NoteItem)value; }
        }

        internal NoteItem(object obj)
        {
            momNoteItem = (MOM.NoteItem)obj;
        }

        public override string Body
        {
            set { ((MOM._NoteItem)momNoteItem).Body = value; }
            get { return ((MOM._NoteItem)momNoteItem).Body;}
        }

        public string Categories
        {
            set { ((MOM._NoteItem)momNoteItem).Categories = value;  }
            get { return ((MOM._NoteItem)momNoteItem).Categories;}
        }

        /// <summary>
        /// OlNoteColor and MOM.OlNoteColor are matched by underlying number, not by name, in both
        /// directions.
        /// </summary>
        public OlNoteColor Color
        {
            set { ((MOM._NoteItem)momNoteItem).Color = (MOM.OlNoteColor)value; }
            get { return (OlNoteColor)((MOM._NoteItem)momNoteItem).Color;}
        }

        /// <summary>
        /// Height, Left, Top and Width are plain ints passed to MOM unchanged; this wrapper does no
        /// range check.
        /// </summary>
        public int Height
        {
            set { ((MOM._NoteItem)momNoteItem).Height = value; }
            get { return ((MOM._NoteItem)momNoteItem).Height;}
        }

        public int Left
        {
            set { ((MOM._NoteItem)momNoteItem).Left = value;}
            get { return ((MOM._NoteItem)momNoteItem).Left;}
        }

        public string MessageClass
        {
            set { ((MOM._NoteItem)momNoteItem).MessageClass = value; }
            get { return ((MOM._NoteItem)momNoteItem).MessageClass;}
        }

        public int Top
        {
            set { ((MOM._NoteItem)momNoteItem).Top = value; }
            get { return ((MOM._NoteItem)momNoteItem).Top;}
        }

        public int Width
        {
            set { ((MOM._NoteItem)momNoteItem).Width = value;}
            get { return ((MOM._NoteItem)momNoteItem).Width;}
        }

        public OlRemoteStatus MarkForDownload
        {
            set { ((MOM._NoteItem)momNoteItem).MarkForDownload = (MOM.OlRemoteStatus)value; }
            get { return (OlRemoteStatus)((MOM._NoteItem)momNoteItem).MarkForDownload;}
        }


        public Application Application
        {
            get { return new Application(((MOM._NoteItem)momNoteItem).Application); }
        }

        public OlObjectClass Class
        {
            get { return (OlObjectClass)((MOM._NoteItem)momNoteItem).Class; }
        }

        public NameSpace Session
        {
            get { return new NameSpace(((MOM._NoteItem)momNoteItem).Session); }
        }

        public object Parent
        {
            get { return NameSpace.WrapObject(((MOM._NoteItem)momNoteItem).Parent); } 
        }

        public override DateTime CreationTime
        {
            get { return ((MOM._NoteItem)momNoteItem).CreationTime; } 
        }

        public string EntryID
        {
            get { return ((MOM._NoteItem)momNoteItem).EntryID; }
        }

        public object GetInspector
        {
            get { return ((MOM._NoteItem)momNoteItem).GetInspector;}
        }

        public override DateTime LastModificationTime
        {
            get { return ((MOM._NoteItem)momNoteItem).LastModificationTime; }
        }

        public bool Saved
        {
            get { return ((MOM._NoteItem)momNoteItem).Saved; }
        }

        /// <summary>
        /// Typed Int64 here, whereas MailItem.Size is int, so code handling both item types should
        /// not assume one width.
        /// </summary>
        public Int64 Size
        {
            get { return ((MOM._NoteItem)momNoteItem).Size; }
        }

        public override string Subject
        {
            set { }
            get { return ((MOM._NoteItem)momNoteItem).Subject; }
        }

        public Links Links
        {
            get { return new Links(((MOM._NoteItem)momNoteItem).Links); } 
        }

        public OlDownloadState DownloadState
        {
            get { return (OlDownloadState)((MOM._NoteItem)momNoteItem).DownloadState; }
        }


        public ItemProperties ItemProperties
        {
			get { return new ItemProperties(((MOM._NoteItem)momNoteItem).ItemProperties); }
        }

        public bool IsConflict
        {
            get { return ((MOM._NoteItem)momNoteItem).IsConflict; }
        }

        public bool AutoResolvedWinner
        {
            get { return ((MOM._NoteItem)momNoteItem).AutoResolvedWinner;}
        }

        /// <summary>
        /// SaveMode is cast numerically to MOM.OlInspectorClose and passed to MOM's doClose.
        /// </summary>
        public void Close(OlInspectorClose SaveMode)
        {
            ((MOM._NoteItem)momNoteItem).doClose((MOM.OlInspectorClose)SaveMode);
        }

        public void Delete()
        {
            ((MOM._NoteItem)momNoteItem).Delete();
        }

        public void Display(Object Modal)
        {
            ((MOM._NoteItem)momNoteItem).Display(Modal);  
        }

        public void PrintOut()
        {
            ((MOM._NoteItem)momNoteItem).PrintOut();  
        }

        public override void Save()
        {
            ((MOM._NoteItem)momNoteItem).Save();
        }

        public override void SaveAs(string Path, Object varType)   
        {
            ((MOM._NoteItem)momNoteItem).SaveAs(Path, varType);  
        }

        public Object Copy()
        {
            return ((MOM._NoteItem)momNoteItem).Copy(); 
        }

        /// <summary>
        /// DestFldr is unwrapped to its MOM folder, so null throws NullReferenceException before
        /// MOM is called. The moved item is returned raw, not wrapped.
        /// </summary>
        public Object Move(MAPIFolder DestFldr)
        {
            return ((MOM._NoteItem)momNoteItem).Move(DestFldr.momMAPIFolder); 
        }

        /// <summary>
        /// Callers working through the base type must expect NotSupportedException here for notes,
        /// while MailItem forwards the same call to MOM.
        /// </summary>
        public override Object get_Fields(int PropTag)
        {
            throw new NotSupportedException("NoteItem class does not support get_Fields method");
        }

        public override void set_Fields(int PropTag, Object Value)
        {
            throw new NotSupportedException("NoteItem class does not support set_Fields method");
        }

        public override int GetIDsFromNames(String GUID, Object ID)
        {
            throw new NotSupportedException("NoteItem class does not support GetIDsFromNames method");
        }
    }
}
