/*
 * Builds control-board commands as Action objects and merges queued ones into a single combined
 * command. Each static factory sets one ActionID flag plus the fields that command uses; every
 * other field keeps the constructor's unset markers. Each command type has a
 * SetXArgs/CheckSharedXArgs pair, reached through a switch on ActionID. FetchNonConflictingActions
 * starts from a RequestDataOnly base and reads the queue head. For each head action it checks the
 * flag and field clashes, then OR-s the flag in and copies the fields, stopping at the first
 * clash. The combined action is logged and returned, and the action that stopped the merge stays
 * queued for the next call.
 */
using System;
using System.Collections.Generic;
using Dirichlet.Numerics;
using MELSAVIA.Rig.Uni.Diverter;
using MELSAVIA.Rig.Uni.FlowMeter;
using log4net;

namespace MELSAVIA.Rig.ControlBoard.Uni
{
    /// <summary>
    /// One command for the control board; several queued actions with distinct ActionId flags can
    /// be merged into one combined action by FetchNonConflictingActions.
    /// </summary>
    public class Action
    {
        /// <summary>
        /// A bit flag that the fetch loop tests with &amp; and OR-s together; in a combined action
        /// it holds every merged command's flag.
        /// </summary>
        public ActionID ActionId { get; set; }
        public bool IsFromUI { get; set; }
        /// <summary>
        /// A 128-bit route value, set only by ChangeRoute, and printed as 32 hex digits in logs.
        /// </summary>
        public UInt128 Route { get; set; }
        /// <summary>
        /// -1 means no flow meter chosen; MeasureFlow and StartTest compare it during a merge.
        /// </summary>
        public Int32 FlowMId { get; set; }
        public Int32 RegVId { get; set; }
        public Int32 DivId { get; set; }
        /// <summary>
        /// Shared by most command types; the Check methods compare it, so actions needing different
        /// commands cannot be merged into one.
        /// </summary>
        public Command StartStop { get; set; }
        public bool IsSyncMethod { get; set; }
        public bool IsDivUsed { get; set; }
        public bool IsDelayedStart { get; set; }
        public bool IsStartStop { get; set; }
        public bool IsProlonged { get; set; }
        public bool ToTank { get; set; }
        /// <summary>
        /// -1 means unset; compared during merging, while MassPulsesCount is copied but never
        /// compared.
        /// </summary>
        public Int32 TotalPulsesCount { get; set; }
        public Int32 MassPulsesCount { get; set; }
        /// <summary>
        /// Compared in every valve check, so two valve commands that set different modes refuse to
        /// merge.
        /// </summary>
        public RegValveMode RegVMode { get; set; }
        public Int32 RVMovePar1 { get; set; }
        public Int32 RVMovePar2 { get; set; }
        public Int32 PID { get; set; }
        public Int32 TolerRV { get; set; }
        public Int32 StabTime { get; set; }
        public Int32 InitDacVal { get; set; }
        public Int32 DivThreshold { get; set; }

        /// <summary>
        /// PID, TolerRV, StabTime, DivThreshold and ToTank are not assigned here and keep the
        /// language defaults of 0 and false.
        /// </summary>
        public Action()
        {
            // -1 marks an id or pulse count as "not yet set", which the CheckShared methods treat
            // as compatible with any incoming value.
            FlowMId = RegVId = DivId = TotalPulsesCount = -1;
            StartStop = Command.None;
            RegVMode = RegValveMode.None;
            Route = 0;
            IsSyncMethod = IsDivUsed = IsDelayedStart = IsStartStop = IsProlonged = false;
            MassPulsesCount = RVMovePar1 = RVMovePar2 = InitDacVal = 0;
        }

        public bool IsStart() { return StartStop == Command.Start; }

        public bool IsStop() { return StartStop == Command.Stop; }

        #region Action Constructors

