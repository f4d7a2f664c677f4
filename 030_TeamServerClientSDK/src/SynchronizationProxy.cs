/*
 * Defines a class with no members beyond an empty parameterless constructor.
 */
using System;
using TeamServer.Client.Core;
using TeamServer.Client.DataSynchronization;

namespace TeamServer.Client.SDK
{
    /// <summary>
    /// Callers in other application domains reach instances through a proxy rather than a copy.
    /// </summary>
    public class SynchronizationProxy : MarshalByRefObject
    {
        public SynchronizationProxy()
        {

        }

    }
}
