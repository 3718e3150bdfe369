/*
 * A component with a count of conditions, each with a name and an operation, both looked up by
 * index.
 */
using Common;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface ISequenceCondition : IComponent
    {
        int ConditionsCount { get; }
        string ConditionName(int i);
        IOperation ConditionOp(int i);
    }
}
