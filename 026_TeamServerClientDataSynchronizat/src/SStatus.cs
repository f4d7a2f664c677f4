/*
 * Status codes for a synchronization run: started, successful, conflicts, or a failure reason.
 */
namespace TeamServer.Client.DataSynchronization
{
	namespace SAdapters
	{
		public enum SStatus {Started=0,Successfull=1,Failed_UserRequest=2,Failed_ConnError=3,Failed_UnknownError=4,Conflicts=5,Failed_AccountSize=6,Failed_License=7};
	}
}
