/*
 * Declares a delegate matching __Application.Reminder, passing the item by reference as an
 * IDispatch object.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;
    using Redemption;
    using VBA;

    [ComVisible(false)]
    public delegate void __Application_ReminderEventHandler([MarshalAs(UnmanagedType.IDispatch), In, Out] ref object Item);
}
