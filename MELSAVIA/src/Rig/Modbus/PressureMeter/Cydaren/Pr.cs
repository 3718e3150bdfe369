using System.IO.Ports;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using Common;
using Config.Entities;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Modbus.PressureMeter.Cydaren
{
    /// <summary>
    /// How the measured pressure is compared with the threshold.
    /// </summary>
    public enum Pr
    {
        IsGT,   // Pres is greater than
        IsLT,   // Pres is less than 
    }
}
