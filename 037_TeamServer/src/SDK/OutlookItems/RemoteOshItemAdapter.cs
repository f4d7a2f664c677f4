/*
 * Empty MarshalByRefObject subclass; instances are used across application domains by reference
 * through a proxy.
 */
using System;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.SDK.OutlookItems;

namespace TeamServer.SDK.OutlookItems
{
    public class RemoteOshItemAdapter: MarshalByRefObject
    {
        public RemoteOshItemAdapter()
        {
        }
    }

}
