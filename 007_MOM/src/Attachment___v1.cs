/*
 * Declares a second dispatchable COM interface for an attachment, with members, DispIds and
 * marshaling matching Attachment___v0 but with its own GUID. Callers use it to reach the owning
 * Application, Session and Parent, and to read FileName, PathName, Index, Size and momType. They
 * can also get and set DisplayName, Position, AsText and AsArray, and call Delete and SaveAsFile.
 * As a dual interface it binds early-bound calls by vtable order and late-bound calls by DispId,
 * so both the order and the numbers must stay as declared.
 */
namespace MOM {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The COM object must answer QueryInterface for this GUID. Otherwise a cast to Attachment___v1
    /// throws InvalidCastException.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Reflection.DefaultMemberAttribute("DisplayName")]
    [System.Runtime.InteropServices.GuidAttribute("C2D1CB55-36D4-4598-A956-26E180438E6D")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface Attachment___v1 {
        
        /// <summary>
        /// This is the first vtable slot after the IDispatch methods. Inserting anything above it
        /// shifts every later member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
        Application Application {
            // The interface pointer comes back wrapped by the runtime as Application.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027081)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Class is returned by value as the integer behind the OlObjectClass enum.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        OlObjectClass Class {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
            get;
        }
        
        /// <summary>
        /// Session is returned as a wrapped interface pointer typed NameSpace.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        NameSpace Session {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The COM side returns a bare IDispatch, so the result is typed object; cast it or use
        /// dynamic to call into it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        object Parent {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// DispId 0 makes DisplayName the value that late-bound callers get when they read the
        /// object itself, in line with DefaultMember("DisplayName").
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string DisplayName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The setter sends the new name as an inbound BSTR.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// FileName has no setter, so it can only be read.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        string FileName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Index is a read-only int reported by the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        int Index {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
            get;
        }
        
        /// <summary>
        /// PathName is read-only and returned as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        string PathName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// One DispId covers both accessors; the Invoke flags choose between get and put.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        int Position {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
            get;
            // The value travels inward as a plain int.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// The member name momType is kept exactly as written, because early binding depends on the
        /// slot order and late binding on the DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        OlAttachmentType momType {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
            get;
        }
        
        /// <summary>
        /// Size is a signed 32-bit integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        int Size {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
            get;
        }
        
        /// <summary>
        /// Delete occupies the vtable slot right after Size. Keep it there, or early-bound calls
        /// reach the wrong member.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        void Delete();
        
        /// <summary>
        /// Path is an inbound BSTR, and null is sent as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        void SaveAsFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path);
        
        /// <summary>
        /// AsText is a readable and writable string property exchanged as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
        string AsText {
            // The BSTR result is turned into a managed string.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The assigned string is marshaled inward as a BSTR.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027085)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// AsArray is read and written as a VARIANT, so its managed type depends on what the
        /// variant holds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
        object AsArray {
            // The result is unpacked from a VARIANT, and callers must cast it to the type they
            // expect.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            // The assigned object is packed into a VARIANT according to its managed type before
            // the call.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1745027084)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
    }
}
