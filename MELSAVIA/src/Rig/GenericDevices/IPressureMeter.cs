/*
 * Pressure meter contract: a read operation, optionally taking an Event, and properties for the
 * latest measurement with its availability, limits, format, unit and alternate string.
 * IAdjustableMeter hides these properties with new.
 */
using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Meter of pressure
    /// </summary>
    public interface IPressureMeter : IComponent
    {
        IOperation ReadPressureOp(ref DoubleBox pressure);
        IOperation ReadPressureOp(ref DoubleBox pressure, Event pressureDone);
        bool MsrmntAvailable { get; }
        double MeasuredVal { get; }
        double MsrdValLimLo { get; }
        double MsrdValLimHi { get; }
        string MsrdFormat { get; }
        Unit MsrdUnit { get; }
        string AltString { get; }
    }
}
