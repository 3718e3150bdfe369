/*
 * Scale action and activity states. An unset ActionA1D holds Zero, not None, because Zero is its 0
 * member.
 */
using Common;

namespace MELSAVIA.Rig.MettlerToledo.Standard
{
    public enum ActionA1D
    {
        Zero,
        Tara,
        None,
        Count
    } 

    public enum Activity
    {
        Idle,
        ImmediateMeasurement,
        RunningOperation,
    }
}
