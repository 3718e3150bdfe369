/*
 * Defines the sequence operations that drive tank selection and single output bits on the QuidoRS
 * module. In Start, SelectTankOp reads the TankSelector's activity to choose a path: already
 * selected, still waiting, idle, waiting for the level after an unselect, or another tank
 * selected, which it unselects first. Run is then called repeatedly and returns ConditionNotMet
 * until the requested tank is selected and the wait count has run out. SetQuidoBitOp writes one
 * bit in Start and returns its configured event on the first Run.
 */
using MELSAVIA.Rig.Modbus.QuidoRS;
using Common;


namespace MELSAVIA.Rig.Modbus.TankSelector
{
    public class SelectTankOp : IOperation
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SelectTankOp));

        private TankSelector tankSelector;

        private TankId tankId;

        private ushort bitMask;
        private ushort unselectBitMask;
        /// <summary>
        /// Start sets these flags and Run advances them; Run checks alreadySet, doUnselect and
        /// unselectedWaitLevel in that order, then the time count.
        /// </summary>
        private bool alreadySet;
        private bool unselectedWaitLevel;
        private bool doUnselect;

        /// <summary>
        /// Counts Run calls after selection; 0 means the select bit still has to be reset.
        /// </summary>
        private int time;

        /// <summary>
        /// Any TankId other than Warm or Cold, including None, gets the hot tank's select bit.
        /// </summary>
        public SelectTankOp(TankSelector tankSelector, TankId tankId)
        {
            this.tankSelector = tankSelector;
            this.tankId = tankId;
            // bit mask needed in IDLE state
            bitMask = tankId == TankId.Warm ? (ushort)QuidoOutputs.SelectWarmTank :
                tankId == TankId.Cold ? (ushort)QuidoOutputs.SelectColdTank : (ushort)QuidoOutputs.SelectHotTank;
        }

        #region IOperation Members

        public void Start()
        {

            if (tankSelector.CurrentActivity == Activity.Selected && tankSelector.CurrentTank == tankId)
            {
                alreadySet = true;
                unselectedWaitLevel = false;
                doUnselect = false;

            }
            else if (tankSelector.CurrentActivity == Activity.Selected_Waiting1min && tankSelector.CurrentTank == tankId)
            {
                alreadySet = false;
                unselectedWaitLevel = false;
                doUnselect = false;
                // Starting at 1 makes Run skip the select-bit reset and wait the full count again.
                time = 1;
            }
            else if (tankSelector.CurrentActivity == Activity.Idle || tankSelector.CurrentActivity == Activity.Unknown)
            {
                // Unknown is handled like Idle, so a select issued right after Initialize writes
                // its bit without waiting for the recovered inputs.
                SelectTankFromIdleState();

            }
            else if (tankSelector.CurrentActivity == Activity.Unselected_WaitingLevel)
            {
                // An unselect is already pending, so Run only waits for Idle and then selects.
                alreadySet = false;
                unselectedWaitLevel = true;
                doUnselect = false;
            }
            else if (tankSelector.CurrentActivity == Activity.Selected ||
                tankSelector.CurrentActivity == Activity.Selected_Waiting1min)
            {
                alreadySet = false;
                unselectedWaitLevel = false;
                doUnselect = true;

                // this will change the alreadySet and unselectBitMask in next run of the method
                var currentTankId = tankSelector.CurrentTank;
                // Outside the cold and warm cases this picks the hot tank's unselect bit and
                // state; under a Selected activity CurrentTank is always cold, warm or hot.
                unselectBitMask = currentTankId == TankId.Warm ? (ushort)QuidoOutputs.UnselectWarmTank :
                    currentTankId == TankId.Cold ? (ushort)QuidoOutputs.UnselectColdTank : (ushort)QuidoOutputs.UnselectHotTank;

                tankSelector.State = currentTankId == TankId.Warm ? State.WarmTankUnselected_WaitingLevel :
                    currentTankId == TankId.Cold ? State.ColdTankUnselected_WaitingLevel : State.HotTankUnselected_WaitingLevel;
                tankSelector.SetBit(unselectBitMask);
            }
            log.DebugFormat("Start() alreadySet={0} unselectedWaitLevel={1} doUnselect={2} time={3} tankId={4}",
                alreadySet, unselectedWaitLevel, doUnselect, time, tankId);
        }

        /// <summary>
        /// Moves State to this tank's waiting state and pulses the select bit: it is set here and
        /// reset on the next Run.
        /// </summary>
        private void SelectTankFromIdleState()
        {
            tankSelector.State = tankId == TankId.Cold ? State.ColdTankSelected_Waiting1min : tankId == TankId.Warm ? State.WarmTankSelected_Waiting1min : State.HotTankSelected_Waiting1min;
            alreadySet = false;
            unselectedWaitLevel = false;
            doUnselect = false;
            // sets normaly closed valve in CLOSED state so reset is needed at run
            time = 0;
            tankSelector.SetBit(bitMask);
        }

        /// <summary>
        /// Trace from Idle: the first Run resets the select bit and sets time to 1, the next 60
        /// Runs raise it to 61, and the 62nd returns ConditionMet. After an unselect, Run returns
        /// ConditionNotMet until DetectNoTankSelected sets NoTankSelected; then the same count
        /// begins.
        /// </summary>
        public Event Run()
        {
            log.DebugFormat("Run() alreadySet={0} unselectedWaitLevel={1} doUnselect={2} time={3} tankId={4}",
                alreadySet, unselectedWaitLevel, doUnselect, time, tankId);
            if (alreadySet)
            {
                return Event.ConditionMet;
            }
            if (doUnselect)
            {
                // The unselect bit is also pulsed: it is set in Start and reset here.
                tankSelector.ResetBit(unselectBitMask);

                doUnselect = false;
                unselectedWaitLevel = true;

                return Event.ConditionNotMet;
            }
            if (unselectedWaitLevel)
            {
                if (tankSelector.CurrentActivity == Activity.Idle)
                {
                    SelectTankFromIdleState();
                }
                return Event.ConditionNotMet;
            }
            if (time == 0)
            {
                tankSelector.ResetBit(bitMask);
                ++time;
                return Event.ConditionNotMet;
            }
            if (time <= 60)
            {
                ++time;
                return Event.ConditionNotMet;
            }
            return Event.ConditionMet;
        }

        public void Stop()
        { }

        #endregion
    }

    /// <summary>
    /// Writes one output bit when started and finishes on its first Run with the configured event,
    /// which is ConditionMet by default.
    /// </summary>
    public class SetQuidoBitOp : IOperation
    {
        public enum OpSpecifier
        {
            None,
            SelectTank,
            UnselectTank
        }
        private readonly QuidoRS.QuidoRS quidoRS;
        private readonly ushort bitMask;
        private readonly bool set;

        private readonly Event eventDone;

        public SetQuidoBitOp(QuidoRS.QuidoRS quidoRS, QuidoOutputs bitMask, bool set) :
            this(quidoRS, (ushort)bitMask, set)
        {
        }

        public SetQuidoBitOp(QuidoRS.QuidoRS quidoRS, ushort bitMask, bool set) :
            this(quidoRS, bitMask, set, Event.ConditionMet)
        {
        }

        public SetQuidoBitOp(QuidoRS.QuidoRS quidoRS, ushort bitMask, bool set, Event eventDone)
        {
            this.quidoRS = quidoRS;
            this.bitMask = bitMask;
            this.set = set;
            this.eventDone = eventDone;
        }

        #region IOperation Members

        public void Start()
        {
            if (set)
            {
                quidoRS.SetBit(bitMask);
            }
            else
            {
                quidoRS.ResetBit(bitMask);
            }
        }

        public Event Run()
        {
            return eventDone;
        }

        public void Stop()
        { }

        #endregion

    }
}
