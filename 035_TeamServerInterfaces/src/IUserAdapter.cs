/*
 * Describes user accounts on top of the item adapter: credential checks, creation from paired user
 * and person DataSets, password change and reset, group membership, personal info, email lookups
 * and profiles. Unlike the adapters that carry TS attributes, none of its members has one.
 */
using System.Data;
using System.Collections;
using TeamServer.Configuration;

namespace TeamServer.Interfaces
{
	public interface IUserAdapter : IItemAdapter, IGenericAdapter
	{
		bool		    Verify								(string login, string password);
		DataSet         CreateItem						    (DataSet userDS, DataSet personDS);
		void			Disconnect							();
		bool			ChangePassword						(int userID, string oldPassword, string newPassword);
        /// <summary>
        /// This overload is the same as the one above except for the sendEMail flag; both report
        /// their outcome as a bool.
        /// </summary>
        bool            ChangePassword						(int userID, string oldPassword, string newPassword, bool sendEMail);
		/// <summary>
		/// These overloads reset a password either by user ID, with no old password, or by login
		/// together with an answer, and each form has a variant that takes sendEMail.
		/// </summary>
		void			ResetPassword						(int userID, string newPassword);
        void            ResetPassword                       (int userID, string newPassword, bool sendEMail);
		void			ResetPassword						(string login, string answer, string newPassword);
        void            ResetPassword                       (string login, string answer, string newPassword, bool sendEMail);
		DataTable		GetGroups							(int userID);
		void			AddUserToGroup						(int userID, int groupID);
		void			RemoveUserFromGroup					(int userID, int groupID);
		void			SetPersonalInfo						(int userID, int personalInfoID);
		void			SetPersonalInfo						(int userID, DataSet ds);
		DataSet			GetPersonalInfo						(int userID);
		bool			IsUserExists						(string login);
		DataSet         GetCurrentUserData                  ();
		/// <summary>
		/// Returns a string array rather than a single value, whether the user is identified by ID
		/// or by login.
		/// </summary>
		string[]		SendPassword						(int userID);
		string[]	    SendPassword						(string login);
        string          GetSecreteQuestion                  (string login);
		bool			SecretQuestionAnswerIsCorrect		(string UserName, string Answer);
		bool			SendLogin							(string email);
        void            SendUserRegistrationEmail           (int userID);
		void			DisableUser							(int userID, bool enable);
		string			GeneratePassword					();
        bool            UserEmailExists                     (string email);
        /// <summary>
        /// Adding the global flag changes the result from a bool to an EmailExistStateEnum, so
        /// callers must handle more than two outcomes.
        /// </summary>
        EmailExistStateEnum UserEmailExists                 (string email, bool global);
        bool            UserWithEmailExist                  (string email, bool includeCurrentAccount);
		ArrayList		UserBelongsToGroups					(int userID);
		/// <summary>
		/// Takes a userID and returns a long size, with the same name and return type as the
		/// container adapter's GetSize.
		/// </summary>
		long			GetSize								(int userID);
        void            RegisterClient                      ();

        DataTable       FillProfiles                        (int UserID);
        DataTable       FillProfileIDs                      (int UserID);
        string          GetProfile                          (int UserID, int ProfileID);
        /// <summary>
        /// Accepts either a whole DataSet or a single profile DataTable, and both forms return a
        /// DataTable.
        /// </summary>
        DataTable       UpdateProfiles                      (DataSet ds);        
        DataTable       UpdateProfiles                      (DataTable profileTable);        
        string          GetActiveProfile                    (int UserID);

    }
}
