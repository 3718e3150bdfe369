/*
 * A level meter with corrections, a level value and read operations, one of which takes an sdev
 * for a stable reading. It does not extend IComponent.
 */
using System.Collections.Generic;
using MELSAVIA.Boxes;
using Config.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Meter of liquid level
    /// </summary>
    public interface ILevelMeter
    {
        IList<MeasurementCorrection> Corrections { get; }
        double Level { get; }
        IOperation ReadLevelOp(ref DoubleBox level);
        IOperation ReadStableLevelOp(ref DoubleBox level, double sdev);
    }
}