        /** Request repetitive execution of the last acted operation            */
        public static Action RequestDataOnly()
        {
            // Base of every merge: it has no flags of its own, so any other action can be OR-ed
            // into it.
            return new Action { ActionId = ActionID.RequestDataOnly, IsFromUI = false};
        }

        /// <summary>
        /// The only factory that fills Route; every other action leaves it at 0.
        /// </summary>
        public static Action ChangeRoute(bool isFromUI, UInt128 route)
        {
            return new Action{ActionId = ActionID.ChangeRoute, IsFromUI = isFromUI, Route = route};
        }

        /// <summary>
        /// Copies only Route, so a merged route change leaves every other combined field as it was.
        /// </summary>
        private void SetChangeRouteArgs(Action action)
        {
            Route = action.Route;
        }

        /// <summary>
        /// Returns true unconditionally, so a route change is stopped only by the flag test in the
        /// fetch loop.
        /// </summary>
        private bool CheckSharedChangeRouteArgs(Action newAction)
        {
            return true;
        }
        //--------------------------------------------------------------------------------------------
        /** Request measurement on specified flow meter                                         */
        public static Action MeasureFlow(bool isFromUI, Int32 flowMeterId)
        {
            // Both pulse counts are the fixed constant 8388607, not caller values, and all mode
            // flags are false with the command set to Start.
            return new Action
            {
                ActionId = ActionID.MeasureFlow,
                IsFromUI = isFromUI,
                FlowMId = flowMeterId,
                IsSyncMethod = false,
                IsDivUsed = false,
                IsDelayedStart = false,
                IsStartStop = false,
                IsProlonged = false,
                TotalPulsesCount = 8388607,
                MassPulsesCount = 8388607,
                StartStop = Command.Start
            };
        }

        /// <summary>
        /// Forces the mode flags to false and the command to Start whatever the incoming action
        /// holds; only the meter id and pulse counts are copied.
        /// </summary>
        private void SetMeasureFlowArgs(Action action)
        {
            FlowMId = action.FlowMId;
            IsSyncMethod = false;
            IsDivUsed = false;
            IsDelayedStart = false;
            IsStartStop = false;
            IsProlonged = false;
            TotalPulsesCount = action.TotalPulsesCount;
            MassPulsesCount = action.MassPulsesCount;
            StartStop = Command.Start;
        }

        private bool CheckSharedMeasureFlowArgs(Action newAction)
        {
            // A flow measurement merges only when the meter, the pulse count and the start/stop
            // command do not clash with what is already combined.
            if (FlowMId == -1 || FlowMId == newAction.FlowMId)
            {
                if (TotalPulsesCount == -1 || TotalPulsesCount == newAction.TotalPulsesCount)
                {
                    // Any other command already in the combination, such as Stop from an earlier
                    // merge, refuses the measurement.
                    if (StartStop == Command.None   ||   StartStop == Command.Start)
                        return true;
                }
            }

            return false;
        }

        //--------------------------------------------------------------------------------------------
        /** Request setting of specified flow                                                   */
        public static Action SetFlow(bool isFromUI, Int32 regValveId, double freqLo, double freqHi, Int32 pid, Int32 stabTime_ms)
        {
            // Frequency to DAC value at 13.1072 counts per unit, e.g. freqLo 100 gives 1311.
            Int32 presetDacValLo = Convert.ToInt32(Math.Round(13.1072 * freqLo));
            // Same scale as the low bound, e.g. freqHi 200 gives 2621. Convert.ToInt32 throws
            // OverflowException if a frequency is large enough to leave the Int32 range.
            Int32 presetDacValHi = Convert.ToInt32(Math.Round(13.1072 * freqHi));
            // Stabilisation time is sent in 200 ms ticks, e.g. 1000 ms gives 5.
            Int32 waitForStable  = Convert.ToInt32(Math.Round(stabTime_ms / 200.0));
            // For valve id 9 only, TolerRV is round(0.196608 × freqLo) and InitDacVal repeats the
            // low DAC value, e.g. freqLo 100 gives 20 and 1311. Other valves get 0 for both.
            return new Action
            {
                ActionId = ActionID.SetFlow,
                IsFromUI = isFromUI,
                RegVId = regValveId,
                RegVMode = RegValveMode.TargetFrequency,
                RVMovePar1 = presetDacValLo,
                RVMovePar2 = presetDacValHi,
                PID = pid,
                TolerRV = (regValveId == 9) 
                        ? Convert.ToInt32(Math.Round(0.196608 * freqLo))
                        : 0,
                StabTime = waitForStable ,
                InitDacVal = (regValveId == 9)
                        ? Convert.ToInt32(Math.Round(13.1072 * freqLo))
                        : 0
            };
        }

