/*
 * Declares a delegate matching __AppointmentItem.AttachmentAdd, passing the Attachment interface
 * by reference; ComVisible false excludes it from COM visibility.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;
    using Redemption;
    using VBA;

    [ComVisible(false)]
    public delegate void __AppointmentItem_AttachmentAddEventHandler([Out, In, MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);
}
