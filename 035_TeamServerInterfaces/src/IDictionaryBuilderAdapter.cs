/*
 * Creates, renames, removes and lists dictionaries, addressed by name or ID. Unlike the TS-marked
 * adapters, its members carry no marker attribute.
 */
using System.Data;

namespace TeamServer.Interfaces
{
	#region Generic interface
	/// <summary>
	/// Dictionary builider adapter interface.
	/// </summary>
	public interface IDictionaryBuilderAdapter : IGenericAdapter
	{
		DataTable Read(string DictionaryName);
		bool IsDictionaryExist(string dicFrendlyName);
		/// <summary>
		/// A new dictionary can reference another dictionary either by ID or by name.
		/// </summary>
		int CreateNew(string dicFrendlyName, string description, int refDicID);
		int CreateNew(string dicFrendlyName, string description, string refDicName);
		void Update(string oldDicName, string dicName, string description, int refDicID);
		void Remove(int dicID);
		void Remove(string dicName);
		DataTable GetDicList(string inclInName, string inclInDescr);
	}
	#endregion
}
