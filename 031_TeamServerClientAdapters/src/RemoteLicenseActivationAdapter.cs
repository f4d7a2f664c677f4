/*
 * Implements IGenericAdapter with members that do no work: Update, GetItem and CreateItem return
 * null, Delete and Dispose return at once, and ClassID is always -1.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.ClientAdapters
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets remoting hand out a proxy to the instance rather than
	/// a copy.
	/// </summary>
	public class RemoteLicenseActivationAdapter: MarshalByRefObject, IGenericAdapter
	{
		public RemoteLicenseActivationAdapter()
		{
		}

		#region IGenericAdapter Members

		public DataSet Update(DataSet ds)
		{
			return null;
		}

		public DataTable GetItem(int ID)
		{
			return null;
		}

		public DataSet CreateItem(DataSet ds)
		{
			return null;
		}

		public void Delete(int ID)
		{
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// The class ID the licence stubs pass (-1).
		/// </summary>
		public int ClassID
		{
			get { return -1; }
		}

		#endregion
	}
}
