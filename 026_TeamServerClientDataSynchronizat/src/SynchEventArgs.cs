/*
 * Event arguments carrying one integer ID, fixed at construction and read-only afterward.
 */
using System;

namespace TeamServer.Client.DataSynchronization
{
	public class SynchEventArgs : EventArgs
	{
		private int id;
		public int ID
		{
			get{ return id; }
		}

		public SynchEventArgs(int id)
		{
			this.id = id;
		}
	}
}
