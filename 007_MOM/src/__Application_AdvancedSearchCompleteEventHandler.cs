/*
 * Declares a delegate with the same by-reference Search parameter as
 * __Application.AdvancedSearchComplete; ComVisible false excludes it from COM visibility.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;
    using Redemption;
    using VBA;

    [ComVisible(false)]
    public delegate void __Application_AdvancedSearchCompleteEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref Search SearchObject);
}