        /// <summary>
        /// Copies every valve-control field, including PID and stabilisation time, but touches no
        /// start/stop command.
        /// </summary>
        private void SetSetFlowArgs(Action action)
        {
            RegVId = action.RegVId;
            RegVMode = action.RegVMode;
            RVMovePar1 = action.RVMovePar1;
            RVMovePar2 = action.RVMovePar2;
            PID = action.PID;
            TolerRV = action.TolerRV;
            StabTime = action.StabTime;
            InitDacVal = action.InitDacVal;
        }

        /// <summary>
        /// Example: once a SetFlow on valve 3 is combined with mode TargetFrequency, a
        /// RegVlvMoveToPos on valve 3 (TargetPosition) fails here in its own check and stays
        /// queued.
        /// </summary>
        private bool CheckSharedSetFlowArgs(Action newAction)
        {
            return (RegVId == -1 || RegVId == newAction.RegVId)
                && (RegVMode == RegValveMode.None || RegVMode == newAction.RegVMode);
        }
        //--------------------------------------------------------------------------------------------
        public static Action StartTest(bool isFromUI, Int32 flowMId, Int32 divId, Int32 divThreshold,
            bool isSyncMethod, bool isDivUsed, bool isDelayedStart, bool isStartStop, bool isProlonged,
            Int32 totalPulsesCount, Int32 massPulsesCount = 0)
        {
            // MassPulsesCount falls back to the total when zero or negative, e.g. (1000, 0) stores
            // 1000 in both counts. DivThreshold is stored but never checked when merging.
            return new Action
            {
                ActionId = ActionID.StartTest,
                IsFromUI = isFromUI,
                FlowMId = flowMId,
                DivId = divId,
                DivThreshold = divThreshold,
                IsSyncMethod = isSyncMethod,
                IsDivUsed = isDivUsed,
                IsDelayedStart = isDelayedStart,
                IsStartStop = isStartStop,
                IsProlonged = isProlonged,
                TotalPulsesCount = totalPulsesCount,
                MassPulsesCount = (massPulsesCount <= 0 ? totalPulsesCount : massPulsesCount),
                StartStop = Command.Start
            };
        }

        /// <summary>
        /// Copies every test field from the incoming action and forces the command to Start.
        /// </summary>
        private void SetStartTestArgs(Action action)
        {
            FlowMId = action.FlowMId;
            DivId = action.DivId;
            DivThreshold = action.DivThreshold;
            IsSyncMethod = action.IsSyncMethod;
            IsDivUsed = action.IsDivUsed;
            IsDelayedStart = action.IsDelayedStart;
            IsStartStop = action.IsStartStop;
            IsProlonged = action.IsProlonged;
            TotalPulsesCount = action.TotalPulsesCount;
            MassPulsesCount = action.MassPulsesCount;
            StartStop = Command.Start;
        }

