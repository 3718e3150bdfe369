/*
 * Nine stages: opening steps, Draining, closing steps, then TankClosed with value 8.
 */
namespace MELSAVIA.Rig.Scales
{
    public enum DrainState { None, OpeningDV_Start, OpeningDV_Run, OpeningDV_Stop, Draining, ClosingDV_Start, ClosingDV_Run, ClosingDV_Stop, TankClosed }
}
