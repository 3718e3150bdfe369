/*
 * Steps of a drain cycle, from opening the drain valve in three phases, through draining and
 * closing in three phases, to TankClosed. None is 0, the default of an unset field.
 */
using Common;
using MELSAVIA.Boxes;
using Config.Entities;
using MELSAVIA.Rig.Hart.Common;
using MELSAVIA.Rig.Modbus;

namespace MELSAVIA.Rig.MettlerToledo
{
    public enum DrainState
    {
        None,
        OpeningDV_Start,
        OpeningDV_Run,
        OpeningDV_Stop,
        Draining,
        ClosingDV_Start,
        ClosingDV_Run,
        ClosingDV_Stop,
        TankClosed,
    }

}