        /// <summary>
        /// After a MeasureFlow on the same meter, a StartTest merges only if its TotalPulsesCount
        /// equals the fixed count that MeasureFlow stored.
        /// </summary>
        private bool CheckSharedStartTestArgs(Action newAction)
        {
            if (FlowMId == -1 || FlowMId == newAction.FlowMId)
            {
                if (DivId == -1 || DivId == newAction.DivId)
                {
                    if (TotalPulsesCount == -1 || TotalPulsesCount == newAction.TotalPulsesCount)
                    {
                        if (StartStop == Command.None  ||  StartStop == Command.Start)
                            return true;
                    }
                }
            }

            return false;
        }
        //--------------------------------------------------------------------------------------------
        public static Action Stop(bool isFromUI)
        {
            // The only factory that sets Command.Stop.
            return new Action { ActionId = ActionID.Stop, IsFromUI = isFromUI, StartStop = Command.Stop};
        }

        private void SetStopArgs(Action action)
        {
            StartStop = Command.Stop;
        }

        /// <summary>
        /// Refuses whenever a Start-carrying action (MeasureFlow, StartTest or SwitchDiverter) is
        /// already combined, so a stop is never sent together with a start.
        /// </summary>
        private bool CheckSharedStopArgs(Action action)
        {
            return (StartStop == Command.None  ||  StartStop == Command.Stop);
        }
        //--------------------------------------------------------------------------------------------
        public static Action RegVlvIncrMove(bool isFromUI, Int32 regValveId, double timeSec)
        {
            // Move time in 50 ms units, sign removed, e.g. -0.3 s gives 6; the direction is
            // carried by the NegPulseWidth flag instead.
            Int32 t = Math.Abs(Convert.ToInt32(Math.Round(timeSec / 0.05)));
            // A time of zero counts as positive and gives PulseWidth with a unit count of 0.
            RegValveMode mode = (timeSec >= 0) ? RegValveMode.PulseWidth : (RegValveMode.PulseWidth | RegValveMode.NegPulseWidth);

            // Both move parameters carry the same unsigned unit count.
            return new Action
            {
                ActionId = ActionID.RegVlvIncrMove,
                IsFromUI = isFromUI,
                RegVId = regValveId,
                RegVMode = mode,
                RVMovePar1 = t,
                RVMovePar2 = t
            };
        }

        private void SetRegVlvIncrMoveArgs(Action action)
        {
            RegVId = action.RegVId;
            RegVMode = action.RegVMode;
            RVMovePar1 = action.RVMovePar1;
            RVMovePar2 = action.RVMovePar2;
        }

        /// <summary>
        /// Like the other valve commands, it clashes with any earlier valve command on the same
        /// valve that set a different mode.
        /// </summary>
        private bool CheckSharedRegVlvIncrMoveArgs(Action newAction)
        {
            if ((RegVId == -1 || RegVId == newAction.RegVId) && (RegVMode == RegValveMode.None || RegVMode == newAction.RegVMode))
            {
                return true;
            }

            return false;
        }
        //--------------------------------------------------------------------------------------------
        public static Action RegVlvMoveToPos(bool isFromUI, Int32 regValveId, Int32 adcValLo, Int32 adcValHi = -1)
        {
            Int32 LoVal;
            Int32 HiVal;
            // An explicit upper bound, including 0, is used as given, with no clamping and no
            // check that it is above the lower bound.
            if (adcValHi >= 0)
            {
                LoVal = adcValLo;
                HiVal = adcValHi;
            }
            else
            {
                // With no upper bound given, a ±5 window around the target is used, clamped to
                // 0..1023, e.g. 2 gives 0..7 and 1020 gives 1015..1023.
                LoVal = Math.Max(adcValLo - 5, 0);
                HiVal = Math.Min(adcValLo + 5, 1023);
            }

            return new Action
            {
                ActionId = ActionID.RegVlvMoveToPos,
                IsFromUI = isFromUI,
                RegVId = regValveId,
                RegVMode = RegValveMode.TargetPosition,
                RVMovePar1 = LoVal,
                RVMovePar2 = HiVal
            };
        }

