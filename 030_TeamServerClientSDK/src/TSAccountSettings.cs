using System;
using TeamServer.Classes;
using TeamServer.Configuration;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Represents the account settings parameters.
	/// </summary>
	public class TSAccountSettings : TSGenericObject
	{
		#region Members

		private TSItemDetails											genDetails;
		/// <summary>
		/// Taken from the session at construction; every property goes through its GenAccount and
		/// throws when that is null.
		/// </summary>
		private TSAccount												currAccount;

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the value indicating whether user can disable himself.
		/// </summary>
		public bool												AllowSelfDisable			
		{
			get 
			{
				// A null currAccount, meaning no administration object on the session, gives a
				// NullReferenceException here, not this message.
				if (this.currAccount.GenAccount == null)
					throw new Exception("Account settings object is not initialized.");

				return this.currAccount.GenAccount.AllowSelfDisable;
			}
			set 
			{
				if (this.currAccount.GenAccount == null)
					throw new Exception("Account settings object is not initialized.");

				this.currAccount.GenAccount.AllowSelfDisable = value;
			}
		}

		/// <summary>
		/// <para>Gets or sets the size restriction on the account.</para>
		/// </summary>
		public int												UserSizeRestrict			
		{
			get 
			{
				if (this.currAccount.GenAccount == null)
					throw new Exception("Account settings object is not initialized.");

				return this.currAccount.GenAccount.UserSizeRestrict;
			}
			set 
			{
				if (this.currAccount.GenAccount == null)
					throw new Exception("Account settings object is not initialized.");

				this.currAccount.GenAccount.UserSizeRestrict = value;
			}
		}

		/// <summary>
		/// Gets or sets the value indicating whether user size of the account is restricted.
		/// </summary>
		public bool												IsUserSizeRestricted		
		{
			get 
			{
				if (this.currAccount.GenAccount == null)
					throw new Exception("Account settings object is not initialized.");

				return this.currAccount.GenAccount.IsUserSizeRestricted;
			}
			set 
			{
				if (this.currAccount.GenAccount == null)
					throw new Exception("Account settings object is not initialized.");

				this.currAccount.GenAccount.IsUserSizeRestricted = value;
			}
		}

		/// <summary>
		/// Gets or set whether the shared folders of the account can view the new folders.
		/// </summary>
		public SharedFoldersViewTypesEnum						SharedFoldersViewType		
		{
			get 
			{
				if (this.currAccount.GenAccount == null)
					throw new Exception("Account settings object is not initialized.");

				return this.currAccount.GenAccount.SharedFoldersViewType;
			}
			set 
			{
				if (this.currAccount.GenAccount == null)
					throw new Exception("Account settings object is not initialized.");

				this.currAccount.GenAccount.SharedFoldersViewType = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the limit for external link validity period.
		/// </summary>
		public int												ExternalLinkValidityLimit	
		{
			get 
			{
				if (this.currAccount.GenAccount == null)
					throw new Exception("Account settings object is not initialized.");

				return this.currAccount.GenAccount.ExternalLinkValidityLimit;
			}
			set 
			{
				if (this.currAccount.GenAccount == null)
					throw new Exception("Account settings object is not initialized.");

				this.currAccount.GenAccount.ExternalLinkValidityLimit = value;
			}
		}

		#endregion

		#region Impelementation of abstract methods in parent class

		/// <summary>
		/// Returns the base TSItem.
		/// </summary>
		protected override TeamServer.Classes.TSItem						GenericObject				
		{
			get { return this.currAccount.GenAccount; }
		}

		#endregion

		/// <summary>
		/// Constructor is internal because we want to prevent instantiation from client side.
		/// </summary>
		internal TSAccountSettings()
		{
			// Needs a current session; with none this constructor throws a NullReferenceException.
			currAccount			= TSSession.CurrentSession.Administration;
		}

		/// <summary>
		/// Disables the account and prevents user from further logins.
		/// </summary>
		public void												Disable						()
		{
			if (this.currAccount.GenAccount == null)
				throw new Exception("Account settings object is not initialized.");

			// Only sets the flag; the change takes effect when the settings are saved.
			this.currAccount.GenAccount.Disabled	= true;
		}
	}
}
