/*
 * A component that processes a Batch of results as one operation.
 */
using MELSAVIA.Rig.Generic;
using Results.Entities;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IResultsProcessor : IComponent
    {
        IOperation ProcessResultsOp(Batch batch);
    }
}
