/*
 * Extends the item adapter with reads of a company's phones, addresses and e-mails as tables, and
 * with linking a company to an account.
 */
using System.Data;

namespace TeamServer.Interfaces
{
	#region Generic interface
	/// <summary>
	/// Company adapter interface.
	/// </summary>
	public interface ICompanyAdapter : IItemAdapter
	{
		[TSGet]
		DataTable LoadPhones(int CompanyID);
		[TSGet]
		DataTable LoadAddresses(int CompanyID);
		[TSGet]
		DataTable LoadEMails(int CompanyID);

		[TSServer]
		void RelateToAccount(int companyID, int accountID);
	}
	#endregion
}
