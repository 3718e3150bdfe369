/*
 * Runs one repetition of a diverter test on a bench whose main control board is a UniCB.
 * CheckDeviceCaps checks the bench and test before a run. Execute drives the test stage by stage
 * through the shared StateMachine and reads and writes the static ProcessData store. Each stage
 * builds a State from the UI check, the sensor-read operations and one stage operation, enters it,
 * then polls for events until a completion event arrives, or jumps to testEnd on an error or stop.
 * The measurement is split into DivRepetitions flying start/stop runs between a start and an end
 * mass reading, and the diverter switch times are averaged over the runs. The volume from the mass
 * difference is corrected by the diverter time before the master and per-meter errors are stored
 * in the batch results.
 */
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.DiverterTest {
	/// <summary>
	/// Execute reassigns the checkUiOp and processDataLoggingOp fields on each call, so within one
	/// run every state shares the same two instances.
	/// </summary>
	public class DiverterTestSeq : Sequences.SequenceBase {
		/// <summary>
		/// Start and end masses are written through this logger at warn level, so they show without
		/// debug logging.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DiverterTestSeq));

		#region Methods
		/// <summary>
		/// Checks the bench against the test in a fixed order and returns false at the first
		/// failure, with message set to the test name and the reason. On success message is
		/// string.Empty. The scale check must stay before the capacity check, which dereferences
		/// devices.Scale.
		/// </summary>
		public static bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message) {
			// Execute's filter, flow-setting and flying start/stop operations all come from the
			// UniCB, so other board types are rejected here.
			if (StateMachine.ControlBoardMain is ControlBoard.Uni.UniCB == false) {
				message = string.Format("{0}: {1}", test.Name, Resources.Strings.Test_bench_does_not_suport_selected_test_method);
				return false;
			}
			// The negated type test is also true when Scale is null, so a missing scale and a
			// scale that is not an IScale give the same message.
			if (devices.Scale is IScale == false) {
				message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_scale);
				return false;
			}
			// This compares the whole test volume with the fill limit of an empty tank. Execute
			// compares it with the current mass as well and drains first when the sum would reach
			// the limit.
			if (test.Volume > devices.Scale.Capacity * Constants.TankFullFactor) {
				message = string.Format("{0}: {1}", test.Name, Resources.Strings.Test_volume_exceeds_the_scale_capacity);
				return false;
			}
			// The remaining devices are only checked for presence, because Execute needs each of
			// them during the run.
			if (devices.Diverter == null) {
				message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_diverter);
				return false;
			}
			if (devices.FlowMeter == null) {
				message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_flow_meter);
				return false;
			}
			if (devices.RegValve == null) {
				message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_regulation_valve);
				return false;
			}
			message = string.Empty;
			return true;
		}

		/// <summary>
		/// Returns a one-element list with the final event. That event is Done on success,
		/// ErrorFlagsStop when the error-flag check asks to stop, or the failure event that caused
		/// the jump to testEnd. ConfigurationError returns early without reaching testEnd.
		/// isLastRepetition decides whether the pump is turned off and the valves are reset, and
		/// testParams.DivRepetitions sets how many diverter runs make up the test.
		/// </summary>
		public System.Collections.Generic.IList<Event> Execute(Config.Entities.Test test, int repetitionNr, bool isLastRepetition, TestParams testParams) {
			var cb = StateMachine.ControlBoardMain as ControlBoard.Uni.UniCB;
			var scale = cb.Devices.Scale as IScale;
			// A single-range flow meter must have a range that covers the test temperature limits.
			// A result of -1 counts as no fitting range, and the method stops before any state is
			// entered.
			if (ProcessData.outPath.FlowMeter is IFlowMeterSingle &&
				(ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1
				) {
				UiBridge.Bridge.OnError(this, Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
				return new System.Collections.Generic.List<Event> { Event.ConfigurationError };
			}
			System.Collections.Generic.IList<Event> evs;
			Event evLast = Event.Done;
			int strtTime = 0;
			int stopTime = 0;
			// New UI-check and process-data logging operations are created for each call and added
			// to many of the states below.
			checkUiOp = new CheckUIOp(true);
			processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this);
			if (cb != null) {
				// The board takes eight filter slots, indexed by register reader Position 1..8.
				// Slots for readers without pulses, or with a Position outside that range, stay 0.
				// Example: a pulse reader at Position 3 with Filter 5 sets regDivCounterPulses[2]
				// = 5.
				int[] regDivCounterPulses = new int[8]{0, 0, 0, 0, 0, 0, 0, 0};
				if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null) {
					foreach (IRegReader regRdr in ProcessData.sensPath.RegisterReaders) {
						var regPulseRdr = regRdr as IRegReaderPulses;
						if (regPulseRdr != null && 0 < regPulseRdr.Position && regPulseRdr.Position <= 8) {
							regDivCounterPulses[regPulseRdr.Position - 1] = regPulseRdr.Filter;
						}
					}
				}
				cb.SetFiltersPidShortPulses(regDivCounterPulses, ProcessData.outPath.PidCoef, test.ShortPulses);
			}
			// Each read operation writes into the ProcessData field passed by ref. The same list
			// goes into every later state, so temperatures, pressures and electric values keep
			// updating through the whole test.
			var opsToStart = new System.Collections.Generic.List<IOperation>();
			if (ProcessData.benchPath.TempMtrUp != null) {
				opsToStart.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
			}
			if (ProcessData.benchPath.TempMtrDown != null) {
				opsToStart.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
			}
			if (ProcessData.outPath.TempMtrDiv != null) {
				opsToStart.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
			}
			if (ProcessData.benchPath.PressMtrUp != null) {
				opsToStart.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
			}
			if (ProcessData.benchPath.PressMtrDown != null) {
				opsToStart.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
			}
			if (ProcessData.benchPath.PressMtrDelta != null) {
				opsToStart.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
			}
			if (ProcessData.benchPath.ElectricMtrUp != null) {
				opsToStart.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));
			}
			if (ProcessData.benchPath.ElectricMtrDown != null) {
				opsToStart.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
			}
			if (ProcessData.benchPath.ElectricMtrDelta != null) {
				opsToStart.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));
			}

			// Target number of master pulses for the whole test volume. Convert.ToInt32 rounds to
			// the nearest integer, with halves going to even. Example: Volume 100 and LtrPerPulse
			// 0.5 give 200 pulses.
			var testPulsesDes = System.Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);
			// The first state runs only the UI check and the sensor reads. The loop waits until no
			// operation reports Busy, so first readings exist before the test is announced to the
			// UI.
			State.Create(test.Method + "(" + test.Name + ") : Measuring process data").
				AddOperation(checkUiOp).AddOperations(opsToStart).
				EnterState();
			do {
				// Each loop below polls the state machine for events. It leaves either on its
				// completion event or through goto testEnd with evLast set.
				evs = StateMachine.WaitRunDevsRunOps(false);
				if (evs.Contains(Event.Error)) {
					evLast = Event.Error;
					goto testEnd;
				}
				if (TestAndLogUiCmdStop(test, evs)) {
					evLast = Event.UiCmdStop;
					goto testEnd;
				}
			} while (evs.Contains(Event.Busy));
			UiBridge.Bridge.OnTestSelected(this, new UiBridge.TestSelectedEventArgs(test, repetitionNr,
				ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, null));
			// This name is the key for the batch result lookup and the CSV line at the end.
			string testNameTxt = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

			ProcessData.TestStartTime = System.DateTime.Now;
			UiBridge.Bridge.OnActivity(this, Resources.Strings.Checking_tank_capacity);
			// Draining is forced when the current mass plus the test volume would reach the fill
			// limit. Example: Capacity 200, Mass 150 and Volume 60 give a sum of 210, which is
			// compared with 200 × TankFullFactor.
			var doDraining = test.DoDraining;
			if (doDraining == false && scale.Mass + test.Volume >= scale.Capacity * Constants.TankFullFactor) {
				doDraining = true;
			}
			// The drain valve is opened here so the tank can empty while the pump starts and the
			// flow is set. It is handled again after the temperature wait.
			if (doDraining) {
				State.Create(test.Method + "(" + test.Name + ") : Open the drain valve").
					AddOperation(checkUiOp). AddOperation(cb.SetValvesOp(scale.DrainValve, null)).
					AddOperations(opsToStart).
					EnterState();
				do {
					evs = StateMachine.WaitRunDevsRunOps(false);
					if (evs.Contains(Event.Error)) {
						evLast = Event.Error;
						goto testEnd;
					}
					if (TestAndLogUiCmdStop(test, evs)) {
						evLast = Event.UiCmdStop;
						goto testEnd;
					}
				} while (evs.Contains(Event.ValvesBusy));
			}

			UiBridge.Bridge.OnActivity(this, Resources.Strings.Starting_the_pump);
			UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.TestStartingActions));
			// Start time of pump start and flow setting. The elapsed time up to the flow being
			// reached is stored as FlowSetTime.
			var flowTime = StateMachine.Time;
			// An IPumpFM gets the test power set before the state. The pump is switched on through
			// the valve operation in the state.
			if (ProcessData.inPath.Pump is IPumpFM) {
				(ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
			}
			// When there is no pump, a null operation is passed. The loop ends once no valve is
			// busy.
			State.Create(test.Method + "(" + test.Name + ") : Starting the pump").
			  AddOperation(checkUiOp).AddOperations(opsToStart).
			  AddOperation(ProcessData.inPath.Pump != null ? cb.SetValvesOp(ProcessData.inPath.Pump, null) : null).
			  EnterState();
			do {
				evs = StateMachine.WaitRunDevsRunOps(false);
				UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.TestStartingActions));
				if (TestAndLogUiCmdStop(test, evs)) {
					evLast = Event.UiCmdStop;
					goto testEnd;
				}
				if (evs.Contains(Event.Error)) {
					evLast = Event.Error;
					goto testEnd;
				}
			} while (evs.Contains(Event.ValvesBusy));

			// Timer waits check only for a UI stop and the timer expiring. An Error event does not
			// end them early.
			if (test.TimePump2StartV > 0) {
				State.Create(test.Method + "(" + test.Name + ") : Waiting after the pump started").
				  AddOperation(checkUiOp).AddOperation(new TimerOp(test.TimePump2StartV)).AddOperations(opsToStart).
				  EnterState();
				do {
					evs = StateMachine.WaitRunDevsRunOps(false);
					UiBridge.Bridge.OnTestProgress(this, 
						new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.TestStartingActions));
					if (TestAndLogUiCmdStop(test, evs)) {
						evLast = Event.UiCmdStop;
						goto testEnd;
					}
				} while (evs.Contains(Event.TimerExpired) == false);
			}

			//Backflow start if needed and enabled in the settings
			if (ProcessData.benchPath.StopBFValve != null) {
				// Unlike the other valve states, this loop waits for ValvesSet rather than for
				// ValvesBusy to disappear.
				State.Create(test.Method + "(" + test.Name + ") : Opening the stop backflow valve").
				  AddOperation(checkUiOp).AddOperation(cb.SetValvesOp(ProcessData.benchPath.StopBFValve, null)).
				  AddOperations(opsToStart).
				  EnterState();
				do {
					evs = StateMachine.WaitRunDevsRunOps(false);
					if (TestAndLogUiCmdStop(test, evs)) {
						evLast = Event.UiCmdStop;
						goto testEnd;
					}
					if (evs.Contains(Event.Error)) {
						evLast = Event.Error;
						goto testEnd;
					}
				} while (evs.Contains(Event.ValvesSet) == false);
			}

			if (test.TimeBeforeFlow > 0) {
				State.Create(test.Method + "(" + test.Name + ") : Waiting before flow setting process starts").
				  AddOperation(checkUiOp).AddOperation(new TimerOp(test.TimeBeforeFlow)).AddOperations(opsToStart).
				  EnterState();
				do {
					evs = StateMachine.WaitRunDevsRunOps(false);
					UiBridge.Bridge.OnTestProgress(this,
						new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.TestStartingActions));
					if (TestAndLogUiCmdStop(test, evs)) {
						evLast = Event.UiCmdStop;
						goto testEnd;
					}
				} while (evs.Contains(Event.TimerExpired) == false);
			}

			UiBridge.Bridge.OnActivity(this, Resources.Strings.Setting_the_flow);
			// Regulates the flow into the test's range, using RefFlow as the measured flow; 300 is
			// passed as given. A regulation-valve timeout is reported and ends the test as
			// RecoverableError.
			State.Create(test.Method + "(" + test.Name + ") : Setting the flow").
			  AddOperation(checkUiOp).AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300)).AddOperations(opsToStart).
			  EnterState();
			do {
				evs = StateMachine.WaitRunDevsRunOps(false);
				UiBridge.Bridge.OnTestProgress(this,
						new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.TestStartingActions));
				if (evs.Contains(Event.OpArgumentError)) {
					evLast = Event.OpArgumentError;
					goto testEnd;
				}
				if (TestAndLogUiCmdStop(test, evs)) {
					evLast = Event.UiCmdStop;
					goto testEnd;
				}
				if (evs.Contains(Event.RegulValveTimeOut)) {
					UiBridge.Bridge.OnError(this, Resources.Strings.Flow_adjustment_failed);
					evLast = Event.RecoverableError;
					goto testEnd;
				}
			} while (!(evs.Contains(Event.Next) || evs.Contains(Event.FlowReached)));
			// Elapsed time in StateMachine.Time units from before the pump start to the flow being
			// reached.
			var flowTime2 = StateMachine.Time - flowTime;

			// Runs only when temperature control is set and both bench temperature meters exist.
			// It waits until TempUp and TempDown both lie within TempLimLo..TempLimHi inclusive,
			// or until Next. Example: with limits 15..25, TempUp 24.8 and TempDown 25.1 keep it
			// waiting.
			if (string.IsNullOrEmpty(test.TempControl) == false &&
				ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null) {
				UiBridge.Bridge.OnActivity(this, Resources.Strings.Setting_temperature);
				State.Create(test.Method + "(" + test.Name + ") : Wait until the water temperature is within limits").
				  AddOperation(checkUiOp).AddOperations(opsToStart).
				  EnterState();
				do {
					evs = StateMachine.WaitRunDevsRunOps(false);
					if (TestAndLogUiCmdStop(test, evs)) {
						evLast = Event.UiCmdStop;
						goto testEnd;
					}
				} while ((evs.Contains(Event.Next) ||
					(test.TempLimLo <= ProcessData.TempUp.Val && ProcessData.TempUp.Val <= test.TempLimHi &&
						test.TempLimLo <= ProcessData.TempDown.Val && ProcessData.TempDown.Val <= test.TempLimHi)) == false);
			}
			// Only live-camera readers that were detected take part.
			var camReaders = new System.Collections.Generic.List<IRegReaderLiveCamera>();
			foreach (IRegReader regRdr in ProcessData.sensPath.RegisterReaders) {
				var camReader = regRdr as IRegReaderLiveCamera;
				if (camReader != null && camReader.Detected) {
					camReaders.Add(camReader);
				}
			}
			// Each distinct camera has its ROI parameters cleared once, and only then does every
			// reader register its ROI. This order lets readers that share a camera keep each
			// other's regions.
			var cameras = new System.Collections.Generic.List<ICamera>();
			foreach (IRegReaderLiveCamera camReader in camReaders) {
				if (camReader.Camera != null && cameras.Contains(camReader.Camera) == false) {
					cameras.Add(camReader.Camera);
					camReader.Camera.ClearRoiParams();
				}
			}
			foreach (IRegReaderLiveCamera camReader in camReaders) {
				camReader.RegisterRoiToCamera();
			}
			// One measurement operation per camera. Per the note below, these run in the
			// start-mass state and in every test run, before any draining after the test.
			var camsMeasOps = new System.Collections.Generic.List<IOperation>();
			foreach (var cam in cameras) {
				camsMeasOps.Add(cam.MeasurementOp()); //This operation must be done before tank is drained
			}

			// Only UiCmdStop and Error from DrainTheTank abort the test. Any other result
			// continues.
			if (doDraining) {
				UiBridge.Bridge.OnActivity(this, Resources.Strings.Closing_the_tank);
				switch (DrainTheTank(scale, opsToStart)) {
					case Event.UiCmdStop:
						evLast = Event.UiCmdStop;
						goto testEnd;
					case Event.Error:
						evLast = Event.Error;
						goto testEnd;
				}
				doDraining = false;
			} else {
				// Without draining, the drain valve is closed so the scale collects the water that
				// is diverted into it.
				State.Create(test.Method + "(" + test.Name + ") : Close the drain valve").
				  AddOperation(checkUiOp). AddOperations(opsToStart).AddOperation(cb.SetValvesOp(null, scale.DrainValve)).
				  EnterState();
				do {
					evs = StateMachine.WaitRunDevsRunOps(false);
					if (evs.Contains(Event.Error)) {
						evLast = Event.Error;
						goto testEnd;
					}
					if (TestAndLogUiCmdStop(test, evs)) {
						evLast = Event.UiCmdStop;
						goto testEnd;
					}
				} while (evs.Contains(Event.ValvesBusy));
			}

			// The start mass is read as a stable reading, using the test's delay, method, repeat
			// count and spread, while the camera measurements run in the same state. A scale
			// timeout ends the test as RecoverableError.
			UiBridge.Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);
			LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);
			LogProcessDataHeader(processDataLogger, "Start mass");
			State.Create(test.Method + "(" + test.Name + ") : Measuring the start mass").
			  AddOperation(checkUiOp).AddOperations(opsToStart).
			  AddOperations(camsMeasOps).
			  AddOperation(scale.ReadStableMassOp(ref ProcessData.StartMass, test.TimeFlow2Mass,
					test.MassMethod, test.MassRepeats, test.MassSpread)).
			  AddOperation(processDataLoggingOp).
			  EnterState();
			do {
				evs = StateMachine.WaitRunDevsRunOps(false);
				if (evs.Contains(Event.Error)) {
					evLast = Event.Error;
					goto testEnd;
				}
				if (TestAndLogUiCmdStop(test, evs)) {
					evLast = Event.UiCmdStop;
					goto testEnd;
				}
				if (evs.Contains(Event.ScaleTimeout)) {
					UiBridge.Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
					evLast = Event.RecoverableError;
					goto testEnd;
				}
			} while (evs.Contains(Event.ScaleDone) == false && evs.Contains(Event.Next) == false);
			// strtTime and stopTime bracket the two mass readings. Their difference sets the
			// evaporation time.
			strtTime = StateMachine.Time;
			log.WarnFormat("Start mass = {0}kg", ProcessData.StartMass);

			//init water meter tests
			var meterPulseCnts = new int[ProcessData.WMsCount+1];
			// Index 0 holds the master totals and indices 1..WMsCount hold the per-meter totals.
			// The board counts are added after each intermediate run and once after the end mass,
			// so they add up over all runs.
			var meterPulseRefCnts = new int[ProcessData.WMsCount+1];
			var meterTestTimesRef = new double[ProcessData.WMsCount+1];

			meterPulseCnts[0] = 0;
			meterTestTimesRef[0] = 0;
			for (int i = 1; i <= ProcessData.WMsCount; i++) {
				meterPulseRefCnts[i] = 0;
				meterPulseCnts[i] = 0;
				meterTestTimesRef[i] = 0;
			}

			// Counts down the master pulses still to be shared among the remaining runs.
			int pulsesToGo = testPulsesDes;
			// Statistics recording starts here. It is stopped after the last run and again at
			// testEnd.
			ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
			ProcessData.DiverterStart.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);
			ProcessData.DiverterEnd.Start(ProcessData.BatchRslts.Batch.BatchNr, test.Name, repetitionNr);
			// One diverter switch time per run. Slots 0..n-2 are filled after each intermediate
			// delay, and the last slot after the end mass.
			float[] divStartTime = new float[testParams.DivRepetitions];
			float[] divEndTime = new float[testParams.DivRepetitions];
			for (int i = 1; i <= testParams.DivRepetitions; i++) {
				LogProcessDataHeader(processDataLogger, string.Format("Measurement {0}", i));
				foreach (IRegReader regRdr in ProcessData.sensPath.RegisterReaders) {
					if (regRdr is IRegReaderDatastream) {
						(regRdr as IRegReaderDatastream).TestIsGoingToStartSoon(test, repetitionNr);
					}
				}


				int repsRemain = testParams.DivRepetitions - i + 1;
				// The remaining pulses are split with ceiling division, so earlier runs take the
				// remainder. Example: 200 pulses over 3 runs give 67, then 67 (133 over 2), then
				// 66.
				int pulses2Go = (pulsesToGo + repsRemain - 1) / repsRemain;
				pulsesToGo -= pulses2Go;

				UiBridge.Bridge.OnActivity(this, Resources.Strings.Test_in_progress);
				// testTimeMax only drives the countdown shown in the UI; the run itself ends on
				// TestCompleted or Next. Example: TestTime 300 over 3 runs gives 100, shown as 1
				// min 40 sec.
				int testTimeMax = StateMachine.Time + (int)(test.TestTime / testParams.DivRepetitions);
				// Each run is a flying start/stop over pulses2Go master pulses. The diverter start
				// and end recorders are passed in to collect switch data.
				State.Create(test.Method + "(" + test.Name + ") : Perform test").
				  AddOperation(checkUiOp).AddOperations(opsToStart).
				  AddOperations(camsMeasOps).
				  AddOperation(cb.FlyingStartStopTestOp(test, test.QfromM3ph(), test.QtoM3ph(),
					  pulses2Go, true, false, false,
					  0, true,
					  ProcessData.DiverterStart,
					  ProcessData.DiverterEnd)).
				  AddOperation(processDataLoggingOp).
				  EnterState();
				do {
					evs = StateMachine.WaitRunDevsRunOps(false);
					if (evs.Contains(Event.OpArgumentError)) {
						evLast = Event.OpArgumentError;
						goto testEnd;
					}
					if (evs.Contains(Event.Error)) {
						evLast = Event.Error;
						goto testEnd;
					}
					if (TestAndLogUiCmdStop(test, evs)) {
						evLast = Event.UiCmdStop;
						goto testEnd;
					}
					var timeToGo = System.Math.Max(testTimeMax - StateMachine.Time, 0);
					if (timeToGo > 60) {
						UiBridge.Bridge.OnActivity(this, string.Format("{0}. {1} ... {2} {3} {4} {5}",
							i, Resources.Strings.Test_in_progress, timeToGo / 60, "min", timeToGo % 60, Resources.Strings.sec));
					} else {
						UiBridge.Bridge.OnActivity(this, string.Format("{0}. {1} ... {2} s", i, Resources.Strings.Test_in_progress, timeToGo));
					}
					// Every poll refreshes the reference frequency and flow and updates all
					// statistics before reporting progress.
					ProcessData.RefFrequency.Val = cb.RefFrequency;
					ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
					ProcessData.UpdateAllStatistics();
					UiBridge.Bridge.OnTestProgress(this,
						new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.TestRunning));
				} while (evs.Contains(Event.TestCompleted) == false && evs.Contains(Event.Next) == false);
				LogProcessDataHeader(processDataLogger, string.Format("Delay {0}", i));
				// A timer delay of 5 follows every run except the last. The last run's counts and
				// switch times are read after the end mass instead.
				if (i < testParams.DivRepetitions) {
					State.Create(test.Method + "(" + test.Name + ") : Delay " + i).
						AddOperation(checkUiOp).AddOperations(opsToStart).
						AddOperation(new TimerOp(5)).
						AddOperation(processDataLoggingOp).
						EnterState();
					do {
						evs = StateMachine.WaitRunDevsRunOps(false);
						if (evs.Contains(Event.Error)) {
							evLast = Event.Error;
							goto testEnd;
						}
						if (TestAndLogUiCmdStop(test, evs)) {
							evLast = Event.UiCmdStop;
							goto testEnd;
						}
					} while (evs.Contains(Event.TimerExpired) == false);
				
					//water meter pulses
					meterPulseRefCnts[0] += cb.RefPulses;
					// Adds the board counts of the run that just finished to the totals before the
					// next run starts.
					meterTestTimesRef[0] += cb.TestTime;
					for (int j = 1; j <= ProcessData.WMsCount; j++) {
						meterPulseRefCnts[j] += cb.RefPulsesWM(j);
						meterPulseCnts[j] += cb.PulsesWM(j);
						meterTestTimesRef[j] += cb.TestTimeWM(j);
					}

					// Stores this run's switch times, because the next run will overwrite the
					// diverter values.
					divStartTime[i-1] = ProcessData.outPath.Diverter.SwitchTimeStart.Val;
					divEndTime[i-1] = ProcessData.outPath.Diverter.SwitchTimeEnd.Val;
				}
			}
			ProcessData.StopRecordingStatistics();

			//When batch test is done or test is selected for repeat
			if (isLastRepetition && ProcessData.transitionAfter == null) {
				// Runs only on the last repetition when no transition follows. The pump is turned
				// off and the valves go to their defaults before the end mass is read.
				if (ProcessData.inPath.Pump is IPumpFM) {
					(ProcessData.inPath.Pump as IPumpFM).TurnOff();
				}

				State.Create("SequenceBase : Transition : TestEnd - Default action").
				  AddOperation(checkUiOp).AddOperations(opsToStart).
				  AddOperation(cb.SetValvesOp(StateMachine.DefaultValvesOpen, StateMachine.DefaultValvesClose)).
				  EnterState();
				do {
					evs = StateMachine.WaitRunDevsRunOps(false);
					if (evs.Contains(Event.Error)) {
						evLast = Event.Error;
						goto testEnd;
					}
					if (TestAndLogUiCmdStop(evs)) {
						evLast = Event.UiCmdStop;
						goto testEnd;
					}
				} while (evs.Contains(Event.ValvesSet) == false);
			}


			//End mass
			UiBridge.Bridge.OnActivity(this, Resources.Strings.Measuring_the_weight);
			LogProcessDataHeader(processDataLogger, "End mass");
			// The end mass uses TimeStop2Mass as its delay, with the same method, repeats and
			// spread as the start mass.
			State.Create(test.Method + "(" + test.Name + ") : Measuring the end mass").
			  AddOperation(checkUiOp).AddOperations(opsToStart).
			  AddOperation(scale.ReadStableMassOp(ref ProcessData.EndMass, test.TimeStop2Mass,
					test.MassMethod, test.MassRepeats, test.MassSpread)).
			  AddOperation(processDataLoggingOp).
			  EnterState();
			do {
				evs = StateMachine.WaitRunDevsRunOps(false);
				if (evs.Contains(Event.Error)) {
					evLast = Event.Error;
					goto testEnd;
				}
				if (TestAndLogUiCmdStop(test, evs)) {
					evLast = Event.UiCmdStop;
					goto testEnd;
				}
				if (evs.Contains(Event.ScaleTimeout)) {
					UiBridge.Bridge.OnError(this, Resources.Strings.Mass_measurement_timeout);
					evLast = Event.RecoverableError;
					goto testEnd;
				}
			} while (evs.Contains(Event.ScaleDone) == false && evs.Contains(Event.Next) == false);
			stopTime = StateMachine.Time;
			log.WarnFormat("End mass = {0}kg", ProcessData.EndMass);
			ProcessData.TestEndTime = System.DateTime.Now;
			// The last run's switch times are still held by the diverter at this point.
			divStartTime[testParams.DivRepetitions-1] = ProcessData.outPath.Diverter.SwitchTimeStart.Val;
			divEndTime[testParams.DivRepetitions-1] = ProcessData.outPath.Diverter.SwitchTimeEnd.Val; 
			// The switch times are averaged in place. The earlier runs' values are added to the
			// last run's values still held in SwitchTimeStart and SwitchTimeEnd, then divided by
			// DivRepetitions. Example: runs of 0.10, 0.12 and 0.14 give (0.14+0.10+0.12)/3 = 0.12.
			for (int i = 0; i < testParams.DivRepetitions-1; i++) {
				ProcessData.outPath.Diverter.SwitchTimeStart.Val = ProcessData.outPath.Diverter.SwitchTimeStart.Val + divStartTime[i];
				ProcessData.outPath.Diverter.SwitchTimeEnd.Val = ProcessData.outPath.Diverter.SwitchTimeEnd.Val + divEndTime[i];
			}
			ProcessData.outPath.Diverter.SwitchTimeStart.Val = ProcessData.outPath.Diverter.SwitchTimeStart.Val / System.Convert.ToSingle(testParams.DivRepetitions);
			ProcessData.outPath.Diverter.SwitchTimeEnd.Val = ProcessData.outPath.Diverter.SwitchTimeEnd.Val / System.Convert.ToSingle(testParams.DivRepetitions);
			
			// Drains after the test when requested. This loop checks only for Error.
			if (test.DoDrainingAfter) {
				State.Create(test.Method + "(" + test.Name + ") : Open the drain valve").
				  AddOperation(checkUiOp).AddOperation(cb.SetValvesOp(scale.DrainValve, null)).
				  AddOperations(opsToStart).
				  EnterState();
				do {
					evs = StateMachine.WaitRunDevsRunOps(false);
					if (evs.Contains(Event.Error)) {
						evLast = Event.Error;
						goto testEnd;
					}
				} while (evs.Contains(Event.ValvesBusy));
			}

			UiBridge.Bridge.OnActivity(this, Resources.Strings.Test_completed);

			//waterwmeter pulses
			meterPulseRefCnts[0] += cb.RefPulses;
			// Adds the final run's board counts, completing totals that cover every run.
			meterTestTimesRef[0] += cb.TestTime;
			for (int i = 1; i <= ProcessData.WMsCount; i++) {
				meterPulseRefCnts[i] += cb.RefPulsesWM(i);
				meterPulseCnts[i] += cb.PulsesWM(i);
				meterTestTimesRef[i] += cb.TestTimeWM(i);
			}

			var batchRslt = ProcessData.BatchRslts;
			var testRslt = ProcessData.BatchRslts.GetTestRslt(testNameTxt, test.Part);
			bool breakTest2Calc = false;
			// Without a test result entry, all calculations are skipped, but progress and the CSV
			// line are still emitted.
			if (testRslt != null) {
				Results.Utils.GetCounterStates(testRslt, Program.LocalSettings.Counters);
				UpdateTempPressDensAmb(testRslt);
				testRslt.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
				testRslt.StartTime = ProcessData.TestStartTime;
				testRslt.EndTime = ProcessData.TestEndTime;
				testRslt.FlowSetTime = flowTime2;
				testRslt.TestTime = meterTestTimesRef[0];
				testRslt.PulsesMaster = System.Convert.ToDouble(meterPulseRefCnts[0]);
				testRslt.MassStartRaw = ProcessData.StartMass.Val;
				testRslt.MassEndRaw = ProcessData.EndMass.Val;
				testRslt.TimeBtwnMassMsrmnts = stopTime - strtTime;
				testRslt.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
				testRslt.VolumeMaster = ProcessData.outPath.FlowMeter.LtrPerPulse * testRslt.PulsesMaster;
				// flowMt uses the same 3600/1000 factor as Flow below. Example: a master volume of
				// 100 over a TestTime of 120 gives 3.6 × 100 / 120 = 3.0.
				double flowMt = 3.6 * testRslt.VolumeMaster / testRslt.TestTime;
				testRslt.MassStart = Config.Entities.MeasurementCorrection.CorrectedValue(testRslt.MassStartRaw, scale.Corrections);
				testRslt.MassEnd = Config.Entities.MeasurementCorrection.CorrectedValue(testRslt.MassEndRaw, scale.Corrections);
				// Evaporated mass is the time between the mass readings times the scale's
				// evaporation rate at the mean diverter temperature.
				testRslt.MassOfEvapWater = testRslt.TimeBtwnMassMsrmnts * ProcessData.outPath.Scale.EvaporationRate(testRslt.TempDivMean);
				// tara is the net collected mass: the corrected mass gain plus the water that
				// evaporated meanwhile.
				double tara = testRslt.MassEnd - testRslt.MassStart + testRslt.MassOfEvapWater;
				testRslt.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flowMt, testRslt.TempDownMean);
				// Converts the net mass to volume with the buoyancy factor and line density.
				// Example: tara 100, Buoyancy 1.001 and DensityLine 998 give 1000 × 1.001 × 100 /
				// 998 ≈ 100.30.
				testRslt.VolumeCTV = (1000 * testRslt.Batch.Buoyancy * tara) / testRslt.DensityLine;
				// Each run adds one diverter time correction, hence the multiplication by
				// DivRepetitions. The volume is then scaled to the corrected time. Example:
				// TestTime 100, correction 0.05 and 3 runs give 0.15, and VolumeCTV × 100.15 /
				// 100.
				if (ProcessData.outPath.Diverter != null && testRslt.TestTime > float.Epsilon) {
					testRslt.TestTimeCorrection = testParams.DivRepetitions * ProcessData.outPath.Diverter.TestTimeCorrection(flowMt);

					testRslt.VolumeCTV *= (testRslt.TestTime + testRslt.TestTimeCorrection);
					testRslt.VolumeCTV /= testRslt.TestTime;
				}
				testRslt.Flow = 3.6 * testRslt.VolumeCTV / testRslt.TestTime;  // 3600/1000
				testRslt.ErrorMaster = Common.Formulas.ErrorFromVolumes(testRslt.VolumeMaster, testRslt.VolumeCTV);
				// Rescales the master constant so that the master pulses reproduce VolumeCTV. A
				// zero master volume falls back to the corrected constant instead of dividing by
				// zero. Example: ConstMasterRaw 0.5, VolumeMaster 100 and VolumeCTV 101 give
				// 0.505.
				testRslt.ConstMaster =  testRslt.VolumeMaster == 0 ? testRslt.ConstMasterCorr : testRslt.ConstMasterRaw * testRslt.VolumeCTV / testRslt.VolumeMaster;
				// The reference flow statistics are rescaled by ConstMaster / ConstMasterRaw.
				// Example: a ratio of 1.01 turns an average of 3.0 into 3.03.
				testRslt.FlowMean = System.Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Average / testRslt.ConstMasterRaw);
				testRslt.FlowStart = System.Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.First / testRslt.ConstMasterRaw);
				testRslt.FlowEnd = System.Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Last / testRslt.ConstMasterRaw);
				testRslt.FlowMin = System.Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Min / testRslt.ConstMasterRaw);
				testRslt.FlowMax = System.Convert.ToSingle(testRslt.ConstMaster * ProcessData.RefFlowStat.Max / testRslt.ConstMasterRaw);
				testRslt.DiverterStart = ProcessData.outPath.Diverter.SwitchTimeStart.Val;
				// Only the averaged start and end times are kept. The percentile fields are
				// zeroed.
				testRslt.DivStart10 = 0;
				testRslt.DivStart50 = 0;
				testRslt.DivStart90 = 0;
				testRslt.DiverterEnd = ProcessData.outPath.Diverter.SwitchTimeEnd.Val;
				testRslt.DivEnd90 = 0;
				testRslt.DivEnd50 = 0;
				testRslt.DivEnd10 = 0;
				log.DebugFormat("Diverter switch time [s]: Start: {0}ms ({1} {2} {3}) End: {4}ms ({5} {6} {7})",
					(testRslt.DiverterStart*1000).ToString("F0"), testRslt.DivStart10, testRslt.DivStart50, testRslt.DivStart90,
					(testRslt.DiverterEnd*1000).ToString("F0"), testRslt.DivEnd90, testRslt.DivEnd50, testRslt.DivEnd10);

				// The comparator also returns the info flags and whether the test sequence should
				// stop. Without a comparator, ErrorFlags is 0 and both outputs keep their
				// defaults.
				long infoFlags = 0;
				testRslt.ErrorFlags = (ProcessData.ErrorFlagsComp != null) ?
					ProcessData.ErrorFlagsComp.GetErrorFlags(testRslt, true, false,
					testRslt.DiverterStart, testRslt.DiverterEnd, out infoFlags, out breakTest2Calc)
					: 0;
				testRslt.InfoFlags = infoFlags;

				// Only meter positions whose part number fits the test get a result. The reference
				// depends on the reader type: datastream and camera readers scale the test volume
				// and master pulses to their own time window, while pulse readers use the counts
				// summed over all runs.
				for (int i = 0; i < batchRslt.WMPositionsCount; i++) {
					if (test.IsPartCompatible(Utils.PartNr(i + 1, batchRslt.Batch.Compound))) {
						var meterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testNameTxt, i, Common.CompoundMeterId.None);
						var wpos = ProcessData.sensPath.RegisterReaders[i];
						var wDatastrPos = wpos as IRegReaderDatastream;
						var wIperlHead = wpos as MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.IperlHead;
						var wIperlCamera = wpos as IRegReaderLiveCamera;
						if (meterTestRslt != null && wpos != null) {
							meterTestRslt.RegReaderType = (int)wpos.RegisterReaderType;
							meterTestRslt.PulsesPerLiter = wpos.PulsesPerLtr;
							meterTestRslt.PulsesMeter = System.Convert.ToDouble(wpos.WMPulses);
							if (wDatastrPos != null) {
								meterTestRslt.TimestampStart = wDatastrPos.TimestampSecStart;
								// A datastream without samples is given the whole test time as its
								// window.
								meterTestRslt.TimestampEnd = wDatastrPos.NoSamples ?
									wDatastrPos.TimestampSecStart + testRslt.TestTime : wDatastrPos.TimestampSecEnd;
								meterTestRslt.TestTime = meterTestRslt.TimestampEnd - meterTestRslt.TimestampStart;
								meterTestRslt.VolumeStart = wDatastrPos.VolumeLtrStart;
								meterTestRslt.VolumeEnd = wDatastrPos.VolumeLtrEnd;
								meterTestRslt.VolumeMeter = System.Math.Abs(wDatastrPos.VolumeLtrEnd - wDatastrPos.VolumeLtrStart);
								// Example: a meter window of 50 in a TestTime of 100 gives half of
								// VolumeCTV and half of the master pulses.
								meterTestRslt.VolumeRef = testRslt.VolumeCTV * meterTestRslt.TestTime / testRslt.TestTime;
								meterTestRslt.PulsesMaster = testRslt.PulsesMaster * meterTestRslt.TestTime / testRslt.TestTime;
								if (wIperlHead != null) {
									// The head's nonzero code is OR-ed in only when the meter's
									// code has neither bit of mask 0x03000000 set.
									if (wIperlHead.ResultCode != 0 && (meterTestRslt.WaterMeter.ResultCode & 0x03000000) == 0) {
										meterTestRslt.WaterMeter.ResultCode |= wIperlHead.ResultCode;
									}
									// The head keeps its previous result as well as this one.
									wIperlHead.LastTestResult2 = wIperlHead.LastTestResult;
									wIperlHead.LastTestResult = meterTestRslt;
								}
							} else if (wIperlCamera != null) {
								meterTestRslt.TimestampStart = wIperlCamera.TimestampStart;
								meterTestRslt.TimestampEnd = wIperlCamera.TimestampEnd;
								meterTestRslt.VolumeStart = wIperlCamera.VolumeStart;
								meterTestRslt.VolumeEnd = wIperlCamera.VolumeEnd;
								meterTestRslt.VolumeMeter = wIperlCamera.VolumeEnd - wIperlCamera.VolumeStart;
								// A camera that saw no volume change is given the whole test
								// window and reference, instead of a zero-length window.
								if (meterTestRslt.VolumeMeter != 0) {
									meterTestRslt.TestTime = wIperlCamera.TimestampEnd - wIperlCamera.TimestampStart;
									meterTestRslt.VolumeRef = testRslt.VolumeCTV * meterTestRslt.TestTime / testRslt.TestTime;
									meterTestRslt.PulsesMaster = testRslt.PulsesMaster * meterTestRslt.TestTime / testRslt.TestTime;
								} else {
									meterTestRslt.TestTime = testRslt.TestTime;
									meterTestRslt.VolumeRef = testRslt.VolumeCTV;
									meterTestRslt.PulsesMaster = testRslt.PulsesMaster;
								}
							} else {
								// The pulse totals are read at i+1 because index 0 of these arrays
								// holds the master.
								meterTestRslt.PulsesMaster = System.Convert.ToDouble(meterPulseRefCnts[i+1]);
								
								meterTestRslt.VolumeMeter = meterPulseCnts[i+1] * wpos.LtrsPerPulse;
								meterTestRslt.VolumeStart = 0;
								meterTestRslt.VolumeEnd = meterTestRslt.VolumeMeter;
								// With at least one meter pulse, the meter's own reference time
								// and pulses × ConstMaster are used. Otherwise the overall test
								// time and VolumeCTV are used.
								if (wpos.WMPulses >= 1) {
									meterTestRslt.TestTime = meterTestTimesRef[i+1];
									meterTestRslt.VolumeRef = meterTestRslt.PulsesMaster * testRslt.ConstMaster;
								} else {
									meterTestRslt.TestTime = meterTestTimesRef[0];
									meterTestRslt.VolumeRef = testRslt.VolumeCTV;
								}
							}
							meterTestRslt.Error = Common.Formulas.ErrorFromVolumes(meterTestRslt.VolumeMeter, meterTestRslt.VolumeRef);
							// To pass, the error must lie within the limits narrowed by the
							// uncertainty on both sides, and the test must have no error flags.
							// Example: limits −2..+2 and uncertainty 0.3 accept −1.7..+1.7.
							meterTestRslt.Passed = meterTestRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty &&
								meterTestRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty &&
								testRslt.ErrorFlags == 0;
							meterTestRslt.TestDone = true;
							testRslt.TestDone = true;
						}
					}
				}

				// Records the devices used. When no bench info is present, the id defaults to 1
				// and the name to "testbench".
				testRslt.Components = Results.Entities.Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
					new Results.Entities.Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1, ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench",
						ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : string.Empty,
						ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : string.Empty,
						scale != null ? scale.Name : string.Empty,
						ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : string.Empty,
						ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : string.Empty
						));


				// Each enabled water meter's flags are recomputed from all of its test results, so
				// earlier tests count too.
				if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null) {
					for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++) {
						if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null && !ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled) {
							long infoFlgs;
							ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out infoFlgs);
							ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = infoFlgs;
						}
					}
				}
				UiBridge.Bridge.OnTestCompleted(this, new UiBridge.TestCompletedEventArgs(testNameTxt, testRslt));
			}
			UiBridge.Bridge.OnTestProgress(this,
				new UiBridge.TestProgressEventArgs(test, repetitionNr, Common.Progress.TestResults));
			allResults.Info(TestResult2CsvLine(testNameTxt, test.Part));

			// An error-flag stop overrides Done, so testEnd stops the board.
			if (breakTest2Calc) {
				evLast = Event.ErrorFlagsStop;
			}
		// Every abort jumps here. Statistics are stopped again, and the board is stopped on the
		// last repetition or any failure event. A Done that is not the last repetition leaves the
		// board running for the next repetition.
		testEnd:
			ProcessData.StopRecordingStatistics();
			if (isLastRepetition || evLast == Event.UiCmdStop || evLast == Event.OpArgumentError ||
				evLast == Event.RecoverableError || evLast == Event.ErrorFlagsStop || 
				evLast == Event.Error || evLast == Event.ConfigurationError) {
				cb.StopAll(false);
			}

			return new System.Collections.Generic.List<Event> { evLast };
		} 
		#endregion
	}
}
