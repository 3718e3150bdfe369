/*
 * A component exposing its IP address, net mask and broadcast address.
 */
using System.Net;
using Common;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.GenericDevices
{
    public interface INetworkAdapter : IComponent
    {
        IPAddress IPAddress { get; }
        IPAddress NetMask { get; }
        IPAddress BroadcastAddress { get; }
    }
}
