/*
 * Declares a hidden COM dual interface for a link with a single runtime-supplied member, GetRDO,
 * which returns the link as a typed Redemption RDOLink interface.
 */
namespace MOM
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("A5922203-D7EF-42EF-AD73-C12F3117AAFC"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _Link : Link___v0
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030008)][return: MarshalAs(UnmanagedType.Interface)]
        Redemption.RDOLink GetRDO();
    }
}
