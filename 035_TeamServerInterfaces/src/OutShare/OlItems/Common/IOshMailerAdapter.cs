using TeamServer.Interfaces;

namespace OutShare.OlItems.Common
{
	/// <summary>
	/// The server's mailer as the OutShare programs hold it.
	/// </summary>
	public interface IOshMailerAdapter : IMailerAdapter
	{
	}
}
