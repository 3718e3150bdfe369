/*
 * Tracks which water tank (cold, warm or hot) is selected and offers the rig's tank and water
 * operations as sequence conditions. The constructor resolves the QuidoRS parent, through which
 * every bit write goes, and five temperature controllers, then builds the condition list. On each
 * cycle RunDeviceBefore reads the main control board's digital inputs. When StateMachine.Time
 * equals 3 it infers the starting State from them; after that it debounces them and drops to
 * NoTankSelected once every tank input is clear. SelectTankOp also writes the public State field,
 * and CurrentTank and CurrentActivity are both derived from it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using MELSAVIA.Rig.GenericDevices;
using Config.Entities;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Generic;
using Common;
using MELSAVIA.Rig.Modbus.QuidoRS;
using DigitalInputMask = MELSAVIA.Rig.Modbus.TankSelector.DigitalInputs;

namespace MELSAVIA.Rig.Modbus.TankSelector
{
    public class TankSelector : ComponentBase, ISequenceCondition
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TankSelector));
      
        /// <summary>
        /// Holds cfg cast to TankSelectorCfg; it stays null for the dummy instance.
        /// </summary>
        private readonly TankSelectorCfg tankSelectorCfg;

        /// <summary>
        /// The output module that SetOutputs, SetBit, ResetBit and all SetQuidoBitOp conditions
        /// write to; it is looked up by the config's ParentName.
        /// </summary>
        private readonly QuidoRS.QuidoRS quidoRS;

        private readonly ITempControl hotHeating;
        private readonly ITempControl hotCooling;
        private readonly ITempControl warmHeating;
        private readonly ITempControl warmCooling;
        private readonly ITempControl coldCooling;



        /// <summary>
        /// Public and writable: SelectTankOp moves it between the selected, waiting and unselected
        /// states, while RecoverState and DetectNoTankSelected set it from the inputs.
        /// </summary>
        public State State;

        /// <summary>
        /// The debounced input word: RecoverState seeds it, and DetectNoTankSelected replaces it
        /// only after a new value has been read three times.
        /// </summary>
        private ulong latchedDigitalInputs = 0;
        /// <summary>
        /// The candidate value and the number of times it has been read so far.
        /// </summary>
        private ulong lastDigitalInputs = 0;
        private ulong lastValueRepetitions = 0;

        /// <summary>
        /// Parallel lists that CreateConditions fills in the same order; the names list can be
        /// longer when operations are not created.
        /// </summary>
        private IList<string> sequenceConditionNames;
        private IList<IOperation> sequenceConditions;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// Both are recomputed from State on each access, so they change as soon as anything
        /// assigns State.
        /// </summary>
        public TankId CurrentTank { get { return GetTankIdFromState(State); } }
        public Activity CurrentActivity { get { return GetActivityFromState(State); } }

        /// <summary>
        /// Maps each tank's three states to that tank; NoTankSelected, Unknown and any other value
        /// give TankId.None.
        /// </summary>
        public TankId GetTankIdFromState(State state)
        {
            switch (state)
            {
                case State.ColdTankSelected_Waiting1min:
                case State.ColdTankSelected:
                case State.ColdTankUnselected_WaitingLevel:
                    return TankId.Cold;
                case State.WarmTankSelected_Waiting1min:
                case State.WarmTankSelected:
                case State.WarmTankUnselected_WaitingLevel:
                    return TankId.Warm;
                case State.HotTankSelected_Waiting1min:
                case State.HotTankSelected:
                case State.HotTankUnselected_WaitingLevel:
                    return TankId.Hot;
                default:
                    return TankId.None;
            }
        }

        /// <summary>
        /// Collapses the per-tank states into one activity; Unknown and any unlisted state give
        /// Activity.Unknown, which SelectTankOp handles like Idle.
        /// </summary>
        public Activity GetActivityFromState(State state)
        {
            switch (state)
            {
                case State.NoTankSelected:
                    return Activity.Idle;
                case State.ColdTankSelected_Waiting1min:
                case State.WarmTankSelected_Waiting1min:
                case State.HotTankSelected_Waiting1min:
                    return Activity.Selected_Waiting1min;
                case State.ColdTankSelected:
                case State.WarmTankSelected:
                case State.HotTankSelected:
                    return Activity.Selected;
                case State.ColdTankUnselected_WaitingLevel:
                case State.WarmTankUnselected_WaitingLevel:
                case State.HotTankUnselected_WaitingLevel:
                    return Activity.Unselected_WaitingLevel;
                default:
                    return Activity.Unknown;
            }
        }
        #region constructors
        /// <summary>
        /// Used by Factory.DummyComponent. It leaves all links and lists null, so ConditionsCount
        /// is 0 and ConditionName returns an empty string.
        /// </summary>
        public TankSelector()
        {
        }

        public TankSelector(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
        {
            tankSelectorCfg = cfg as TankSelectorCfg;
            // The parent must be among the components already created; otherwise construction
            // fails with the exception below.
            quidoRS = (QuidoRS.QuidoRS)MelsaviaComponents.FindComponent(cfg.ParentName, components);
            if (quidoRS == null)
            {
                throw new Exception(string.Format("Cannot find parent '{0}' of the component {1}", cfg.ParentName, Name));
            }
            // Each controller name must resolve to a component that implements ITempControl; a
            // missing name or a component of another type leaves null and throws below.
            hotHeating = MelsaviaComponents.FindComponent(tankSelectorCfg.HotWaterHeating, components) as ITempControl;
            hotCooling = MelsaviaComponents.FindComponent(tankSelectorCfg.HotWaterCooling, components) as ITempControl;
            warmHeating = MelsaviaComponents.FindComponent(tankSelectorCfg.WarmWaterHeating, components) as ITempControl;
            warmCooling = MelsaviaComponents.FindComponent(tankSelectorCfg.WarmWaterCooling, components) as ITempControl;
            coldCooling = MelsaviaComponents.FindComponent(tankSelectorCfg.ColdWaterCooling, components) as ITempControl;
            if (hotHeating == null)
            {
                throw new Exception(string.Format("TankSelector cannot find temperature controller '{0}'", tankSelectorCfg.HotWaterHeating));
            }
            if (hotCooling == null)
            {
                throw new Exception(string.Format("TankSelector cannot find temperature controller '{0}'", tankSelectorCfg.HotWaterCooling));
            }
            if (warmHeating == null)
            {
                throw new Exception(string.Format("TankSelector cannot find temperature controller '{0}'", tankSelectorCfg.WarmWaterHeating));
            }
            if (warmCooling == null)
            {
                throw new Exception(string.Format("TankSelector cannot find temperature controller '{0}'", tankSelectorCfg.WarmWaterCooling));
            }
            if (coldCooling == null)
            {
                throw new Exception(string.Format("TankSelector cannot find temperature controller '{0}'", tankSelectorCfg.ColdWaterCooling));
            }
  
            // Conditions are built once, here, after quidoRS is known, because the bit operations
            // capture it.
            CreateConditions(true);
            log.Fatal(ToString());
        }
        #endregion

        /// <summary>
        /// Clears every QuidoRS output and sets State to Unknown, which reads as Activity.Unknown
        /// until RecoverState runs.
        /// </summary>
        public override void Initialize()
        {
            State = State.Unknown;
            SetOutputs(0);
        }


        /// <summary>
        /// Sets State from a single raw input read, checking cold, then warm, then hot, so the
        /// first set tank bit in that order wins. A tank bit together with the NoTankSelected bit
        /// gives that tank's unselected-waiting-level state, a tank bit alone gives selected, and
        /// no tank bit gives NoTankSelected. The waiting-one-minute states are never recovered. The
        /// read also seeds latchedDigitalInputs for the debounce.
        /// </summary>
        private void RecoverState()
        {
            latchedDigitalInputs = StateMachine.ControlBoardMain.DigitalInputs ;

            if ((latchedDigitalInputs & (ulong)DigitalInputMask.ColdTankSelected) != 0)
            {

                State = ((latchedDigitalInputs & (ulong)DigitalInputMask.NoTankSelected) == 0) ?
                    State.ColdTankSelected : State.ColdTankUnselected_WaitingLevel;

            }
            else
                if ((latchedDigitalInputs & (ulong)DigitalInputMask.WarmTankSelected) != 0)
                {

                    State = ((latchedDigitalInputs & (ulong)DigitalInputMask.NoTankSelected) == 0) ?
                        State.WarmTankSelected : State.WarmTankUnselected_WaitingLevel;

                }
                else
                    if ((latchedDigitalInputs & (ulong)DigitalInputMask.HotTankSelected) != 0)
                    {

                        State = ((latchedDigitalInputs & (ulong)DigitalInputMask.NoTankSelected) == 0) ?
                            State.HotTankSelected : State.HotTankUnselected_WaitingLevel;

                    }
                    else
                    {

                        State = State.NoTankSelected;
                    }
            log.FatalFormat("{0} successfully initialized, DigiInputs={1}, initial state={2}", Name,
                latchedDigitalInputs.ToString("X16"), State);
        }

        /// <summary>
        /// Debounces the inputs: a value that differs from the latched one is latched on its third
        /// read with no other unlatched value in between. Example: latched 0x5, then reads 0x4,
        /// 0x4, 0x4 give counts 1, 2, 3 and latch 0x4. Reads equal to the latched value return
        /// early without resetting the count. State is forced to NoTankSelected only when the new
        /// latched value has all four tank bits clear; any other change leaves State alone.
        /// </summary>
        private void DetectNoTankSelected()
        {
            ulong currentDigitalInputs = StateMachine.ControlBoardMain.DigitalInputs;

            if (currentDigitalInputs == latchedDigitalInputs)
            {
                return;
            }

            if (currentDigitalInputs == lastDigitalInputs)
            {
                if (++lastValueRepetitions == 3)
                {
                    latchedDigitalInputs = lastDigitalInputs;
                    if ((latchedDigitalInputs & (ulong)DigitalInputMask.ColdTankSelected) == 0 &&
                        (latchedDigitalInputs & (ulong)DigitalInputMask.WarmTankSelected) == 0 &&
                        (latchedDigitalInputs & (ulong)DigitalInputMask.HotTankSelected) == 0 &&
                        (latchedDigitalInputs & (ulong)DigitalInputMask.NoTankSelected) == 0)
                    {
                        State = State.NoTankSelected;
                    }
                }
            }
            else
            {
                lastDigitalInputs = currentDigitalInputs;
                lastValueRepetitions = 1;
            }
        }

        /// <summary>
        /// Does nothing while StateMachine.Time is below 3, recovers the state once when it equals
        /// 3, and debounces on every later call.
        /// </summary>
        public void RunDeviceBefore()
        {
            if (StateMachine.Time == 3)
            {
                RecoverState();
            }
            else if (StateMachine.Time > 3)
            {
                DetectNoTankSelected();
            }
        }

        public void RunDeviceAfter()
        { }

        public void StopDevice() { }
        public void StopDevice2() { }

        /// <summary>
        /// These three writers pass straight through to the QuidoRS parent.
        /// </summary>
        public void SetOutputs(ushort outputs)
        {
            quidoRS.SetOutputs(outputs);
        }

        public void SetBit(ushort bitMask)
        {
            quidoRS.SetBit(bitMask);
        }

        public void ResetBit(ushort bitMask)
        {
            quidoRS.ResetBit(bitMask);
        }

        #region ISequenceCondition Members
        /// <summary>
        /// Counts operations, not names, so with createOps false the count stays 0 even though
        /// names are listed.
        /// </summary>
        public int ConditionsCount { get { return sequenceConditions == null ? 0 : sequenceConditions.Count; } }

        /// <summary>
        /// A negative or out-of-range index returns an empty string instead of throwing;
        /// ConditionOp returns null in the same cases.
        /// </summary>
        public string ConditionName(int i)
        {
            return sequenceConditionNames != null && i < sequenceConditionNames.Count && i >= 0 ?
                sequenceConditionNames[i] : string.Empty;
        }

        public IOperation ConditionOp(int i)
        {
            return sequenceConditions != null && i < sequenceConditions.Count && i >= 0 ?
                sequenceConditions[i] : null;
        }

        #endregion

        #region Sequence conditions

        /// <summary>
        /// Replaces both lists with new ones, so a repeated CreateConditions rebuilds the lists
        /// instead of appending to them.
        /// </summary>
        private void ClearConditions()
        {
            sequenceConditionNames = new List<string>();
            sequenceConditions = new List<IOperation>();
        }

        /// <summary>
        /// The caller builds the operation even when createOperation is false; it is just left out
        /// of the list.
        /// </summary>
        private void AddCondition(string conditionName, bool createOperation, IOperation conditionOperation)
        {
            sequenceConditionNames.Add(conditionName);
            if (createOperation)
                sequenceConditions.Add(conditionOperation);
        }

        /// <summary>
        /// The order here fixes the condition indices: 0 to 2 select cold, warm and hot, 3
        /// unselects, and 4 to 15 are start/stop pairs that each set or reset one QuidoRS output
        /// bit.
        /// </summary>
        void CreateConditions(bool createOps)
        {
            ClearConditions();

            AddCondition(Resources.Strings.Select_COLD_tank, createOps, new SelectTankOp(this, TankId.Cold));
            AddCondition(Resources.Strings.Select_WARM_tank, createOps, new SelectTankOp(this, TankId.Warm));
            AddCondition(Resources.Strings.Select_HOT_tank, createOps, new SelectTankOp(this, TankId.Hot));
            AddCondition(Resources.Strings.Unselect_current_tank, createOps, new UnselectTankOp(this));

            // Each start entry sets its output bit when its operation starts, and the matching
            // stop entry resets it; neither one checks the tank state.
            AddCondition("Start heating hot water", createOps, 
                new SetQuidoBitOp(quidoRS, QuidoOutputs.HeatHotWater, true));

            AddCondition("Stop heating hot water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.HeatHotWater, false));

            AddCondition("Start cooling hot water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.CoolHotWater, true));

            AddCondition("Stop cooling hot water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.CoolHotWater, false));

            AddCondition("Start heating warm water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.HeatWarmWater, true));

            AddCondition("Stop heating warm water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.HeatWarmWater, false));

            AddCondition("Start cooling warm water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.CoolWarmWater, true));

            AddCondition("Stop cooling warm water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.CoolWarmWater, false));

            AddCondition("Start cooling cold water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.CoolColdWater, true));

            AddCondition("Stop cooling cold water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.CoolColdWater, false));

            AddCondition("Start mixing water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.MixWater, true));

            AddCondition("Stop mixing water", createOps,
                new SetQuidoBitOp(quidoRS, QuidoOutputs.MixWater, false));
        }

        #endregion
    }
}
