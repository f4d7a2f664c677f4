using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace TeamServer.Client.SDK
{
    /// <summary>
    /// Represents the remoting configuration used by the TeamServer client, read from and saved to the remoting configuration file.
    /// </summary>
    /// <remarks>
    /// Docoument version: 1.0.0.16
    /// </remarks>
    [XmlRoot("configuration")]
    public class Configuration
    {


        private string server;

        /// <summary>
        /// Reads the configuration from the remoting configuration file.
        /// </summary>
        /// <returns>The configuration stored in the file.</returns>
        public static Configuration Load()
        {
            // Load fails fast with FileNotFoundException when the remoting configuration file is
            // absent, instead of returning an empty configuration.
            if (!File.Exists(global::TeamServer.Configuration.TSCommon.RemotingConfigurationFile))
                throw new FileNotFoundException("Remoting Configuration error: configuration file is missing.");
            TextReader reader = new StreamReader(global::TeamServer.Configuration.TSCommon.RemotingConfigurationFile);
            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
            // Deserialization errors propagate out of Load and leave the reader open, because
            // Close is only reached on success.
            Configuration config = (Configuration)serializer.Deserialize(reader);
            reader.Close();
            return config;
        }

        /// <summary>
        /// Writes the configuration to the remoting configuration file.
        /// </summary>
        public void Save()
        {
            // The StreamWriter overwrites the remoting configuration file from the start, so a
            // failure during Serialize can leave it truncated.
            TextWriter writer = new StreamWriter(global::TeamServer.Configuration.TSCommon.RemotingConfigurationFile);
            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
            // Only public fields and public read/write properties are written, so ServerAddress
            // stands in for the private server field.
            serializer.Serialize(writer, this);
            writer.Close();
        }

        /// <summary>
        /// Gets or sets the server address
        /// </summary>
        /// <value></value>
        /// <returns>The server address without a protocol.</returns>
        /// <remarks>
        /// Document version: 1.0.0.16
        /// </remarks>
        [XmlElement("server")]
        public string ServerAddress
        {
            get { return server; }
            set { server = value; }
        }

        /// <summary>
        /// Channels and RemoteObjects are public fields initialised here so a fresh Configuration
        /// serializes with empty lists rather than null.
        /// </summary>
        public List<Configuration.Channel> Channels = new List<Configuration.Channel>();

        public List<Configuration.RemoteObject> RemoteObjects = new List<Configuration.RemoteObject>();

        /// <summary>
        /// You should use the static Load method to read the configuration.
        /// </summary>
        /// <remarks>
        /// Document version: 1.0.0.16
        /// </remarks>
        public Configuration()
        {
        }

        /// <summary>
        /// A communication channel used when connecting to the server.
        /// </summary>
        [XmlRoot("channel")]
        public class Channel
        {
            private string protocol;
            private int port;
            private bool isActive;

            /// <summary>
            /// Gets or sets the protocol used by the channel
            /// </summary>
            [XmlAttribute("protocol")]
            public string Protocol
            {
                get { return protocol; }
                set { protocol = value; }
            }

            /// <summary>
            /// Gets or sets the channel's port.
            /// </summary>
            [XmlAttribute("port")]
            public int Port
            {
                get { return port; }
                set { port = value; }
            }

            /// <summary>
            /// Gets or sets whether the channel is active.
            /// </summary>
            [XmlAttribute("active")]
            public bool Active
            {
                get { return isActive; }
                set { isActive = value; }
            }

            /// <summary>
            /// XmlSerializer needs a public parameterless constructor on every serialized type,
            /// including the nested ones.
            /// </summary>
            public Channel()
            {
            }
        }

        /// <summary>
        /// A remote object type and the url it is published at.
        /// </summary>
        public class RemoteObject
        {
            [XmlAttribute("type")]
            public string Type;

            [XmlAttribute("url")]
            public string Url;

            /// <summary>
            /// Type and Url are written as XML attributes; a null field is omitted from the output.
            /// </summary>
            public RemoteObject()
            {
            }
        }

    }

} // end of namespace TeamServer.Client.SDK