        private void SetRegVlvMoveToPosArgs(Action action)
        {
            RegVId = action.RegVId;
            RegVMode = action.RegVMode;
            RVMovePar1 = action.RVMovePar1;
            RVMovePar2 = action.RVMovePar2;
        }

        private bool CheckSharedRegVlvMoveToPosArgs(Action newAction)
        {
            if ((RegVId == -1  ||  RegVId == newAction.RegVId) && (RegVMode == RegValveMode.None || RegVMode == newAction.RegVMode))
            {
                return true;
            }

            return false;
        }
        //--------------------------------------------------------------------------------------------
        public static Action RegVlvStop(bool isFromUI, Int32 regValveId)
        {
            // Uses mode Stop with both parameters zeroed. A stop for a valve that is already
            // combined with another mode on the same id does not merge.
            return new Action
            {
                ActionId = ActionID.RegVlvStop,
                IsFromUI = isFromUI,
                RegVId = regValveId,
                RegVMode = RegValveMode.Stop,
                RVMovePar1 = 0,
                RVMovePar2 = 0
            };
        }

        private void SetRegVlvStopArgs(Action action)
        {
            RegVId = action.RegVId;
            RegVMode = action.RegVMode;
            RVMovePar1 = action.RVMovePar1;
            RVMovePar2 = action.RVMovePar2;
        }

        /// <summary>
        /// Example: with a SetFlow for valve 3 already combined, a RegVlvStop for valve 3 is
        /// refused because the modes differ, so it is sent in the next fetch.
        /// </summary>
        private bool CheckSharedRegVlvStopArgs(Action newAction)
        {
            if ((RegVId == -1  ||  RegVId == newAction.RegVId)  &&  (RegVMode == RegValveMode.None || RegVMode == newAction.RegVMode))
            {
                return true;
            }

            return false;
        }
        //--------------------------------------------------------------------------------------------
        public static Action SwitchDiverter(bool isFromUI, Int32 divId, bool toTank)
        {
            // The only factory that sets ToTank. It also carries Start, so it cannot share a
            // combined action with Stop or the data-readout commands.
            return new Action
            {
                ActionId = ActionID.SwitchDiverter,
                IsFromUI = isFromUI,
                DivId = divId,
                ToTank = toTank,
                StartStop = Command.Start
            };
        }

        /// <summary>
        /// Forces Start regardless of the incoming command, keeping the combined command consistent
        /// with what the check accepted.
        /// </summary>
        private void SetSwitchDiverterArgs(Action action)
        {
            DivId = action.DivId;
            ToTank = action.ToTank;
            StartStop = Command.Start;
        }

        private bool CheckSharedSwitchDiverterArgs(Action action)
        {
            // Passes when the diverter id is unset or matches, and the combined action has no
            // command yet or already holds Start.
            if ((DivId == -1  ||  DivId == action.DivId)  &&  (StartStop == Command.None  ||  StartStop == Command.Start))
            {
                return true;
            }
            return false;
        }
        //--------------------------------------------------------------------------------------------
        public static Action DelayStartOrStop(bool isFromUI)
        {
            // Carries its own command value, set by nothing else apart from its Set method.
            return new Action { ActionId = ActionID.DelayStartOrStop, IsFromUI = isFromUI, StartStop = Command.DelayStartOrStop};
        }

        private void SetDelayStartOrStopArgs(Action action)
        {
            StartStop = Command.DelayStartOrStop;
        }

        /// <summary>
        /// Only this action sets Command.DelayStartOrStop, and its flag blocks a second copy, so in
        /// practice it merges only while no command is combined yet.
        /// </summary>
        private bool CheckDelayStartOrStopArgs(Action action)
        {
            return (StartStop == Command.None  ||  StartStop == Command.DelayStartOrStop);
        }
        //--------------------------------------------------------------------------------------------
        /** Request readout of the data collected by DivTransition timer        */
        public static Action GetDiverterTransitionData(bool isFromUI)
        {
            // Like the other readout and reset requests, it uses a dedicated command value, so it
            // can be combined only with actions that set no command.
            return new Action { ActionId = ActionID.GetDiverterTransitionData, IsFromUI = isFromUI, StartStop = Command.GetDiverterTransitionData};
        }

