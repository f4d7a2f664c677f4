using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using TeamServer.Interfaces;

namespace TeamServer.Client.Security
{
	/// <summary>
	/// Names of the transport headers that carry the caller's ClientConfiguration to the server and
	/// the user handle back.
	/// </summary>
	public static class SecurityHeaders
	{
		public const string Login = "TS-Login";
		public const string LoginID = "TS-LoginID";
		public const string Password = "TS-Password";
		public const string AppGuid = "TS-AppGuid";
		public const string DevGuid = "TS-DevGuid";
		public const string AppVersion = "TS-AppVersion";
		public const string ProductVersion = "TS-ProductVersion";
		public const string Disconnect = "TS-Disconnect";
		public const string Activate = "TS-Activate";
		public const string Register = "TS-Register";
		/// <summary>The user handle: sent when the call context holds one, returned for a signed-in call.</summary>
		public const string User = "TS-User";
	}

	/// <summary>
	/// Client sink chain of a TeamServer channel: the binary formatter, then SecurityClientChannelSink,
	/// then the channel's transport. It is given alone to the channel, so it makes the formatter itself
	/// (the channel's first sink must be a message sink).
	/// </summary>
	public class SecurityClientChannelSinkProvider : IClientChannelSinkProvider
	{
		private IClientChannelSinkProvider next;

		public IClientChannelSinkProvider Next
		{
			get { return next; }
			set { next = value; }
		}

		public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
		{
			IClientChannelSink transport = next.CreateSink(channel, url, remoteChannelData);
			return new BinaryClientFormatterSink(new SecurityClientChannelSink(transport));
		}
	}

	/// <summary>
	/// Adds the calling thread's ClientConfiguration to each request's transport headers; a user
	/// handle in the response becomes the call context's "User" and the configuration's UserHC.
	/// </summary>
	internal class SecurityClientChannelSink : BaseChannelSinkWithProperties, IClientChannelSink
	{
		private readonly IClientChannelSink nextSink;

		public SecurityClientChannelSink(IClientChannelSink nextSink)
		{
			this.nextSink = nextSink;
		}

		public IClientChannelSink NextChannelSink
		{
			get { return nextSink; }
		}

		public void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream,
			out ITransportHeaders responseHeaders, out Stream responseStream)
		{
			ClientConfiguration configuration = WriteHeaders(requestHeaders);
			// The server's own exceptions come back in the response; what the transport throws is a
			// server the client cannot reach, which the client takes as a ConnectionException.
			try
			{
				nextSink.ProcessMessage(msg, requestHeaders, requestStream, out responseHeaders, out responseStream);
			}
			catch (Exception e)
			{
				throw new ConnectionException(e.Message, e);
			}
			// The formatter leaves a transport's stream open, which holds Mono's HTTP connection: read it
			// here and close it.
			if (!(responseStream is MemoryStream))
			{
				MemoryStream response = new MemoryStream();
				responseStream.CopyTo(response);
				responseStream.Close();
				response.Position = 0;
				responseStream = response;
			}
			ReadHeaders(configuration, responseHeaders);
		}

		public void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg, ITransportHeaders headers, Stream stream)
		{
			sinkStack.Push(this, WriteHeaders(headers));
			nextSink.AsyncProcessRequest(sinkStack, msg, headers, stream);
		}

		public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack, object state, ITransportHeaders headers, Stream stream)
		{
			ReadHeaders((ClientConfiguration)state, headers);
			sinkStack.AsyncProcessResponse(headers, stream);
		}

		public Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
		{
			return null;
		}

		private static ClientConfiguration WriteHeaders(ITransportHeaders headers)
		{
			ClientConfiguration configuration = ClientConfiguration.AppClientConfiguration;
			Put(headers, SecurityHeaders.Login, configuration.Login);
			Put(headers, SecurityHeaders.LoginID, configuration.LoginID);
			Put(headers, SecurityHeaders.Password, configuration.Password);
			Put(headers, SecurityHeaders.AppGuid, configuration.AppGuid);
			Put(headers, SecurityHeaders.DevGuid, configuration.DevGuid);
			Put(headers, SecurityHeaders.AppVersion, configuration.AppVersion);
			Put(headers, SecurityHeaders.ProductVersion, configuration.ProductVersion);
			Put(headers, SecurityHeaders.User, Convert.ToString(CallContext.GetData("User")));
			if (configuration.WantDisconnect)
				headers[SecurityHeaders.Disconnect] = "1";
			if (configuration.Activate)
				headers[SecurityHeaders.Activate] = "1";
			if (configuration.Register)
				headers[SecurityHeaders.Register] = "1";
			// The disconnect request goes with this one call only.
			configuration.WantDisconnect = false;
			return configuration;
		}

		private static void Put(ITransportHeaders headers, string name, string value)
		{
			if (!string.IsNullOrEmpty(value))
				headers[name] = value;
		}

		private static void ReadHeaders(ClientConfiguration configuration, ITransportHeaders headers)
		{
			string user = headers == null ? null : headers[SecurityHeaders.User] as string;
			if (string.IsNullOrEmpty(user))
				return;
			CallContext.SetData("User", user);
			configuration.UserHC = user;
			configuration.Authenticated = true;
		}
	}
}
