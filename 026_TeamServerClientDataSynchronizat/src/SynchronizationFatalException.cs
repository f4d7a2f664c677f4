/*
 * Declares an exception type derived from Exception, with the three usual constructors forwarding
 * message and cause to the base class.
 */
using System;

namespace TeamServer.Client.DataSynchronization
{
    public class SynchronizationFatalException : Exception
    {
        public SynchronizationFatalException()
        {
        }

        public SynchronizationFatalException(String Message) : base(Message)
        {
        }

        /// <summary>
        /// Keeps the caught exception as InnerException so the underlying cause stays available to
        /// handlers.
        /// </summary>
        public SynchronizationFatalException(String Message, Exception innerException) : base(Message, innerException)
        {
        }
    }
}
