/*
 * Modbus function codes as bytes, with values matching the standard Modbus codes, so a member cast
 * to byte can be passed as the function argument of IModbus.SendMessage.
 */
using MELSAVIA.Rig.Generic;
using System.IO.Ports;
using Common;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Modbus
{
    public enum Function : byte
    {
        ReadCoilStatus = 0x01,      // 1
        ReadSingleInput = 0x02,     // 2
        ReadHoldingRegisters = 0x03,// 3
        ReadInputRegister = 0x04,   // 4
        ForceSingleCoil = 0x05,     // 5
        PresetSingleRegister = 0x06,// 6
        ForceMultipleCoils = 0x0F,  // 15
        PresetMultipleRegisters = 0x10, // 16
        Identification = 0x11,      // 17
    }
}
