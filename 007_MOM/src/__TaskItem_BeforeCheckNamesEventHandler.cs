/*
 * Handler type matching __TaskItem.BeforeCheckNames, passing Cancel by reference, hidden from COM.
 */
using System.Runtime.InteropServices;
using __MIDL___MIDL_itf_MOM_0362_0002;
using __MIDL___MIDL_itf_MOM_0362_0097;

namespace MOM
{
	[ComVisible(false)]
	public delegate void __TaskItem_BeforeCheckNamesEventHandler([In][Out] ref bool Cancel);
}
