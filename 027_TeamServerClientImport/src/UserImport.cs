/*
 * Reads a comma-separated contact file whose first line names the columns, and turns each
 * following row into a saved user account. ImportFromCSV opens the file through GetStream and
 * turns the header into column titles. For each row it fills the person record and up to three
 * e-mail slots by matching those titles. It then saves the user and sets its item name. A row with
 * a first e-mail address is named after it; otherwise the account is renamed to "#" plus its
 * ItemID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

using ts=TeamServer.Classes;

namespace TeamServer.Client.Import
{
	public abstract class UserImport
	{
		private const string CSV_TITLE = "Title";
		private const string CSV_FIRSTNAME = "First Name";
		private const string CSV_MIDDLENAME = "Middle Name";
		private const string CSV_LASTNAME = "Last Name";
		private const string CSV_JOBTITLE = "Job Title";
		private const string CSV_PROFESSION = "Profession";
		private const string CSV_BIRTHDAY = "Birthday";
		private const string CSV_EMAIL_ADDRESS = "E-mail Address";
		private const string CSV_EMAIL_TYPE = "E-mail Type";
		private const string CSV_EMAIL_DISPLAYNAME = "E-mail Display Name";
		private const string CSV_EMAIL2_ADDRESS = "E-mail 2 Address";
		private const string CSV_EMAIL2_TYPE = "E-mail 2 Type";
		private const string CSV_EMAIL2_DISPLAYNAME = "E-mail 2 Display Name";
		private const string CSV_EMAIL3_ADDRESS = "E-mail 3 Address";
		private const string CSV_EMAIL3_TYPE = "E-mail 3 Type";
		private const string CSV_EMAIL3_DISPLAYNAME = "E-mail 3 Display Name";

		public static List<ts.TSUser> ImportFromCSV(string fname)
		{
			// Splits only on commas followed by an even number of quote characters up to the end
			// of the line, so commas inside quoted fields stay put: a,"b,c",d gives a, "b,c" and
			// d, with the quotes kept for later stripping.
			Regex re = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");

			StreamReader f = GetStream(fname);
			if (f == null)
			{
				return null;
			}

			string hdr;
			string txt;
			string[] csvdata;

			List<ts.TSUser> lstUsers = new List<ts.TSUser>();
			List<string> lstTitles = new List<string>();
			
			try
			{
				hdr = f.ReadLine();
				if (string.IsNullOrEmpty(hdr))
				{
					throw new Exception("Header is empty or could not be retrieved.");
				}
				csvdata = re.Split(hdr);
				for (int i = 0; i < csvdata.Length; i++)
				{
					// Removes one pair of surrounding quotes, so a header cell "First Name" in
					// quotes still matches the constant.
					if (csvdata[i].StartsWith("\"") && csvdata[i].EndsWith("\""))
					{
						lstTitles.Add(csvdata[i].Substring(1, csvdata[i].Length - 2));
					}
					else
					{
						lstTitles.Add(csvdata[i]);
					}
				}
				while ((txt = f.ReadLine()) != null)
				{
					csvdata = re.Split(txt);

					string origitemname;
					ts.TSUser u = new ts.TSUser();
					u.New();
					// The random name is kept in origitemname so the code can later tell whether
					// an e-mail address replaced it.
					u.ItemName = origitemname = Guid.NewGuid().ToString();
					ts.TSPerson p = u.PersonInfo;

					// Keys 1 to 3 stand for the three e-mail column groups; each array holds the
					// address, type and display name at indices 0, 1 and 2.
					Hashtable aEmails = new Hashtable();
					aEmails.Add(1, new string[3]);
					aEmails.Add(2, new string[3]);
					aEmails.Add(3, new string[3]);

					// Fields beyond the header's column count are ignored, and short rows leave
					// the remaining properties unset; columns whose title matches no constant are
					// skipped by the switch.
					for (int i = 0; i < Math.Min(csvdata.Length, lstTitles.Count); i++)
					{
						string csv;
						if (csvdata[i].StartsWith("\"") && csvdata[i].EndsWith("\""))
						{
							csv = csvdata[i].Substring(1, csvdata[i].Length - 2);
						}
						else
						{
							csv = csvdata[i];
						}

						switch (lstTitles[i])
						{
							case CSV_TITLE:
								p.Title = csv;
								break;

							case CSV_FIRSTNAME:
								p.FirstName = csv;
								break;

							case CSV_MIDDLENAME:
								p.MiddleName = csv;
								break;

							case CSV_LASTNAME:
								p.LastName = csv;
								break;

							case CSV_JOBTITLE:
								p.JobTitle = csv;
								break;

							case CSV_PROFESSION:
								p.Profession = csv;
								break;

							case CSV_BIRTHDAY:
								try
								{
									// A birthday that does not parse is silently left unset rather
									// than failing the row.
									p.Birthday = Convert.ToDateTime(csv);
								}
								catch
								{
								}
								break;

							case CSV_EMAIL_ADDRESS:
								((string[])aEmails[1])[0] = csv;
								break;

							case CSV_EMAIL_TYPE:
								((string[])aEmails[1])[1] = csv;
								break;

							case CSV_EMAIL_DISPLAYNAME:
								((string[])aEmails[1])[2] = csv;
								break;

							case CSV_EMAIL2_ADDRESS:
								((string[])aEmails[2])[0] = csv;
								break;

							case CSV_EMAIL2_TYPE:
								((string[])aEmails[2])[1] = csv;
								break;

							case CSV_EMAIL2_DISPLAYNAME:
								((string[])aEmails[2])[2] = csv;
								break;

							case CSV_EMAIL3_ADDRESS:
								((string[])aEmails[3])[0] = csv;
								break;

							case CSV_EMAIL3_TYPE:
								((string[])aEmails[3])[1] = csv;
								break;

							case CSV_EMAIL3_DISPLAYNAME:
								((string[])aEmails[3])[2] = csv;
								break;
						}
					}

					// Hashtable does not define its key order, so the addresses may be added in
					// any order; only slot 1 is marked active and names the item.
					foreach (object k in aEmails.Keys)
					{
						string[] aEmail = (string[])aEmails[k];
						if (!string.IsNullOrEmpty(aEmail[0]))
						{
							ts.TSMailData md = p.Details.AddEMail(aEmail[0]);
							md.DisplayAs = aEmail[2];
							if ((int)k == 1)
							{
								md.Active = true;
								u.ItemName = aEmail[0];
							}
						}
					}

					u.Save();

					// If the name of the item is still the generated one, there was no first
					// email address - so lock the item and rename it to its ItemID,
					// unlocking it afterwards.
					if (string.Compare(u.ItemName,origitemname) == 0)
					{
						// If the lock cannot be taken, the user keeps the GUID name; a failed
						// rename is swallowed, and the finally block always releases the lock.
						if (u.Lock(true))
						{
							try
							{
								u.ItemName = string.Format("#{0}",u.ItemID);
								u.Save();
							}
							catch
							{
							}
							finally
							{
								u.Lock(false);
							}
						}
					}

					lstUsers.Add(u);
				}
			}
			catch
			{
				// Rethrows with the original stack trace, while the finally block still closes the
				// reader.
				throw;
			}
			finally
			{
				if (f != null)
				{
					f.Close();
				}
			}

			// Any failure while reading or saving stops the import and is thrown to the caller.
			// Accounts already saved stay saved; a missing file returns null instead.
			return lstUsers;
		}

		private static StreamReader GetStream(string fname)
		{
			// A missing file gives null instead of an exception, which ImportFromCSV passes
			// straight back to its caller.
			if (!File.Exists(fname))
			{
				return null;
			}

			return new StreamReader(fname);
		}
	}
}
