/*
 * Adds person-specific reads of phones, addresses and emails by person ID to the item adapter,
 * plus linking a person to a user.
 */
using System.Data;

namespace TeamServer.Interfaces
{
	public interface IPersonAdapter : IItemAdapter, IGenericAdapter
	{
		[TSGet]
		DataTable LoadPhones (int PersonID);
		
		[TSGet]
		DataTable LoadAddresses (int PersonID);

		[TSGet]
		DataTable LoadEMails (int PersonID);
		
		[TSServer]
		void RelateToUser(int personID, int userID);
		
		[TSServer]
		void UpdateDefaultEMail(int personID, string newMail);
	}
}
