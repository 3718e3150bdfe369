using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Default interface for measuring of volume. If the manual
    /// (human) input is desired, call ManualReadVolumeOp.
    /// </summary>
    public interface IVolumeMeter
    {
        IList<MeasurementCorrection> Corrections { get; }
        IOperation ReadVolumeOp(ref DoubleBox volume);
        /// <summary>
        /// Waits until the readings vary by no more than sdev.
        /// </summary>
        IOperation ReadStableVolumeOp(ref DoubleBox volume, double sdev);
        IOperation ManualReadVolumeOp(ref DoubleBox volume);
    }

}
