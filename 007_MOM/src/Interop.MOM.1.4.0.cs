/*
 * Relays post item notifications to managed handlers. __PostItem_SinkHelper implements __PostItem,
 * and each of its sixteen methods checks its matching public delegate field: if a handler is set,
 * it calls it with the same arguments; otherwise it returns without effect. The constructor starts
 * every delegate as null and the cookie at zero, so events are dropped until code holding an
 * instance assigns handlers. The class attributes hide it in type-library listings and give it no
 * class interface, so COM sees only __PostItem.
 */
namespace MOM {
    
    
    /// <summary>
    /// Event sink helper for __PostItem.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __PostItem_SinkHelper : __PostItem {
        
        /// <summary>
        /// Each delegate field holds one handler reference. Assigning the field replaces any
        /// earlier handler unless the caller combines delegates first, and a null field makes the
        /// matching method do nothing.
        /// </summary>
        public __PostItem_onOpenEventHandler m_onOpenDelegate;
        
        public __PostItem_CustomActionEventHandler m_CustomActionDelegate;
        
        public __PostItem_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;
        
        public __PostItem_ForwardEventHandler m_ForwardDelegate;
        
        public __PostItem_onCloseEventHandler m_onCloseDelegate;
        
        public __PostItem_PropertyChangeEventHandler m_PropertyChangeDelegate;
        
        public __PostItem_ReadEventHandler m_ReadDelegate;
        
        public __PostItem_ReplyEventHandler m_ReplyDelegate;
        
        public __PostItem_ReplyAllEventHandler m_ReplyAllDelegate;
        
        public __PostItem_SendEventHandler m_SendDelegate;
        
        public __PostItem_onWriteEventHandler m_onWriteDelegate;
        
        public __PostItem_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;
        
        public __PostItem_AttachmentAddEventHandler m_AttachmentAddDelegate;
        
        public __PostItem_AttachmentReadEventHandler m_AttachmentReadDelegate;
        
        public __PostItem_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;
        
        public __PostItem_BeforeDeleteEventHandler m_BeforeDeleteDelegate;
        
        /// <summary>
        /// The constructor sets this public integer to zero. Its value has no effect on how events
        /// are relayed here.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Because cancel is passed by ref, a handler can set it to true, and the caller sees that
        /// value after return. With no handler, cancel keeps the value it came in with.
        /// </summary>
        public void onOpen(ref bool cancel) {
            if ((this.m_onOpenDelegate != null)) {
                this.m_onOpenDelegate(ref cancel);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// All three arguments are ref, so a handler can replace the action or response object as
        /// well as set cancel. The caller receives whatever the handler left in them.
        /// </summary>
        public void CustomAction(ref object action, ref object response, ref bool cancel) {
            if ((this.m_CustomActionDelegate != null)) {
                this.m_CustomActionDelegate(ref action, ref response, ref cancel);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// The name arrives by ref, so a handler could reassign it. When no handler is set, it is
        /// left as passed.
        /// </summary>
        public void CustomPropertyChange(ref string name) {
            if ((this.m_CustomPropertyChangeDelegate != null)) {
                this.m_CustomPropertyChangeDelegate(ref name);
            }
            else {
                return;
            }
        }
        
        public void Forward(ref object forward, ref bool cancel) {
            if ((this.m_ForwardDelegate != null)) {
                this.m_ForwardDelegate(ref forward, ref cancel);
            }
            else {
                return;
            }
        }
        
        public void onClose(ref bool cancel) {
            if ((this.m_onCloseDelegate != null)) {
                this.m_onCloseDelegate(ref cancel);
            }
            else {
                return;
            }
        }
        
        public void PropertyChange(ref string name) {
            if ((this.m_PropertyChangeDelegate != null)) {
                this.m_PropertyChangeDelegate(ref name);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// Read passes no arguments, so the handler learns only that the event fired.
        /// </summary>
        public void Read() {
            if ((this.m_ReadDelegate != null)) {
                this.m_ReadDelegate();
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// Reply and ReplyAll have the same shape. Both the response object and the cancel flag are
        /// ref, so a handler can inspect or swap the response and also veto the action.
        /// </summary>
        public void Reply(ref object response, ref bool cancel) {
            if ((this.m_ReplyDelegate != null)) {
                this.m_ReplyDelegate(ref response, ref cancel);
            }
            else {
                return;
            }
        }
        
        public void ReplyAll(ref object response, ref bool cancel) {
            if ((this.m_ReplyAllDelegate != null)) {
                this.m_ReplyAllDelegate(ref response, ref cancel);
            }
            else {
                return;
            }
        }
        
        public void Send(ref bool cancel) {
            if ((this.m_SendDelegate != null)) {
                this.m_SendDelegate(ref cancel);
            }
            else {
                return;
            }
        }
        
        public void onWrite(ref bool cancel) {
            if ((this.m_onWriteDelegate != null)) {
                this.m_onWriteDelegate(ref cancel);
            }
            else {
                return;
            }
        }
        
        public void BeforeCheckNames(ref bool cancel) {
            if ((this.m_BeforeCheckNamesDelegate != null)) {
                this.m_BeforeCheckNamesDelegate(ref cancel);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// The attachment events pass the Attachment by ref. Of the three, only
        /// BeforeAttachmentSave also offers a cancel flag.
        /// </summary>
        public void AttachmentAdd(ref Attachment attachment) {
            if ((this.m_AttachmentAddDelegate != null)) {
                this.m_AttachmentAddDelegate(ref attachment);
            }
            else {
                return;
            }
        }
        
        public void AttachmentRead(ref Attachment attachment) {
            if ((this.m_AttachmentReadDelegate != null)) {
                this.m_AttachmentReadDelegate(ref attachment);
            }
            else {
                return;
            }
        }
        
        public void BeforeAttachmentSave(ref Attachment attachment, ref bool cancel) {
            if ((this.m_BeforeAttachmentSaveDelegate != null)) {
                this.m_BeforeAttachmentSaveDelegate(ref attachment, ref cancel);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// The item is typed as object, so a handler must cast it itself. Setting cancel to true
        /// reports a request to stop the delete back to the caller.
        /// </summary>
        public void BeforeDelete(ref object item, ref bool cancel) {
            if ((this.m_BeforeDeleteDelegate != null)) {
                this.m_BeforeDeleteDelegate(ref item, ref cancel);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// Because the constructor is internal, only code in the same assembly can create this
        /// helper.
        /// </summary>
        internal __PostItem_SinkHelper() {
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
