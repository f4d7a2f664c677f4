/*
 * Declares the public TaskItem interface, which joins _TaskItem with its two event interfaces; its
 * CoClass attribute makes new TaskItem() create a TaskItemClass.
 */
namespace MOM
{
    using Redemption;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using VBA;

    [CoClass(typeof(TaskItemClass)), ComImport, DefaultMember("Subject"), Guid("4B213C6C-68C5-4474-A12F-19D4CF5578E2"), TypeLibType((short) 16), EditorBrowsable(EditorBrowsableState.Never)]
    public interface TaskItem : _TaskItem_ObsoleteEvents_Event, _TaskItemEvents_ObsoleteEvent, _TaskItem
    {
    }
}
