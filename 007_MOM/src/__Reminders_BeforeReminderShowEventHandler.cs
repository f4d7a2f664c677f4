/*
 * Handler type matching __Reminders.BeforeReminderShow, taking Cancel by reference, hidden from
 * COM.
 */
using System.Runtime.InteropServices;
using __MIDL___MIDL_itf_MOM_0362_0002;
using __MIDL___MIDL_itf_MOM_0362_0108;

namespace MOM
{
	[ComVisible(false)]
	public delegate void __Reminders_BeforeReminderShowEventHandler([In][Out] ref bool Cancel);
}
