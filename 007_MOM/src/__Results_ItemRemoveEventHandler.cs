/*
 * Parameterless handler type matching __Results.ItemRemove, not exposed to COM.
 */
using System.Runtime.InteropServices;
using __MIDL___MIDL_itf_MOM_0362_0002;
using __MIDL___MIDL_itf_MOM_0362_0084;

namespace MOM
{
	[ComVisible(false)]
	public delegate void __Results_ItemRemoveEventHandler();
}
