using System;
using TeamServer.Interfaces;

namespace TeamServer.Data
{
    public class AccountTriggers : ContainerTriggers
    {
        public const string ACCOUNT_USERS_FOLDER_NAME = "Users";

        public AccountTriggers(string table)
            : base(5, table)
        {
        }

        public AccountTriggers(DBConnection conn, string table)
            : base(conn, 5, table)
        {
        }

        public int GetUsersFolderID(int accountID)
        {
            string commandText;
            if (Connection.DbClient == DbClient.SqlServer)
            {
                commandText = "SELECT ItemID FROM {0} WHERE ClassID = {1} AND ParentID = @ParentID AND Name = @Name ";
            }
            else
            {
                commandText = "SELECT ItemID FROM {0} WHERE ClassID = {1} AND ParentID = ? AND Name = ?";
            }
            commandText = String.Format(commandText, "tsItems", (int)TSClassID.Folder);
            DBCommand dbCommand = Connection.CreateDBCommand(commandText);
            dbCommand.AddParameter("@ParentID", accountID);
            dbCommand.AddParameter("@Name", AccountTriggers.ACCOUNT_USERS_FOLDER_NAME);
            Object obj = dbCommand.ExecuteScalar();
            if (obj == null)
            {
                return 0;
            }
            return Convert.ToInt32(obj);
        }

        public int GetApplicationFolderID(int accountID, Guid appFolderGuid)
        {
            string commandText;
            if (Connection.DbClient == DbClient.SqlServer)
            {
                commandText = "SELECT ItemID FROM {0} WHERE ParentID = @ParentID  AND Name = @Name";
            }
            else
            {
                commandText = "SELECT ItemID FROM {0} WHERE ParentID = ?  AND Name = ?";
            }
            commandText = String.Format(commandText, "tsItems");
            DBCommand dbCommand = Connection.CreateDBCommand(commandText);
            dbCommand.AddParameter("@ParentID", accountID);
            dbCommand.AddParameter("@Name", appFolderGuid);
            Object obj = dbCommand.ExecuteScalar();
            if (obj == null)
            {
                return 0;
            }
            return Convert.ToInt32(obj);
        }

        public bool GetAllowSelfDisable(int accountID)
        {
            string commandText;
            if (Connection.DbClient == DbClient.SqlServer)
            {
                commandText = "SELECT SelfDisable FROM {0} WHERE ItemID = @ItemID";
            }
            else
            {
                commandText = "SELECT SelfDisable FROM {0} WHERE ItemID = ?";
            }
            commandText = String.Format(commandText, "tsAccounts");
            DBCommand dbCommand = Connection.CreateDBCommand(commandText);
            dbCommand.AddParameter("@ItemID", accountID);
            Object obj = dbCommand.ExecuteScalar();
            if (obj == null || obj == DBNull.Value)
            {
                return false;
            }
            return Convert.ToBoolean(obj);
        }

        public int GetExtLinkValidityLimit(int accountID)
        {
            string commandText;
            if (Connection.DbClient == DbClient.SqlServer)
            {
                commandText = "SELECT ExtLinkValidityLimit FROM {0} WHERE ItemID = @ItemID";
            }
            else
            {
                commandText = "SELECT ExtLinkValidityLimit FROM {0} WHERE ItemID = ?";
            }
            commandText = String.Format(commandText, "tsAccounts");
            DBCommand dbCommand = Connection.CreateDBCommand(commandText);
            dbCommand.AddParameter("@ItemID", accountID);
            Object obj = dbCommand.ExecuteScalar();
            if (obj == null || obj == DBNull.Value)
            {
                return 0;
            }
            return Convert.ToInt32(obj);
        }
    }
}
