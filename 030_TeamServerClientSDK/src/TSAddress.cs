using System;
using System.Collections.Generic;
using TeamServer.Classes;

namespace TeamServer.Client.SDK
{
	#region Address

	public class Address
	{
		#region Private members
		private TSAddress address;
		internal int index;
		#endregion
		#region Private properties
		private TSAddressData data
		{
			get
			{
				// Each property access moves the shared TSAddress cursor to this entry's EntryID,
				// so interleaved reads on other Address objects stay correct.
				if (!address.MoveTo(index))
					throw new IndexOutOfRangeException();
				return address.Current as TSAddressData;
			}
		}
		#endregion

		internal Address(TSAddress address)
		{
			this.address = address;
		}

		#region Public properties

		public String Street
		{
			get { return data.Street; }
			set { data.Street = value; }
		}

		public String City
		{
			get {return data.City; }
			set {data.City = value; }
		}

		public String PostalCode
		{
			get { return data.PostalCode;}
			set {data.PostalCode = value;}
		}

		public int State
		{
			get {return data.State;}
			set {data.State = value;}
		}

		public int Country
		{
			get {return data.Country;}
			set {data.Country = value;}
		}

		public int Type
		{
			get {return data.Type;}
			set {data.Type = value;}
		}

		#endregion

	}

	#endregion

	#region TSAddresses

	public class TSAddresses
	{
		#region Private members

		private TSAddress addresses;
		private List<Address> addresslist;

		#endregion
		
		internal TSAddresses(TSAddress adds)
		{
			this.addresslist = new List<Address>(adds.Count);
			this.addresses = adds;
			Refresh();
		}

		#region Private methods

		// the myAddress-list has type restrictions
		// public Set-method removes duplicate addresses if they exist.
		private Address Add(int type, string street, string postalCode, string city, int state, int country )
		{
			TSAddressData data = this.addresses.Add() as TSAddressData;
			Address address = new Address(addresses);
			// The entry is tracked by EntryID rather than by its position in the store.
			address.index = data.EntryID;
			address.Type = type;
			address.Street = street;
			address.PostalCode = postalCode;
			address.City = city;
			address.State = state;
			address.Country = country;
			this.addresslist.Add(address);
			return address;
		}
		#endregion

		// the myAddress-list has type restrictions
		// Set-method removes duplicate addresses if they exist.
		#region Public methods
		public Address Set(int type, string street, string postalCode, string city, int state, int country)
		{
			List<Address> list = GetByType(type);
			if (list == null || list.Count == 0)
			{
				Address ret;
				ret = Add(type, street, postalCode, city, state, country);
				return ret;
			}
			// Type is not reassigned because the entry was selected by this type.
			list[0].Street=street;
			list[0].PostalCode=postalCode;
			list[0].City=city;
			list[0].State=state;
			list[0].Country=country;
			// One address is kept per type: the first match is updated and the others are deleted
			// from the store and from addresslist.
			while (list.Count > 1)
			{
				Remove(list[1]);
				list.RemoveAt(1);
			}
			return list[0];

		}
		
		public void Remove(int i)
		{
			// Deletion uses the store EntryID, and then the position i in the local list.
			Address address = this.addresslist[i];
			this.addresses.Delete(address.index);
			this.addresslist.RemoveAt(i);
		}

		public void Remove(Address address)
		{
			this.addresses.Delete(address.index);
			this.addresslist.Remove(address);
		}

		#endregion

		#region Public properties

		public Address this[int i]
		{
			get {return this.addresslist[i]; }
		}

		public List<Address> GetByType(int type)
		{
			List<Address> returnList = new List<Address>();
			for (int i = 0; i < this.addresslist.Count; ++i)
				if (this.addresslist[i].Type == type)
					returnList.Add(this.addresslist[i]);
			return returnList;
		}

		public int Count
		{
			get {return this.addresslist.Count; }
		}

		#endregion

		#region Misc public methods

		public void Refresh()
		{
			// Refresh discards all wrappers and recreates one per stored entry in store order, so
			// earlier indexes may shift.
			addresslist.Clear();
			Address ls;
			foreach(TSAddressData tsad in addresses )
			{
				ls = new Address(addresses);
				ls.index = tsad.EntryID;
				addresslist.Add(ls);
			}
		}

		#endregion

	}

	#endregion

}
