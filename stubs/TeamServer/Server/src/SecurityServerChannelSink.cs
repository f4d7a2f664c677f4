// Stand-in for the TeamServer server (not part of this code): the server end of the security channel
// sink that pairs with the clients' TeamServer.Client.Security.SecurityClientChannelSinkProvider.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using TeamServer.Client.Security;
using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;
using TeamServer.RemoteDataAdapters;

namespace TeamServer.StandIn
{
	/// <summary>Puts SecurityServerChannelSink in front of the next provider (the formatter).</summary>
	public class SecurityServerChannelSinkProvider : IServerChannelSinkProvider
	{
		private IServerChannelSinkProvider next;

		public IServerChannelSinkProvider Next
		{
			get { return next; }
			set { next = value; }
		}

		public IServerChannelSink CreateSink(IChannelReceiver channel)
		{
			return new SecurityServerChannelSink(next.CreateSink(channel));
		}

		public void GetChannelData(IChannelDataStore channelData)
		{
		}
	}

	/// <summary>
	/// Signs in each call before it is dispatched: the login (or user ID) and password of the call's
	/// headers, checked against tsUsers, or else the user handle ("User") a former sign-in returned. The
	/// user becomes the thread's "CurrentUserID" slot, which the data layer reads, with the account's
	/// root folder as "AppFolderID"; a signed-in call returns the user handle. A call whose credentials
	/// fail runs with no user: the data layer then refuses it (UnauthorizedAccessException) and Verify
	/// throws the AuthorizationException the client expects; the calls made before a sign-in (forgotten
	/// password, licence) need no user.
	/// </summary>
	public class SecurityServerChannelSink : BaseChannelSinkWithProperties, IServerChannelSink
	{
		/// <summary>User handles of the signed-in clients and their users.</summary>
		private static readonly ConcurrentDictionary<string, int> sessions = new ConcurrentDictionary<string, int>();

		private readonly IServerChannelSink nextSink;

		public SecurityServerChannelSink(IServerChannelSink nextSink)
		{
			this.nextSink = nextSink;
		}

		public IServerChannelSink NextChannelSink
		{
			get { return nextSink; }
		}

		public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, IMessage requestMsg, ITransportHeaders requestHeaders,
			Stream requestStream, out IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream)
		{
			string user = requestHeaders[SecurityHeaders.User] as string;
			int userID = SignIn(requestHeaders, ref user);
			try
			{
				ServerProcessing processing = nextSink.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream,
					out responseMsg, out responseHeaders, out responseStream);
				if (requestHeaders[SecurityHeaders.Disconnect] != null && user != null)
				{
					int ignored;
					sessions.TryRemove(user, out ignored);
					new RemoteUserAdapter().AddLoginHistory(UserAdapter.LoginHistoryTypes.LogOut_ByUser, user, userID, null,
						requestHeaders[SecurityHeaders.AppGuid] as string, requestHeaders[SecurityHeaders.ProductVersion] as string,
						requestHeaders[SecurityHeaders.AppVersion] as string, null);
				}
				else if (userID > 0 && responseHeaders != null)
					responseHeaders[SecurityHeaders.User] = user;
				return processing;
			}
			finally
			{
				SetUser(0);
			}
		}

		/// <summary>The caller's user ID, 0 for none; a sign-in with credentials gets a new user handle.</summary>
		private static int SignIn(ITransportHeaders headers, ref string user)
		{
			SetUser(0);
			int handleUserID = 0;
			bool known = user != null && sessions.TryGetValue(user, out handleUserID);
			string login = headers[SecurityHeaders.Login] as string, loginID = headers[SecurityHeaders.LoginID] as string;
			if (string.IsNullOrEmpty(login) && string.IsNullOrEmpty(loginID))
			{
				SetUser(handleUserID);
				return handleUserID;
			}

			int userID;
			try
			{
				userID = new RemoteUserAdapter().SignIn(login, loginID, headers[SecurityHeaders.Password] as string);
			}
			catch (AuthorizationException)
			{
				SetUser(0);
				return 0;
			}
			if (!known || handleUserID != userID)
			{
				user = Guid.NewGuid().ToString("N");
				sessions[user] = userID;
			}
			SetUser(userID);
			return userID;
		}

		/// <summary>The thread slots the data layer reads, and its per-thread connection (the server's) with its cached user.</summary>
		private static void SetUser(int userID)
		{
			Thread.SetData(Thread.GetNamedDataSlot("CurrentUserID"), userID);
			Thread.SetData(Thread.GetNamedDataSlot("AppFolderID"), (int)DefaultIDs.RootFolder);
			ServerConnection.Use();
			DBConnection.GetConnection().SetCurrentUser(userID);
		}

		public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers, Stream stream)
		{
			sinkStack.AsyncProcessResponse(msg, headers, stream);
		}

		public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers)
		{
			return null;
		}
	}
}
