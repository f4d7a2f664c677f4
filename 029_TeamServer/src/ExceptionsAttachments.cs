using System;
using System.Collections.Generic;
using TeamServer.Client.OutlookItems;
using OutShare.OlItems.Common;

/// <summary>
/// As a struct, assignment copies the fields, but copies share one attsList.
/// </summary>
internal struct ExceptionsAttachments
{
	public List<AttachmentInfo> attsList;
	public DateTime start;
	public string dir;
}
