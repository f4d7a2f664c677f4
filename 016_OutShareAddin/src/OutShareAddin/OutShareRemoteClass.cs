/*
 * An empty remotable type; MarshalByRefObject makes its instances cross by proxy.
 */
using System;
namespace OutShareAddin
{
    public class OutShareRemoteClass : MarshalByRefObject
    {
        public OutShareRemoteClass()
        {

        }
    }
}
