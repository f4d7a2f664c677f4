/*
 * Holds a recipient's display name and e-mail address with plain getters and setters; a new
 * instance starts with both null.
 */
using OutShare.OlItems.Common;
using TeamServer.Classes;
using TeamServer.Client.SDK;
using TeamServer.Client;
using TeamServer.Logger;


namespace TeamServer.Client.OutlookItems
{
	public class OlRecipient
	{
		#region "Variables"

		private string name;
		private string email;
		
		#endregion "Variables"

		#region "Property"

		public string Name
		{
			get 
			{
				return this.name;
			}
			set 
			{
				this.name = value;
			}
		}
		public string Email
		{
			get 
			{
				return this.email;
			}
			set 
			{
				this.email = value;
			}
		}
		#endregion "Property"

		#region "Construction"
		public OlRecipient()
		{

		}
		#endregion "Construction"

	}
}
