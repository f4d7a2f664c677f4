using System;

namespace TeamServer.Licensing
{
	public class RemoteLicensingAdapter : MarshalByRefObject
	{
		/// <summary>
		/// Deriving from MarshalByRefObject lets .NET Remoting pass this object by reference across
		/// application domains.
		/// </summary>
		public RemoteLicensingAdapter()
		{
		}
	}
}
