/*
 * Runs one repetition of an endurance test on a test bench as a chain of state-machine states.
 * Each state is created, given a set of operations and entered, then polled through
 * StateMachine.WaitRunDevsRunOps until a terminating event appears. CheckDeviceCaps is a static
 * precheck of the bench hardware. Execute configures the board, builds shared temperature and
 * pressure readers, opens an appended text log, starts the pump, sets the flow and optionally
 * waits for temperature. It then either runs a measured part (Part ≤ 3) that writes volumes and
 * errors into ProcessData.BatchRslts, or runs a valve cycle (Part 4). Every stop or failure jumps
 * to one exit label that stops statistics recording and, when required, the board.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using Results.Entities;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Papouch;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Resources;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;

namespace MELSAVIA.Rig.TestMethods.Endurance
{
	/// <summary>
	/// Sequence driver for the endurance method; it relies on fields inherited from SequenceBase
	/// (checkUiOp, processDataLoggingOp, enduranceDataLoggingOp, queryEnd1, processDataLogger,
	/// allResults) and on the static ProcessData for all device paths and measured values.
	/// </summary>
	public class EnduranceSeq : SequenceBase
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(EnduranceSeq));

		#region CheckDeviceCaps --- public static method ---
		/// <summary>
		/// Checks whether the test purposed device has corect capabilities for this class of test.
		/// </summary>
		/// <param name="test"></param>
		/// <returns></returns>
		public static bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
		{
			// Checks run in a fixed order: board type, then flow meter, then regulation valve. The
			// first failing check returns false with the test name prefixed to the message. On
			// success the message is empty.
			if (!(StateMachine.ControlBoardMain is UniCB) && !(StateMachine.ControlBoardMain is PapouchCB))
			{
				message = String.Format("{0}: {1}", test.Name, Strings.Test_bench_does_not_suport_selected_test_method);
				return false;
			}
			if (devices.FlowMeter == null)
			{
				message = String.Format("{0}: {1}", test.Name, Strings.Missing_a_flow_meter);
				return false;
			}
			if (devices.RegValve == null)
			{
				message = String.Format("{0}: {1}", test.Name, Strings.Missing_a_regulation_valve);
				return false;
			}
			message = String.Empty;
			return true;
		}
		#endregion

		#region Execute --- method ---
		/// <summary>
		/// The main procedure for Endurance test.
		/// </summary>
		/// <param name="test"></param>
		/// <returns></returns>
		public IList<Event> Execute(Config.Entities.Test test, int repetitionNr, bool isLastRepetition, string enduranceCycleStr, Common.DebugMode debugLevel)
		{
			// Every later operation (valves, flow setting, start/stop, cycle) is created through
			// this board, so the UniCB/PapouchCB check in CheckDeviceCaps is expected to have
			// passed already.
			IControlBoard cb = StateMachine.ControlBoardMain; //get current Testbench main control board

			//checking the flow meter temperature range
			if (ProcessData.outPath.FlowMeter is IFlowMeterSingle && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
			{
				// A result of -1 means no range of a single-range flow meter covers
				// TempLimLo..TempLimHi. This return happens before any state is entered, so it
				// bypasses EXIT_PROC: neither statistics nor the board are stopped.
				Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
				return new List<Event> { Event.ConfigurationError };
			}

			IList<Event> events;
			// Both operations are recreated on every call, so each repetition starts with fresh
			// UI-check and process-data-logging state.
			this.checkUiOp = new CheckUIOp(true);
			this.processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this);
			// Stays Done unless a branch below replaces it. Done is not in the list that triggers
			// StopAll at the end.
			Event result = Event.Done;

			#region "PID coefficients & digital filters --- setup / UniCB ---"
			// Builds an 8-slot filter table indexed by a pulse reader's Position minus one. For
			// example, a reader at position 3 with filter 5 sets slot 2 to 5. Positions outside
			// 1..8 are ignored, and slots with no reader stay 0. The table goes to the board
			// together with the PID coefficients and the ShortPulses setting.
			if (cb is UniCB)
			{
				//digital filters setup
				int[] sensFilters = new int[8];
				if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
				{
					foreach (IRegReader regReader in ProcessData.sensPath.RegisterReaders)
					{
						if (regReader is IRegReaderPulses)
						{
							int readerPos = (regReader as IRegReaderPulses).Position;
							if (1 <= readerPos && readerPos <= 8)
							{
								sensFilters[readerPos - 1] = (regReader as IRegReaderPulses).Filter;
							}
						}
					}
				}
				(cb as UniCB).SetFiltersPidShortPulses(sensFilters, ProcessData.outPath.PidCoef, test.ShortPulses);
			}
			#endregion

			#region prepare temperature and pressure measuremement operations
			// Built once and added to every state below. Each operation receives a ref to a
			// ProcessData field, so the readings land in those shared fields, which the
			// temperature wait and the results code then read. All four reference heat-meter reads
			// are added whenever heatMetersPath is non-null.
			IList<IOperation> measureOps = new List<IOperation>();

			if (ProcessData.benchPath.TempMtrUp != null)
				measureOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
			if (ProcessData.benchPath.TempMtrDown != null)
				measureOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
			if (ProcessData.outPath.TempMtrDiv != null)
				measureOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
			if (ProcessData.benchPath.PressMtrUp != null)
				measureOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
			if (ProcessData.benchPath.PressMtrDown != null)
				measureOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
			if (ProcessData.benchPath.PressMtrDelta != null)
				measureOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
			if (ProcessData.benchPath.ElectricMtrUp != null)
				measureOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));
			if (ProcessData.benchPath.ElectricMtrDown != null)
				measureOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
			if (ProcessData.benchPath.ElectricMtrDelta != null)
				measureOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));
			if (ProcessData.heatMetersPath != null)
				measureOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
			if (ProcessData.heatMetersPath != null)
				measureOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
			if (ProcessData.heatMetersPath != null)
				measureOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
			if (ProcessData.heatMetersPath != null)
				measureOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
			#endregion

			#region "Open log file for this test and Progress the endurance log files --- test preparation ---"
			// The directory is named from the batch start date and the file from its hour and
			// minute. Every repetition of the same batch therefore appends to the same file. The
			// header is written only when the file did not exist beforehand. If opening fails, the
			// logging operation is set to null and later states still add it.
			string fileDirectory = String.Format(@"C:\MELSAVIA\Results\{0:yyyy}\{0:MM}\{0:dd}\", ProcessData.BatchRslts.Batch.StartTime);
            string fileName = String.Format(@"{0}{1:HHmm}.txt", fileDirectory, ProcessData.BatchRslts.Batch.StartTime);
            Directory.CreateDirectory(fileDirectory);
            try
            {
                bool firstTime = !File.Exists(fileName);
                StreamWriter sw = new StreamWriter(fileName, true);
                enduranceDataLoggingOp = new EnduranceDataLoggingOp(sw, this);
                if (firstTime) LogEnduranceHeader(sw);
            }
            catch
            {
                enduranceDataLoggingOp = null;
			}

			#endregion

			#region "Read required temperatures and pressures of all benchs ---  State Init --- "
			// Target pulse count for the start/stop operation. For example, 100 L at 0.01 L/pulse
			// gives 10000 pulses. Convert.ToInt32 rounds to nearest, with ties to even.
			int pulsStop = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);
			State manipulationState = State.Create(String.Format("{0}({1}) : Measuring process data", test.Method, test.Name));
			manipulationState.AddOperation( 	this.checkUiOp);
			manipulationState.AddOperations(measureOps);
			manipulationState.EnterState();

			// Repeats while any operation reports Busy, so the first readings exist before the UI
			// is told the test was selected. Here Error is checked before the UI stop.
			do
			{
				events = StateMachine.WaitRunDevsRunOps(false);
				if (events.Contains(Event.Error))
				{
					result = Event.Error;
					goto EXIT_PROC;
				}
				else if (TestAndLogUiCmdStop(test, events))
				{
					result = Event.UiCmdStop;
					goto EXIT_PROC;
				}
			} while (events.Contains(Event.Busy));
			#endregion

			#region "Notify the selected test ---  State 1 --- "
			Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));
			#endregion

			#region "Start the pump ---  State 2 --- "
			// The name combines test name, repeat count and repetition number. It is used later to
			// look up this repetition's TestRslt and MeterTestRslt records.
			string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

			ProcessData.TestStartTime = DateTime.Now;
			Bridge.OnActivity(this, Strings.Starting_the_pump);
			// Pumps with settable power get test.PumpPower before the valve operation opens the
			// pump path.
			if (ProcessData.inPath.Pump is IPumpFM) (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);

			State startState = State.Create(String.Format("{0}({1}) : Starting the pump", test.Method, test.Name));
			startState.AddOperation(this.checkUiOp);
			startState.AddOperations(measureOps);
			// With no pump a null operation is added. The loop below waits only until ValvesBusy
			// disappears.
			startState.AddOperation(ProcessData.inPath.Pump == null ? null : cb.SetValvesOp(ProcessData.inPath.Pump, null));
			startState.EnterState();

			do
			{
				events = StateMachine.WaitRunDevsRunOps(false);
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.AfterFlowReached));
				
				if (TestAndLogUiCmdStop(test, events))
				{
					result = Event.UiCmdStop;
					goto EXIT_PROC;
				}
				else if (events.Contains(Event.Error))
				{
					result = Event.Error;
					goto EXIT_PROC;
				}
			} while (events.Contains(Event.ValvesBusy));
			#endregion

			#region "Set flow" 
			Bridge.OnActivity(this, Strings.Setting_the_flow);
			// t1 and t2 use StateMachine.Time. t2 is stored later as FlowSetTime, the time spent
			// reaching the flow.
			int t1 = StateMachine.Time;
			State stateSetflow = State.Create(String.Format("{0}({1}) : Setting the flow", test.Method, test.Name));
			stateSetflow.AddOperation(this.checkUiOp);
			stateSetflow.AddOperations(measureOps);
				// Asks the board to regulate into the QfromM3ph..QtoM3ph window, writing the
				// measured value into ProcessData.RefFlow.
				stateSetflow.AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300));
			stateSetflow.EnterState();

			do
			{
				events = StateMachine.WaitRunDevsRunOps(false);
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.AfterFlowReached));

				// This loop does not test Event.Error. It ends only on Next (a manual skip) or
				// FlowReached, or leaves through one of the three branches.
				if (events.Contains(Event.OpArgumentError)) //flow meter not responding, process data not received or regul. valve controller is not responding.
				{
					result = Event.OpArgumentError;
					goto EXIT_PROC;
				}
				else if (TestAndLogUiCmdStop(test, events))
				{
					result = Event.UiCmdStop;
					goto EXIT_PROC;
				}
				else if (events.Contains(Event.RegulValveTimeOut))
				{
					// A valve timeout is reported to the UI and returned as RecoverableError,
					// which also makes EXIT_PROC stop the board.
					Bridge.OnError(this, Strings.Flow_adjustment_failed);
					result = Event.RecoverableError;
					goto EXIT_PROC;
				}
			} while (!(events.Contains(Event.Next) || events.Contains(Event.FlowReached)));
			int t2 = StateMachine.Time - t1; //time spent by setting the flow
			float reqFlowrate = (float)ProcessData.RefFlow.Val;
			#endregion

			#region "Setting Temperature ---  State Temperatures --- "
			// The wait runs only when temperature control is configured and both upstream and
			// downstream meters exist. It ends when Next arrives or both readings lie inclusively
			// inside TempLimLo..TempLimHi. For example, with limits 20..30, up 25 and down 31 keep
			// it waiting.
			if (!string.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
			{
				Bridge.OnActivity(this, Strings.Setting_temperature);

				State waitTempState = State.Create(String.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name));
				waitTempState.AddOperation(this.checkUiOp);
				waitTempState.AddOperations(measureOps);
				waitTempState.EnterState();

				do
				{
					events = StateMachine.WaitRunDevsRunOps(false);

					if (TestAndLogUiCmdStop(test, events))
					{
						result = Event.UiCmdStop;
						goto EXIT_PROC;
					}
				} while (!(events.Contains(Event.Next) || (test.TempLimLo <= ProcessData.TempUp.Val && ProcessData.TempUp.Val <= test.TempLimHi && test.TempLimLo <= ProcessData.TempDown.Val && ProcessData.TempDown.Val <= test.TempLimHi)));
			}
			#endregion

			#region "Endurance Test start and Volume/Time count part --- State 3 --- "
			// Parts 1 to 3 run a measured test ended by the board. Only parts 1 and 2 produce flow
			// and volume results below.
			if (test.Part <= 3)
			{
				// Only live-camera readers flagged Detected take part in camera measurement.
				IList<IRegReaderLiveCamera> regReaders = new List<IRegReaderLiveCamera>();
				foreach (IRegReader regReader in ProcessData.sensPath.RegisterReaders)
					if (regReader is IRegReaderLiveCamera && (regReader as IRegReaderLiveCamera).Detected)
						regReaders.Add(regReader as IRegReaderLiveCamera);


				// Several readers can share one camera. Each distinct camera is cleared once, and
				// only after that do all readers register their regions. Clearing after
				// registration would drop regions already added.
				IList<ICamera> cameras = new List<ICamera>();
				foreach (IRegReaderLiveCamera regReader in regReaders)
				{
					if (regReader.Camera != null && !cameras.Contains(regReader.Camera))
					{
						//start new measurement on camera
						regReader.Camera.ClearRoiParams();
						cameras.Add(regReader.Camera);
					}
				}
				foreach (IRegReaderLiveCamera regReader in regReaders)
				{
					regReader.RegisterRoiToCamera();
				}

				// One measurement operation per distinct camera, added to both the start state and
				// the reading state.
				IList<IOperation> measurementOps = new List<IOperation>();
				foreach (ICamera camera in cameras)
					measurementOps.Add(camera.MeasurementOp());
				// Datastream readers are notified before the start operation is entered, with the
				// test and repetition number.
				foreach (IRegReader regReader in ProcessData.sensPath.RegisterReaders)
					if (regReader is IRegReaderDatastream)
						(regReader as IRegReaderDatastream).TestIsGoingToStartSoon(test, repetitionNr);

				Bridge.OnActivity(this, Strings.Test_in_progress);
				IOperation startStopTestOp = cb.StandingStartStopTestOp(test, pulsStop, false);
				State waitMessageState = State.Create(String.Format("{0}({1}) : Starting the test", test.Method, test.Name));
				waitMessageState.AddOperation(this.checkUiOp);
				waitMessageState.AddOperations(measureOps);
				waitMessageState.AddOperations(measurementOps);
				waitMessageState.AddOperation(enduranceDataLoggingOp);
				waitMessageState.AddOperation(processDataLoggingOp);
				waitMessageState.AddOperation(startStopTestOp);
				waitMessageState.EnterState();
				// Waits until the board reports the test has actually started (TestInProgress).
				do
				{
					events = StateMachine.WaitRunDevsRunOps(false);

					if (events.Contains(Event.Error))
					{
						result = Event.Error;
						goto EXIT_PROC;
					}
					else if (TestAndLogUiCmdStop(test, events))
					{
						result = Event.UiCmdStop;
						goto EXIT_PROC;
					}
				} while (!events.Contains(Event.TestInProgress));

				// If the board offers no separate end-query operation, the start/stop operation
				// itself serves to detect TestCompleted.
				queryEnd1 = cb.QueryMeasurementEndOp() ?? startStopTestOp;		//operation for detection of test end, works on device level.

				// This deadline only drives the countdown text. The loop below ends on
				// TestCompleted from the board, not when t passes.
				int t = StateMachine.Time + (int)test.TestTime;
				#region new statistics
				// Statistics start here, so RefFlowStat collects only samples taken while the test
				// runs.
				ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
				#endregion

				State waitState = State.Create(String.Format("{0}({1}) : Reading watermeters", test.Method, test.Name));
				waitState.AddOperation(this.checkUiOp);
				waitState.AddOperations(measureOps);
				waitState.AddOperations(measurementOps);
				waitState.AddOperation(queryEnd1);
				waitState.AddOperation(processDataLoggingOp);
				waitState.AddOperation(enduranceDataLoggingOp);
				waitState.EnterState();

				while (true)
				{
					events = StateMachine.WaitRunDevsRunOps(false);

					if (events.Contains(Event.Error))
					{
						result = Event.Error;
						goto EXIT_PROC;
					}
					else if (TestAndLogUiCmdStop(test, events))
					{
						result = Event.UiCmdStop;
						goto EXIT_PROC;
					}
					else if (events.Contains(Event.TestCompleted))
					{
						break;
					}

					// Remaining time is clamped at 0. For example, s = 125 shows "2 min 5 sec". s
					// = 60 shows "60 s" because the comparison is strict.
					int s = Math.Max(t - StateMachine.Time, 0); //remaining time in seconds
					int periodSec = s / 60; //in minutes
					if (s > 60)
						Bridge.OnActivity(this, String.Format("{0} ... {1} {2} {3} {4}", Strings.Test_in_progress, periodSec, "min", s % 60, Strings.sec));
					else
						Bridge.OnActivity(this, String.Format("{0} ... {1} s", Strings.Test_in_progress, s));

					// The reference frequency and flow are refreshed on every poll before
					// UpdateAllStatistics, so the flow statistics used for FlowMean..FlowMax get
					// one sample per poll.
					ProcessData.RefFrequency.Val = cb.RefFrequency;

					#region novy zpusob vypoctu ref.prutoku
					ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
					#endregion

					#region collect statistics
					ProcessData.UpdateAllStatistics();
					#endregion


					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.DuringTest));

				}
				// EXIT_PROC calls StopRecordingStatistics again, and this branch also reaches it
				// on normal completion.
				ProcessData.StopRecordingStatistics();

				Bridge.OnActivity(this, Strings.Test_completed);

				ProcessData.TestEndTime = DateTime.Now;
				// If the form is closed with Stop, the result becomes UiCmdStop and no results are
				// written for this repetition.
				bool beginFormStop = WaitBeginFormClosed() == UIFlowControl.Stop;
				if (beginFormStop) result = Event.UiCmdStop;
				if (!beginFormStop && test.Part <= 2)//final test has not data about flow etc., only results from head.
				{
					// A null record skips all calculations. The completion events below are still
					// raised, with a null result.
					TestRslt test_rslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
					bool lifeTestFlag = false;
					if (test_rslt != null)
					{
						Results.Utils.GetCounterStates(test_rslt, Program.LocalSettings.Counters);
						UpdateTempPressDensAmb(test_rslt);

						test_rslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
						test_rslt.StartTime = ProcessData.TestStartTime;
						test_rslt.EndTime = ProcessData.TestEndTime;
						test_rslt.FlowSetTime = t2; //[s] time spent by setting the flow
						test_rslt.TestTime = cb.TestTime;
						test_rslt.PulsesMaster = Convert.ToDouble(cb.RefPulses);
						test_rslt.MassStartRaw = 0;
						test_rslt.MassStart = 0;
						test_rslt.MassEndRaw = 0;
						test_rslt.MassEnd = 0;
						test_rslt.MassOfEvapWater = 0;
                        // VolumeMaster is the raw pulse constant times reference pulses. flow0
                        // applies 3.6 to litres over TestTime; for example, 0.01 × 50000 = 500 L
                        // over 600 gives 3.0. That rough flow and the mean downstream temperature
                        // pick the corrected constant used for VolumeCTV and Flow.
                        test_rslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
                        test_rslt.VolumeMaster = test_rslt.ConstMasterRaw * test_rslt.PulsesMaster; 
						double flow0 = 3.6 * test_rslt.VolumeMaster / test_rslt.TestTime;
						test_rslt.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flow0, test_rslt.TempDownMean);
						test_rslt.ConstMaster = test_rslt.ConstMasterCorr; //v 2.2.13
						test_rslt.VolumeCTV = test_rslt.ConstMasterCorr * test_rslt.PulsesMaster;
						test_rslt.Flow = 3.6 * test_rslt.VolumeCTV / test_rslt.TestTime;
						test_rslt.ErrorMaster = 0;
						// Flow statistics were sampled from raw ReadFlow values, so each is
						// rescaled by ConstMaster/ConstMasterRaw. For example, corrected 0.0101
						// against raw 0.01 multiplies by 1.01.
						test_rslt.FlowMean = Convert.ToSingle(test_rslt.ConstMaster * ProcessData.RefFlowStat.Average / test_rslt.ConstMasterRaw);
						test_rslt.FlowStart = Convert.ToSingle(test_rslt.ConstMaster * ProcessData.RefFlowStat.First / test_rslt.ConstMasterRaw);
						test_rslt.FlowEnd = Convert.ToSingle(test_rslt.ConstMaster * ProcessData.RefFlowStat.Last / test_rslt.ConstMasterRaw);
						test_rslt.FlowMin = Convert.ToSingle(test_rslt.ConstMaster * ProcessData.RefFlowStat.Min / test_rslt.ConstMasterRaw);
						test_rslt.FlowMax = Convert.ToSingle(test_rslt.ConstMaster * ProcessData.RefFlowStat.Max / test_rslt.ConstMasterRaw);
						test_rslt.DiverterStart = 0;
						test_rslt.DiverterEnd = 0;
						long infoFlags = 0;
						// Without an error-flag comparator the flags are 0, which lets Passed
						// depend only on the error limits.
						test_rslt.ErrorFlags = ProcessData.ErrorFlagsComp == null ? 0 : ProcessData.ErrorFlagsComp.GetErrorFlags(test_rslt, false, false, 0, 0, out infoFlags, out lifeTestFlag);
						test_rslt.InfoFlags = infoFlags;
						for (int position = 0; position < ProcessData.BatchRslts.WMPositionsCount; position++)
						{
							// Only positions whose part number (from position + 1 and the batch
							// compound setting) matches this test are evaluated.
							if (test.IsPartCompatible(Utils.PartNr(position + 1, ProcessData.BatchRslts.Batch.Compound)))
							{
								MeterTestRslt meter_test_rslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, position, Common.CompoundMeterId.NoCompound);
								// The reader list is indexed by the same position as the batch
								// water meters.
								IRegReader regReader = ProcessData.sensPath.RegisterReaders[position];
								IRegReaderDatastream regReaderDataStream = regReader as IRegReaderDatastream;
								IperlHead iperlHead = regReader as IperlHead;
								if (meter_test_rslt != null && regReader != null)
								{
									meter_test_rslt.RegReaderType = (int)regReader.RegisterReaderType;
									meter_test_rslt.PulsesPerLiter = regReader.PulsesPerLtr;
									meter_test_rslt.PulsesMeter = Convert.ToDouble(regReader.WMPulses);
									meter_test_rslt.PulsesMaster = Convert.ToDouble(regReader.WMRefPulses);
									if (regReaderDataStream != null)
									{
										// The head's result code is ORed in only when none of the
										// bits in mask 0x3000000 are already set in the meter's
										// code.
										if (iperlHead != null && iperlHead.ResultCode != 0 && (meter_test_rslt.WaterMeter.ResultCode & 0x3000000) == 0) // do not overwrite result in a comunication plugin
                                        {
											meter_test_rslt.WaterMeter.ResultCode |= iperlHead.ResultCode;
										}
										meter_test_rslt.TimestampStart = regReaderDataStream.TimestampSecStart;
										// Without samples, the end timestamp is start plus the
										// bench test time, so the meter's TestTime then equals
										// test_rslt.TestTime.
										meter_test_rslt.TimestampEnd = regReaderDataStream.NoSamples ? regReaderDataStream.TimestampSecStart + test_rslt.TestTime : regReaderDataStream.TimestampSecEnd;
										meter_test_rslt.TestTime = meter_test_rslt.TimestampEnd - meter_test_rslt.TimestampStart;
										meter_test_rslt.VolumeStart = regReaderDataStream.VolumeLtrStart;
										meter_test_rslt.VolumeEnd = regReaderDataStream.VolumeLtrEnd;
										meter_test_rslt.VolumeMeter = Math.Abs(regReaderDataStream.VolumeLtrEnd - regReaderDataStream.VolumeLtrStart);
										// The reference volume is scaled to the meter's own time
										// window. For example, 500 L over 600 with a 594 window
										// gives 495 L.
										meter_test_rslt.VolumeRef = test_rslt.VolumeCTV * meter_test_rslt.TestTime / test_rslt.TestTime;
									}
									else
									{
										meter_test_rslt.TestTime = test_rslt.TestTime;
										meter_test_rslt.VolumeStart = 0;
										meter_test_rslt.VolumeEnd = 0;
										// For pulse readers, the meter volume is its pulses times
										// litres per pulse, and the reference is its master pulses
										// times the corrected constant.
										meter_test_rslt.VolumeMeter = meter_test_rslt.PulsesMeter * regReader.LtrsPerPulse;
										meter_test_rslt.VolumeRef = meter_test_rslt.PulsesMaster * test_rslt.ConstMaster;
									}
									meter_test_rslt.Error = Formulas.ErrorFromVolumes(meter_test_rslt.VolumeMeter, meter_test_rslt.VolumeRef);
									// The error must lie inside the limits narrowed by Uncertainty
									// on both sides, and the bench must raise no error flags. For
									// example, limits -2..+2 with uncertainty 0.3 require
									// -1.7..1.7.
									meter_test_rslt.Passed = (meter_test_rslt.Error >= test.GetErrLimLo(test_rslt.VolumeCTV, test_rslt.TestTime) + test.Uncertainty)
										&& (meter_test_rslt.Error <= test.GetErrLimHi(test_rslt.VolumeCTV, test_rslt.TestTime) - test.Uncertainty)
										&& (test_rslt.ErrorFlags == 0);
									meter_test_rslt.TestDone = true;
									test_rslt.TestDone = true;
									if(iperlHead != null)
                                    {
										if (iperlHead.ResultCode != 0 && (meter_test_rslt.WaterMeter.ResultCode & 0x3000000) == 0) // do not overwrite result received in a communication plugin
                                        {
											meter_test_rslt.WaterMeter.ResultCode |= iperlHead.ResultCode;
										}

										// Shifts the previous result into LastTestResult2 before
										// storing the new one, so the head keeps the last two
										// results.
										iperlHead.LastTestResult2 = iperlHead.LastTestResult;
										iperlHead.LastTestResult = meter_test_rslt;
									}
								}
							}
						}

					}
					// create components
					//mozna sem test neubehl
					if (test_rslt != null)
					{
						// A missing BenchInfo yields bench id 1 and a fixed name. Absent devices
						// are recorded with empty names.
						test_rslt.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList, new Components(
							ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1,
							ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
							ProcessData.inPath.Pump == null ? String.Empty : ProcessData.inPath.Pump.Name,
							ProcessData.outPath.FlowMeter == null ? String.Empty : ProcessData.outPath.FlowMeter.Name,
							ProcessData.outPath.Scale == null ? String.Empty : ProcessData.outPath.Scale.Name,
							ProcessData.outPath.RegValve == null ? String.Empty : ProcessData.outPath.RegValve.Name,
							ProcessData.outPath.Diverter == null ? String.Empty : ProcessData.outPath.Diverter.Name
							));

						if (ProcessData.ErrorFlagsComp != null)
						{
							for (int position = 0; position < ProcessData.BatchRslts.WMPositionsCount; position++)
							{
								// Flags are recomputed from every test result of each meter,
								// skipping empty and disabled positions.
								if (ProcessData.BatchRslts.Batch.WaterMeters[position] != null && ProcessData.BatchRslts.Batch.WaterMeters[position].Disabled == false)
								{
									ProcessData.BatchRslts.Batch.WaterMeters[position].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[position].MeterTestRslts, out long infoHFFlags);
									ProcessData.BatchRslts.Batch.WaterMeters[position].InfoFlags = infoHFFlags;
								}
							}
						}
					}
					Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, test_rslt));
					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestCompleted));

					// Appends one CSV line for this test and part to the allResults log.
					allResults.Info(TestResult2CsvLine(testName, test.Part));
				}
			}
			#endregion
			#region "Endurance cycle execution --- State 4 ---"
			else if (test.Part == 4) // Endurance cycle
			{
				// Part 4 drives a timed valve cycle instead of a counted test. Parts above 4 match
				// no branch and return Done.
				Bridge.OnActivity(this, Strings.Endurance_cycle_execution);
				// The board is stopped before the cycle starts.
				cb.StopAll(false);
				int t = StateMachine.Time + (int)test.TestTime;
				#region new statistics
				ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
				#endregion

				// Layout: slot 0 holds the repeat period; pairs (start tick, valve mask) follow,
				// with one tick = 10 ms; a final 0,0 pair ends it. At most 80 steps are used.
				// Masks accumulate, so unmentioned valves keep their state. For example, step A
				// opens bit 1 for 2000 ms, then step B closes bit 1 and opens bit 2 for 3000 ms.
				// That gives pairs (1,1) and (201,2), a period of 501 and 7 slots.
				IList<CycleStep> cycleSteps = CycleStep.StringToCycle(enduranceCycleStr);
				int p = Math.Min(cycleSteps.Count, 80);
				uint[] controlCycle = new uint[2 * p + 3];
				// Starting at 10 ms makes the first step begin at tick 1 rather than 0.
				uint duration_ms = 10; //must be 10
				uint valvesState = 0;
				for (int i = 0; i < p; i++)
				{
					valvesState |= cycleSteps[i].ValvesOpen;
					valvesState &= ~cycleSteps[i].ValvesClose;
					controlCycle[2 * i + 1] = duration_ms / 10;
					controlCycle[2 * i + 2] = valvesState;
					duration_ms += cycleSteps[i].Duration;
				}
				//close all operations after last cycle step
				controlCycle[2 * p + 1] = 0;
				controlCycle[2 * p + 2] = 0;
				controlCycle[0] = duration_ms / 10; // repeat after

				State uploadCycleState = State.Create(String.Format("{0}({1}) : Uploading cycle parameters", test.Method, test.Name));
				uploadCycleState.AddOperation(this.checkUiOp);
				uploadCycleState.AddOperations(measureOps);
				uploadCycleState.AddOperation(processDataLoggingOp);
				uploadCycleState.AddOperation(enduranceDataLoggingOp);
				uploadCycleState.EnterState();

				// Waits until the board reports CommandCompleted, collecting statistics meanwhile.
				do
				{
					events = StateMachine.WaitRunDevsRunOps(false);

					if (events.Contains(Event.Error))
					{
						result = Event.Error;
						goto EXIT_PROC;
					}
					else if (TestAndLogUiCmdStop(test, events))
					{
						result = Event.UiCmdStop;
						goto EXIT_PROC;
					}

					ProcessData.RefFrequency.Val = cb.RefFrequency;
					ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
					#region collect statistics
					ProcessData.UpdateAllStatistics();
					#endregion
				} while (!events.Contains(Event.CommandCompleted));

				State waitState = State.Create(String.Format("{0}({1}) : Executing the cycle", test.Method, test.Name));
				bool userStop = false;
				waitState.AddOperation(this.checkUiOp);
				waitState.AddOperations(measureOps);
				// Runs for TestTime until the timer expires or Next arrives. A UI stop leaves this
				// loop early but still continues to the final wait.
				waitState.AddOperation(new TimerOp((int)test.TestTime, Event.TimerExpired));
				waitState.AddOperation(processDataLoggingOp);
				waitState.AddOperation(enduranceDataLoggingOp);
				waitState.EnterState();

				do
				{
					events = StateMachine.WaitRunDevsRunOps(false);

					if (events.Contains(Event.Error))
					{
						result = Event.Error;
						goto EXIT_PROC;
					}
					else if (TestAndLogUiCmdStop(test, events))
					{
						userStop = true;
						break;
					}

					int s = Math.Max(t - StateMachine.Time, 0); //remaining time in seconds
					int periodSec = s / 60; //in minutes
					if (s > 60)
						Bridge.OnActivity(this, String.Format("{0} ... {1} {2} {3} {4}", Strings.Test_in_progress, periodSec, "min", s % 60, Strings.sec));
					else
						Bridge.OnActivity(this, String.Format("{0} ... {1} s", Strings.Test_in_progress, s));

					ProcessData.RefFrequency.Val = cb.RefFrequency;

					ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();

					#region collect statistics
					ProcessData.UpdateAllStatistics();
					#endregion
					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.DuringTest));
				} while (!events.Contains(Event.TimerExpired) && !events.Contains(Event.Next));

				Bridge.OnActivity(this, Strings.Last_cycle_wait_please);
				State waitState1 = State.Create(String.Format("{0}({1}) : Delay to make sure the last endu.cycle completed", test.Method, test.Name));
				waitState1.AddOperation(this.checkUiOp);
				waitState1.AddOperations(measureOps);
				// Waits one full cycle period in whole seconds plus one. For example, 5010 ms
				// gives 5 + 1 = 6.
				waitState1.AddOperation(new TimerOp(((int)duration_ms / 1000) + 1, Event.TimerExpired));
				waitState1.AddOperation(processDataLoggingOp);
				waitState1.AddOperation(enduranceDataLoggingOp);
				waitState1.EnterState();

				do
				{
					events = StateMachine.WaitRunDevsRunOps(false);

					if (events.Contains(Event.Error))
					{
						result = Event.Error;
						goto EXIT_PROC;
					}
					else if (TestAndLogUiCmdStop(test, events))
					{
						// During the final wait a stop is only recorded, so the last cycle is
						// still allowed to finish.
						userStop = true;
					}

					ProcessData.RefFrequency.Val = cb.RefFrequency;
					ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();

					#region collect statistics
					ProcessData.UpdateAllStatistics();
					#endregion
					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.DuringTest));
				} while (!events.Contains(Event.TimerExpired) && !events.Contains(Event.Next));

				// A stop seen in either cycle loop is reported only after the final wait.
				if (userStop) result = Event.UiCmdStop;
			}
			#endregion
			#region "End-testing procedure"

		// Reached by every goto and by normal completion. The board is stopped on the last
		// repetition or on any listed failure. After a Done on an earlier repetition it is left
		// running into the next one.
		EXIT_PROC:
			ProcessData.StopRecordingStatistics();
			if (isLastRepetition || result == Event.UiCmdStop || result == Event.OpArgumentError || result == Event.RecoverableError || result == Event.ErrorFlagsStop || result == Event.Error || result == Event.ConfigurationError)
			{
				cb.StopAll(false);
			}
			#endregion
			// Callers always receive a single-element list holding the final result.
			return new List<Event> { result };
		}
        #endregion

    }
}
