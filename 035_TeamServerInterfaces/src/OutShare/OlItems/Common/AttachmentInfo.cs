namespace OutShare.OlItems.Common
{
	/// <summary>
	/// An attachment saved to a file, to be added again with Attachments.Add(Path, Type, Position,
	/// DisplayName). Type holds the attachment type as the source gave it (an Outlook
	/// OlAttachmentType or Redemption's number).
	/// </summary>
	public class AttachmentInfo
	{
		public string Path;
		public object Type;
		public int Position;
		public string DisplayName;
	}
}
