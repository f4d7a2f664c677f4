/*
 * Declares a delegate matching __Application.ItemSend, whose by-reference Item and Cancel let a
 * handler write values back.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;
    using Redemption;
    using VBA;

    [ComVisible(false)]
    public delegate void __Application_ItemSendEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Item, [Out, In] ref bool Cancel);
}
