/*
 * Tests whether an item ID is contained and whether an item DataSet matches a filter.
 */
using System.Data;
using TeamServer.Configuration;

namespace TeamServer.Interfaces
{
	public interface ISynchronizable
	{
		object Contains(int itemID);
	    bool isMatchFilter(DataSet itemDS);
	}
}
