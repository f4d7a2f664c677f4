/*
 * Empty MarshalByRefObject subclass, so instances are reached across application domains through a
 * proxy rather than copied.
 */
using System;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Classes;
using TeamServer.Interfaces;
using TeamServer.Logger;
using TeamServer.SDK.OutlookItems;

namespace TeamServer.SDK.OutlookItems
{
    public class RemoteOshExportAdapter: MarshalByRefObject
    {
        public RemoteOshExportAdapter()
        {
        }

    }

}
