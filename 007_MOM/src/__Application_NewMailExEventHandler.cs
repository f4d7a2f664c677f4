/*
 * Declares a delegate matching __Application.NewMailEx, taking the entry-ID string by reference as
 * a BSTR.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;
    using Redemption;
    using VBA;

    [ComVisible(false)]
    public delegate void __Application_NewMailExEventHandler([Out, In, MarshalAs(UnmanagedType.BStr)] ref string EntryIDCollection);
}
