/*
 * Looks up the item IDs of users matching an e-mail address, either through a mail address stored
 * for the user's person or through a class 2 item named exactly like the address.
 */
using System.Collections;
using System.Data;
using TeamServer.Data;

namespace TeamServer.DataAdapters 
{
	public static class DataFunctions
	{
		public static ArrayList _getUsers(string email, DBConnection Connection)
		{
			string _sqlString =
                @" SELECT DISTINCT U.ItemID FROM tsUsers U, tsMailAddresses MA
                   WHERE MA.EAddress = ? AND MA.ItemID = U.PersonID 
                    UNION
                    SELECT I.ItemID FROM tsItems I WHERE ClassID = 2 AND Name = ?";

			DBCommand _dbCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(_sqlString, "@EMail,@EMail2"));
			// The address is bound twice, once for each placeholder in the two UNION branches;
			// UNION also drops an ID found by both.
			_dbCommand.AddParameter("@EMail", email);
			_dbCommand.AddParameter("@EMail2", email);
			ArrayList _items = _dbCommand.ExecuteScalarReader(CommandBehavior.Default);
			_dbCommand.Dispose();
			_dbCommand = null;
			return _items;
		}
	}

	public struct Dictionaries
	{
		public const string SecreteQuestions = "Questions";
	}
}