        private void SetGetDiverterTransitionDataArgs(Action action)
        {
            StartStop = Command.GetDiverterTransitionData;
        }

        private bool CheckGetDiverterTransitionDataArgs(Action action)
        {
            // Passes only while the combined command is None or this one; any Start, Stop or other
            // readout already merged sends it to the next fetch.
            return (StartStop == Command.None  ||  StartStop == Command.GetDiverterTransitionData);
        }
        //--------------------------------------------------------------------------------------------
        /** Request readout of the data collected by ScopeAnalyzer timer        */
        public static Action GetScopeAnalyzerData(bool isFromUI)
        {
            // Readout request with its own command value; compatible only with command-free
            // actions such as ChangeRoute or the valve commands.
            return new Action { ActionId = ActionID.GetScopeAnalyzerData, IsFromUI = isFromUI, StartStop = Command.GetScopeAnalyzerData};
        }

        private void SetGetScopeAnalyzerDataArgs(Action action)
        {
            StartStop = Command.GetScopeAnalyzerData;
        }

        private bool CheckGetScopeAnalyzerDataArgs(Action action)
        {
            // Same rule as the other readout checks: a different command already combined makes it
            // wait.
            return (StartStop == Command.None  ||  StartStop == Command.GetScopeAnalyzerData);
        }
        //--------------------------------------------------------------------------------------------
        /** Request reset of ScopeAnalyzer timer        */
        public static Action ResetScopeAnalyzer(bool isFromUI)
        {
            // Reset request with its own command value, so it is never merged with a Start or
            // Stop.
            return new Action { ActionId = ActionID.ResetScopeAnalyzer, IsFromUI = isFromUI, StartStop = Command.ResetScopeAnalyzer};
        }

        private void SetResetScopeAnalyzerArgs(Action action)
        {
            StartStop = Command.ResetScopeAnalyzer;
        }

        private bool CheckResetScopeAnalyzerArgs(Action action)
        {
            // Passes only when no command or this same reset command is already combined.
            return (StartStop == Command.None  ||  StartStop == Command.ResetScopeAnalyzer);
        }
        //--------------------------------------------------------------------------------------------
        /** Request readout of the data collected by Diverter Switch Counter timer        */
        public static Action GetSwitchCounterData(bool isFromUI)
        {
            // Readout request with its own command value, merged only alongside command-free
            // actions.
            return new Action { ActionId = ActionID.GetSwitchCounterData, IsFromUI = isFromUI, StartStop = Command.GetSwitchCounterData};
        }

        private void SetGetSwitchCounterDataArgs(Action action)
        {
            StartStop = Command.GetSwitchCounterData;
        }

        private bool CheckGetSwitchCounterDataArgs(Action action)
        {
            // Same single-command rule as the other readout and reset checks.
            return (StartStop == Command.None  ||  StartStop == Command.GetSwitchCounterData);
        }
        //--------------------------------------------------------------------------------------------
        #endregion /* Action Constructors */

