/*
 * Unselects the tank held by a tank selector as an operation. Start sets the tank's unselect
 * output bit when a tank is selected, the first Run clears it again, and later Run calls report
 * ConditionNotMet until the selector's activity is Idle. When the activity is
 * Unselected_WaitingLevel, Start only arms that wait; in any other state Run finishes at once.
 */
using System;
using MELSAVIA.Rig.Modbus.QuidoRS;

namespace MELSAVIA.Rig.Modbus.TankSelector
{
    public class UnselectTankOp : IOperation
    {
        private TankSelector tankSelector;
        private TankId tankId;
        private UInt16 unselectBitMask;
        private bool doUnselect;
        private bool unselectedWaitLevel;

        public UnselectTankOp(TankSelector tankSelector)
        {
            this.tankSelector = tankSelector;
        }

        #region IOperation Members

        public void Start()
        {
            if (tankSelector.CurrentActivity == Activity.Selected || tankSelector.CurrentActivity == Activity.Selected_Waiting1min)
            {
                tankId = tankSelector.CurrentTank;

                // Cold uses 8, Warm 16 and any other tank 32, i.e. output bits 3, 4 and 5.
                unselectBitMask = (UInt16)(tankId == TankId.Cold ? 8
                                : tankId == TankId.Warm ? 16
                                : 32);

                doUnselect = true;
                unselectedWaitLevel = false;
                tankSelector.SetBit(unselectBitMask);
            }
            else if (tankSelector.CurrentActivity == Activity.Unselected_WaitingLevel)
            {
                tankId = tankSelector.CurrentTank;
                doUnselect = false;
                unselectedWaitLevel = true;
            }
            else
            {
                doUnselect = false;
                unselectedWaitLevel = false;
            }
        }

        public Event Run()
        {
            if (doUnselect)
            {
                tankSelector.ResetBit(unselectBitMask);
                doUnselect = false;
                unselectedWaitLevel = true;
                // Returning here keeps the bit set from Start until this first Run, giving one
                // pulse before the wait for Idle begins.
                return Event.ConditionNotMet;
            }
            else if (unselectedWaitLevel)
            {
                if (tankSelector.CurrentActivity == Activity.Idle)
                {
                    unselectedWaitLevel = false;
                    return Event.ConditionMet;
                }
                return Event.ConditionNotMet;
            }
            else
                return Event.ConditionMet;
        }

        public void Stop()
        {
        }
        #endregion
    }
}
