/*
 * Receives the three __Items callbacks and forwards each one to the matching public delegate
 * field. A callback whose delegate is null is ignored.
 */
using System.Runtime.InteropServices;

namespace MOM
{
	[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class __Items_SinkHelper : __Items
	{
		public __Items_ItemAddEventHandler m_ItemAddDelegate;

		public __Items_ItemChangeEventHandler m_ItemChangeDelegate;

		public __Items_ItemRemoveEventHandler m_ItemRemoveDelegate;

		public int m_dwCookie;

		public void ItemAdd(ref object a)
		{
			if (m_ItemAddDelegate != null)
			{
				// Because a is passed by reference, the handler can replace the object the caller
				// sees.
				m_ItemAddDelegate(ref a);
			}
		}

		public void ItemChange(ref object a)
		{
			if (m_ItemChangeDelegate != null)
			{
				m_ItemChangeDelegate(ref a);
			}
		}

		public void ItemRemove()
		{
			if (m_ItemRemoveDelegate != null)
			{
				m_ItemRemoveDelegate();
			}
		}

		/// <summary>
		/// Internal, so only this assembly can create instances. Each callback does nothing until a
		/// handler is assigned.
		/// </summary>
		internal __Items_SinkHelper()
		{
			m_dwCookie = 0;
			m_ItemAddDelegate = null;
			m_ItemChangeDelegate = null;
			m_ItemRemoveDelegate = null;
		}
	}
}