        public void SetArgs(Action action, ActionID actionId)
        {
            // Dispatches on the given id rather than this.ActionId. Ids not listed, including
            // RequestDataOnly, copy nothing. Being public, it lets a caller copy one command's
            // fields without changing ActionId.
            switch (actionId)
            {
                case ActionID.ChangeRoute:                      SetChangeRouteArgs(action);                 break;
                case ActionID.MeasureFlow:                      SetMeasureFlowArgs(action);                 break;
                case ActionID.SetFlow:                          SetSetFlowArgs(action);                     break;
                case ActionID.StartTest:                        SetStartTestArgs(action);                   break;
                case ActionID.Stop:                             SetStopArgs(action);                        break;
                case ActionID.RegVlvIncrMove:                   SetRegVlvIncrMoveArgs(action);              break;
                case ActionID.RegVlvMoveToPos:                  SetRegVlvMoveToPosArgs(action);             break;
                case ActionID.RegVlvStop:                       SetRegVlvStopArgs(action);                  break;
                case ActionID.SwitchDiverter:                   SetSwitchDiverterArgs(action);              break;
                case ActionID.DelayStartOrStop:                 SetDelayStartOrStopArgs(action);            break;
                case ActionID.GetDiverterTransitionData:        SetGetDiverterTransitionDataArgs(action);   break;
                case ActionID.GetScopeAnalyzerData:             SetGetScopeAnalyzerDataArgs(action);        break;
                case ActionID.ResetScopeAnalyzer:               SetResetScopeAnalyzerArgs(action);          break;
                case ActionID.GetSwitchCounterData:             SetGetSwitchCounterDataArgs(action);        break;
            }
        }

        /// <summary>
        /// OR-s the new action's flag into the combined ActionId and then copies over only that
        /// action's own fields.
        /// </summary>
        private void SetArgs(Action action)
        {
            ActionId |= action.ActionId;
            // Passes the incoming action's own single id, because after the OR above this.ActionId
            // may hold several flags and would match no case.
            SetArgs(action, action.ActionId);
        }

        private bool CheckSharedArgs(Action action)
        {
            // RequestDataOnly always merges; any id not listed here is refused, which stops the
            // merge.
            switch(action.ActionId)
            {
                case ActionID.RequestDataOnly:                      return true;
                case ActionID.ChangeRoute:                          return CheckSharedChangeRouteArgs(action);
                case ActionID.MeasureFlow:                          return CheckSharedMeasureFlowArgs(action);
                case ActionID.SetFlow:                              return CheckSharedSetFlowArgs(action);
                case ActionID.StartTest:                            return CheckSharedStartTestArgs(action);
                case ActionID.Stop:                                 return CheckSharedStopArgs(action);
                case ActionID.RegVlvIncrMove:                       return CheckSharedRegVlvIncrMoveArgs(action);
                case ActionID.RegVlvMoveToPos:                      return CheckSharedRegVlvMoveToPosArgs(action);
                case ActionID.RegVlvStop:                           return CheckSharedRegVlvStopArgs(action);
                case ActionID.SwitchDiverter:                       return CheckSharedSwitchDiverterArgs(action);
                case ActionID.DelayStartOrStop:                     return CheckDelayStartOrStopArgs(action);
                case ActionID.GetDiverterTransitionData:            return CheckGetDiverterTransitionDataArgs(action);
                case ActionID.GetScopeAnalyzerData:                 return CheckGetScopeAnalyzerDataArgs(action);
                case ActionID.ResetScopeAnalyzer:                   return CheckResetScopeAnalyzerArgs(action);
                case ActionID.GetSwitchCounterData:                 return CheckGetSwitchCounterDataArgs(action);
            }
            return false;
        }
        //--------------------------------------------------------------------------------------------
        public static Action FetchNonConflictingActions(System.Collections.Generic.Queue<Action> queue, bool blockUI = false)
        {
            // The combined action keeps IsFromUI false from this base, because no Set method
            // copies that field.
            Action combinedAction = RequestDataOnly();
            // An empty queue returns the bare base action, and the combined log line is still
            // written.
            while (queue.Count > 0)
            {
                // Peek rather than Dequeue, so an action that is refused below remains at the
                // head.
                Action action = queue.Peek();
                // An action type that is already in the combination ends the merge, so two actions
                // of the same type are never collapsed and queue order is kept.
                if ((combinedAction.ActionId & action.ActionId) != 0)
                {
                    break;
                }
                // Field checks run on the combined state built so far, so the result depends on
                // queue order, e.g. Stop then MeasureFlow stops after the Stop.
                if (combinedAction.CheckSharedArgs(action))
                {
                    combinedAction.SetArgs(action);
                    // Each merged action is logged at debug level through ToString, before the
                    // info line for the whole combination.
                    log.Debug(action.ToString());
                }
                else
                {
                    // The conflicting action stays at the head of the queue for the next fetch;
                    // only merged actions are dequeued.
                    break;
                }
                // Dequeue comes after the checks so that the action that stops the merge is not
                // lost.
                queue.Dequeue();
            }

            // The format string prints only placeholders 0–16 and 20; the other arguments are
            // passed but not shown.
            log.InfoFormat("Combined action: {0} Rt={1} Et={2} RV={3} Div#={4} Cmd={5} Sync={6} wDiv={7} delStrt={8} S/S={9} Prolng={10} ToTank={11} Puls={12} MPls={13} RVMode={14} P1={15} P2={16} Ao1={20}",
                ((Int32) combinedAction.ActionId).ToString("X3"), combinedAction.Route.ToString("X32"), combinedAction.FlowMId, combinedAction.RegVId, combinedAction.DivId,
                combinedAction.StartStop, combinedAction.IsSyncMethod, combinedAction.IsDivUsed, combinedAction.IsDelayedStart, combinedAction.IsStartStop,
                combinedAction.IsProlonged, combinedAction.ToTank, combinedAction.TotalPulsesCount, combinedAction.MassPulsesCount,
                combinedAction.RegVMode, combinedAction.RVMovePar1, combinedAction.RVMovePar2, combinedAction.PID, combinedAction.TolerRV, combinedAction.StabTime, combinedAction.InitDacVal, combinedAction.DivThreshold);
            // Whatever was merged has already left the queue; the caller gets one action whose
            // flags and fields describe all of it.
            return combinedAction;
        }

