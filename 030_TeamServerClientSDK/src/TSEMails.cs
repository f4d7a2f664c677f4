/*
 * Wraps a TSMailAddress store as a list of EMail objects and keeps the two in step. Refresh
 * rebuilds the list from the store, making one EMail per stored record that carries the record's
 * EntryID as its index. Add, Set and Remove change the store and the list together, while lookups
 * by type and by default only scan the in-memory list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TeamServer.Classes;
using TeamServer.Utils;

namespace TeamServer.Client.SDK
{
    public class TSEMails
    {
        private TSMailAddress data;
        /// <summary>
        /// Follows the store's enumeration order, so the index taken by Remove(int) and by the
        /// indexer is a position in this list.
        /// </summary>
        private List<EMail> emails;

        internal TSEMails(TSMailAddress mails)
        {
            this.emails = new List<EMail>(mails.Count);
            this.data = mails;
            this.Refresh();
        }

        private EMail Add(int type, string email, string DisplayAs, bool isDefault)
        {
            // The store record is created first; its EntryID links the new EMail back to the
            // record so it can be deleted later.
            TSMailData mData = (TSMailData)data.Add();
            EMail mail = new EMail(data);
            mail.index = mData.EntryID;
            mail.Default = isDefault;
            mail.DisplayAs = DisplayAs;
            mail.EMailAddress = email;
            mail.Type = type;
            mail.index = mData.EntryID;
            emails.Add(mail);
            return mail;
        }

        public EMail Set(int type, string email, string DisplayAs, bool isDefault)
        {
            // Set keeps at most one address per type: the first match is updated and any others
            // are deleted, or a new address is added when none exists.
            List<EMail> list = this.GetByType(type);
            if (list == null || list.Count == 0)
            {
                return Add(type, email, DisplayAs, isDefault);
            }
            list[0].Default = isDefault;
            list[0].DisplayAs = DisplayAs;
            list[0].EMailAddress = email;
            list[0].Type = type;
            // Each extra entry of this type is removed from the store and the full list, then
            // dropped from the type-filtered list.
            while (list.Count > 1)
            {
                this.Remove(list[1]);
                list.RemoveAt(1);
            }
            return list[0];
        }

        public void Remove(int i)
        {
            EMail emailToDelete = emails[i];
            data.Delete(emailToDelete.index);
            emails.RemoveAt(i);
        }

        public void Remove(EMail email)
        {
            data.Delete(email.index);
            emails.Remove(email);
        }

        public EMail this[int i]
        {
            get { return emails[i]; }
        }

        public List<EMail> GetByType(int type)
        {
            List<EMail> emailsOfThisType = new List<EMail>();
            for (int i = 0; i < emails.Count; i++)
            {
                if (emails[i].Type == type)
                {
                    emailsOfThisType.Add(emails[i]);
                }
            }
            return emailsOfThisType;
        }

        public EMail GetDefault()
        {
            // Returns the first default in list order, or null when none is marked.
            foreach (EMail em in emails)
            {
                if (em.Default)
                {
                    return em;
                }
            }
            return null;
        }

        public int Count
        {
            get { return emails.Count; }
        }

        public void Refresh()
        {
            emails.Clear();
            EMail anEmail;
            foreach (TSMailData mData in data)
            {
                anEmail = new EMail(data);
                anEmail.index = mData.EntryID;
                emails.Add(anEmail);
            }
        }

        public static bool CheckEMail(string email)
        {
            if (string.IsNullOrEmpty(email)) return true;
            Regex reg = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
            if (!reg.IsMatch(email))
            {
                return false;
            }
            return true;
        }
    }
}
