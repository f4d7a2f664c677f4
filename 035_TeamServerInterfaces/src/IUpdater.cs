/*
 * Applies an array of UpdateStruct updates to the application at the given path and GUID.
 */
using System;
using TeamServer.Configuration;
namespace TeamServer.Interfaces
{
	public interface IUpdater
	{
		void Update(UpdateStruct[] updatesArray, string appPath, Guid appGuid, int userHC, int appHC);
	}
}
