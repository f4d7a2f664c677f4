//========================= PhoneTypeComboItem =================================== 
//
// Phone type combo-box item ( enumerated )
//
//  this file abstracts all
//  operations concerned
//  with the phone types combo-item
//	------------------------------
// ===============================================================================
using System;
using TeamServer.Configuration;

namespace DomainAdminConsole
{
	#region Phone type combo item
	/// <summary>
	/// Pairs a human-readable label with a phone type value, so a list of these can be shown by
	/// label and mapped back to the type.
	/// </summary>
	public class PhoneTypeComboItem
	{
		public string DisplayName;
		/// <summary>
		/// The value that a selected item maps back to.
		/// </summary>
		public PhoneTypesEnum Type;

		public PhoneTypeComboItem(string displayName, PhoneTypesEnum type)
		{
			DisplayName = displayName; Type = type;
		}

		/// <summary>
		/// Any code that formats the item with ToString shows the label instead of the class name.
		/// </summary>
		public override string ToString()
		{
			return DisplayName;
		}

		/// <summary>
		/// Builds a new six-item array on each call, in fixed order with General first.
		/// </summary>
		public static PhoneTypeComboItem[] GetList()
		{
			return new PhoneTypeComboItem[]
			{
				new PhoneTypeComboItem("General"	, PhoneTypesEnum.General ),
				new PhoneTypeComboItem("Mobile"		, PhoneTypesEnum.Mobile ),
				new PhoneTypeComboItem("Home"		, PhoneTypesEnum.Home ),
				new PhoneTypeComboItem("Business"	, PhoneTypesEnum.Business),
				new PhoneTypeComboItem("Fax"		, PhoneTypesEnum.Fax),
				new PhoneTypeComboItem("IP Phone"	, PhoneTypesEnum.IPPhone)
			};
		}				
	}
	#endregion
}
