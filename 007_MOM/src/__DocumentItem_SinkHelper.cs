/*
 * Implements the __DocumentItem event interface by forwarding each event method to the delegate
 * stored in its matching public field, and does nothing when that field is null. Code in the same
 * assembly creates the object and assigns the delegates it wants to receive. Every argument is
 * passed by ref, so a handler can overwrite the caller's variable, such as a bool flag, and the
 * caller reads the new value once the method returns.
 */
namespace MOM
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// ClassInterfaceType.None stops COM from generating a class interface, so COM clients see only
    /// the interfaces the class implements. FHidden keeps the type out of type library browsers.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class __DocumentItem_SinkHelper : __DocumentItem
    {
        /// <summary>
        /// The constructor is internal, so only this assembly can create the object. Every handler
        /// field starts null, so each event method does nothing until a delegate is assigned.
        /// </summary>
        internal __DocumentItem_SinkHelper()
        {
            // The cookie starts at zero, and no method in this class reads or changes it
            // afterwards.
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

        public void AttachmentAdd(ref Attachment a)
        {
            // An unassigned handler means the event is dropped. Without this check, invoking a
            // null delegate would throw a NullReferenceException.
            if (m_AttachmentAddDelegate != null)
            {
                // Because a is passed by ref, if the handler assigns a different Attachment to a,
                // the caller's variable holds that new reference.
                m_AttachmentAddDelegate.Invoke(ref a);
            }
        }

        public void AttachmentRead(ref Attachment a)
        {
            if (m_AttachmentReadDelegate != null)
            {
                m_AttachmentReadDelegate.Invoke(ref a);
            }
        }

        /// <summary>
        /// Both arguments go by ref. If the handler sets b to true, the caller's bool is true after
        /// this call returns.
        /// </summary>
        public void BeforeAttachmentSave(ref Attachment a, ref bool b)
        {
            if (m_BeforeAttachmentSaveDelegate != null)
            {
                m_BeforeAttachmentSaveDelegate.Invoke(ref a, ref b);
            }
        }

        public void BeforeCheckNames(ref bool a)
        {
            if (m_BeforeCheckNamesDelegate != null)
            {
                m_BeforeCheckNamesDelegate.Invoke(ref a);
            }
        }

        /// <summary>
        /// Both arguments pass through unchanged by this method. Any change the handler makes to a
        /// or b reaches the caller.
        /// </summary>
        public void BeforeDelete(ref object a, ref bool b)
        {
            if (m_BeforeDeleteDelegate != null)
            {
                m_BeforeDeleteDelegate.Invoke(ref a, ref b);
            }
        }

        /// <summary>
        /// All three ref arguments go to the delegate in the same order they arrive.
        /// </summary>
        public void CustomAction(ref object a, ref object b, ref bool c)
        {
            if (m_CustomActionDelegate != null)
            {
                m_CustomActionDelegate.Invoke(ref a, ref b, ref c);
            }
        }

        public void CustomPropertyChange(ref string a)
        {
            if (m_CustomPropertyChangeDelegate != null)
            {
                m_CustomPropertyChangeDelegate.Invoke(ref a);
            }
        }

        public void Forward(ref object a, ref bool b)
        {
            if (m_ForwardDelegate != null)
            {
                m_ForwardDelegate.Invoke(ref a, ref b);
            }
        }

        public void onClose(ref bool a)
        {
            if (m_onCloseDelegate != null)
            {
                m_onCloseDelegate.Invoke(ref a);
            }
        }

        public void onOpen(ref bool a)
        {
            if (m_onOpenDelegate != null)
            {
                m_onOpenDelegate.Invoke(ref a);
            }
        }

        public void onWrite(ref bool a)
        {
            if (m_onWriteDelegate != null)
            {
                m_onWriteDelegate.Invoke(ref a);
            }
        }

        public void PropertyChange(ref string a)
        {
            if (m_PropertyChangeDelegate != null)
            {
                m_PropertyChangeDelegate.Invoke(ref a);
            }
        }

        /// <summary>
        /// Read is the one event with no arguments, so nothing flows back to the caller.
        /// </summary>
        public void Read()
        {
            if (m_ReadDelegate != null)
            {
                m_ReadDelegate.Invoke();
            }
        }

        public void Reply(ref object a, ref bool b)
        {
            if (m_ReplyDelegate != null)
            {
                m_ReplyDelegate.Invoke(ref a, ref b);
            }
        }

        public void ReplyAll(ref object a, ref bool b)
        {
            if (m_ReplyAllDelegate != null)
            {
                m_ReplyAllDelegate.Invoke(ref a, ref b);
            }
        }

        public void Send(ref bool a)
        {
            if (m_SendDelegate != null)
            {
                m_SendDelegate.Invoke(ref a);
            }
        }

        /// <summary>
        /// These fields are public, so a plain assignment replaces any earlier handler. A delegate
        /// combined with += runs each target in order, and with ref arguments each target sees the
        /// values the previous one wrote.
        /// </summary>
        public __DocumentItem_AttachmentAddEventHandler m_AttachmentAddDelegate;
        public __DocumentItem_AttachmentReadEventHandler m_AttachmentReadDelegate;
        public __DocumentItem_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;
        public __DocumentItem_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;
        public __DocumentItem_BeforeDeleteEventHandler m_BeforeDeleteDelegate;
        public __DocumentItem_CustomActionEventHandler m_CustomActionDelegate;
        public __DocumentItem_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;
        /// <summary>
        /// This is the one field that is not a handler. It is a plain int and starts at zero.
        /// </summary>
        public int m_dwCookie;
        public __DocumentItem_ForwardEventHandler m_ForwardDelegate;
        public __DocumentItem_onCloseEventHandler m_onCloseDelegate;
        public __DocumentItem_onOpenEventHandler m_onOpenDelegate;
        public __DocumentItem_onWriteEventHandler m_onWriteDelegate;
        public __DocumentItem_PropertyChangeEventHandler m_PropertyChangeDelegate;
        public __DocumentItem_ReadEventHandler m_ReadDelegate;
        public __DocumentItem_ReplyEventHandler m_ReplyDelegate;
        public __DocumentItem_ReplyAllEventHandler m_ReplyAllDelegate;
        public __DocumentItem_SendEventHandler m_SendDelegate;
    }
}
