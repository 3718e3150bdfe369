/*
 * Eleven states: after Unknown and NoTankSelected, each tank has three in the same order: waiting,
 * selected, then unselected waiting for level.
 */
namespace MELSAVIA.Rig.Modbus.TankSelector
{
    public enum State
    {
        Unknown,
        NoTankSelected,
        ColdTankSelected_Waiting1min,
        ColdTankSelected,
        ColdTankUnselected_WaitingLevel,
        WarmTankSelected_Waiting1min,
        WarmTankSelected,
        WarmTankUnselected_WaitingLevel,
        HotTankSelected_Waiting1min,
        HotTankSelected,
        HotTankUnselected_WaitingLevel
    }
}
