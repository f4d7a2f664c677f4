/*
 * Exposes ILicenseActivationAdapter through a stub whose InvokeMethod sends every call to
 * InvokeServer. There is no local route and no check for TSSubmitAttribute: the submit flag is
 * always false and the last flag always true. The public methods forward by name, with their
 * arguments, through the inherited Invoke.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.ClientAdapters
{
	public class LicenseActivationAdapterStub: GenericAdapterStub, ILicenseActivationAdapter
	{
		private Type _type;
		public LicenseActivationAdapterStub():base(-1)
		{
			_type = GetType().GetInterface("ILicenseActivationAdapter");
		}

		protected override object InvokeMethod(System.Type type, System.Reflection.MemberInfo method, object[] parameters)
		{
			return InvokeServer(type, method, parameters, classID, false, true);
		}

		public void RetrieveLicense(string orderID, string appGuid)
		{
			Invoke(_type, "RetrieveLicense", orderID, appGuid);
		}

		public void RetrieveLicense(string accountName, string orderID, string appGuid)
		{
			Invoke(_type, "RetrieveLicense", accountName, orderID, appGuid);
		}

		public void RetrieveLicense(int accountID, string orderID, string appGuid)
		{
			Invoke(_type, "RetrieveLicense", accountID, orderID, appGuid);
		}

		public void ActivateLicense(string appGuid, byte[] activationCode)
		{
			Invoke(_type, "ActivateLicense", appGuid, activationCode);
		}

		/// <summary>
		/// Casts the result to System.Version; a null result stays null.
		/// </summary>
		public Version GetServerVersion()
		{
			return (Version)Invoke(_type, "GetServerVersion");
		}
	}
}
