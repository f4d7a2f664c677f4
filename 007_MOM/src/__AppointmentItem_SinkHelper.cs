/*
 * Receives the appointment item's event calls through the __AppointmentItem interface and forwards
 * each one to the matching public delegate field, doing nothing when that field is null. Code
 * outside this class fills in the delegate fields and m_dwCookie. The class itself only reads the
 * delegates and writes the cookie once, to zero, in its constructor. Arguments pass by ref the
 * whole way through, so a handler that changes cancel, response or an attachment changes the
 * caller's variable too.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    /// <summary>
    /// FHidden marks the type as hidden when a type library is browsed. ClassInterfaceType.None
    /// means no class interface is generated, so COM clients reach this object only through the
    /// interfaces it implements, here __AppointmentItem.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __AppointmentItem_SinkHelper : __AppointmentItem
    {
        /// <summary>
        /// Each event has one public delegate field, and each field starts null. A field may hold a
        /// multicast delegate; then every handler runs in order, and each sees the ref values left
        /// by the one before it.
        /// </summary>
        public __AppointmentItem_onOpenEventHandler m_onOpenDelegate;
        public __AppointmentItem_CustomActionEventHandler m_CustomActionDelegate;
        public __AppointmentItem_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;
        public __AppointmentItem_ForwardEventHandler m_ForwardDelegate;
        public __AppointmentItem_onCloseEventHandler m_onCloseDelegate;
        public __AppointmentItem_PropertyChangeEventHandler m_PropertyChangeDelegate;
        public __AppointmentItem_ReadEventHandler m_ReadDelegate;
        public __AppointmentItem_ReplyEventHandler m_ReplyDelegate;
        public __AppointmentItem_ReplyAllEventHandler m_ReplyAllDelegate;
        public __AppointmentItem_SendEventHandler m_SendDelegate;
        public __AppointmentItem_onWriteEventHandler m_onWriteDelegate;
        public __AppointmentItem_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;
        public __AppointmentItem_AttachmentAddEventHandler m_AttachmentAddDelegate;
        public __AppointmentItem_AttachmentReadEventHandler m_AttachmentReadDelegate;
        public __AppointmentItem_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;
        public __AppointmentItem_BeforeDeleteEventHandler m_BeforeDeleteDelegate;
        /// <summary>
        /// Set to zero by the constructor and never read anywhere in this class.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// If no handler is set, cancel comes back unchanged, so the caller's own value decides the
        /// outcome; for example, false in stays false out.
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
        /// action, response and cancel all pass by reference, so a handler may replace the response
        /// object as well as set cancel.
        /// </summary>
        public void CustomAction(ref object action, ref object response, ref bool cancel)
        {
            if (m_CustomActionDelegate != null)
            {
                m_CustomActionDelegate(ref action, ref response, ref cancel);
                return;
            }
        }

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
        /// Read takes no arguments, so its handler cannot cancel the event or report anything back
        /// through this call.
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
        /// The attachment passes by ref, so a handler that assigns a different Attachment changes
        /// what the caller holds after the call.
        /// </summary>
        public void AttachmentAdd(ref Attachment attachment)
        {
            if (m_AttachmentAddDelegate != null)
            {
                m_AttachmentAddDelegate(ref attachment);
                return;
            }
        }

        public void AttachmentRead(ref Attachment attachment)
        {
            if (m_AttachmentReadDelegate != null)
            {
                m_AttachmentReadDelegate(ref attachment);
                return;
            }
        }

        public void BeforeAttachmentSave(ref Attachment attachment, ref bool cancel)
        {
            if (m_BeforeAttachmentSaveDelegate != null)
            {
                m_BeforeAttachmentSaveDelegate(ref attachment, ref cancel);
                return;
            }
        }

        /// <summary>
        /// Both item and cancel flow back to the caller after the handler runs.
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
        /// Being internal, the constructor lets only code in this assembly create a sink. The
        /// explicit nulls and zero restate the default values the fields would already have.
        /// </summary>
        internal __AppointmentItem_SinkHelper()
        {
            m_dwCookie = 0;
            m_onOpenDelegate = null;
            m_CustomActionDelegate = null;
            m_CustomPropertyChangeDelegate = null;
            m_ForwardDelegate = null;
            m_onCloseDelegate = null;
            m_PropertyChangeDelegate = null;
            m_ReadDelegate = null;
            m_ReplyDelegate = null;
            m_ReplyAllDelegate = null;
            m_SendDelegate = null;
            m_onWriteDelegate = null;
            m_BeforeCheckNamesDelegate = null;
            m_AttachmentAddDelegate = null;
            m_AttachmentReadDelegate = null;
            m_BeforeAttachmentSaveDelegate = null;
            m_BeforeDeleteDelegate = null;
        }
    }
}
