/*
 * Declares a dispatchable COM interface for an attachment. Through it callers read the owning
 * Application, Session and Parent, and the FileName, PathName, Index, Size and momType values.
 * They can read and write DisplayName, Position, AsText and AsArray, and call Delete or
 * SaveAsFile. The interface has no InterfaceType attribute, so the runtime treats it as dual:
 * early-bound calls find members by their place in the vtable, and late-bound calls find them by
 * DispId. Attachment___v1 declares the same members, DispIds and marshaling under a different
 * GUID.
 */
namespace MOM {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport means no managed implementation exists. The GUID must match the interface ID the
    /// COM object answers to, or a cast to this interface fails with InvalidCastException.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Reflection.DefaultMemberAttribute("DisplayName")]
    [System.Runtime.InteropServices.GuidAttribute("03802048-8BA7-4F97-B8BB-8A3980DFE47C")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface Attachment___v0 {
        
        /// <summary>
        /// Keep members in their current order. A dual interface binds early-bound calls by vtable
        /// slot, so moving one member shifts the slot of every member after it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        Application Application {
            // The returned interface pointer is wrapped by the runtime in a runtime-callable
            // wrapper typed as Application.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// An enum needs no MarshalAs because it crosses as its underlying integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        OlObjectClass Class {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
            get;
        }
        
        /// <summary>
        /// Session comes back as an interface pointer wrapped as NameSpace.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        NameSpace Session {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The property is typed object because the COM side returns a plain IDispatch pointer, so
        /// callers must cast it or use dynamic to reach its members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        object Parent {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// DispId 0 is the IDispatch default-value member, and it matches
        /// DefaultMember("DisplayName"). As a result, late-bound code that reads the object itself
        /// gets this string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string DisplayName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The new name is sent as a BSTR in one direction only.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Only a getter is declared, so assigning FileName from C# does not compile.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        string FileName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Index is read-only. The shown code does not say whether it counts from 0 or from 1.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        int Index {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
            get;
        }
        
        /// <summary>
        /// PathName is returned as a BSTR and becomes a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        string PathName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The getter and setter share one DispId. IDispatch tells them apart by the property-get
        /// or property-put flag on the call, not by a separate ID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        int Position {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
            get;
            // The new position is passed as a plain 32-bit int and is marshaled inward only.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// momType is read-only and returns an OlAttachmentType enum value as its integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        OlAttachmentType momType {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
            get;
        }
        
        /// <summary>
        /// Size is a signed 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        int Size {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
            get;
        }
        
        /// <summary>
        /// Methods and properties share one vtable sequence. Delete sits between Size and AsText,
        /// and it must stay there for early-bound calls to reach the right slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        void Delete();
        
        /// <summary>
        /// The target path is sent as an inbound BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        void SaveAsFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path);
        
        /// <summary>
        /// AsText is read and written as a BSTR under DispId 1745027085.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        string AsText {
            // A returned BSTR becomes a managed string, and a null BSTR becomes null.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The text is converted to a BSTR and sent in one direction only.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// AsArray is carried as a VARIANT, so its managed type is decided at run time from the
        /// variant type.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        object AsArray {
            // UnmanagedType.Struct on an object means VARIANT. Callers must cast the result,
            // because the declared type object says nothing about its contents.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            // The runtime builds the VARIANT from the value's managed type. For example, a byte[]
            // becomes a SAFEARRAY of VT_UI1 inside the variant.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
    }
}
