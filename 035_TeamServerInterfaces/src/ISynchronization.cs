/*
 * Drives client synchronization. It is initialized with a user, a GUID and versions, then starts
 * or synchronizes folders, reports whether it is running, reports history and the last run time,
 * and stops or aborts. SynchCompleted signals completion.
 */
using System;
using System.Data;

namespace TeamServer.Interfaces
{
	public interface ISynchronization
	{
	 event EventHandler SynchCompleted;
     void Initialize(int userID, string data, Guid guid, string appVersion, string productVersion);
		void		SynchronizeFolder			(int userID, int folderID);
		void		StartSynchronization		(int userID, int rootFolder);
		bool		StopSynchronization			();
		void		ShowConsole					();

        bool IsSynchronizationRunning               { get;}
            
        DataTable	GetHistory					(DateTime since);
		DateTime	GetLastSynchronizationTime	();
		void Abort();
	}
}
