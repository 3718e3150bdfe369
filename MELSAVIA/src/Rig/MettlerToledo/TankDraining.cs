/*
 * Drains a tank through an optional named valve and exposes the draining as a numbered list of
 * conditions, each with a display name (ConditionName) and an IOperation (ConditionOp). Initialize
 * must run before RunBefore or ConditionOp can give working operations, because it looks up the
 * valve and evaporation components by name and builds the operations; until then they are null.
 * With a drain valve there are three conditions (open, close, wait until empty). With no valve but
 * TankCfg settings there are four "contains more than" threshold waits. Otherwise there are none.
 * The two wait operations poll IsEmpty or ContainsMoreThen and latch once the condition is true.
 */
using log4net;
using System;
using MELSAVIA.Rig.BuiltIn;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Various.TankWithLevelMsrmnt;

namespace MELSAVIA.Rig.MettlerToledo
{
    public class TankDraining : ComponentBase, ITankDraining
    {
        static readonly ILog log = LogManager.GetLogger(typeof(TankDraining));

        readonly ITankDrainingCfg tankDrainingCfg;
        IValve drainValve;
        IEvaporation evaporationCmpnt;

        /// <summary>
        /// This is true only when the settings name a valve. It decides which set of conditions
        /// ConditionsCount, ConditionName and ConditionOp expose.
        /// </summary>
        bool hasDrainValve { get { return !string.IsNullOrEmpty(tankDrainingCfg.DrainValve); } }

        public IValve DrainValve { get { return drainValve; } }

        public TankDraining() : base()
        {
            openTheDrainValveOp = null;
            closeTheDrainValveOp = null;
            waitTankIsEmptyOp = null;
            waitTankContainsMoreThenThld1Op = null;
            waitTankContainsMoreThenThld2Op = null;
            waitTankContainsMoreThenThld3Op = null;
            waitTankContainsMoreThenThld4Op = null;
        }

        public TankDraining(IComponentCfg cfg) : base(cfg)
        {
            // The settings must also implement ITankDrainingCfg; otherwise construction throws,
            // with the component name in the message.
            tankDrainingCfg = cfg as ITankDrainingCfg;
            if (tankDrainingCfg == null)
            {
                throw new Exception(string.Format("Cannot create component {0}", cfg.Name));
            }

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
            // Lookups use names from the settings; a missing evaporation component is allowed
            // (EvaporationRate then reports 0), but a named drain valve that is not found throws.
            drainValve = MelsaviaComponents.FindComponent(tankDrainingCfg.DrainValve) as IValve;
            evaporationCmpnt = MelsaviaComponents.FindComponent(tankDrainingCfg.Evaporation) as IEvaporation;
            if (hasDrainValve && drainValve == null)
            {
                throw new Exception(string.Format("{0} is missing a drain valve", Name));
            }

            // The open operation takes the valve as the one to open and the close operation takes
            // it as the one to close. When no valve is named, both are still built, with a null
            // valve.
            openTheDrainValveOp = new SetValvesOp(StateMachine.ControlBoardMain, drainValve, null);
            closeTheDrainValveOp = new SetValvesOp(StateMachine.ControlBoardMain, null, drainValve);
            waitTankIsEmptyOp = new WaitTankEmptyOp(this);

            // The four threshold waits are built only for TankCfg settings, from ThldLevel1 to
            // ThldLevel4; for other settings they stay null.
            var cfg = tankDrainingCfg as TankCfg;
            if (cfg != null)
            {
                waitTankContainsMoreThenThld1Op = new WaitTankContainsMoreThenOp(this, cfg.ThldLevel1);
                waitTankContainsMoreThenThld2Op = new WaitTankContainsMoreThenOp(this, cfg.ThldLevel2);
                waitTankContainsMoreThenThld3Op = new WaitTankContainsMoreThenOp(this, cfg.ThldLevel3);
                waitTankContainsMoreThenThld4Op = new WaitTankContainsMoreThenOp(this, cfg.ThldLevel4);
            }
        }


