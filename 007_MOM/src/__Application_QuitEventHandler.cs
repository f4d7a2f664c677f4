/*
 * Declares a parameterless delegate matching __Application.Quit, excluded from COM visibility.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using Redemption;
    using VBA;

    [ComVisible(false)]
    public delegate void __Application_QuitEventHandler();
}
