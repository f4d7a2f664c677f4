/*
 * Declares a delegate type that takes no arguments and returns bool.
 */
using System.Runtime.Remoting;

namespace TeamServer.ClientAdapters
{
	public delegate bool SessionExpiredEventHandler();

}
