/*
 * Handler type matching __PostItem.onClose, with Cancel passed by reference, not visible to COM.
 */
using System.Runtime.InteropServices;
using __MIDL___MIDL_itf_MOM_0362_0002;
using __MIDL___MIDL_itf_MOM_0362_0090;

namespace MOM
{
	[ComVisible(false)]
	public delegate void __PostItem_onCloseEventHandler([In][Out] ref bool Cancel);
}
