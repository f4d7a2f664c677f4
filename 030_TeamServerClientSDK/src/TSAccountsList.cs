using System;
using System.Windows;
using TeamServer.Classes;
using TeamServer.Interfaces;

namespace TeamServer.Client.SDK {
	/// This class represents <c>TSAccount</c> collection.
	public class TSAccountsList : TSBaseList<TSAccount, TSAccount> {
	//	class members	
	
		/// Creates new instance of <c>TSAccountsList</c> class.
		internal TSAccountsList(TSAccount parent) : base(parent) { }

		/// Returns the parent object.
		public TSAccount Parent {
			// Only the parent passed at construction is returned; the list never reassigns it, and
			// Add(string) relies on it to create new accounts.
			get { return parent; }
		}
	
	//	indexators
		
		/// Returns the account by name.
		public virtual TSAccount this[string name] {
			get {
				// Lookup here is case-sensitive and returns the first match, unlike
				// IndexOf(string), which ignores case. Null is returned when no name matches.
				foreach(TSAccount account in List)
					if(account.Name.CompareTo(name) == 0)
						return account; 
				return null;
			}
		}

	//	methods

		/// Returns account index in the list.		
		public int IndexOf(string name) {
			for(int i = 0; i < List.Count; i++)
				if(string.Compare(name, ((TSAccount)List[i]).Name, true) == 0) return i;
			return -1;
		}

		/// Returns account index in the list.		
		public int IndexOf(int ID) {
			// An ID of zero is taken to mean an account not yet stored, so it never matches any
			// entry.
			if(ID == 0)	return -1;
			for(int i = 0; i < List.Count; i++)
				if(((TSAccount)List[i]).ID == ID) return i;
			return -1;
		}

		/// Returns account index in the list.		
		public int IndexOf(TSAccount account) {
			if(account == null)
				return -1;
			// Matching is by ID only, so an unsaved account (ID zero) is never found and
			// Remove(TSAccount) does nothing for it.
			return IndexOf(account.ID);
		}
	
		/// Add account to this account list.
		public virtual TSAccount Add(string name) {
			TSAccount account = Parent.Create(name);
			return Add(account);
		}

		/// Remove account from the collection.
		public void Remove(string name) {
			int i = IndexOf(name);
			if(i >= 0 && i < List.Count)
				RemoveAt(i);
		}

		/// Remove account from the collection.
		public void Remove(TSAccount account) {
			int i = IndexOf(account);
			if(i >= 0 && i < List.Count)
				RemoveAt(i);
		}

		/// Remove account from the collection.
		public void RemoveAt(int index) {
			// The account is deleted before it leaves the list; if Delete throws, the entry stays
			// in the list.
			TSAccount account = this[index];
			account.Delete();
			List.RemoveAt(index);
		}

		/// This method gets an account by ID.
		public TSAccount GetByID(int id) {
			int index = IndexOf(id);
			return (index == -1)? null : this[index];
		}
	}
}
