/*
 * HART communicator that sends a message with a given preamble length and exposes received
 * telegrams as an array of byte-array queues.
 */
using System;
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Interface for Hart communicator.
    /// </summary>
    public interface IHart : IComponent
    {
        void SendMessage(int preambLen, byte[] message);
        Queue<Byte[]>[] ReceivedTelegrams { get; }
    }
}
