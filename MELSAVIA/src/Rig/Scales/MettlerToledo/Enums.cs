/*
 * Continuous aliases SICS, both zero; ActionA1D defaults to Zero, not None.
 */
namespace MELSAVIA.Rig.Scales.MettlerToledo
{
    public enum Protocol { SICS, ID1, Continuous = SICS }
    public enum Activity { Idle, ImmediateMeasurement, RunningOperation}
    public enum ActionA1D { Zero, Tara, None}
}
