using System;
using System.Data;
using TeamServer.Interfaces;

namespace TeamServer.Licensing
{
	/// <summary>
	/// The client's handle on the server's licence adapter: Remote.config registers this type as a
	/// well-known client type, so new RemoteLicensingAdapter() gives a proxy whose calls run on the
	/// server. The bodies here run only where it is not registered; the server's adapter overrides them.
	/// </summary>
	public class RemoteLicensingAdapter : MarshalByRefObject, ILicenseAdapter, ILicenseActivationAdapter
	{
		private const string ServerOnly = "This method may only be called on the server's licensing adapter.";

		/// <summary>
		/// Deriving from MarshalByRefObject lets .NET Remoting pass this object by reference across
		/// application domains.
		/// </summary>
		public RemoteLicensingAdapter()
		{
		}

		public virtual DataSet GetAccAppLicense(string appGuid) { throw new NotImplementedException(ServerOnly); }
		public virtual DataSet GetAccAppLicense(Guid appGuid) { throw new NotImplementedException(ServerOnly); }
		public virtual DataSet GetAccLicense() { throw new NotImplementedException(ServerOnly); }
		public virtual DataSet UpdateLicense(DataSet dataSet) { throw new NotImplementedException(ServerOnly); }
		public virtual void RetrieveLicense(string orderID, string appGuid) { throw new NotImplementedException(ServerOnly); }
		public virtual void RetrieveLicense(string accountName, string orderID, string appGuid) { throw new NotImplementedException(ServerOnly); }
		public virtual void RetrieveLicense(int accountID, string orderID, string appGuid) { throw new NotImplementedException(ServerOnly); }
		public virtual void ActivateLicense(string appGuid, byte[] activationCode) { throw new NotImplementedException(ServerOnly); }
		public virtual Version GetServerVersion() { throw new NotImplementedException(ServerOnly); }
	}
}
