/*
 * Temperature meter contract: a direct read, a read operation optionally taking an Event, and
 * properties for the latest measurement. The properties match the pressure and flow meter
 * interfaces member for member.
 */
using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Meter of temperature
    /// </summary>
    public interface ITempMeter : IComponent
    {
        double ReadTemperature();
        IOperation ReadTempOp(ref DoubleBox temp);
        IOperation ReadTempOp(ref DoubleBox temp, Event tempDone);
        bool MsrmntAvailable { get; }
        double MeasuredVal { get; }
        double MsrdValLimLo { get; }
        double MsrdValLimHi { get; }
        string MsrdFormat { get; }
        Unit MsrdUnit { get; }
        string AltString { get; }
    }
}
