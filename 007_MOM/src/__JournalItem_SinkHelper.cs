/*
 * Implements __JournalItem by relaying each of its sixteen event methods to the delegate field
 * that carries the same event name. Each method checks its delegate and, if one is set, calls it
 * with the same arguments; if none is set, the call does nothing. Because the parameters are
 * passed by ref, anything a handler writes (for example setting a bool flag) reaches the caller.
 * The constructor starts every delegate as null and the cookie as 0, so a new instance ignores all
 * events until its fields are assigned.
 */
using System.Runtime.InteropServices;
namespace MOM
{
	/// <summary>
	/// FHidden marks the type hidden in a type library. ClassInterfaceType.None stops interop from
	/// generating a class interface, so COM sees this object only through __JournalItem.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class __JournalItem_SinkHelper : __JournalItem
	{
		/// <summary>
		/// The delegate fields are public and may be null. The methods read them at call time, so
		/// assigning or clearing a field changes what the next event does.
		/// </summary>
		public __JournalItem_onOpenEventHandler m_onOpenDelegate;

		public __JournalItem_CustomActionEventHandler m_CustomActionDelegate;

		public __JournalItem_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;

		public __JournalItem_ForwardEventHandler m_ForwardDelegate;

		public __JournalItem_onCloseEventHandler m_onCloseDelegate;

		public __JournalItem_PropertyChangeEventHandler m_PropertyChangeDelegate;

		public __JournalItem_ReadEventHandler m_ReadDelegate;

		public __JournalItem_ReplyEventHandler m_ReplyDelegate;

		public __JournalItem_ReplyAllEventHandler m_ReplyAllDelegate;

		public __JournalItem_SendEventHandler m_SendDelegate;

		public __JournalItem_onWriteEventHandler m_onWriteDelegate;

		public __JournalItem_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;

		public __JournalItem_AttachmentAddEventHandler m_AttachmentAddDelegate;

		public __JournalItem_AttachmentReadEventHandler m_AttachmentReadDelegate;

		public __JournalItem_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;

		public __JournalItem_BeforeDeleteEventHandler m_BeforeDeleteDelegate;

		/// <summary>
		/// The constructor sets this integer to 0, and nothing else in this class reads or writes
		/// it.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// If no handler is set, the ref bool a comes back unchanged.
		/// </summary>
		public void onOpen(ref bool a)
		{
			if (m_onOpenDelegate != null)
			{
				m_onOpenDelegate(ref a);
				return;
			}
		}

		public void CustomAction(ref object a, ref object b, ref bool c)
		{
			if (m_CustomActionDelegate != null)
			{
				m_CustomActionDelegate(ref a, ref b, ref c);
				return;
			}
		}

		public void CustomPropertyChange(ref string a)
		{
			if (m_CustomPropertyChangeDelegate != null)
			{
				m_CustomPropertyChangeDelegate(ref a);
				return;
			}
		}

		public void Forward(ref object a, ref bool b)
		{
			if (m_ForwardDelegate != null)
			{
				m_ForwardDelegate(ref a, ref b);
				return;
			}
		}

		public void onClose(ref bool a)
		{
			if (m_onCloseDelegate != null)
			{
				m_onCloseDelegate(ref a);
				return;
			}
		}

		public void PropertyChange(ref string a)
		{
			if (m_PropertyChangeDelegate != null)
			{
				m_PropertyChangeDelegate(ref a);
				return;
			}
		}

		/// <summary>
		/// Read takes no arguments, so nothing flows back to the caller.
		/// </summary>
		public void Read()
		{
			if (m_ReadDelegate != null)
			{
				m_ReadDelegate();
				return;
			}
		}

		public void Reply(ref object a, ref bool b)
		{
			if (m_ReplyDelegate != null)
			{
				m_ReplyDelegate(ref a, ref b);
				return;
			}
		}

		public void ReplyAll(ref object a, ref bool b)
		{
			if (m_ReplyAllDelegate != null)
			{
				m_ReplyAllDelegate(ref a, ref b);
				return;
			}
		}

		public void Send(ref bool a)
		{
			if (m_SendDelegate != null)
			{
				m_SendDelegate(ref a);
				return;
			}
		}

		public void onWrite(ref bool a)
		{
			if (m_onWriteDelegate != null)
			{
				m_onWriteDelegate(ref a);
				return;
			}
		}

		public void BeforeCheckNames(ref bool a)
		{
			if (m_BeforeCheckNamesDelegate != null)
			{
				m_BeforeCheckNamesDelegate(ref a);
				return;
			}
		}

		/// <summary>
		/// Attachment is passed by ref, so a handler can replace the object the caller ends up
		/// holding.
		/// </summary>
		public void AttachmentAdd(ref Attachment a)
		{
			if (m_AttachmentAddDelegate != null)
			{
				m_AttachmentAddDelegate(ref a);
				return;
			}
		}

		public void AttachmentRead(ref Attachment a)
		{
			if (m_AttachmentReadDelegate != null)
			{
				m_AttachmentReadDelegate(ref a);
				return;
			}
		}

		public void BeforeAttachmentSave(ref Attachment a, ref bool b)
		{
			if (m_BeforeAttachmentSaveDelegate != null)
			{
				m_BeforeAttachmentSaveDelegate(ref a, ref b);
				return;
			}
		}

		public void BeforeDelete(ref object a, ref bool b)
		{
			if (m_BeforeDeleteDelegate != null)
			{
				m_BeforeDeleteDelegate(ref a, ref b);
				return;
			}
		}

		/// <summary>
		/// Because the constructor is internal, only code in this assembly can create a helper. The
		/// explicit assignments match the default values the fields would have anyway.
		/// </summary>
		internal __JournalItem_SinkHelper()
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
