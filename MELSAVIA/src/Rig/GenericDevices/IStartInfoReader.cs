/*
 * A component that reads start information for a list of water meters as one operation.
 */
using System.Collections.Generic;
using Common;
using Results.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IStartInfoReader : IComponent
    {
        IOperation ReadStartInfoOp(IList<WaterMeter> waterMeters);
    }
}
