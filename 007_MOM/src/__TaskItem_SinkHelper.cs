/*
 * Receives sixteen kinds of notifications through the __TaskItem methods and hands each one to the
 * public delegate field with the matching name, so callers subscribe by assigning or combining
 * delegates on those fields. Each interface method checks its own field and, when it is set,
 * invokes it with the same arguments by reference, so a handler can overwrite values such as
 * cancel or response and the caller sees the new values. A method whose field is null returns at
 * once and leaves its arguments unchanged. The constructor is internal, so only code in the same
 * assembly can create an instance.
 */
namespace MOM {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ClassInterfaceType.None stops a class interface from being generated, so COM clients reach
    /// the object only through the interfaces it implements, here __TaskItem, and FHidden marks the
    /// type as hidden in the type library.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class __TaskItem_SinkHelper : __TaskItem {
        
        /// <summary>
        /// Any of these fields may hold a multicast delegate, and because the parameters are by
        /// ref, each subscriber sees the values left by the one before it, and the last written
        /// values go back to the caller.
        /// </summary>
        public __TaskItem_onOpenEventHandler m_onOpenDelegate;
        
        public __TaskItem_CustomActionEventHandler m_CustomActionDelegate;
        
        public __TaskItem_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;
        
        public __TaskItem_ForwardEventHandler m_ForwardDelegate;
        
        public __TaskItem_onCloseEventHandler m_onCloseDelegate;
        
        public __TaskItem_PropertyChangeEventHandler m_PropertyChangeDelegate;
        
        public __TaskItem_ReadEventHandler m_ReadDelegate;
        
        public __TaskItem_ReplyEventHandler m_ReplyDelegate;
        
        public __TaskItem_ReplyAllEventHandler m_ReplyAllDelegate;
        
        public __TaskItem_SendEventHandler m_SendDelegate;
        
        public __TaskItem_onWriteEventHandler m_onWriteDelegate;
        
        public __TaskItem_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;
        
        public __TaskItem_AttachmentAddEventHandler m_AttachmentAddDelegate;
        
        public __TaskItem_AttachmentReadEventHandler m_AttachmentReadDelegate;
        
        public __TaskItem_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;
        
        public __TaskItem_BeforeDeleteEventHandler m_BeforeDeleteDelegate;
        
        /// <summary>
        /// In this class only the constructor writes this value, and nothing here reads it.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// If a handler sets cancel to true, the caller sees true after the call returns. With no
        /// handler, cancel comes back exactly as it was passed in, so false stays false.
        /// </summary>
        public void onOpen(ref bool cancel) {
            if ((this.m_onOpenDelegate != null)) {
                this.m_onOpenDelegate(ref cancel);
            }
        }
        
        /// <summary>
        /// Both response and cancel can be written by the handler, so one subscriber can supply a
        /// response object and also set cancel.
        /// </summary>
        public void CustomAction(ref object action, ref object response, ref bool cancel) {
            if ((this.m_CustomActionDelegate != null)) {
                this.m_CustomActionDelegate(ref action, ref response, ref cancel);
            }
        }
        
        public void CustomPropertyChange(ref string name) {
            if ((this.m_CustomPropertyChangeDelegate != null)) {
                this.m_CustomPropertyChangeDelegate(ref name);
            }
        }
        
        public void Forward(ref object forward, ref bool cancel) {
            if ((this.m_ForwardDelegate != null)) {
                this.m_ForwardDelegate(ref forward, ref cancel);
            }
        }
        
        public void onClose(ref bool cancel) {
            if ((this.m_onCloseDelegate != null)) {
                this.m_onCloseDelegate(ref cancel);
            }
        }
        
        public void PropertyChange(ref string name) {
            if ((this.m_PropertyChangeDelegate != null)) {
                this.m_PropertyChangeDelegate(ref name);
            }
        }
        
        /// <summary>
        /// Read takes no arguments, so a handler here can observe the call but cannot send a result
        /// back.
        /// </summary>
        public void Read() {
            if ((this.m_ReadDelegate != null)) {
                this.m_ReadDelegate();
            }
        }
        
        public void Reply(ref object response, ref bool cancel) {
            if ((this.m_ReplyDelegate != null)) {
                this.m_ReplyDelegate(ref response, ref cancel);
            }
        }
        
        public void ReplyAll(ref object response, ref bool cancel) {
            if ((this.m_ReplyAllDelegate != null)) {
                this.m_ReplyAllDelegate(ref response, ref cancel);
            }
        }
        
        public void Send(ref bool cancel) {
            if ((this.m_SendDelegate != null)) {
                this.m_SendDelegate(ref cancel);
            }
        }
        
        public void onWrite(ref bool cancel) {
            if ((this.m_onWriteDelegate != null)) {
                this.m_onWriteDelegate(ref cancel);
            }
        }
        
        public void BeforeCheckNames(ref bool cancel) {
            if ((this.m_BeforeCheckNamesDelegate != null)) {
                this.m_BeforeCheckNamesDelegate(ref cancel);
            }
        }
        
        /// <summary>
        /// The attachment reference itself is passed by ref, so if a handler assigns a different
        /// object to it, the caller gets that object back.
        /// </summary>
        public void AttachmentAdd(ref Attachment attachment) {
            if ((this.m_AttachmentAddDelegate != null)) {
                this.m_AttachmentAddDelegate(ref attachment);
            }
        }
        
        public void AttachmentRead(ref Attachment attachment) {
            if ((this.m_AttachmentReadDelegate != null)) {
                this.m_AttachmentReadDelegate(ref attachment);
            }
        }
        
        public void BeforeAttachmentSave(ref Attachment attachment, ref bool cancel) {
            if ((this.m_BeforeAttachmentSaveDelegate != null)) {
                this.m_BeforeAttachmentSaveDelegate(ref attachment, ref cancel);
            }
        }
        
        /// <summary>
        /// The handler receives the item together with cancel, and the value it leaves in cancel is
        /// the answer the caller reads.
        /// </summary>
        public void BeforeDelete(ref object item, ref bool cancel) {
            if ((this.m_BeforeDeleteDelegate != null)) {
                this.m_BeforeDeleteDelegate(ref item, ref cancel);
            }
        }
        
        /// <summary>
        /// The explicit null and zero assignments repeat the runtime's field defaults, so the
        /// object always starts with no subscribers.
        /// </summary>
        internal __TaskItem_SinkHelper() {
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
