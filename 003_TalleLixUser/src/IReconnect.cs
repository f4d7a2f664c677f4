/*
 * Declares a single reconnect contract: ReConnect takes an automatic flag, the form it was called
 * from and the ConnectionException, and returns a bool.
 */
using System.Windows.Forms;
using TeamServer.Interfaces;
using System.Security;
using System.Security.Principal;
using System.Security.Cryptography;
using TeamServer.Logger;

using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Client.SDK;

namespace TalleLix.User
{
	public interface IReconnect
	{
		bool ReConnect(bool automatically, Form sourceForm, ConnectionException exc);
	}
}