        /// <summary>
        /// One step of the drain sequence per call: open the valve, wait until IsEmpty, close the
        /// valve. The closing Stop state is never left here, so Stop runs again on every call until
        /// drainState is changed elsewhere.
        /// </summary>
        protected void RunBefore()
        {
            switch (drainState)
            {
                case DrainState.OpeningDV_Start:
                    openTheDrainValveOp.Start();
                    drainState = DrainState.OpeningDV_Run;
                    break;
                // The state stays in Run on every call until the operation reports ValvesSet, so
                // switching a valve can take many calls.
                case DrainState.OpeningDV_Run:
                    if (openTheDrainValveOp.Run() == Event.ValvesSet)
                    {
                        drainState = DrainState.OpeningDV_Stop;
                    }
                    break;
                case DrainState.OpeningDV_Stop:
                    openTheDrainValveOp.Stop();
                    drainState = DrainState.Draining;
                    break;


                // With the base IsEmpty, which always returns false, the sequence stays here.
                case DrainState.Draining:
                    if (IsEmpty())
                    {
                        drainState = DrainState.ClosingDV_Start;
                    }
                    break;


                case DrainState.ClosingDV_Start:
                    closeTheDrainValveOp.Start();
                    drainState = DrainState.ClosingDV_Run;
                    break;
                case DrainState.ClosingDV_Run:
                    if (closeTheDrainValveOp.Run() == Event.ValvesSet)
                    {
                        drainState = DrainState.ClosingDV_Stop;
                    }
                    break;
                case DrainState.ClosingDV_Stop:
                    closeTheDrainValveOp.Stop();
                    break;


                default:
                    break;
            }
        }

        protected void RunAfter()
        {
        }

        /// <summary>
        /// The base name is an empty string.
        /// </summary>
        public virtual string GetName() { return string.Empty; }

        public virtual bool IsEmpty() { return false; }
        /// <summary>
        /// By default the tank never reports empty, and ContainsMoreThen is true only for a
        /// threshold of 0. For example, 0 gives true and 5.0 gives false.
        /// </summary>
        public virtual bool ContainsMoreThen(float thld) { return thld == 0; }

        /// <summary>
        /// Without an evaporation component the rate is 0 for any temperature.
        /// </summary>
        public double EvaporationRate(double temperature)
        {
            return evaporationCmpnt == null ? 0 : evaporationCmpnt.EvaporationRate(temperature);
        }


        /// <summary>
        /// Examples: a valve named "VB1" gives 3; no valve with TankCfg settings gives 4; no valve
        /// with other settings gives 0. The TankCfg check matters only when no valve is named.
        /// </summary>
        public int ConditionsCount
        {
            get
            {
                if (hasDrainValve == false && tankDrainingCfg as TankCfg != null)
                {
                    return 4;
                }

                return (hasDrainValve ? 3 : 0);
            }
        }

