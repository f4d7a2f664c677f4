/*
 * Handles person items with class ID 10. On delete, user records pointing at the person are
 * cleared, and AllowEmailForUser checks that an e-mail address is not already used by another
 * person in the same parent folder.
 */
using System;
using System.Data;
using System.Collections;

namespace TeamServer.Data{
    public class PersonTriggers : BaseTrigger{
        public PersonTriggers(DBConnection conn, string table) : base(conn, 10, table){}
        public override void OnDelete(int ItemID){
            base.OnDelete(ItemID);
            DeleteRefFromUser(ItemID);
            DeletePersonalInfo(ItemID);
        }
        /// <summary>
        /// Sets PersonID to 0 in tsUsers for every user linked to the deleted person, so no user
        /// keeps a reference to it.
        /// </summary>
        private void DeleteRefFromUser(int ItemID){
            DBCommand cmd = conn.CreateDBCommand("");
            cmd.CommandText =
                "UPDATE tsUsers" + 
                "  SET PersonID = 0" + 
                " WHERE PersonID = ?";
            cmd.AddParameter("PersonID", ItemID);
            cmd.ExecuteNonQuery();
        }
        private void DeletePersonalInfo(int ItemID){
        }
        public static bool AllowEmailForUser(int personID, string email, DBConnection conn){
            DBCommand cmd = conn.CreateDBCommand("");
            cmd.CommandText = string.Format(
                "  SELECT I.ParentID FROM {0} AS I" + 
                "    WHERE I.ItemID = ?", "tsItems");
            cmd.AddParameter("I.ItemID", personID);
            object obj = cmd.ExecuteScalar();
            // A person with no tsItems row gets true at once.
            if (obj == null) return true;
            int ParentID = Convert.ToInt32(obj);
            cmd.Parameters.Clear();
            cmd.CommandText = string.Format(
                "  SELECT I.ItemID " + 
                    "FROM {0} AS P, {1} AS M, {2} AS I" + 
                    " WHERE I.ParentID = ? AND I.ItemID = P.ItemID AND M.ItemID = P.ItemID AND M.EAddress = ?",
                "tsPersons", "tsMailAddresses",
                "tsItems");
            cmd.AddParameter("P.ParentID", ParentID);
            cmd.AddParameter("M.EAddress", email);
            ArrayList items = cmd.ExecuteScalarReader(CommandBehavior.Default);
            // Any match other than the person itself makes the address unavailable. For example,
            // if persons 7 and 9 are both under parent 3 with the same address, the check for 7
            // returns false, while a match on 7 alone returns true.
            foreach (int itemID in items){
                if (itemID != personID){
                    return false;
                }
            }
            return true;
        }
    }
}
