/*
 * Event adapter that does not derive from IGenericAdapter: it creates and updates from tables,
 * deletes by ID, and fills own or assigned events.
 */
using System;
using System.Data;

namespace TeamServer.Interfaces
{
	#region Generic interface
	/// <summary>
	/// Event adapter interface.
	/// </summary>
	public interface IEventAdapter
	{
		Identifiers Create(DataTable table);
		void Update(DataTable table);
		void Delete(int reminderID);
		DataTable FillOwn();
		DataTable FillAssigned(DateTime timeFrom, DateTime timeTo);
	}
	#endregion
}
