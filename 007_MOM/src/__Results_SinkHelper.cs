/*
 * Forwards ItemAdd, ItemChange and ItemRemove calls, received through the __Results interface, to
 * the matching delegate field, and does nothing when that field is null.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace MOM {
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class __Results_SinkHelper : __Results {
		public __Results_ItemAddEventHandler m_ItemAddDelegate;

		public __Results_ItemChangeEventHandler m_ItemChangeDelegate;

		public __Results_ItemRemoveEventHandler m_ItemRemoveDelegate;

		/// <summary>
		/// Set to zero by the constructor; nothing in this class reads or changes it afterward.
		/// </summary>
		public int m_dwCookie;

		public void ItemAdd(ref object a) {
			if (this.m_ItemAddDelegate != null)
			{
				// Because a is passed by ref, any value the handler assigns to it reaches the
				// caller.
				this.m_ItemAddDelegate(ref a);
				return;
			}
		}

		public void ItemChange(ref object a) {
			if (this.m_ItemChangeDelegate != null)
			{
				this.m_ItemChangeDelegate(ref a);
				return;
			}
		}

		public void ItemRemove() {
			if (this.m_ItemRemoveDelegate != null)
			{
				this.m_ItemRemoveDelegate();
				return;
			}
		}

		/// <summary>
		/// Internal, so only code in this assembly can create an instance.
		/// </summary>
		internal __Results_SinkHelper() {
			this.m_dwCookie = 0;
			this.m_ItemAddDelegate = null;
			this.m_ItemChangeDelegate = null;
			this.m_ItemRemoveDelegate = null;
		}
	}
}
