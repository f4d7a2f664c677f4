using System;
using System.Collections;
using System.Data;
using TeamServer.Classes;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// A user of the account: a wrapper over the generic user object (TeamServer.Classes.TSUser).
	/// </summary>
	public class TSUser : TSGenericObject
	{
		private TeamServer.Classes.TSUser genUser;
		private TSPerson personalInfo;
		private DataRow personRow;

		protected override TeamServer.Classes.TSItem GenericObject
		{
			get { return genUser; }
		}

		internal TeamServer.Classes.TSUser GenericUser
		{
			get { return genUser; }
		}

		#region Constructors
		/// <summary>
		/// Reads the user with the given ID from the server.
		/// </summary>
		internal TSUser(int id)
		{
			genUser = new TeamServer.Classes.TSUser();
			genUser.Read(id);
		}

		/// <summary>
		/// A user over the rows the account's user list was read with; the person row may be null.
		/// The person row is copied, as the list's data set is cleared once the list is filled.
		/// </summary>
		internal TSUser(DataRow user, DataRow person)
		{
			genUser = new TeamServer.Classes.TSUser();
			genUser.ImportData(user);
			if (person != null)
			{
				DataTable persons = person.Table.Clone();
				persons.ImportRow(person);
				personRow = persons.Rows[0];
			}
		}

		/// <summary>
		/// A user over his data already read (the generic user's ctor takes a parent ID it replaces).
		/// </summary>
		internal TSUser(DataSet ds)
		{
			genUser = new TeamServer.Classes.TSUser(0, ds);
		}

		private TSUser(TeamServer.Classes.TSUser user)
		{
			genUser = user;
		}

		/// <summary>
		/// A new user with the given login, saved with Save.
		/// </summary>
		internal static TSUser Create(string login)
		{
			TeamServer.Classes.TSUser user = new TeamServer.Classes.TSUser();
			user.New();
			user.Login = login;
			return new TSUser(user);
		}
		#endregion

		#region Properties
		public int ID
		{
			get { return genUser.ItemID; }
		}

		public string Login
		{
			get { return genUser.Login; }
		}

		/// <summary>
		/// The user's default e-mail address: of the person row he was listed with, else of his
		/// personal info.
		/// </summary>
		public string EMail
		{
			get
			{
				if (personRow != null)
					return Convert.ToString(personRow["EAddress"]);
				EMail mail = PersonalInfo.EMails.GetDefault();
				return mail == null ? "" : mail.EMailAddress;
			}
		}

		/// <summary>
		/// The user's first and last name: of the person row he was listed with, else of his
		/// personal info.
		/// </summary>
		public string FullName
		{
			get
			{
				if (personRow != null)
					return (Convert.ToString(personRow["FirstName"]) + " " + Convert.ToString(personRow["LastName"])).Trim();
				return (PersonalInfo.FirstName + " " + PersonalInfo.LastName).Trim();
			}
		}

		/// <summary>
		/// The user's job title, taken like FullName.
		/// </summary>
		public string Occupation
		{
			get
			{
				if (personRow != null)
					return Convert.ToString(personRow["JobTitle"]);
				return PersonalInfo.JobTitle;
			}
		}

		/// <summary>
		/// The user's last name, taken like FullName.
		/// </summary>
		public string LastName
		{
			get
			{
				if (personRow != null)
					return Convert.ToString(personRow["LastName"]);
				return PersonalInfo.LastName;
			}
		}

		/// <summary>
		/// Setting it disables or enables the user on the server at once (which refuses to disable
		/// the last administrator: LastAdminException).
		/// </summary>
		public bool Disabled
		{
			get { return genUser.Disabled; }
			set
			{
				genUser.UserAdapter.DisableUser(ID, value);
				genUser.Disabled = value;
			}
		}

		public string Description
		{
			get { return genUser.Description; }
			set { genUser.Description = value; }
		}

		public DateTime ExpirationDate
		{
			get { return genUser.ExpirationDate; }
			set { genUser.ExpirationDate = value; }
		}

		/// <summary>
		/// The size of the user's data (-1 when not read).
		/// </summary>
		public double Size
		{
			get { return genUser.Size; }
		}

		/// <summary>
		/// Drops the changes not saved yet.
		/// </summary>
		public void Restore()
		{
			RejectChanges();
		}

		/// <summary>
		/// The user's personal info (his person item).
		/// </summary>
		public TSPerson PersonalInfo
		{
			get
			{
				if (personalInfo == null)
					personalInfo = new TSPerson(genUser.PersonInfo);
				return personalInfo;
			}
		}
		#endregion

		/// <summary>
		/// Saves the user; a new one is created with his personal info, and the account tells of it
		/// with the groups he is in.
		/// </summary>
		public override void Save()
		{
			bool created = genUser.ItemID <= 0;
			if (created)
				personalInfo = PersonalInfo;
			base.Save();
			// An existing user's person item (names, job title, addresses...) is saved on its own.
			if (!created && personalInfo != null)
				personalInfo.Save();
			// Saving gives the person's new detail rows their IDs, so his wrappers are rebuilt
			// (as TSPerson.Save does).
			if (personalInfo != null)
				personalInfo.Refresh();
			if (created)
			{
				ArrayList groups = new ArrayList();
				foreach (DataRow row in genUser.GetGroups().Rows)
					groups.Add(Convert.ToInt32(row["GroupID"]));
				TSSession.CurrentSession.Administration.OnUserCreated(this, groups);
			}
		}

		/// <summary>
		/// Deletes the user on the server; the account's lists drop him through the deleted event, which
		/// reads his ID, before his row is marked deleted.
		/// </summary>
		public override void Delete()
		{
			TSGenericObject.DeleteItem(ID);
			TSSession.CurrentSession.Administration.OnUserDeleted(this);
			genUser.Delete();
		}

		/// <summary>
		/// True when the account has no expiration date (the date the generic user reads for none);
		/// setting true clears the date, a date is set through the generic user's ExpirationDate.
		/// </summary>
		public bool NeverExpires
		{
			get { return genUser.ExpirationDate >= NoExpirationDate; }
			set { if (value) genUser.ExpirationDate = NoExpirationDate; }
		}

		private static readonly DateTime NoExpirationDate = new DateTime(9998, 12, 31);

		/// <summary>
		/// The account's user for a generic user created outside its lists (directory import);
		/// null when the account does not hold him even after its users are read again.
		/// </summary>
		public static TSUser ConvertToSDKUser(TeamServer.Classes.TSUser user)
		{
			TSAccount account = TSSession.CurrentSession.Administration;
			if (account.Users.GetByID(user.ItemID) == null)
				account.ReloadUsers();
			return account.Users.GetByID(user.ItemID);
		}

		public static string GeneratePassword()
		{
			return TeamServer.Classes.TSUser.GeneratePassword();
		}

		public static string[] SendPassword(TSUser user)
		{
			return TeamServer.Classes.TSUser.SendPassword(user.ID);
		}
	}
}
