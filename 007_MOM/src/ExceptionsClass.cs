/*
 * Declares a COM-imported class whose extern Item method is forwarded by the runtime to the COM
 * object; it takes a VARIANT Index and returns an Exception interface, which is not
 * System.Exception because this file does not import System.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MOM
{
	[Guid("39197916-807A-4089-BC6E-02D413F9EE83")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public partial class ExceptionsClass : _Exceptions, Exceptions
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809349)]
		public virtual extern Exception Item([In][MarshalAs(UnmanagedType.Struct)] object Index);
	}
}
