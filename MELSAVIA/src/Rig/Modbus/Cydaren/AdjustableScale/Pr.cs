using System.IO.Ports;
using Common;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale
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
