/*
 * Holds one event registration. The provider's add methods create an instance and store the Advise
 * cookie plus exactly one delegate. Its remove methods find an instance by that delegate field and
 * pass the cookie to Unadvise. Every other delegate field stays null.
 */
#pragma warning disable 1591

namespace MOM {
    using Microsoft.Win32;


    internal sealed class __PostItem_SinkHelper {
        
        /// <summary>
        /// Cookie returned by Advise for this helper's connection. It keeps its default of zero
        /// until Advise returns.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Each delegate field below is set only by its matching add method. A null field tells a
        /// remove method to skip the helper.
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
    }
}

#pragma warning restore 1591
