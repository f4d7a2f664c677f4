using Redemption;
using TeamServer.Utils;

namespace TeamServer.Client.OutlookItems.OlData
{
	public class RSession
	{
		private static RSession instance;
		public static RSession Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new RSession();
				}
				return instance;
			}
		}

		private Redemption.RDOSession session;
		public Redemption.RDOSession Session
		{
			get
			{
				if (session == null)
				{
					session = new RDOSessionClass();
				}

				// Every logon is counted, so logging on again after a logoff counts again.
				if (!session.LoggedOn)
				{
					session.Logon();
					Functions.RedemptionLogins++;

				}

				return session;
			}
		}

		private RSession(){}

		public static void DisposeInstance()
		{
			// Only a logged-on session is released; otherwise the instance and session are kept
			// and the login count stays unchanged.
			if (instance != null && instance.session != null && instance.session.LoggedOn)
			{
				instance.session.Logoff();
				OutlookProvider.NameSpace.Dispose(instance.session);
				Functions.RedemptionLogins--;
				instance.session = null;
				instance = null;
			}
		}
	}
}
