/*
 * Receives the application's events through the __Application methods and relays each one to its
 * own public delegate field. Every handler checks its field for null first, so an event with no
 * assigned delegate is dropped silently. Ref parameters go straight to the delegate, so a
 * handler's changes to them reach the caller.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    /// <summary>
    /// Hidden from type-library browsers and given no generated class interface, so COM reaches it
    /// only through the interfaces it implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class __Application_SinkHelper : __Application
    {
        /// <summary>
        /// Set to 0 by the constructor; nothing in this class reads or changes it afterwards.
        /// </summary>
        public int m_dwCookie;
        public __Application_ItemSendEventHandler m_ItemSendDelegate;
        public __Application_NewMailEventHandler m_NewMailDelegate;
        public __Application_ReminderEventHandler m_ReminderDelegate;
        public __Application_OptionsPagesAddEventHandler m_OptionsPagesAddDelegate;
        public __Application_StartupEventHandler m_StartupDelegate;
        public __Application_QuitEventHandler m_QuitDelegate;
        public __Application_AdvancedSearchCompleteEventHandler m_AdvancedSearchCompleteDelegate;
        public __Application_AdvancedSearchStoppedEventHandler m_AdvancedSearchStoppedDelegate;
        public __Application_MAPILogonCompleteEventHandler m_MAPILogonCompleteDelegate;
        public __Application_NewMailExEventHandler m_NewMailExDelegate;

        /// <summary>
        /// Because cancel is passed by reference, a handler that sets it to true hands true back to
        /// the caller; with no handler, cancel keeps its incoming value.
        /// </summary>
        public void ItemSend(ref object item, ref bool cancel)
        {
            if (m_ItemSendDelegate != null)
            {
                m_ItemSendDelegate(ref item, ref cancel);
            }
        }

        public void NewMail()
        {
            if (m_NewMailDelegate != null)
            {
                m_NewMailDelegate();
            }
        }

        public void Reminder(ref object Item)
        {
            if (m_ReminderDelegate != null)
            {
                m_ReminderDelegate(ref Item);
            }
        }

        public void OptionsPagesAdd(ref PropertyPages Pages)
        {
            if (m_OptionsPagesAddDelegate != null)
            {
                m_OptionsPagesAddDelegate(ref Pages);
            }
        }

        public void Startup()
        {
            if (m_StartupDelegate != null)
            {
                m_StartupDelegate();
            }
        }

        public void Quit()
        {
            if (m_QuitDelegate != null)
            {
                m_QuitDelegate();
            }
        }

        public void AdvancedSearchComplete(ref Search searchObject)
        {
            if (m_AdvancedSearchCompleteDelegate != null)
            {
                m_AdvancedSearchCompleteDelegate(ref searchObject);
            }
        }

        public void AdvancedSearchStopped(ref Search searchObject)
        {
            if (m_AdvancedSearchStoppedDelegate != null)
            {
                m_AdvancedSearchStoppedDelegate(ref searchObject);
            }
        }

        public void MAPILogonComplete()
        {
            if (m_MAPILogonCompleteDelegate != null)
            {
                m_MAPILogonCompleteDelegate();
            }
        }

        /// <summary>
        /// The entry ID string is forwarded as received, without parsing or splitting.
        /// </summary>
        public void NewMailEx(ref string EntryIDCollection)
        {
            if (m_NewMailExDelegate != null)
            {
                m_NewMailExDelegate(ref EntryIDCollection);
            }
        }


        /// <summary>
        /// Only code in this assembly can create a sink. All ten delegates start null, so a new
        /// sink ignores every event until a field is assigned.
        /// </summary>
        internal __Application_SinkHelper()
        {
            m_dwCookie = 0;
            m_ItemSendDelegate = null;
            m_NewMailDelegate = null;
            m_ReminderDelegate = null;
            m_OptionsPagesAddDelegate = null;
            m_StartupDelegate = null;
            m_QuitDelegate = null;
            m_AdvancedSearchCompleteDelegate = null;
            m_AdvancedSearchStoppedDelegate = null;
            m_MAPILogonCompleteDelegate = null;
            m_NewMailExDelegate = null;
        }
    }
}
