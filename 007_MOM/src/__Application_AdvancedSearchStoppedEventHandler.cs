/*
 * Declares a delegate matching __Application.AdvancedSearchStopped, with Search by reference and
 * excluded from COM visibility.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;
    using Redemption;
    using VBA;

    [ComVisible(false)]
    public delegate void __Application_AdvancedSearchStoppedEventHandler([MarshalAs(UnmanagedType.Interface), Out, In] ref Search SearchObject);
}
