/*
 * Reads, adds, updates and removes the entries of a named dictionary; the second AddData overload
 * also takes an fk value.
 */
using System.Data;

namespace TeamServer.Interfaces
{
	#region Generic interface
	/// <summary>
	/// Dictionary data adapter interface.
	/// </summary>
	public interface IDictionaryData : IGenericAdapter
	{
		DataTable GetData(string dicName);
		DataTable GetDataTypes();
		void UpdateData(DataTable data);
		void AddData(string dicName, int key, string rValue);
		void AddData(string dicName, int key, string rValue, int fk);
		void RemoveData(string dicName, int RecordID);
	}
	#endregion
}
