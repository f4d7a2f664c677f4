using System;
using System.Data;

using TeamServer.Data;
using System.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.DataAdapters
{
	/// <summary>
	/// The PersonAdapter class contains methods to manipulate the data
	/// of itemtype "Person" in the system.
	/// </summary>
	public class PersonAdapter : ClassTableAdapter, IPersonAdapter
	{
		/// <summary>
		/// Tries to reflect a presence of the class table identified by classId.
		/// 
		/// The PersonClass may contain an address book entry.
		/// </summary>
		/// <param name="id">The class.</param>
		/// <returns>True if the class is supported by the adapter. False if not.</returns>
		protected override bool CheckForClass(int id)
		{
			// Class id 6 is accepted in addition to the class handled by the base adapter.
			return base.CheckForClass (id) || (id == 6);
		}

		ItemInfoAdapter infoAdapter;
		/// <summary>
		/// Gets/Creates the item information adapter used for phone, email and addresses.
		/// </summary>
		private ItemInfoAdapter InfoAdapter
		{
			get
			{
				if(this.infoAdapter == null)
				{
					infoAdapter = new ItemInfoAdapter();
				}
				// The connection is reassigned on every access, so the info adapter always follows
				// this adapter's current connection.
				infoAdapter.Connection = Connection;
				return infoAdapter;
			}
		}

		public override string TableName
		{
			get {return "tsPersons";}
		}

		public PersonAdapter() : base ((int)Configuration.Class.Person)
		{
			this.tableName = "tsPersons";
		}

		public PersonAdapter(DBConnection conn) : base ((int)Configuration.Class.Person, conn)
		{
			this.tableName = "tsPersons";
		}
		
		public DataTable LoadPhones(int PersonID)
		{
			return InfoAdapter.FillPhones(PersonID);
		}

		public DataTable LoadAddresses(int PersonID)
		{
			return InfoAdapter.FillAddresses(PersonID);
		}

		public DataTable LoadEMails(int PersonID)
		{
			return InfoAdapter.FillEMails(PersonID);
		}

		public DataTable UpdateEMails (DataTable eMailTable) 
		{
			return InfoAdapter.UpdateEMails(eMailTable);
		}

		public DataTable UpdateAddresses (DataTable addrTable) 
		{
			return InfoAdapter.UpdateAddresses(addrTable);
		}

		public DataTable UpdatePhones (DataTable phoneTable) 
		{
			return InfoAdapter.UpdatePhones(phoneTable);
		}

		protected override DataSet DoUpdate(DataSet ds)
		{
			//Before updating we check if there exist any duplicated emailaddresses. 
			//It is not allowed to add duplicated emails to the EMAILTABLE.
			DataTable eMailTable = ds.Tables["tsMailAddresses"];
			if(eMailTable != null)
			{
				foreach (DataRow eMail in eMailTable.Rows)
				{
					// Fields of a deleted row cannot be read, and a removed address cannot create
					// a duplicate.
					if(eMail.RowState == DataRowState.Deleted)
						continue;
					int itemId = 0;
					string email = "";
					try
					{
						itemId = System.Convert.ToInt32(eMail[ITEM]);
						email = System.Convert.ToString(eMail["EAddress"]);
					}
					catch
					{
                        // Rows whose ItemID or EAddress cannot be converted are not checked for
                        // duplicates and still go on to the update.
                        continue;
					}
					if(!this.AllowEmailForUser(itemId, email))
					{
						throw new DuplicateUserEmailException("Cannot add the email to the user. There already is a user in the account with the same email address.");
					}
					
				}
			}
			// The person data is written first; the phones, addresses and e-mails in the same
			// DataSet are then written by the info adapter, whose result is returned.
			base.DoUpdate (ds);
			return InfoAdapter.Update(ds);
		}

		public void RelateToUser(int personID, int userID)
		{
		}

		/// <summary>
		/// Updates the default email of the corresponding user to the given email.
		/// </summary>
		/// <param name="personID">The person to be updated with the new email.</param>
		/// <param name="newMail">The new email for the user.</param>
		public void UpdateDefaultEMail(int personID, string newMail)
		{
			// The duplicate check runs before the update, so a refused address leaves the stored
			// one unchanged.
			if(!this.AllowEmailForUser(personID, newMail))
			{
				throw new DuplicateUserEmailException("Cannot add the email to the user. There already is a user in the account with the same email address.");
			}

			string sqlUpdateEmail = "UPDATE tsMailAddresses SET EAddress = ? WHERE ItemID = ? AND AddrType = ?";

			DBCommand updateCommand = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sqlUpdateEmail, "@EAddress,@ItemID,@Default"));
			updateCommand.AddParameter("@EAddress", newMail);
			updateCommand.AddParameter("@ItemID", personID);
			// Only rows with AddrType 0 are changed. A person without such a row is not updated,
			// and no error is raised.
			updateCommand.AddParameter("@Default", 0);
			updateCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Checks if the email of the user is in fact not used by any user in the database  
		/// where they are NOT the owner of the email.
		/// </summary>
		/// <param name="userID">The item ID of the user.</param>
		/// <param name="email">The email to be checked if new.</param>
		/// <returns>True if the entry is not used by any other userID than userID.
		/// False if the emil is used by another userID.</returns>
		public bool AllowEmailForUser(int userID, string email)
		{
			PersonTriggers pt = new PersonTriggers(this.Connection, "tsPersons");
			return pt.AllowEmailForUser(userID, email);
		}

		public int GetPersonID(int userID)
		{
			string sql = string.Format("  SELECT PersonID FROM {0} WHERE ItemID = ?", "tsUsers");

			DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(sql, "@ItemID"));
			cmd.AddParameter("@ItemID", userID);

			try
			{
				// Any failure, including no matching user when ExecuteScalar returns null, is
				// reported as person ID 0.
				System.Int32 persID = System.Convert.ToInt32(cmd.ExecuteScalar());
				return persID;
			}
			catch 
			{
				return 0;
			}
		}

	}
}
