using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TeamServer.Classes;
using TeamServer.Interfaces;

namespace TeamServer.Client.SDK
{
	#region Phone

	public class Phone
	{
		#region Private members
		private TSPhone phones;
		internal int index;
		#endregion
		#region Private properties
		/// <summary>
		/// Every access repositions the shared TSPhone cursor on this entry's EntryID, so it throws
		/// IndexOutOfRangeException once the entry has been deleted.
		/// </summary>
		private TSPhoneData data
		{
			get
			{
				if (!phones.MoveTo(index))
					throw new IndexOutOfRangeException();
				return phones.Current as TSPhoneData;
			}
		}
		#endregion

		internal Phone(TSPhone phones)
		{
			this.phones = phones;
		}

		#region Public properties
		public String[] Number
		{
			// The stored phone is kept as semicolon-separated parts and is normalised to four
			// elements: country, area, number, extension.
			get { return TSPhone.ConvertTo4ElementArray(data.Phone.Split(';'));}
			set { SetNumber(value); }
		}

		#endregion

		#region Public methods
		public void SetNumber(string str)
		{
			string strCopy = str;
			string[] strArr = strCopy.Split(';');
			SetNumber(strArr);
		}
		
		public void SetNumber(string[] strs)
		{
			// Empty input still falls through to the line below, so the normalised four-element
			// result is what is actually stored.
			if ((strs == null) || (strs.Length == 0)) data.Phone = "";
			// The parts are validated by TSPhones.CombineNumber, which throws on an invalid part
			// before anything is written.
			data.Phone = TSPhones.CombineNumber(TSPhone.ConvertTo4ElementArray(strs));
		}
		
		/// <summary>
		/// it dispalyes the number
		/// </summary>
		/// <returns></returns>
		public string Getnumber()
		{
			return TSPhones.CombineNumber(Number);
		}


		public int Type
		{
			get { return data.Type;}
			set { data.Type = value;}
		}

		#endregion

	}

	#endregion

	#region TSPhones

	public class TSPhones
	{
		#region Private members
		private TSPhone phones;
		private List<Phone> phonelist;
		#endregion

		internal TSPhones(TSPhone phones)
		{
			phonelist = new List<Phone>(phones.Count);
			this.phones = phones;
			Refresh();
		}

		#region Private methods
		private Phone Add(String number, int type)
		{
			TSPhoneData data = phones.Add() as TSPhoneData;
			Phone phone = new Phone(phones);
			// The wrapper is keyed by EntryID and not by list position, so it stays valid when
			// other entries are removed.
			phone.index = data.EntryID;
			// Type is assigned before the number so the entry is typed even if validation in
			// SetNumber then throws, leaving the added entry in place.
			phone.Type = type;
			phone.SetNumber(number);
			this.phonelist.Add(phone);
			return phone;
		}

		private Phone Add(String country, String area, String number, string ext, int type)
		{
			String[] str = new String[4];
			str[0] = country;
			str[1] = area;
			str[2] = number;
			str[3] = ext;
			return this.Add(str, type);
		}

		private Phone Add(String[] number, int type)
		{
			TSPhoneData data = phones.Add() as TSPhoneData;
			Phone phone = new Phone(phones);
			phone.index = data.EntryID;
			phone.Type = type;
			phone.SetNumber(number);
			this.phonelist.Add(phone);
			return phone;
		}
		#endregion

		#region Public methods
		public Phone Set(String number, int type)
		{
			List<Phone> list = GetByType(type);
			if (list == null || list.Count == 0)
			{
				Phone phone = Add(number,type);
				return phone;
			}
			else
				list[0].SetNumber(number);
			// Set keeps one entry per type: the first is overwritten and every further match is
			// deleted. For example, three home numbers collapse to one.
			while (list.Count > 1)
			{
				Remove(list[1]);
				list.RemoveAt(1);
			}
			return list[0];

		}

		public Phone Set(String country, String area, String number, string ext, int type)
		{
			String[] str = new String[4];
			str[0] = country;
			str[1] = area;
			str[2] = number;
			str[3] = ext;
			return Set(str,type);
		}

		public Phone Set(String[] number, int type)
		{
			List<Phone> list = GetByType(type);
			if (list == null || list.Count == 0)
			{
				Phone phone = Add(number,type);
				return phone;
			}
			else
				list[0].SetNumber(number);
			while (list.Count > 1)
			{
				Remove(list[1]);
				list.RemoveAt(1);
			}
			return list[0];
		}

		public void Remove(int i)
		{
			Phone phone = this.phonelist[i];
			this.phones.Delete(phone.index);
			this.phonelist.RemoveAt(i);
		}

		public void Remove(Phone phone)
		{
			this.phones.Delete(phone.index);
			this.phonelist.Remove(phone);
		}

		#endregion

		#region Public properties
		public Phone this[int i]
		{
			get {return this.phonelist[i]; }
		}

		public List<Phone> GetByType(int type)
		{
			List<Phone> returnList = new List<Phone>();
			for (int i = 0; i < this.phonelist.Count; ++i)
				if (this.phonelist[i].Type == type)
					returnList.Add(this.phonelist[i]);
			return returnList;
		}

		public int Count
		{
			get {return this.phonelist.Count; }
		}
		#endregion

		#region Static methods
		/// <summary>
		/// It expects at least four elements and throws IndexOutOfRangeException on a shorter
		/// array.
		/// </summary>
		public static int CheckPhoneValidity(String[] number)
		{
			return CheckPhoneValidity(number[0], number[1], number[2], number[3]);
		}

		/// <summary>
		/// It returns 0 when valid, or 1 to 4 naming the first bad part. For example, country
		/// "+4412" gives 1 because at most three digits are allowed; empty parts pass.
		/// </summary>
		public static int CheckPhoneValidity(string country, string area, string number, String ext)
		{
			Regex CountryReg = new Regex(@"^\+?\d{0,3}$");
			Regex AreaReg = new Regex(@"^\d*$");
			Regex NumberReg = new Regex(@"^[ 0-9a-zA-Z-]*$");

			if (!CountryReg.IsMatch(country))
				return 1;
			if (!AreaReg.IsMatch(area))
				return 2;
			if (!NumberReg.IsMatch(number))
				return 3;
			if (!AreaReg.IsMatch(ext))
				return 4;

			return 0;
		}
		
		public static String CombineNumber(string[] number)
		{
			return CombineNumber(number[0], number[1], number[2], number[3]);
		}

		public static String CombineNumber(string country, string area, string number, string ext)
		{
			switch(CheckPhoneValidity(country, area, number, ext))
			{
			case 1:
				throw new Exception("Cannot add the phone. Incorrect country code.");
			case 2:
				throw new Exception("Cannot add the phone. Incorrect area code.");
			case 3:
				throw new Exception("Cannot add the phone. Incorrect number.");
			case 4:
				throw new Exception("Cannot add the phone. Incorrect extension.");
			default:
				return TSPhone.CombineNumber(country, area, number, ext);
			}
		}

		public static String[] ParseOutlookPhone(String phone)
		{
			return TSPhone.ParseOutlookPhone(phone);
		}
		#endregion

		public void Refresh()
		{
			// The wrappers are rebuilt from the store, so Phone objects handed out earlier are no
			// longer members of this list.
			phonelist.Clear();
			Phone ls;
			foreach(TSPhoneData tlsd in phones )
			{
				ls = new Phone(phones);
				ls.index = tlsd.EntryID;
				phonelist.Add(ls);
			}
		}
	}
#endregion
}
