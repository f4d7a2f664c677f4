/*
 * Declares a COM-imported class for a link object, adding GetRDO, which the runtime calls through
 * COM interop to obtain a Redemption RDOLink interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MOM;


namespace MOM
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("9C3FB457-A881-4885-8F5B-E62C07E2FB99")]
	[ComImport]
	public partial class LinkClass : _Link, Link
	{
		[DispId(1610809352)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern Redemption.RDOLink GetRDO();
	}
}
