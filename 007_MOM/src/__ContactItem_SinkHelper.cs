/*
 * Receives item events through the __ContactItem interface and passes each one to a matching
 * public delegate field, so managed code can react to them. Each event method checks only its own
 * field. When that field is null, the method returns without touching any argument. All arguments
 * are passed by ref, so a handler that writes to cancel, response or name changes the variable the
 * caller sees once the call returns.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    /// <summary>
    /// ClassInterfaceType.None stops COM from getting an automatic class interface, so callers
    /// reach the object only through the interfaces it implements. FHidden marks the type as hidden
    /// in a type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __ContactItem_SinkHelper : __ContactItem
    {
        /// <summary>
        /// The constructor sets this public field to zero, and no method in this class reads or
        /// changes it afterwards, so any other value is written by code outside the class.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// A handler can set cancel, and because cancel is passed by ref, the caller sees whatever
        /// value the handler leaves. If m_onOpenDelegate combines several handlers, they run in
        /// order, and each sees the cancel value left by the one before.
        /// </summary>
        public void onOpen(ref bool cancel)
        {
            if (this.m_onOpenDelegate != null)
            {
                this.m_onOpenDelegate(ref cancel);
                return;
            }
        }

        /// <summary>
        /// action, response and cancel all flow back to the caller, so a handler may replace
        /// response with any object and the caller receives it.
        /// </summary>
        public void CustomAction(ref object action, ref object response, ref bool cancel)
        {
            if (this.m_CustomActionDelegate != null)
            {
                this.m_CustomActionDelegate(ref action, ref response, ref cancel);
                return;
            }
        }

        public void CustomPropertyChange(ref string name)
        {
            if (this.m_CustomPropertyChangeDelegate != null)
            {
                this.m_CustomPropertyChangeDelegate(ref name);
                return;
            }
        }

        public void Forward(ref object forward, ref bool cancel)
        {
            if (this.m_ForwardDelegate != null)
            {
                this.m_ForwardDelegate(ref forward, ref cancel);
                return;
            }
        }

        public void onClose(ref bool cancel)
        {
            if (this.m_onCloseDelegate != null)
            {
                this.m_onCloseDelegate(ref cancel);
                return;
            }
        }

        public void PropertyChange(ref string name)
        {
            if (this.m_PropertyChangeDelegate != null)
            {
                this.m_PropertyChangeDelegate(ref name);
                return;
            }
        }

        /// <summary>
        /// Read has no arguments, so a handler cannot report anything back through this call.
        /// </summary>
        public void Read()
        {
            if (this.m_ReadDelegate != null)
            {
                this.m_ReadDelegate();
                return;
            }
        }

        public void Reply(ref object response, ref bool cancel)
        {
            if (this.m_ReplyDelegate != null)
            {
                this.m_ReplyDelegate(ref response, ref cancel);
                return;
            }
        }

        public void ReplyAll(ref object response, ref bool cancel)
        {
            if (this.m_ReplyAllDelegate != null)
            {
                this.m_ReplyAllDelegate(ref response, ref cancel);
                return;
            }
        }

        /// <summary>
        /// Example: a Send handler that sets cancel to true leaves true in the caller's variable.
        /// With no handler, a caller that passed false still holds false.
        /// </summary>
        public void Send(ref bool cancel)
        {
            if (this.m_SendDelegate != null)
            {
                this.m_SendDelegate(ref cancel);
                return;
            }
        }

        public void onWrite(ref bool cancel)
        {
            if (this.m_onWriteDelegate != null)
            {
                this.m_onWriteDelegate(ref cancel);
                return;
            }
        }

        public void BeforeCheckNames(ref bool cancel)
        {
            if (this.m_BeforeCheckNamesDelegate != null)
            {
                this.m_BeforeCheckNamesDelegate(ref cancel);
                return;
            }
        }

        /// <summary>
        /// The Attachment reference itself is passed by ref, so a handler may swap it for another
        /// Attachment and the caller then holds that one.
        /// </summary>
        public void AttachmentAdd(ref Attachment attachment)
        {
            if (this.m_AttachmentAddDelegate != null)
            {
                this.m_AttachmentAddDelegate(ref attachment);
                return;
            }
        }

        public void AttachmentRead(ref Attachment attachment)
        {
            if (this.m_AttachmentReadDelegate != null)
            {
                this.m_AttachmentReadDelegate(ref attachment);
                return;
            }
        }

        public void BeforeAttachmentSave(ref Attachment attachment, ref bool cancel)
        {
            if (this.m_BeforeAttachmentSaveDelegate != null)
            {
                this.m_BeforeAttachmentSaveDelegate(ref attachment, ref cancel);
                return;
            }
        }

        /// <summary>
        /// item is also passed by ref, so a handler that reassigns it changes the object the caller
        /// holds after the call.
        /// </summary>
        public void BeforeDelete(ref object item, ref bool cancel)
        {
            if (this.m_BeforeDeleteDelegate != null)
            {
                this.m_BeforeDeleteDelegate(ref item, ref cancel);
                return;
            }
        }
        /// <summary>
        /// The constructor is internal, so only code in the same assembly can create the helper.
        /// Every delegate starts as null, so each event is ignored until a handler is assigned to
        /// its field.
        /// </summary>
        internal __ContactItem_SinkHelper()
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

        /// <summary>
        /// These fields are public so outside code can assign or combine handlers on them directly.
        /// A null field makes its event method do nothing.
        /// </summary>
        public __ContactItem_onOpenEventHandler m_onOpenDelegate;

        public __ContactItem_CustomActionEventHandler m_CustomActionDelegate;

        public __ContactItem_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;

        public __ContactItem_ForwardEventHandler m_ForwardDelegate;

        public __ContactItem_onCloseEventHandler m_onCloseDelegate;

        public __ContactItem_PropertyChangeEventHandler m_PropertyChangeDelegate;

        public __ContactItem_ReadEventHandler m_ReadDelegate;

        public __ContactItem_ReplyEventHandler m_ReplyDelegate;

        public __ContactItem_ReplyAllEventHandler m_ReplyAllDelegate;

        public __ContactItem_SendEventHandler m_SendDelegate;

        public __ContactItem_onWriteEventHandler m_onWriteDelegate;

        public __ContactItem_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;

        public __ContactItem_AttachmentAddEventHandler m_AttachmentAddDelegate;

        public __ContactItem_AttachmentReadEventHandler m_AttachmentReadDelegate;

        public __ContactItem_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;

        public __ContactItem_BeforeDeleteEventHandler m_BeforeDeleteDelegate;
    }
}
