using System;
using System.Data;
using TeamServer.Configuration;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// The user the session is connected as, with what the server says of him
	/// (IUserAdapter.GetCurrentUserData) and the credentials reconnects use.
	/// </summary>
	public class TSCurrentUser : TSUser
	{
		private string password;
		private string loginString;

		internal TSCurrentUser(DataSet ds) : base(ds)
		{
		}

		private DataRow UserRow
		{
			get { return GenericUser.DataSet.Tables[Tables.User].Rows[0]; }
		}

		private object UserData(string column)
		{
			DataRow row = UserRow;
			return row.Table.Columns.Contains(column) ? row[column] : DBNull.Value;
		}

		/// <summary>The password the session connected with.</summary>
		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		/// <summary>The login reconnects sign in with; the user's login unless set.</summary>
		public string LoginString
		{
			get { return loginString == null ? Login : loginString; }
			set { loginString = value; }
		}

		/// <summary>Whether the user administers the account or a department.</summary>
		public bool IsAdministrator
		{
			get { return UserData("isAdmin") != DBNull.Value && Convert.ToInt32(UserData("isAdmin")) != (int)IsAdminTypes.NotAdmin; }
		}

		/// <summary>Whether the user administers the account.</summary>
		public bool IsAccountAdministrator
		{
			get { return UserData("isAdmin") != DBNull.Value && Convert.ToInt32(UserData("isAdmin")) == (int)IsAdminTypes.IsAccountAdmin; }
		}

		/// <summary>The domain (account) name of the user.</summary>
		public string DomainName
		{
			get { return Convert.ToString(UserData("DomainName")); }
		}
	}
}
