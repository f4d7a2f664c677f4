using System;
using System.Runtime.Serialization;

namespace TalleLix.Common
{
    /// <summary>
    /// A problem report finds no logs to send; the message says why.
    /// </summary>
    [Serializable]
    public class LogsSendException : Exception
    {
        public LogsSendException(string message) : base(message) { }

        protected LogsSendException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
