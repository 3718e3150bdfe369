/*
 * A Modbus component that sends raw or field-built requests with a label, and exposes received
 * telegram queues. RegisterForPolling hands out int tickets that IsMyTurn checks.
 */
using System;
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IModbus : IComponent
    {
        void SendMessage(byte[] message, string meno);
        void SendMessage(byte modbusAddress, byte function, UInt16 dataAddress, UInt16 dataCount, string meno);
        Queue<Byte[]>[] ReceivedTelegrams { get; }
        int RegisterForPolling();
        bool IsMyTurn(int ticketNr);
    }
}