        public override string ToString()
        {
            string argsText;
            // Only an ActionId equal to exactly one listed id gets argument text; a value holding
            // several OR-ed flags falls to the default and prints no arguments.
            switch (ActionId)
            {
                // Route is shown as 32 hex digits, the full 128-bit width.
                case ActionID.ChangeRoute:                          argsText = string.Format("Rt={0}", Route.ToString("X32"));                      break;
                case ActionID.MeasureFlow:                          argsText = string.Format("Et={0}", FlowMId);                                    break;
                // Shows the DAC bounds as stored, not the frequencies the caller passed.
                case ActionID.SetFlow:                              argsText = string.Format("RV={0} P1={1} P2={2} pid={3}", RegVId, RVMovePar1, RVMovePar2, PID);     break;
                case ActionID.StartTest: 
                    argsText = string.Format("Et={0} Puls={1} MPls={2} Sync={3} Div={4} DelStrt={5} S/S={6} Prolonged={7}",
                        FlowMId, TotalPulsesCount, MassPulsesCount, IsSyncMethod, IsDivUsed, IsDelayedStart, IsStartStop, IsProlonged);  break;
                case ActionID.RegVlvIncrMove:
                    // Turns the 50 ms unit count back into signed milliseconds, e.g. 6 with
                    // NegPulseWidth gives -300ms.
                    argsText = string.Format("RV={0} Time={1}ms", RegVId, ((RegVMode & RegValveMode.NegPulseWidth) != 0) ? -50 * RVMovePar1 : 50 * RVMovePar1);
                    break;
                case ActionID.RegVlvMoveToPos:                      argsText = string.Format("RV={0} Pos={1}%", RegVId, 0);                         break;
                default:                                            argsText = string.Empty;                                                        break;
            }
            // The leading spaces indent these lines under the log output.
            return string.Format("   {0} {1}", ActionId, argsText);
        }
        //--------------------------------------------------------------------------------------------
        private static readonly ILog log = LogManager.GetLogger(typeof(Action));
    }
}
