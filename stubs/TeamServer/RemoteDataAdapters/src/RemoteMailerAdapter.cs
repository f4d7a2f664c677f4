// Stand-in for the TeamServer server (not part of this code): the mail the server would send goes to
// an outbox folder, one file per message.
using System;
using System.IO;
using System.Text;
using OutShare.OlItems.Common;

namespace TeamServer.RemoteDataAdapters
{
	/// <summary>Writes each message as a file (RFC 822 headers, a blank line, the text) to Folder.</summary>
	public static class Outbox
	{
		private static string folder = "Outbox";

		/// <summary>The server stand-in sets it (its data folder's Outbox).</summary>
		public static string Folder
		{
			get { return folder; }
			set { folder = value; }
		}

		/// <summary>Returns the file written.</summary>
		public static string Send(string to, string subject, string text)
		{
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Guid.NewGuid().ToString("N") + ".eml");
			File.WriteAllText(file, "To: " + to + "\r\nSubject: " + subject + "\r\nDate: " + DateTime.Now.ToString("r") + "\r\n\r\n" + text + "\r\n", Encoding.UTF8);
			return file;
		}
	}

	public class RemoteMailerAdapter : MarshalByRefObject, IOshMailerAdapter
	{
		public void SendMail_InviteUser4Transfer(string email)
		{
			Outbox.Send(email, "Invitation", "You are invited to move your user account to this TeamServer domain. Ask its administrator to add you.");
		}
	}
}
