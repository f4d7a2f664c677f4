using System.Security.Cryptography;

namespace TeamServer.Interfaces
{
	/// <summary>
	/// The purpose of this interface is to provide access to information 
	/// about the system, like disk space utilization, server configuration 
	/// and etc. For now it provides only login string for web access only. 
	/// No method being declared as such can be called from client's side.
	/// </summary>
	public interface IInfoAdapter
	{
		/// <summary>
		/// Holds only the login string for web access; the interface comment says no such method
		/// can be called from the client side.
		/// </summary>
		[TSServer]
		string GetWebLoginString();
	}
}
