/*
 * Delegate types for each event the provider can subscribe to; their signatures fix what a handler
 * receives and what it can write back.
 */
#pragma warning disable 1591

namespace MOM {
    /// <summary>
    /// Cancel is passed by reference, so a handler can assign it and the invoker reads the changed
    /// value. The same holds for every delegate here with a ref Cancel parameter.
    /// </summary>
    public delegate void __PostItem_onOpenEventHandler(ref bool Cancel);

    public delegate void __PostItem_CustomActionEventHandler(object Action, object Response, ref bool Cancel);

    /// <summary>
    /// Name is passed by value, so handlers of the property-change delegates receive it but cannot
    /// return anything through it.
    /// </summary>
    public delegate void __PostItem_CustomPropertyChangeEventHandler(string Name);

    public delegate void __PostItem_ForwardEventHandler(object Forward, ref bool Cancel);

    public delegate void __PostItem_onCloseEventHandler(ref bool Cancel);

    public delegate void __PostItem_PropertyChangeEventHandler(string Name);

    public delegate void __PostItem_ReadEventHandler();

    public delegate void __PostItem_ReplyEventHandler(object Response, ref bool Cancel);

    public delegate void __PostItem_ReplyAllEventHandler(object Response, ref bool Cancel);

    public delegate void __PostItem_SendEventHandler(ref bool Cancel);

    public delegate void __PostItem_onWriteEventHandler(ref bool Cancel);

    public delegate void __PostItem_BeforeCheckNamesEventHandler(ref bool Cancel);

    public delegate void __PostItem_AttachmentAddEventHandler(object Attachment);

    public delegate void __PostItem_AttachmentReadEventHandler(object Attachment);

    public delegate void __PostItem_BeforeAttachmentSaveEventHandler(object Attachment, ref bool Cancel);

    public delegate void __PostItem_BeforeDeleteEventHandler(object Item, ref bool Cancel);
}

#pragma warning restore 1591
