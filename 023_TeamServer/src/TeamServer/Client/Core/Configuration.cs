/*
 * Maps an XML file with a "configuration" root to a list of channels, a list of remote-object
 * entries and a server address. Load and Save read or write the whole object with XmlSerializer,
 * by default at TSCommon.RemotingConfigurationFile. SetChannel merges one channel into the list by
 * protocol name, ignoring case.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;

using TeamServer.Configuration;

namespace TeamServer.Client.Core
{
	[System.Xml.Serialization.XmlRootAttribute("configuration")]
	public class Configuration
	{
		/// <summary>
		/// The field initializer runs when XmlSerializer builds the object, so the list is empty
		/// rather than null when the file has no channel entries.
		/// </summary>
		public List<Channel> Channels = new List<Channel>();		

		[XmlRoot("channel")]
		public class Channel
		{
			[XmlAttribute("protocol")]
			public string Protocol
			{
				get { return protocol; }
				set { protocol = value; }
			}
			
			[XmlAttribute("port")]
			public int Port
			{
				get { return port; }
				set { port = value; }
			}

			[XmlAttribute("active")]
			public bool Active
			{
				get { return isActive; }
				set { isActive = value; }
			}

			private string protocol;
			private int port;
			private bool isActive;
		}

		public List<RemoteObject> RemoteObjects = new List<RemoteObject>();

		public class RemoteObject 
		{
			[XmlAttribute("type")]
			public string Type;
			
			[XmlAttribute("url")]
			public string Url;
		}

		/// <summary>
		/// Manager uses this value as the host part of the server URL it builds from the first
		/// active channel.
		/// </summary>
		[XmlElement("server")]
		public string ServerAddress
		{
			get	{ return server;}
			set	{ server = value;}
		}

		private string server;


		public static Configuration Load()
		{
			return Load(TSCommon.RemotingConfigurationFile);
		}

		/// <summary>
		/// The same for the remoting configuration file at path (the setup programs 002 and 028).
		/// </summary>
		public static Configuration Load(string path)
		{
			// The exception message does not include the path, so the caller cannot tell from it
			// which file was looked for.
			if (!File.Exists(path))
				throw new FileNotFoundException("Remoting configuration error.");

			TextReader reader = new StreamReader(path);
			XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
			Configuration configure = (Configuration)serializer.Deserialize(reader);
			reader.Close();
			
			return configure;
		}

		public void Save()
		{
			Save(TSCommon.RemotingConfigurationFile);
		}

		public void Save(string path)
		{
			// StreamWriter replaces any existing file at path, so the whole file is rewritten from
			// this object.
			TextWriter writer = new StreamWriter(path);
			XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
			serializer.Serialize(writer, this);
			writer.Close();
		}
	
		/// <summary>
		/// Only the first entry with a matching protocol is updated in place, and the passed object
		/// is discarded. For example, if the list holds "TCP" on port 8080 and SetChannel gets
		/// "tcp" on port 9000 and active, that entry becomes port 9000 and active and nothing is
		/// added. A null Protocol on either side throws NullReferenceException.
		/// </summary>
		public void SetChannel(Configuration.Channel channel)
		{
			bool add = false;
			foreach (Channel item in Channels)
			{
				if (item.Protocol.ToLower() == channel.Protocol.ToLower())
				{
					item.Port = channel.Port;
					item.Active = channel.Active;
					add = true;
					break;
				}
			}
			if (!add) Channels.Add(channel);
		}
	}
}
