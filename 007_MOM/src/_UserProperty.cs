/*
 * Declares a COM user-property interface with a Delete call, and marks Value as the member that
 * default late-bound access resolves to.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using Redemption;
    using VBA;

    [TypeLibType((short) 0x10d0)]
    [Guid("272BA49A-2601-4A2F-8948-36C1535308C7")]
    [DefaultMember("Value"), ComImport]
    public partial interface _UserProperty
    {
        [DispId(0x6003000a), MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
    }
}
