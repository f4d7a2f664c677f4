/*
 * Keeps licenses in hashtables for lookup: account licenses by account id, and application
 * licenses by an "account_appguid" string key. Assigning null through an indexer removes the
 * entry, and any other value replaces whatever was stored under that key. Reading a missing key
 * returns null. The application list can also return every license for one account by scanning all
 * stored values.
 */
using System;
using System.Collections;

namespace TeamServer.Server.Licenses {
	public class CAccLicensesList {

		private Hashtable hash;

		#region constructor
		internal CAccLicensesList() {
			hash = new Hashtable();
		}
		#endregion

		#region properties
		/// <summary>
		/// Keyed by the boxed int account id, so each account holds at most one entry.
		/// </summary>
		public CAccLicense this[int accountID] {
			get {
				return (CAccLicense)hash[accountID];
			}
			set {

				if (value == null) {
					hash.Remove(accountID);
					return;
				}

				if (value is CAccLicense) {

					if (hash.ContainsKey(accountID)) {
						hash.Remove(accountID);
					}

					hash[accountID] = value;
					return;
				}

				throw new Exception("Object of unsupported type.");
			}
		}

		public int Count {
			get {
				return this.hash.Count;
			}
		}
		#endregion

		#region public functions

		public void Clear() {
			hash.Clear();
		}
		#endregion
	}

	public class CAppLicensesList {
		private Hashtable hash;

		#region constructor
		internal CAppLicensesList() {
			hash = new Hashtable();
		}
		#endregion

		#region properties
		/// <summary>
		/// Builds the key with MakeKey, so this indexer and the string indexer reach the same
		/// entries.
		/// </summary>
		public CAppLicense this[int accountID, string appGuid] {
			get {
				return (CAppLicense)hash[MakeKey(accountID, appGuid)];
			}
			set {

				string key = MakeKey(accountID, appGuid);

				if (value == null) {
					hash.Remove(key);
					return;
				}

				if (value is CAppLicense) {

					if (hash.ContainsKey(key)) {
						hash.Remove(key);
					}

					hash[key] = value;
					return;
				}

				throw new Exception("Object of unsupported type.");
			}
		}
		public CAppLicense this[string key] {
			get {
				return (CAppLicense)hash[key];
			}
			set {

				if (value == null) {
					hash.Remove(key);
					return;
				}

				if (value is CAppLicense) {

					if (hash.ContainsKey(key)) {
						hash.Remove(key);
					}

					hash[key] = value;
					return;
				}

				throw new Exception("Object of unsupported type.");
			}
		}

		public int Count {
			get {
				return this.hash.Count;
			}
		}
		#endregion

		#region key functions
		/// <summary>
		/// Example: account 7 with appguid "x" gives the key "7_x"; the guid text is used exactly
		/// as passed, so different casing gives a different key.
		/// </summary>
		public string MakeKey(int accountID, string appguid) {
			return string.Format("{0}_{1}", accountID, appguid);
		}
		#endregion

		#region public functions
		/// <summary>
		/// Checks every stored value and compares its AccountID, so the cost grows with the total
		/// number of entries; the result order follows the hashtable's enumeration.
		/// </summary>
		public System.Collections.Generic.List<CAppLicense> GetAppLicenses4Account(int accountID) {
			CAppLicense lic;

			System.Collections.Generic.List<CAppLicense> rez =
				new System.Collections.Generic.List<CAppLicense>();

			foreach (object obj in hash.Values) {

				if (!(obj is CAppLicense))
					continue;

				lic = (CAppLicense)obj;

				if (lic.AccountID == accountID) {
					rez.Add(lic);
				}
			}

			return rez;
		}

		public void Clear() {
			hash.Clear();
		}
		#endregion
	}
}