        public string ConditionName(int i)
        {
            // Indexes 0 to 3 map to ThldLevel1 to ThldLevel4. Any other index falls through and
            // returns string.Empty.
            if (hasDrainValve == false && tankDrainingCfg as TankCfg != null)
            {
                 var cfgX = tankDrainingCfg as TankCfg;
                switch (i)
                {
                    case 0: return string.Format(Strings._0_wait_until_tank_contains_more_then_1_l, Name, cfgX.ThldLevel1);
                    case 1: return string.Format(Strings._0_wait_until_tank_contains_more_then_1_l, Name, cfgX.ThldLevel2);
                    case 2: return string.Format(Strings._0_wait_until_tank_contains_more_then_1_l, Name, cfgX.ThldLevel3);
                    case 3: return string.Format(Strings._0_wait_until_tank_contains_more_then_1_l, Name, cfgX.ThldLevel4);
                }
            }


            if (hasDrainValve)
            {
                // The index is cast to DrainCndtns. An index that matches none of the three cases
                // returns string.Empty.
                switch ((DrainCndtns)i)
                {
                    case DrainCndtns.OpenTheDrainValve: return string.Format(Strings._0_open_the_drain_valve, Name);
                    case DrainCndtns.CloseTheDrainValve: return string.Format(Strings._0_close_the_drain_valve, Name);
                    case DrainCndtns.WaitTankIsEmpty: return string.Format(Strings._0_wait_until_the_tank_is_empty, Name);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// This uses the same index mapping as ConditionName, so a name and an operation at the
        /// same index belong together. It returns null for an unmatched index, and also for a
        /// matched one before Initialize has built the operations.
        /// </summary>
        public IOperation ConditionOp(int i)
        {
            if (hasDrainValve == false && tankDrainingCfg as TankCfg != null)
            {
                switch (i)
                {
                    case 0: return waitTankContainsMoreThenThld1Op;
                    case 1: return waitTankContainsMoreThenThld2Op;
                    case 2: return waitTankContainsMoreThenThld3Op;
                    case 3: return waitTankContainsMoreThenThld4Op;
                }
            }

            if (hasDrainValve)
            {
                switch ((DrainCndtns)i)
                {
                    case DrainCndtns.OpenTheDrainValve: return openTheDrainValveOp;
                    case DrainCndtns.CloseTheDrainValve: return closeTheDrainValveOp;
                    case DrainCndtns.WaitTankIsEmpty: return waitTankIsEmptyOp;
                }
            }
            return null;
        }

        IOperation openTheDrainValveOp;
        IOperation closeTheDrainValveOp;
        IOperation waitTankIsEmptyOp;
        IOperation waitTankContainsMoreThenThld1Op;
        IOperation waitTankContainsMoreThenThld2Op;
        IOperation waitTankContainsMoreThenThld3Op;
        IOperation waitTankContainsMoreThenThld4Op;

        DrainState drainState;
    }


    /// <summary>
    /// Start takes one reading of IsEmpty. Each Run ORs in a fresh reading, so once the tank has
    /// been seen empty, Run keeps returning ConditionMet until Start takes a new first reading.
    /// </summary>
    public class WaitTankEmptyOp : IOperation
    {
        static readonly ILog log = LogManager.GetLogger(typeof(WaitTankEmptyOp));

        readonly ITankDraining tankDraining;

        bool conditionMet;

        public override string ToString() { return string.Format("WaitTankEmptyOp()"); }

        public WaitTankEmptyOp(ITankDraining tankDraining)
        {
            this.tankDraining = tankDraining;
            log.Debug(ToString());
        }


        public void Start()
        {
            conditionMet = tankDraining.IsEmpty();
        }

        public Event Run()
        {
            conditionMet = conditionMet || tankDraining.IsEmpty();

            return conditionMet == true ? Event.ConditionMet : Event.ConditionNotMet;
        }

        public void Stop()
        {
        }

    }



    /// <summary>
    /// This follows the same latching pattern as WaitTankEmptyOp, but with ContainsMoreThen and a
    /// threshold fixed at construction.
    /// </summary>
    public class WaitTankContainsMoreThenOp : IOperation
    {
        static readonly ILog log = LogManager.GetLogger(typeof(WaitTankContainsMoreThenOp));

        readonly ITankDraining tankDraining;

        float threshodLevel;

        bool conditionMet;


        public override string ToString() { return string.Format("WaitTankFullOp()"); }

        public WaitTankContainsMoreThenOp(ITankDraining tankDraining, float thresholdLevel)
        {
            this.tankDraining = tankDraining;
            this.threshodLevel = thresholdLevel;
            log.Debug(ToString());
        }


        /// <summary>
        /// Calling Start replaces the latched result with a fresh reading. Without it, a met result
        /// from an earlier use carries over into Run.
        /// </summary>
        public void Start()
        {
            conditionMet = tankDraining.ContainsMoreThen(threshodLevel);
        }

        public Event Run()
        {
            conditionMet = conditionMet || tankDraining.ContainsMoreThen(threshodLevel);

            return conditionMet == true ? Event.ConditionMet : Event.ConditionNotMet;
        }

        public void Stop()
        {
        }

    }
}
