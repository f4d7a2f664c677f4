/*
 * Declares COM-imported classes whose methods have no managed body; the runtime forwards each call
 * to the underlying COM object by its DispId and marshals arguments as the attributes specify.
 * UserPropertiesClass manages a collection of named user properties and returns UserProperty
 * interfaces, which UserPropertyClass implements.
 */
namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("8780B6FE-4662-4F56-A7FE-7E67A76C532D"), ClassInterface(ClassInterfaceType.None)]
    public partial class UserPropertiesClass : _UserProperties, UserProperties
    {
        /// <summary>
        /// Index is marshaled as a VARIANT, so its accepted types are decided by the COM object,
        /// not checked here.
        /// </summary>
        [DispId(0x60030005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern UserProperty Item([MarshalAs(UnmanagedType.Struct), In] object Index);
        /// <summary>
        /// Name travels as a BSTR; the two trailing VARIANT arguments are optional and may be
        /// omitted by callers.
        /// </summary>
        [DispId(0x60030006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern UserProperty Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] MOM.OlUserPropertyType iType, [Optional, MarshalAs(UnmanagedType.Struct), In] object AddToFolderFields, [Optional, MarshalAs(UnmanagedType.Struct), In] object DisplayFormat);
        [DispId(0x60030007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern UserProperty Find([In, MarshalAs(UnmanagedType.BStr)] string Name, [Optional, MarshalAs(UnmanagedType.Struct), In] object Custom);
        /// <summary>
        /// Unlike Item, removal accepts only an integer position.
        /// </summary>
        [DispId(0x60030008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Remove([In] int Index);
    }

    [ComImport, ClassInterface(ClassInterfaceType.None), DefaultMember("Value"), Guid("0469DA95-5B35-4846-BF9C-4CE99397F72A")]
    public partial class UserPropertyClass : _UserProperty, UserProperty
    {
        /// <summary>
        /// Removes this property itself rather than going through the collection.
        /// </summary>
        [DispId(0x6003000A), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Delete();
    }
}
