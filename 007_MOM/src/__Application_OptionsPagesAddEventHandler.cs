/*
 * Declares a delegate matching __Application.OptionsPagesAdd, passing PropertyPages by reference
 * as a COM interface.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;
    using Redemption;
    using VBA;

    [ComVisible(false)]
    public delegate void __Application_OptionsPagesAddEventHandler([MarshalAs(UnmanagedType.Interface), Out, In] ref PropertyPages Pages);
}
