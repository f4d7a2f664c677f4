/*
 * Declares the managed view of a COM collection interface, so .NET code can call the object that
 * COM supplies; no logic runs in managed code. Each member carries InternalCall, so the runtime
 * turns every call into a COM call. Strings cross as BSTR, loose values as VARIANT, and returned
 * objects as IDispatch or typed interface pointers. No InterfaceType is given, so the interface is
 * dual and calls go through the vtable in declaration order as well as by DispId. Members must
 * therefore keep the order and the DispIds the COM type defines.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden), Guid("9435F2D9-255C-4E56-97C1-60A936118F58")]
    public interface Items___v1
    {
        /// <summary>
        /// The getter and setter share one DispId, as a COM property get and put do.
        /// </summary>
        [DispId(0x40030007)]
        short i
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40030007)]
            get;
            // The In marking means the new value is only copied to the COM side; nothing is
            // marshalled back into the caller's value.
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40030007)]
            set;
        }


        [DispId(0x4003000A)]
        bool isOK
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4003000A)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4003000A)]
            set;
        }

        /// <summary>
        /// Returned as a typed interface pointer rather than IDispatch, so calls on Application
        /// bind early.
        /// </summary>
        [DispId(0x68030007)]
        Application Application
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007)]
            get;
        }

        [DispId(0x68030006)]
        OlObjectClass Class
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006)]
            get;
        }

        [DispId(0x68030005)]
        NameSpace Session
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030005)]
            get;
        }

        /// <summary>
        /// Returned only as IDispatch, so the caller gets a late-bound object and must cast it or
        /// use dynamic to reach its members.
        /// </summary>
        [DispId(0x68030004)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030004)]
            get;
        }

        [DispId(0x68030003)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030003)]
            get;
        }

        /// <summary>
        /// Index is marshalled as a VARIANT, so any value convertible to a VARIANT may be passed;
        /// the result comes back as an IDispatch-wrapped object the caller must cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030008)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

        [DispId(0x68030002)]
        object RawTable
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030002)]
            get;
        }

        [DispId(0x68030001)]
        bool IncludeRecurrences
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030001)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030001)]
            set;
        }

        /// <summary>
        /// varType is an optional VARIANT; a C# caller may omit it, and the compiler then passes
        /// Type.Missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030009)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object varType);

        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000A)]
        object Find([In, MarshalAs(UnmanagedType.BStr)] string Filter);

        /// <summary>
        /// Takes no arguments, so whatever position it continues from is held by the COM object
        /// between calls, and the order of calls matters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000B)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object FindNext();

        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000C)]
        object GetFirst();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000D)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetLast();

        /// <summary>
        /// Like FindNext, GetNext and GetPrevious take no arguments and rely on position state kept
        /// by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000E)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetNext();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000F)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetPrevious();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030010)]
        void Remove([In] int Index);

        [DispId(0x60030011)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResetColumns();

        /// <summary>
        /// Returns a MOM.Items pointer, a different interface from this one, as a typed pointer
        /// rather than IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030012)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MOM.Items Restrict([In, MarshalAs(UnmanagedType.BStr)] string Filter);

        [DispId(0x60030013)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetColumns([In, MarshalAs(UnmanagedType.BStr)] string Columns);

        /// <summary>
        /// Descending is an optional VARIANT and may be left out by C# callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030014)]
        void Sort([In, MarshalAs(UnmanagedType.BStr)] string Property, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Descending);

        /// <summary>
        /// tmpStr is In and Out as BSTR, so the callee may replace the string and the caller's
        /// variable holds the new value after the call, besides the returned string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030028)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string TotalStrComp2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string tmpStr);

        /// <summary>
        /// Returns an interface from the Redemption library as a typed pointer.
        /// </summary>
        [DispId(0x60030032)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Redemption.RDOItems GetRDO();
    }
}
