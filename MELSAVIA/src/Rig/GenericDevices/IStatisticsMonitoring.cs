/*
 * A component that processes statistics for a given last batch number.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IStatisticsMonitoring : IComponent
    {
        IOperation ProcessStatisticsOp(int lastBatchNr);
    }
}
