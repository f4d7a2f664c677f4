/*
 * Relays events from a COM distribution-list item to .NET handlers by implementing the
 * __DistListItem interface, one method per event. Each interface method checks its matching public
 * delegate field and, when one is set, invokes it with the same arguments passed by reference.
 * When the field is null, the event is ignored and the caller's arguments are left as they were.
 * The integer cookie field is shared state, but this class itself only sets it to zero.
 */
namespace MOM
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FHidden keeps the type out of type-library browsing, and ClassInterfaceType.None stops a
    /// class interface being generated, so COM sees the object only through the interfaces it
    /// implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class __DistListItem_SinkHelper : __DistListItem
    {
        
        /// <summary>
        /// Each public delegate field backs exactly one interface method of the same event name.
        /// Null means no subscriber. Because delegates can be combined, one field may hold several
        /// handlers, which then run in order.
        /// </summary>
        public __DistListItem_onOpenEventHandler m_onOpenDelegate;
        
        public __DistListItem_CustomActionEventHandler m_CustomActionDelegate;
        
        public __DistListItem_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;
        
        public __DistListItem_ForwardEventHandler m_ForwardDelegate;
        
        public __DistListItem_onCloseEventHandler m_onCloseDelegate;
        
        public __DistListItem_PropertyChangeEventHandler m_PropertyChangeDelegate;
        
        public __DistListItem_ReadEventHandler m_ReadDelegate;
        
        public __DistListItem_ReplyEventHandler m_ReplyDelegate;
        
        public __DistListItem_ReplyAllEventHandler m_ReplyAllDelegate;
        
        public __DistListItem_SendEventHandler m_SendDelegate;
        
        public __DistListItem_onWriteEventHandler m_onWriteDelegate;
        
        public __DistListItem_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;
        
        public __DistListItem_AttachmentAddEventHandler m_AttachmentAddDelegate;
        
        public __DistListItem_AttachmentReadEventHandler m_AttachmentReadDelegate;
        
        public __DistListItem_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;
        
        public __DistListItem_BeforeDeleteEventHandler m_BeforeDeleteDelegate;
        
        /// <summary>
        /// The constructor starts this at zero. No method in this class reads or changes it, so any
        /// other value must be written from outside.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Cancel is passed by reference so a handler can set it to true and the caller sees the
        /// change. With combined handlers, each one sees the value left by the one before, and the
        /// last write wins.
        /// </summary>
        public void onOpen(ref bool Cancel)
        {
            if ((this.m_onOpenDelegate != null))
            {
                this.m_onOpenDelegate(ref Cancel);
                return;
            }
        }
        
        /// <summary>
        /// Action, Item and Cancel all flow back to the caller by reference. A handler that
        /// replaces Action or Item changes the caller's variables, not just a local copy.
        /// </summary>
        public void CustomAction(ref object Action, ref object Item, ref bool Cancel)
        {
            if ((this.m_CustomActionDelegate != null))
            {
                this.m_CustomActionDelegate(ref Action, ref Item, ref Cancel);
                return;
            }
        }
        
        /// <summary>
        /// Name is passed by reference like the other arguments, so a handler could assign a
        /// different string and the caller would receive it.
        /// </summary>
        public void CustomPropertyChange(ref string Name)
        {
            if ((this.m_CustomPropertyChangeDelegate != null))
            {
                this.m_CustomPropertyChangeDelegate(ref Name);
                return;
            }
        }
        
        public void Forward(ref object Forward, ref bool Cancel)
        {
            if ((this.m_ForwardDelegate != null))
            {
                this.m_ForwardDelegate(ref Forward, ref Cancel);
                return;
            }
        }
        
        public void onClose(ref bool Cancel)
        {
            if ((this.m_onCloseDelegate != null))
            {
                this.m_onCloseDelegate(ref Cancel);
                return;
            }
        }
        
        public void PropertyChange(ref string Name)
        {
            if ((this.m_PropertyChangeDelegate != null))
            {
                this.m_PropertyChangeDelegate(ref Name);
                return;
            }
        }
        
        /// <summary>
        /// This is the only event here with no arguments, so a handler can neither cancel it nor
        /// pass anything back.
        /// </summary>
        public void Read()
        {
            if ((this.m_ReadDelegate != null))
            {
                this.m_ReadDelegate();
                return;
            }
        }
        
        public void Reply(ref object Response, ref bool Cancel)
        {
            if ((this.m_ReplyDelegate != null))
            {
                this.m_ReplyDelegate(ref Response, ref Cancel);
                return;
            }
        }
        
        public void ReplyAll(ref object Response, ref bool Cancel)
        {
            if ((this.m_ReplyAllDelegate != null))
            {
                this.m_ReplyAllDelegate(ref Response, ref Cancel);
                return;
            }
        }
        
        public void Send(ref bool Cancel)
        {
            if ((this.m_SendDelegate != null))
            {
                this.m_SendDelegate(ref Cancel);
                return;
            }
        }
        
        public void onWrite(ref bool Cancel)
        {
            if ((this.m_onWriteDelegate != null))
            {
                this.m_onWriteDelegate(ref Cancel);
                return;
            }
        }
        
        public void BeforeCheckNames(ref bool Cancel)
        {
            if ((this.m_BeforeCheckNamesDelegate != null))
            {
                this.m_BeforeCheckNamesDelegate(ref Cancel);
                return;
            }
        }
        
        /// <summary>
        /// The Attachment argument goes to the handler by reference. With no handler set, the
        /// method does nothing and the caller's attachment reference stays the same.
        /// </summary>
        public void AttachmentAdd(ref Attachment Attachment)
        {
            if ((this.m_AttachmentAddDelegate != null))
            {
                this.m_AttachmentAddDelegate(ref Attachment);
                return;
            }
        }
        
        public void AttachmentRead(ref Attachment Attachment)
        {
            if ((this.m_AttachmentReadDelegate != null))
            {
                this.m_AttachmentReadDelegate(ref Attachment);
                return;
            }
        }
        
        /// <summary>
        /// Both the attachment and the Cancel flag come back through the reference parameters, so a
        /// handler can change either one before the caller continues.
        /// </summary>
        public void BeforeAttachmentSave(ref Attachment Attachment, ref bool Cancel)
        {
            if ((this.m_BeforeAttachmentSaveDelegate != null))
            {
                this.m_BeforeAttachmentSaveDelegate(ref Attachment, ref Cancel);
                return;
            }
        }
        
        /// <summary>
        /// When no delegate is set, Cancel keeps whatever value the caller passed in, so the
        /// caller's own default decides the outcome.
        /// </summary>
        public void BeforeDelete(ref object Item, ref bool Cancel)
        {
            if ((this.m_BeforeDeleteDelegate != null))
            {
                this.m_BeforeDeleteDelegate(ref Item, ref Cancel);
                return;
            }
        }
        
        /// <summary>
        /// Being internal, the helper can only be created from inside this assembly. The
        /// assignments restore the defaults the runtime already gives: a zero cookie and no handler
        /// on any event.
        /// </summary>
        internal __DistListItem_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_onOpenDelegate = null;
            this.m_CustomActionDelegate = null;
            this.m_CustomPropertyChangeDelegate = null;
            this.m_ForwardDelegate = null;
            this.m_onCloseDelegate = null;
            this.m_PropertyChangeDelegate = null;
            this.m_ReadDelegate = null;
            this.m_ReplyDelegate = null;
            this.m_ReplyAllDelegate = null;
            this.m_SendDelegate = null;
            this.m_onWriteDelegate = null;
            this.m_BeforeCheckNamesDelegate = null;
            this.m_AttachmentAddDelegate = null;
            this.m_AttachmentReadDelegate = null;
            this.m_BeforeAttachmentSaveDelegate = null;
            this.m_BeforeDeleteDelegate = null;
        }
    }
}
