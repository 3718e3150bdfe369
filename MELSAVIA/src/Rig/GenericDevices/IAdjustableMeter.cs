/*
 * Extends IPressureMeter with read operations for an adjustable value. It redeclares the
 * measurement properties with new, which hides the inherited ones, so a call through this
 * interface and one through IPressureMeter can reach different implementations.
 */
using Common;
using MELSAVIA.Boxes;
using Config.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// used for adjustable scale
    /// </summary>
    public interface IAdjustableMeter : IPressureMeter
    {
        IOperation ReadAdjustableOp(ref DoubleBox value);
        IOperation ReadAdjustableOp(ref DoubleBox value, Event valueDone);
        new bool MsrmntAvailable { get; }
        new double MeasuredVal { get; }
        new double MsrdValLimLo { get; }
        new double MsrdValLimHi { get; }
        new string MsrdFormat { get; }
        new Unit MsrdUnit { get; }
        new string AltString { get; }
    }
}
