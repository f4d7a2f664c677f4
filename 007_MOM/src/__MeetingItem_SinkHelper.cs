/*
 * Receives events raised on a meeting item by implementing the __MeetingItem interface and passing
 * each call on to a matching public delegate field. Each event method checks its own field and
 * calls the delegate when one is set. When the field is null the call does nothing, so ref
 * arguments go back to the caller unchanged. Code that holds an instance assigns the delegate
 * fields it needs, and a field left null makes its event a no-op.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM sees
    /// only the interfaces the class implements. FHidden marks the type as hidden from type library
    /// browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __MeetingItem_SinkHelper : MOM.__MeetingItem
    {
        /// <summary>
        /// Each delegate field belongs to one event method, and a null field turns that method into
        /// a no-op. The fields are public so the code that owns the sink can set or clear them
        /// directly.
        /// </summary>
        public MOM.__MeetingItem_onOpenEventHandler m_onOpenDelegate;
        public MOM.__MeetingItem_CustomActionEventHandler m_CustomActionDelegate;
        public MOM.__MeetingItem_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;
        public MOM.__MeetingItem_ForwardEventHandler m_ForwardDelegate;
        public MOM.__MeetingItem_onCloseEventHandler m_onCloseDelegate;
        public MOM.__MeetingItem_PropertyChangeEventHandler m_PropertyChangeDelegate;
        public MOM.__MeetingItem_ReadEventHandler m_ReadDelegate;
        public MOM.__MeetingItem_ReplyEventHandler m_ReplyDelegate;
        public MOM.__MeetingItem_ReplyAllEventHandler m_ReplyAllDelegate;
        public MOM.__MeetingItem_SendEventHandler m_SendDelegate;
        public MOM.__MeetingItem_onWriteEventHandler m_onWriteDelegate;
        public MOM.__MeetingItem_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;
        public MOM.__MeetingItem_AttachmentAddEventHandler m_AttachmentAddDelegate;
        public MOM.__MeetingItem_AttachmentReadEventHandler m_AttachmentReadDelegate;
        public MOM.__MeetingItem_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;
        public MOM.__MeetingItem_BeforeDeleteEventHandler m_BeforeDeleteDelegate;

        /// <summary>
        /// An int that the constructor sets to zero and that nothing in this class reads or changes
        /// afterwards.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Because cancel is passed by ref, a handler that sets it to true sends that value back to
        /// the code raising the event. With no handler, cancel keeps whatever value the caller
        /// passed in. The other events with a cancel argument work the same way.
        /// </summary>
        public void onOpen(ref bool cancel)
        {
            if (m_onOpenDelegate != null)
            {
                m_onOpenDelegate(ref cancel);
                return;
            }
        }

        /// <summary>
        /// All three arguments are forwarded by ref, so the handler can replace action or response,
        /// and the caller sees those new values after the call returns.
        /// </summary>
        public void CustomAction(ref object action, ref object response, ref bool cancel)
        {
            if (m_CustomActionDelegate != null)
            {
                m_CustomActionDelegate(ref action, ref response, ref cancel);
                return;
            }
        }

        /// <summary>
        /// The handler receives the changed property name by ref and may overwrite it before
        /// control returns.
        /// </summary>
        public void CustomPropertyChange(ref string name)
        {
            if (m_CustomPropertyChangeDelegate != null)
            {
                m_CustomPropertyChangeDelegate(ref name);
                return;
            }
        }

        public void Forward(ref object forward, ref bool cancel)
        {
            if (m_ForwardDelegate != null)
            {
                m_ForwardDelegate(ref forward, ref cancel);
                return;
            }
        }

        public void onClose(ref bool cancel)
        {
            if (m_onCloseDelegate != null)
            {
                m_onCloseDelegate(ref cancel);
                return;
            }
        }

        public void PropertyChange(ref string name)
        {
            if (m_PropertyChangeDelegate != null)
            {
                m_PropertyChangeDelegate(ref name);
                return;
            }
        }

        /// <summary>
        /// Read takes no arguments, so it only announces the event and has no way to pass a result
        /// back.
        /// </summary>
        public void Read()
        {
            if (m_ReadDelegate != null)
            {
                m_ReadDelegate();
                return;
            }
        }

        public void Reply(ref object response, ref bool cancel)
        {
            if (m_ReplyDelegate != null)
            {
                m_ReplyDelegate(ref response, ref cancel);
                return;
            }
        }

        public void ReplyAll(ref object response, ref bool cancel)
        {
            if (m_ReplyAllDelegate != null)
            {
                m_ReplyAllDelegate(ref response, ref cancel);
                return;
            }
        }

        public void Send(ref bool cancel)
        {
            if (m_SendDelegate != null)
            {
                m_SendDelegate(ref cancel);
                return;
            }
        }

        public void onWrite(ref bool cancel)
        {
            if (m_onWriteDelegate != null)
            {
                m_onWriteDelegate(ref cancel);
                return;
            }
        }

        public void BeforeCheckNames(ref bool cancel)
        {
            if (m_BeforeCheckNamesDelegate != null)
            {
                m_BeforeCheckNamesDelegate(ref cancel);
                return;
            }
        }

        /// <summary>
        /// The attachment reference is passed by ref, so a handler that assigns a different
        /// Attachment changes what the caller holds afterwards.
        /// </summary>
        public void AttachmentAdd(ref MOM.Attachment attachment)
        {
            if (m_AttachmentAddDelegate != null)
            {
                m_AttachmentAddDelegate(ref attachment);
                return;
            }
        }

        public void AttachmentRead(ref MOM.Attachment attachment)
        {
            if (m_AttachmentReadDelegate != null)
            {
                m_AttachmentReadDelegate(ref attachment);
                return;
            }
        }

        /// <summary>
        /// The handler can both swap the attachment reference and set cancel, and the caller sees
        /// both changes.
        /// </summary>
        public void BeforeAttachmentSave(ref MOM.Attachment attachment, ref bool cancel)
        {
            if (m_BeforeAttachmentSaveDelegate != null)
            {
                m_BeforeAttachmentSaveDelegate(ref attachment, ref cancel);
                return;
            }
        }

        /// <summary>
        /// The item arrives as a plain object by ref, so the handler must cast it itself before
        /// using it as a particular type.
        /// </summary>
        public void BeforeDelete(ref object item, ref bool cancel)
        {
            if (m_BeforeDeleteDelegate != null)
            {
                m_BeforeDeleteDelegate(ref item, ref cancel);
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in the same assembly can create a sink. Every delegate starts as
        /// null, so no event does anything until a handler is assigned.
        /// </summary>
        internal __MeetingItem_SinkHelper()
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
