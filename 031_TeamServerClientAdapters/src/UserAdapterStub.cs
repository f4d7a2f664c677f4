using System;
using System.Collections;
using System.Data;
using System.Reflection;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.ClientAdapters
{
	public class UserAdapterStub : ItemAdapterStub, IUserAdapter
	{
        /// <summary>
        /// Interface type the forwarded calls are resolved against, set once in the constructor.
        /// </summary>
        Type _type;

        public UserAdapterStub(int classID) : base(classID)
        {
            _type = this.GetType().GetInterface("IUserAdapter");
        }

        #region IUserAdapter Members
        /// <summary>
        /// Unlike ComponentUpdateAdapterStub, which passes a fixed class ID, this uses the classID
        /// given to the constructor. The submit flag comes from TSSubmitAttribute on the interface
        /// method, inherited attributes included. The last argument, which FileAdapterStub fills
        /// from ClassFactory.UseLocalData, is always false here.
        /// </summary>
        protected override object InvokeMethod(Type type, MemberInfo method, object[] parameters)
        {
            return InvokeServer(type, method, parameters, classID, method.IsDefined(typeof(TSSubmitAttribute), true), false);
        }

        /// <summary>
        /// Fetches the remote Users adapter on each call and calls it directly, so neither Invoke
        /// nor the InvokeMethod override is involved. The cast assumes the factory returns an
        /// IUserAdapter.
        /// </summary>
        public bool Verify(string login, string password)
        {
            IUserAdapter adapter = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(Class.Users);
            return adapter.Verify(login, password);
        }

        /// <summary>
        /// Same direct path as Verify; nothing is forwarded by name.
        /// </summary>
        public void Disconnect()
        {
            IUserAdapter adapter = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(Class.Users);
            adapter.Disconnect();
        }

        /// <summary>
        /// The two ChangePassword overloads differ only by the trailing sendEMail flag, and each
        /// forwards exactly its own arguments.
        /// </summary>
        public bool ChangePassword(int userID, string oldPassword, string newPassword)
        {
            return (bool)Invoke(_type, "ChangePassword", userID,oldPassword,newPassword);
        }

        public bool ChangePassword(int userID, string oldPassword, string newPassword, bool sendEMail)
        {
            return (bool)Invoke(_type, "ChangePassword", userID, oldPassword, newPassword,sendEMail);
        }

        public DataTable GetGroups(int userID)
        {
            return (DataTable)Invoke(_type, "GetGroups", userID);
        }

        public void AddUserToGroup(int userID, int groupID)
        {
            Invoke(_type, "AddUserToGroup", userID,groupID);
        }

        public void RemoveUserFromGroup(int userID, int groupID)
        {
            Invoke(_type, "RemoveUserFromGroup", userID,groupID);
        }

        public void SetPersonalInfo(int userID, int personInfoID)
        {
            Invoke(_type, "SetPersonalInfo", userID,personInfoID);
        }

        public bool IsUserExists(string login)
        {
            return (bool)Invoke(_type, "IsUserExists", login);
        }

        public System.Data.DataSet GetCurrentUserData()
        {
            return (DataSet)Invoke(_type, "GetCurrentUserData", new object[]{});
        }

        /// <summary>
        /// Sends the whole client table along with the user ID and returns the table produced by
        /// the forwarded call; UpdateClients works the same way without the ID.
        /// </summary>
        public DataTable RegisterClients(int UserID, DataTable clientTable)
        {
            return (DataTable) Invoke(_type, "RegisterClients", UserID, clientTable);
        }

        public DataTable UpdateClients(DataTable table)
        {
            return (DataTable) Invoke(_type, "UpdateClients", table);
        }

        /// <summary>
        /// DeleteClients takes an array of client IDs, DeleteClient a single one. Both are void, so
        /// the forwarded result is discarded.
        /// </summary>
        public void DeleteClients(int userID, int[] ClientID)
        {
            Invoke(_type, "DeleteClients", userID, ClientID);
        }

        public void DeleteClient(int userID, int clientID)
        {
            Invoke(_type, "DeleteClient", userID, clientID);
        }

        public DataTable FillClients(int UserID)
        {
            return (DataTable) Invoke(_type, "FillClients", UserID);
        }

		public System.Data.DataTable FillProfiles(int UserID)
        {
            return (DataTable) Invoke(_type, "FillProfiles", UserID);
		}

		public System.Data.DataTable FillProfileIDs(int UserID)
        {
            return (DataTable) Invoke(_type, "FillProfileIDs", UserID);
		}

		public string GetProfile(int UserID, int ProfileID)
        {
            return (string) Invoke(_type, "GetProfile", UserID, ProfileID);
		}

	    /// <summary>
	    /// The two UpdateProfiles overloads take a DataSet or a DataTable, and both return a
	    /// DataTable.
	    /// </summary>
	    public System.Data.DataTable UpdateProfiles(DataSet ds)
	    {
            return (DataTable) Invoke(_type, "UpdateProfiles", ds);
	    }

	    public System.Data.DataTable UpdateProfiles(DataTable profileTable)
	    {
		    return (DataTable) Invoke(_type, "UpdateProfiles", profileTable);
	    }

	    public string GetActiveProfile(int UserID)
		{
            return (string) Invoke(_type, "GetActiveProfile", UserID);
		}

        /// <summary>
        /// Five ResetPassword overloads share this name, three of them with three arguments. Each
        /// forwards exactly its own arguments in declared order, and that order must match the
        /// interface overload it is meant to reach.
        /// </summary>
        public void ResetPassword(int userID, string newPassword)
        {
            Invoke(_type, "ResetPassword", userID, newPassword);
        }

        public void ResetPassword(int userID, string newPassword, bool sendEMail)
        {
            Invoke(_type, "ResetPassword", userID, newPassword,sendEMail);
        }

        public void ResetPassword(string login, string newPassword, bool sendEMail)
        {
            Invoke(_type, "ResetPassword", login, newPassword, sendEMail);
        }

        public string[] SendPassword(int userID)
        {
            return (string[])Invoke(_type, "SendPassword", userID);
        }

        public string[] SendPassword(string login)
        {
            return (string[])Invoke(_type, "SendPassword", login);
        }

        public string GetSecreteQuestion(string login)
        {
            return (string) Invoke(_type, "GetSecreteQuestion", login);
        }

        public bool SecretQuestionAnswerIsCorrect(string UserName, string Answer)
        {
            return (bool) Invoke(_type, "SecretQuestionAnswerIsCorrect", UserName, Answer);
        }

        public void ResetPassword(string login, string answer, string newPassword)
        {
            Invoke(_type, "ResetPassword", login, answer, newPassword);
        }

        public void ResetPassword(string login, string answer, string newPassword, bool sendEMail)
        {
            Invoke(_type, "ResetPassword", login, answer, newPassword, sendEMail);
        }

        public bool SendLogin(string email)
        {
            return (bool) Invoke(_type, "SendLogin", email);
        }

        public void SetPersonalInfo(int userID, System.Data.DataSet ds)
        {
            Invoke(_type, "SetPersonalInfo", userID, ds);
        }

        public System.Data.DataSet GetPersonalInfo(int userID)
        {
            return (DataSet)Invoke(_type, "GetPersonalInfo", userID);
        }

        public void DisableUser(int userID, bool enable)
        {
            Invoke(_type, "DisableUser", userID, enable);
        }

		public string GeneratePassword()
        {
            return (string) Invoke(_type, "GeneratePassword");
		}

        /// <summary>
        /// This CreateItem takes two datasets, user then person, and returns the dataset from the
        /// forwarded call.
        /// </summary>
        public System.Data.DataSet CreateItem(System.Data.DataSet userDS, System.Data.DataSet personDS)
        {
            return (DataSet)Invoke(_type, "CreateItem", userDS, personDS);
        }

        public System.Collections.ArrayList UserBelongsToGroups(int userID)
        {
            return (ArrayList)Invoke(_type, "UserBelongsToGroups", userID);
        }

        public void RegisterClient()
        {
            Invoke(_type, "RegisterClient");
        }

        public void SendUserRegistrationEmail(int userID)
        {
            Invoke(_type, "SendUserRegistrationEmail", userID);
        }

        /// <summary>
        /// The result is unboxed as long, so the remote GetSize must return a long.
        /// </summary>
        public long GetSize(int userID)
        {
            return (long) Invoke(_type, "GetSize", userID);
        }

        public bool UserEmailExists(string email)
        {
            return (bool) Invoke(_type, "UserEmailExists", email);
        }

        /// <summary>
        /// This overload returns EmailExistStateEnum. The unboxing cast requires the forwarded
        /// result to be that enum or a value of its underlying type.
        /// </summary>
        public EmailExistStateEnum UserEmailExists(string email, bool global)
        {
            return (EmailExistStateEnum) Invoke(_type, "UserEmailExists", email, global);
        }

        public bool UserWithEmailExist(string email, bool includeCurrentAccount)
        {
            return (Boolean) Invoke(_type, "UserWithEmailExist", email, includeCurrentAccount);
        }

        #endregion
    }
}
