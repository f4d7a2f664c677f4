/*
 * Named integer codes for account registration data: company details, company address parts, each
 * part of the company and admin phone, fax and mobile numbers, and the admin account fields. Every
 * member has an explicit value, and the values are not numbered from zero in each enum but spread
 * over one shared run of numbers. Casting a member to int therefore gives its code, not its
 * position.
 */
namespace TeamServer.Interfaces
{
	public static class AccountData
	{
		#region Company details
		/// <summary>
		/// The alias members at the end share the value of the member they name, so both names are
		/// equal once cast, and Enum.ToString on that value may return either name.
		/// </summary>
		public enum CompanyDetails
		{
			CompanyName = 10,
			CorporateWeb = 11,
			CorporateEmail = 12,
			DomainName = 13,
			Licensing = 14,
			// Names that 001 AccessControl uses
			CompanyEmail = CorporateEmail,
			Domain = DomainName,
			IsTrial = 44
		}
		#endregion

		#region Address types
		public enum CompanyAddress
		{
			StreetAddress = 15,
			City = 16,
			Country = 17,
			State = 18,
			Zip = 19,
			// Name that 001 AccessControl uses
			Address = StreetAddress
		}
		#endregion

		#region Phone types
		public enum CompanyPhone
		{
			/// <summary>
			/// Country is 29 while the other parts are 20 to 22, so the codes do not follow member
			/// order.
			/// </summary>
			Country = 29,
			Code = 20,
			Number = 21,
			Extention = 22,
			// Names that 001 AccessControl uses
			CountryCode = Country,
			AreaCode = Code,
			Ext = Extention
		}

		public enum MobilePhone
		{
			Country = 30,
			Code = 23,
			Number = 24,
			Extention = 25,
			// Names that 001 AccessControl uses
			CountryCode = Country,
			AreaCode = Code,
			Ext = Extention
		}

		public enum CompanyFax
		{
			Country = 31,
			Code = 26,
			Number = 27,
			Extention = 28,
			// Names that 001 AccessControl uses
			CountryCode = Country,
			AreaCode = Code,
			Ext = Extention
		}

		public enum AdminPhone
		{
			Country = 32,
			Code = 33,
			Number = 34,
			Extention = 35,
			// Names that 001 AccessControl uses
			CountryCode = Country,
			AreaCode = Code,
			Ext = Extention
		}

		public enum AdminFax
		{
			Country = 36,
			Code = 37,
			Number = 38, 
			Extention = 39,
			// Names that 001 AccessControl uses
			CountryCode = Country,
			AreaCode = Code
		}

		public enum AdminMobile
		{
			Country = 40,
			Code = 41,
			Number = 42,
			Extention = 43,
			// Names that 001 AccessControl uses
			CountryCode = Country,
			AreaCode = Code
		}
		#endregion

		#region Admin account
		
		public enum AdminData
		{
			Title = 1,
			FirstName = 2,
			LastName = 3,
			Occuation = 4,
			SecretQuestion = 5,
			SecreteAnswer = 6,
			Login = 7,
			Password = 8,
			IsBilling = 9,
			AdminEmail = 40,
			// Names that 001 AccessControl uses
			OwnLogin = Login,
			JobTitle = Occuation,
			Answer = SecreteAnswer,
			Email = AdminEmail
		}		

		#endregion
	}
}
