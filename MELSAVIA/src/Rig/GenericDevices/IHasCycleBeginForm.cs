/*
 * Anything that can show a cycle-begin form as an operation.
 */
using Common;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IHasCycleBeginForm
    {
        IOperation ShowCycleBeginFormOp();
    }
}
