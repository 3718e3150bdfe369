/*
 * Anything that can show a cycle-end form for a list of water meters.
 */
using System.Collections.Generic;
using Common;
using Results.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IHasCycleEndForm
    {
        IOperation ShowCycleEndFormOp(IList<WaterMeter> waterMeters);
    }
}
