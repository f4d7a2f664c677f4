/*
 * Two sealed classes implement the __Reminders and __MailItem interfaces. Each keeps one public
 * delegate field per interface method and forwards each call to that delegate when it is set. Code
 * in the same assembly builds a helper through the internal constructor and assigns only the
 * delegates it needs. The helper can then serve wherever an implementation of the interface is
 * expected. Calls whose delegate is null do nothing. Every argument is passed by ref, so a handler
 * can replace an object or flip a bool, and the caller sees the new value.
 */
namespace MOM
{
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients
    /// see only the implemented interface. FHidden marks the type as hidden in type library
    /// browsers.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class __Reminders_SinkHelper : global::MOM.__Reminders
    {
        /// <summary>
        /// The delegate fields are public so the owning code can attach or detach handlers
        /// directly. A field may hold a combined delegate, in which case each target runs in order.
        /// </summary>
        public global::MOM.__Reminders_BeforeReminderShowEventHandler m_BeforeReminderShowDelegate;
        /// <summary>
        /// The cookie starts at 0 in the constructor, and nothing in this class reads or changes it
        /// after that.
        /// </summary>
        public int m_dwCookie;
        public global::MOM.__Reminders_ReminderAddEventHandler m_ReminderAddDelegate;
        public global::MOM.__Reminders_ReminderChangeEventHandler m_ReminderChangeDelegate;
        public global::MOM.__Reminders_ReminderFireEventHandler m_ReminderFireDelegate;
        public global::MOM.__Reminders_ReminderRemoveEventHandler m_ReminderRemoveDelegate;
        public global::MOM.__Reminders_SnoozeEventHandler m_SnoozeDelegate;

        /// <summary>
        /// With a handler, a may be changed through ref and the caller gets that value. With no
        /// handler, a returns exactly as passed. For example, if a combined delegate holds two
        /// handlers and the first sets a to true, the second receives true.
        /// </summary>
        public void BeforeReminderShow(ref bool a)
        {
            if (this.m_BeforeReminderShowDelegate != null)
            {
                this.m_BeforeReminderShowDelegate(ref a);
                return;
            }
        }
        /// <summary>
        /// The Reminder reference is passed by ref, so a handler may replace it and the caller sees
        /// the replacement.
        /// </summary>
        public void ReminderAdd(ref global::MOM.Reminder a)
        {
            if (this.m_ReminderAddDelegate != null)
            {
                this.m_ReminderAddDelegate(ref a);
                return;
            }
        }
        /// <summary>
        /// This has the same forwarding rule as ReminderAdd: the call is dropped when no handler is
        /// assigned.
        /// </summary>
        public void ReminderChange(ref global::MOM.Reminder a)
        {
            if (this.m_ReminderChangeDelegate != null)
            {
                this.m_ReminderChangeDelegate(ref a);
                return;
            }
        }
        /// <summary>
        /// The Reminder goes to the handler by ref, unchanged if no handler is set.
        /// </summary>
        public void ReminderFire(ref global::MOM.Reminder a)
        {
            if (this.m_ReminderFireDelegate != null)
            {
                this.m_ReminderFireDelegate(ref a);
                return;
            }
        }
        /// <summary>
        /// This takes no arguments, so with no handler the call has no effect at all.
        /// </summary>
        public void ReminderRemove()
        {
            if (this.m_ReminderRemoveDelegate != null)
            {
                this.m_ReminderRemoveDelegate();
                return;
            }
        }
        /// <summary>
        /// Snooze forwards the Reminder by ref to m_SnoozeDelegate, or does nothing when it is
        /// null.
        /// </summary>
        public void Snooze(ref global::MOM.Reminder a)
        {
            if (this.m_SnoozeDelegate != null)
            {
                this.m_SnoozeDelegate(ref a);
                return;
            }
        }
        /// <summary>
        /// Internal, so only code in this assembly can create a helper. The assignments match the
        /// field defaults, which leaves every event unhandled and the cookie at 0 until the owner
        /// sets them.
        /// </summary>
        internal __Reminders_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_BeforeReminderShowDelegate = null;
            this.m_ReminderAddDelegate = null;
            this.m_ReminderChangeDelegate = null;
            this.m_ReminderFireDelegate = null;
            this.m_ReminderRemoveDelegate = null;
            this.m_SnoozeDelegate = null;
        }
    }
}
namespace MOM
{
    /// <summary>
    /// These are the same interop attributes as on the reminders helper. COM clients see only the
    /// __MailItem interface, and the type is hidden in type library browsers.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __MailItem_SinkHelper : global::MOM.__MailItem
    {
        /// <summary>
        /// Each of these sixteen delegate fields serves exactly one method below. Leaving a field
        /// null makes that method a no-op.
        /// </summary>
        public global::MOM.__MailItem_onOpenEventHandler m_onOpenDelegate;
        public global::MOM.__MailItem_CustomActionEventHandler m_CustomActionDelegate;
        public global::MOM.__MailItem_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;
        public global::MOM.__MailItem_ForwardEventHandler m_ForwardDelegate;
        public global::MOM.__MailItem_onCloseEventHandler m_onCloseDelegate;
        public global::MOM.__MailItem_PropertyChangeEventHandler m_PropertyChangeDelegate;
        public global::MOM.__MailItem_ReadEventHandler m_ReadDelegate;
        public global::MOM.__MailItem_ReplyEventHandler m_ReplyDelegate;
        public global::MOM.__MailItem_ReplyAllEventHandler m_ReplyAllDelegate;
        public global::MOM.__MailItem_SendEventHandler m_SendDelegate;
        public global::MOM.__MailItem_onWriteEventHandler m_onWriteDelegate;
        public global::MOM.__MailItem_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;
        public global::MOM.__MailItem_AttachmentAddEventHandler m_AttachmentAddDelegate;
        public global::MOM.__MailItem_AttachmentReadEventHandler m_AttachmentReadDelegate;
        public global::MOM.__MailItem_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;
        public global::MOM.__MailItem_BeforeDeleteEventHandler m_BeforeDeleteDelegate;
        /// <summary>
        /// This is set to 0 by the constructor and not otherwise touched by this class.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// onOpen passes the bool by ref, so the handler's final value is what the caller reads
        /// back.
        /// </summary>
        public void onOpen(ref bool a)
        {
            if (this.m_onOpenDelegate != null)
            {
                this.m_onOpenDelegate(ref a);
                return;
            }
        }
        /// <summary>
        /// All three arguments are forwarded by ref in their original order. Any replacement a
        /// handler makes to a, b or c is visible to the caller.
        /// </summary>
        public void CustomAction(ref object a, ref object b, ref bool c)
        {
            if (this.m_CustomActionDelegate != null)
            {
                this.m_CustomActionDelegate(ref a, ref b, ref c);
                return;
            }
        }
        /// <summary>
        /// The string is passed by ref, so a handler could substitute a different string.
        /// </summary>
        public void CustomPropertyChange(ref string a)
        {
            if (this.m_CustomPropertyChangeDelegate != null)
            {
                this.m_CustomPropertyChangeDelegate(ref a);
                return;
            }
        }
        /// <summary>
        /// Forward, Reply and ReplyAll share one shape: an object and a bool, both by ref.
        /// </summary>
        public void Forward(ref object a, ref bool b)
        {
            if (this.m_ForwardDelegate != null)
            {
                this.m_ForwardDelegate(ref a, ref b);
                return;
            }
        }
        public void onClose(ref bool a)
        {
            if (this.m_onCloseDelegate != null)
            {
                this.m_onCloseDelegate(ref a);
                return;
            }
        }
        public void PropertyChange(ref string a)
        {
            if (this.m_PropertyChangeDelegate != null)
            {
                this.m_PropertyChangeDelegate(ref a);
                return;
            }
        }
        /// <summary>
        /// Read has no arguments and forwards nothing but the call itself.
        /// </summary>
        public void Read()
        {
            if (this.m_ReadDelegate != null)
            {
                this.m_ReadDelegate();
                return;
            }
        }
        public void Reply(ref object a, ref bool b)
        {
            if (this.m_ReplyDelegate != null)
            {
                this.m_ReplyDelegate(ref a, ref b);
                return;
            }
        }
        public void ReplyAll(ref object a, ref bool b)
        {
            if (this.m_ReplyAllDelegate != null)
            {
                this.m_ReplyAllDelegate(ref a, ref b);
                return;
            }
        }
        /// <summary>
        /// Send forwards its bool to m_SendDelegate. If that delegate is null, the bool keeps the
        /// caller's value.
        /// </summary>
        public void Send(ref bool a)
        {
            if (this.m_SendDelegate != null)
            {
                this.m_SendDelegate(ref a);
                return;
            }
        }
        public void onWrite(ref bool a)
        {
            if (this.m_onWriteDelegate != null)
            {
                this.m_onWriteDelegate(ref a);
                return;
            }
        }
        public void BeforeCheckNames(ref bool a)
        {
            if (this.m_BeforeCheckNamesDelegate != null)
            {
                this.m_BeforeCheckNamesDelegate(ref a);
                return;
            }
        }
        /// <summary>
        /// The Attachment reference is forwarded by ref, so a handler can swap it.
        /// </summary>
        public void AttachmentAdd(ref global::MOM.Attachment a)
        {
            if (this.m_AttachmentAddDelegate != null)
            {
                this.m_AttachmentAddDelegate(ref a);
                return;
            }
        }
        public void AttachmentRead(ref global::MOM.Attachment a)
        {
            if (this.m_AttachmentReadDelegate != null)
            {
                this.m_AttachmentReadDelegate(ref a);
                return;
            }
        }
        /// <summary>
        /// Both the Attachment and the bool go to the handler by ref. A missing handler leaves both
        /// untouched.
        /// </summary>
        public void BeforeAttachmentSave(ref global::MOM.Attachment a, ref bool b)
        {
            if (this.m_BeforeAttachmentSaveDelegate != null)
            {
                this.m_BeforeAttachmentSaveDelegate(ref a, ref b);
                return;
            }
        }
        /// <summary>
        /// BeforeDelete forwards an object and a bool by ref, and does nothing when no handler is
        /// assigned.
        /// </summary>
        public void BeforeDelete(ref object a, ref bool b)
        {
            if (this.m_BeforeDeleteDelegate != null)
            {
                this.m_BeforeDeleteDelegate(ref a, ref b);
                return;
            }
        }
        /// <summary>
        /// Internal constructor; it clears the cookie and all sixteen delegates, so no event is
        /// handled until the owner assigns one.
        /// </summary>
        internal __MailItem_SinkHelper()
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
