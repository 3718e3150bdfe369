/*
 * Five activity stages; Unknown is zero and the default value.
 */
namespace MELSAVIA.Rig.Modbus.TankSelector
{
    public enum Activity
    {
        Unknown,
        Idle,
        Selected_Waiting1min,
        Selected,
        Unselected_WaitingLevel
    }
}
