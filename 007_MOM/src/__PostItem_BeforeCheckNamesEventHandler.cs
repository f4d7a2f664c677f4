/*
 * Handler type with the same ref Cancel parameter as __PostItem.BeforeCheckNames, hidden from COM.
 */
using System.Runtime.InteropServices;
using __MIDL___MIDL_itf_MOM_0362_0002;
using __MIDL___MIDL_itf_MOM_0362_0090;

namespace MOM
{
	[ComVisible(false)]
	public delegate void __PostItem_BeforeCheckNamesEventHandler([In][Out] ref bool Cancel);
}
