/*
 * Holds the five parts of a user's full name as public fields. Equals compares a title ID and four
 * strings one field at a time and stops at the first difference. ToString joins the four strings
 * with single spaces for display.
 */
using System;
using TeamServer.Client.SDK;

namespace DomainAdminConsole
{
    #region UserFullName Class

	public class UserFullNameClass
	{
        #region Fields
        public int TitleID;
        public string TitleName;
        public string FirstName;
        public string MiddleName;
        public string LastName;
        #endregion

        #region Constructor
        public UserFullNameClass(int titleID, string titleName, string firstName, string middleName, string lastName)
		{
            TitleID = titleID;
            TitleName = titleName;
            FirstName = firstName;
            MiddleName = middleName;
            LastName = lastName;
    	}
        #endregion
        #region Public Functions

        /// <summary>
        /// verify the user full name is equal to target full name
        /// </summary>
        /// <param name="targetFullName">the target full name</param>
        /// <returns>true if the users are equal , false if not</returns>
        public bool Equals(UserFullNameClass targetFullName)
        {
            // targetFullName is read without a null check, so passing null throws a
            // NullReferenceException.
            if(TitleID != targetFullName.TitleID)
                return false;
            // The invariant-culture comparison is case-sensitive, so "Smith" and "smith" differ.
            // string.Compare returns 0 for two nulls, so a null part matches a null part but not
            // an empty string.
            if(string.Compare(TitleName, targetFullName.TitleName, StringComparison.InvariantCulture) != 0)
                return false;
            if(string.Compare(FirstName, targetFullName.FirstName, StringComparison.InvariantCulture) != 0)
                return false;
            if(string.Compare(MiddleName, targetFullName.MiddleName, StringComparison.InvariantCulture) != 0)
                return false;
            if(string.Compare(LastName, targetFullName.LastName, StringComparison.InvariantCulture) != 0)
                return false;
            return true;
        }
        public override string ToString()
        {
            // String.Format writes null as empty. A missing middle name therefore leaves two
            // spaces, for example "Mr John  Smith".
            return String.Format("{0} {1} {2} {3}", TitleName, FirstName, MiddleName, LastName);
        }
        #endregion
    }
    #endregion
}
