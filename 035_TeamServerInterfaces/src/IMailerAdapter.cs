/*
 * Declares a single server-marked mail method that takes an email address.
 */
namespace TeamServer.Interfaces
{
	public interface IMailerAdapter
	{
		[TSServer]
		void SendMail_InviteUser4Transfer(string email);
	}
}
