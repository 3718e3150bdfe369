/*
 * Drains a tank through an optional drain valve and supplies sequence conditions built from that
 * valve or from tank level thresholds. Initialize must run first: it finds the drain valve and
 * evaporation component by name and builds the IOperation objects that ConditionOp hands out. A
 * configured drain valve yields three conditions (open, close, wait until empty). Otherwise a
 * TankCfg yields four threshold waits, and any other config yields none. RunBefore steps
 * drainState through opening, draining and closing, using the same operations and the virtual
 * IsEmpty test.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Various.TankWithLevelMsrmnt;
using MELSAVIA.Resources;
namespace MELSAVIA.Rig.Scales
{
    public class TankDraining : ComponentBase, ITankDraining
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TankDraining));

        /// <summary>
        /// Holds the config cast from the constructor argument. It is null when the parameterless
        /// constructor is used.
        /// </summary>
        private readonly ITankDrainingCfg   tankDrainingCfg;
        private IValve                      drainValve;
        private IEvaporation                evaporationCmpnt;

        // SequenceCondition primitives 
        IOperation openTheDrainValveOp;
        IOperation closeTheDrainValveOp;
        IOperation waitTankIsEmptyOp;
        IOperation waitTankContainsMoreThenThld1Op;
        IOperation waitTankContainsMoreThenThld2Op;
        IOperation waitTankContainsMoreThenThld3Op;
        IOperation waitTankContainsMoreThenThld4Op;      

        /// <summary>
        /// The current step of the drain sequence run by RunBefore.
        /// </summary>
        DrainState drainState;
    
        // --- Accessors -------------------------------------------------------------

        private bool hasDrainValve 
        {
            // An empty or null DrainValve name in the config means the tank has no drain valve.
            get { return !string.IsNullOrEmpty(tankDrainingCfg.DrainValve); }
        }

        public IValve DrainValve
        {
            get { return drainValve; }
        }

        public TankDraining()
        {
            openTheDrainValveOp = null;
            closeTheDrainValveOp = null;
            waitTankIsEmptyOp = null;
            waitTankContainsMoreThenThld1Op = null;
            waitTankContainsMoreThenThld2Op = null;
            waitTankContainsMoreThenThld3Op = null;
            waitTankContainsMoreThenThld4Op = null;
        }
    
        /// <summary>
        /// Throws when the config does not implement ITankDrainingCfg, so tankDrainingCfg is
        /// non-null afterwards.
        /// </summary>
        public TankDraining(IComponentCfg cfg)
            : base(cfg)
        {
            tankDrainingCfg = cfg as ITankDrainingCfg;
            if (tankDrainingCfg == null)
                throw new Exception(string.Format("Cannot create component {0}", cfg.Name));

            openTheDrainValveOp = null;
            closeTheDrainValveOp = null;
            waitTankIsEmptyOp = null;
            waitTankContainsMoreThenThld1Op = null;
            waitTankContainsMoreThenThld2Op = null;
            waitTankContainsMoreThenThld3Op = null;
            waitTankContainsMoreThenThld4Op = null;
        }

        public override void Initialize()
        {
            // A missing or wrongly typed drain valve becomes null here and stops Initialize only
            // when the config names a drain valve.
            drainValve = MelsaviaComponents.FindComponent(tankDrainingCfg.DrainValve) as IValve;
            evaporationCmpnt = MelsaviaComponents.FindComponent(tankDrainingCfg.Evaporation) as IEvaporation;
    
            if (hasDrainValve && drainValve == null)
                throw new Exception(string.Format("{0} is missing a drain valve", Name));

            // Both operations use the main control board. The open operation passes the valve in
            // the first valve slot and null in the second, and the close operation swaps them.
            openTheDrainValveOp = new BuiltIn.SetValvesOp(StateMachine.ControlBoardMain, drainValve, null);
            closeTheDrainValveOp = new BuiltIn.SetValvesOp(StateMachine.ControlBoardMain, null, drainValve);
            waitTankIsEmptyOp = new WaitTankEmptyOp(this);

            // Threshold waits exist only for a TankCfg and use its four ThldLevel values.
            var tankCfg = tankDrainingCfg as TankCfg;
            if (tankCfg != null)
            {
                waitTankContainsMoreThenThld1Op = new WaitTankContainsMoreThenOp(this, tankCfg.ThldLevel1);
                waitTankContainsMoreThenThld2Op = new WaitTankContainsMoreThenOp(this, tankCfg.ThldLevel2);
                waitTankContainsMoreThenThld3Op = new WaitTankContainsMoreThenOp(this, tankCfg.ThldLevel3);
                waitTankContainsMoreThenThld4Op = new WaitTankContainsMoreThenOp(this, tankCfg.ThldLevel4);
            }            
        }

        // --- Function members -------------------------------------------------------------

        protected void RunBefore()
        {
            // Each valve move runs Start, then repeated Run until ValvesSet, then Stop. The closing
            // Stop state does not advance drainState, so every later call repeats Stop until something
            // outside this method changes the state.
            switch (drainState)
            {
                case DrainState.OpeningDV_Start:
                    // control the drain valve                    
                    openTheDrainValveOp.Start();
                    drainState = DrainState.OpeningDV_Run;
                    break;

                case DrainState.OpeningDV_Run:
                    // The state stays in OpeningDV_Run, calling Run on each pass, until the
                    // operation reports ValvesSet.
                    if (openTheDrainValveOp.Run() == Event.ValvesSet)
                        drainState = DrainState.OpeningDV_Stop;
                    break;

                case DrainState.OpeningDV_Stop:
                    openTheDrainValveOp.Stop();
                    drainState = DrainState.Draining;
                    break;

                case DrainState.Draining:
                {
                    // With the base IsEmpty, which always returns false, the sequence never leaves
                    // Draining.
                    if (IsEmpty())
                        drainState = DrainState.ClosingDV_Start;
                    break;
                }
                    
                case DrainState.ClosingDV_Start:
                    // control the drain valve                    
                    closeTheDrainValveOp.Start();
                    drainState = DrainState.ClosingDV_Run;
                    break;

                case DrainState.ClosingDV_Run:
                    if (closeTheDrainValveOp.Run() == Event.ValvesSet)
                        drainState = DrainState.ClosingDV_Stop;
                    break;

                case DrainState.ClosingDV_Stop:
                    closeTheDrainValveOp.Stop();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Does nothing in this class.
        /// </summary>
        protected void RunAfter()
        {
        }

        // --- interface ITankDraining --------------------------------------------------

        public virtual string GetName() { return string.Empty; }
        /// <summary>
        /// Base answers: the tank is never empty.
        /// </summary>
        public virtual bool IsEmpty() { return false; }
        /// <summary>
        /// Returns true only for a threshold of exactly 0. A ThldLevel of 0 is therefore met at
        /// once, while 5 is never met with this base answer.
        /// </summary>
        public virtual bool ContainsMoreThen(float thld) { return thld == 0; }

        /// <summary>
        /// Returns 0.0 when Initialize found no IEvaporation under the configured name, for example
        /// when the name is empty. Otherwise it delegates with the same temperature.
        /// </summary>
        public double EvaporationRate(double temperature)
        {
            if (evaporationCmpnt == null)
            {
                // could not find valid evaporation rate
                return 0.0;
            }
            else return evaporationCmpnt.EvaporationRate(temperature);
        }

        // --- ISequenceCondition -------------------------------------------------

        public int ConditionsCount
        {
            // The drain valve takes precedence. A TankCfg that also names a drain valve reports 3,
            // and its threshold operations are not reachable through ConditionOp.
            get 
            {
                if (hasDrainValve)
                    return 3;
                if (tankDrainingCfg is TankCfg)
                    return 4;
                return 0;
            }     
        }

        /// <summary>
        /// The names follow the same branch and index order as ConditionOp. Unknown indexes give an
        /// empty string.
        /// </summary>
        public string ConditionName(int i)
        {
            if (hasDrainValve)
            {
                switch (i)
                {
                    case 0: return string.Format(Strings._0_open_the_drain_valve, Name);
                    case 1: return string.Format(Strings._0_close_the_drain_valve, Name);
                    case 2: return string.Format(Strings._0_wait_until_the_tank_is_empty, Name);
                    default: return string.Empty;
                }
            }
            if (tankDrainingCfg is TankCfg)
            {
                var tankCfg = tankDrainingCfg as TankCfg;
                switch (i)
                {
                    case 0: return string.Format(Strings._0_wait_until_tank_contains_more_then_1_l, Name, tankCfg.ThldLevel1);
                    case 1: return string.Format(Strings._0_wait_until_tank_contains_more_then_1_l, Name, tankCfg.ThldLevel2);
                    case 2: return string.Format(Strings._0_wait_until_tank_contains_more_then_1_l, Name, tankCfg.ThldLevel3);
                    case 3: return string.Format(Strings._0_wait_until_tank_contains_more_then_1_l, Name, tankCfg.ThldLevel4);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the operation for index i in the same order as ConditionName. Unknown indexes
        /// give null.
        /// </summary>
        public IOperation ConditionOp(int i)
        {
            if (hasDrainValve)
            {
                switch (i)
                {
                    case 0: return openTheDrainValveOp;
                    case 1: return closeTheDrainValveOp;
                    case 2: return waitTankIsEmptyOp;
                    default: return null;
                }
            }
            if (tankDrainingCfg is TankCfg)
            {
                switch (i)
                {
                    case 0: return waitTankContainsMoreThenThld1Op;
                    case 1: return waitTankContainsMoreThenThld2Op;
                    case 2: return waitTankContainsMoreThenThld3Op;
                    case 3: return waitTankContainsMoreThenThld4Op;
                }
            }
            return null;
        }
    }
    
    // --- WaitTankContainsMoreThenOp -------------------------------------------------

    public class WaitTankContainsMoreThenOp : IOperation
    {                                                                      
        private static readonly ILog log = LogManager.GetLogger(typeof(WaitTankContainsMoreThenOp));

        private readonly ITankDraining tankDraining;
        private float thresholdLevel;
        /// <summary>
        /// Latches: once met, it stays met until Start samples the tank again.
        /// </summary>
        private bool conditionMet;

        // --- Function members ---------------------------------------------

        public override string ToString()
        {
            return string.Format("WaitTankFullOp()");
        }

        public WaitTankContainsMoreThenOp(ITankDraining tankDraining, float thresholdLevel)
        {
            this.tankDraining = tankDraining;
            this.thresholdLevel = thresholdLevel;
            log.Debug(ToString());
        }

        public void Start()
        {
            // Start resets the latch to the tank's current answer.
            conditionMet = tankDraining.ContainsMoreThen(thresholdLevel);
        }

        public Event Run()
        {
            // Short-circuit evaluation skips the tank query once the condition has been met.
            conditionMet = conditionMet || tankDraining.ContainsMoreThen(thresholdLevel);
            return conditionMet ? Event.ConditionMet : Event.ConditionNotMet;
        }

        public void Stop()
        {
        }
    }
    
    // --- WaitTankEmptyOp -------------------------------------------------

    public class WaitTankEmptyOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WaitTankEmptyOp));

        private readonly ITankDraining tankDraining;
        private bool conditionMet;

        // --- Function members ---------------------------------------------

        public override string ToString()
        {
            return string.Format("WaitTankEmptyOp()");
        }

        public WaitTankEmptyOp(ITankDraining tankDraining)
        {
            this.tankDraining = tankDraining;
            log.Debug(ToString());
        }

        /// <summary>
        /// Each Start resets the latch, so an empty state seen before this Start does not count.
        /// </summary>
        public void Start()
        {
            conditionMet = tankDraining.IsEmpty();
        }

        public Event Run()
        {
            conditionMet = conditionMet || tankDraining.IsEmpty(); // Scale is empty event can be lost if we opened the scale too late.
            return conditionMet ? Event.ConditionMet : Event.ConditionNotMet;
        }

        public void Stop()
        {
        }
    }
}
