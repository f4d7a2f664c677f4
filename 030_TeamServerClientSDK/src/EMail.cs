/*
 * Wraps one entry of a TSMailAddress collection, chosen by index. Each property accessor moves the
 * collection's cursor to that index, casts the current element to TSMailData, and reads or writes
 * one field. Nothing is cached, so every read sees the collection as it stands now.
 */
using System;
using TeamServer.Classes;
namespace TeamServer.Client.SDK
{
	public class EMail
	{
		TSMailAddress data;
		/// <summary>
		/// Position of this entry within data. The constructor leaves it at 0, so whoever creates
		/// the object must set it before use.
		/// </summary>
		internal int index;

		internal EMail(TSMailAddress mail) 
		{
			data = mail;
		}

		public bool Default
		{
			get
			{
				// MoveTo returns false when index does not reach an element, and every accessor
				// turns that into IndexOutOfRangeException.
				if(!data.MoveTo(index))
					throw new System.IndexOutOfRangeException();

				TSMailData eMail = (TSMailData)data.Current;
				return eMail.Active;
			}
			set
			{
				if(!data.MoveTo(index))
					throw new System.IndexOutOfRangeException();

				TSMailData eMail = (TSMailData)data.Current;
				eMail.Active = value;
			}
		}

		public string EMailAddress
		{
			get
			{
				if(!data.MoveTo(index))
					throw new System.IndexOutOfRangeException();

				TSMailData eMail = (TSMailData)data.Current;
				return eMail.EMailAddress;
			}
			set
			{
				if(!data.MoveTo(index))
					throw new System.IndexOutOfRangeException();

				TSMailData eMail = (TSMailData)data.Current;
				// An address that fails CheckEMail throws, and the stored address stays unchanged.
				if(TSEMails.CheckEMail(value))
					eMail.EMailAddress = value;
				else
					throw new System.Exception("Cannot assign email, it is no of correct format.");
			}
		}

		public string DisplayAs
		{
			get
			{
				if(!data.MoveTo(index))
					throw new System.IndexOutOfRangeException();

				TSMailData eMail = (TSMailData)data.Current;
				return eMail.DisplayAs;
			}
			set
			{
				if(!data.MoveTo(index))
					throw new System.IndexOutOfRangeException();

				TSMailData eMail = (TSMailData)data.Current;
				eMail.DisplayAs = value;
			}
		}

		public int Type
		{
			get
			{
				if(!data.MoveTo(index))
					throw new System.IndexOutOfRangeException();

				TSMailData eMail = (TSMailData)data.Current;
				return eMail.TypeID;
			}
			set
			{
				if(!data.MoveTo(index))
					throw new System.IndexOutOfRangeException();

				TSMailData eMail = (TSMailData)data.Current;
				eMail.TypeID = value;
			}
		}
	}
}
