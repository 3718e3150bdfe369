/*
 * Runs one repetition of an adjustment test on a bench driven by a UniCB control board. The
 * sequence moves through a chain of states built with State.Create: read process data, start the
 * pump, wait, open the stop backflow valve, wait, set the flow, and wait for the water
 * temperature. It then shows a water meter errors form and runs a flying start-stop measurement.
 * Results for the test and for each meter go into the shared ProcessData batch results. The local
 * theEvent stays Done until a phase fails or the user stops, and every later phase is skipped from
 * that point. TestMethod exposes the sequence as a component, and Factory builds it and its
 * name-only configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using Config.Entities;
using Common;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;
using MELSAVIA.Resources;
using Results;
using Results.Entities;
using log4net;


namespace MELSAVIA.Rig.TestMethods.Adjustment
{
	#region  Adjustment sequence

	public class AdjustmentSeq : SequenceBase
	{
		static readonly ILog log = LogManager.GetLogger(typeof(AdjustmentSeq));

		/// <summary>
		/// Errors form shown on the main window thread. While it implements IHasCompleted and is
		/// not yet completed, the measurement loop in Execute runs again, and Execute sets it to
		/// null before returning.
		/// </summary>
		Form modelessDlg = null;

		/// <summary>
		/// Checks run in order and the first failure wins, with the test name as prefix. For a test
		/// named T1 on a non-UniCB board, message becomes "T1: " plus the unsupported-method text,
		/// and the flow meter is never checked. On success message is empty.
		/// </summary>
		public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
		{
			if (!(StateMachine.ControlBoardMain is UniCB))
			{
				message = string.Format("{0}: {1}", test.Name, Resources.Strings.Test_bench_does_not_suport_selected_test_method);
				return false;
			}
			if (devices.FlowMeter == null)
			{
				message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_flow_meter);
				return false;
			}
			if (devices.RegValve == null)
			{
				message = string.Format("{0}: {1}", test.Name, Resources.Strings.Missing_a_regulation_valve);
				return false;
			}
			message = string.Empty;
			return true;
		}

		
		/// <summary>
		/// Lets OpenWMErrorsForm be passed to Control.Invoke, so the form is created on the thread
		/// that owns the main window.
		/// </summary>
		delegate void ErrorsFormDlgt(AdjustmentSeq myRef, IList<IWaterMeter> waterMeters);

		/// <summary>
		/// Picks the form size from ProcessData.WMsCount: above 24 gives the 48 variant, 13 to 24
		/// the 24 variant, 7 to 12 the 12 variant, and 6 or fewer the base form. With 10 meters
		/// WMErrorsForm12 is used. Show is modeless, so the Invoke call returns while the form
		/// stays open.
		/// </summary>
		void OpenWMErrorsForm(AdjustmentSeq myRef, IList<IWaterMeter> waterMeters)
		{
			if (ProcessData.WMsCount > 24)
			{
				myRef.modelessDlg = new WMErrorsForm48(waterMeters);
			}
			else if (ProcessData.WMsCount > 12)
			{
				myRef.modelessDlg = new WMErrorsForm24(waterMeters);
			}
			else if (ProcessData.WMsCount > 6)
			{
				myRef.modelessDlg = new WMErrorsForm12(waterMeters);
			}
			else
			{
				myRef.modelessDlg = new WMErrorsForm(waterMeters);
			}
			modelessDlg.Show();
		}

		#region  OnlyStartAdjustment

		
		/// <summary>
		/// Every phase below is guarded by theEvent == Event.Done, so the first failing phase
		/// decides the single event in the returned list. The board is stopped at the end on the
		/// last repetition or on any failure event.
		/// </summary>
		public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, DebugMode mode)
		{

			Event theEvent = Event.Done;
			UniCB cb = StateMachine.ControlBoardMain as UniCB;

			// Filled by ErrorFlagsComp.GetErrorFlags during reporting. When true, the final event
			// becomes ErrorFlagsStop, which also triggers StopAll.
			bool errorFlagsStop = false;

			#region   Check flow meter temperature range

			IFlowMeterSingle usedFM = ProcessData.outPath.FlowMeter as IFlowMeterSingle;
			// A flow meter that is not IFlowMeterSingle gives range 0 and passes. A result of -1
			// means the meter's temperature range does not fit TempLimLo..TempLimHi, and the
			// method returns before any device is started.
			int fmTempRange = (usedFM == null) ? 0 : usedFM.GetRange(test.TempLimLo, test.TempLimHi);
			if (fmTempRange == -1)
			{
				Bridge.OnError(this, Resources.Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
				return new List<Event>(new Event[] { Event.ConfigurationError });
			}
			#endregion

			#region  Initialize operations

			checkUiOp = new CheckUIOp(true);
			
			processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, false);

			if (cb != null)
			{
				// One slot per pulse input position 1 to 8. A reader at Position 3 writes
				// filterCfg[2]. Positions outside 1..8 are ignored, and slots with no pulse reader
				// stay 0.
				int[] filterCfg = new int[8];
				if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
				{
					foreach (IRegReader reader in ProcessData.sensPath.RegisterReaders)
					{
						if (reader is IRegReaderPulses)
						{
							var rdrPulses = reader as IRegReaderPulses;
							
							if (	1 <=  rdrPulses.Position && rdrPulses.Position <= 8)
							{
								filterCfg[rdrPulses.Position - 1] = rdrPulses.Filter;
							}
						}
					}
				}
				// Sends the input filters, the output path PID coefficients and the test's
				// short-pulse setting to the board before any flow is set.
				cb.SetFiltersPidShortPulses(filterCfg,ProcessData.outPath.PidCoef, test.ShortPulses);
			}
			#endregion

			#region  Prepare periodically reading of general values for all repetitions

			// These read operations are added to every state below, so the ProcessData
			// temperature, pressure and electric fields keep refreshing through all phases. Each
			// op receives the target field by ref.
			IList<IOperation> generalOps = new List<IOperation>();
			if (ProcessData.benchPath.TempMtrUp != null)
			{
				generalOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
			}

			if (ProcessData.benchPath.TempMtrDown != null)
			{
				generalOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
			}

			if (ProcessData.outPath.TempMtrDiv != null)
			{
				generalOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
			}

			if (ProcessData.benchPath.PressMtrUp != null)
			{
				generalOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
			}

			if (ProcessData.benchPath.PressMtrDown != null)
			{
				generalOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
			}

			if (ProcessData.benchPath.PressMtrDelta != null)
			{
				generalOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
			}

			if (ProcessData.benchPath.ElectricMtrUp != null)
			{
				generalOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));
			}

			if (ProcessData.benchPath.ElectricMtrDown != null)
			{
				generalOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
			}

			if (ProcessData.benchPath.ElectricMtrDelta != null)
			{
				generalOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));
			}

			//hot water temperatures
			if (ProcessData.heatMetersPath != null)
			{
				// The four reference temperature readings are added only when a heat meters path
				// exists.
				generalOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
			}
			if (ProcessData.heatMetersPath != null)
			{
				generalOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
			}
			//cold water temperatures
			if (ProcessData.heatMetersPath != null)
			{
				generalOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
			}
			if (ProcessData.heatMetersPath != null)
			{
				generalOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
			}
			#endregion


			#region  Test and report selection
			Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

			// This composed name keys the result record, the per-meter results, the CSV line and
			// the completion events for this repetition.
			string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);

			State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name))
				.AddOperation(checkUiOp).AddOperations(generalOps).EnterState();

			IList<Event> retVal;
			// Each WaitRunDevsRunOps call returns the events of one cycle. Error and user stop are
			// checked first, and the loop ends normally once no operation reports Busy.
			while (true)
			{
				retVal = StateMachine.WaitRunDevsRunOps(false);
				if (retVal.Contains(Event.Error))
				{
					theEvent = Event.Error;
					break;
				}
				if (TestAndLogUiCmdStop(test, retVal))
				{
					theEvent = Event.UiCmdStop;
					break;
				}
				if (!retVal.Contains(Event.Busy))
				{
					break;
				}
			}

			int tStart = 0;
			if (theEvent == Event.Done)
			{
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Test_2));
				ProcessData.TestStartTime = DateTime.Now;

				// Start of the timed part of the test, in StateMachine time units. tFlowSet is
				// measured from this point.
				tStart = StateMachine.Time;
			}
			#endregion

			#region  Starting the pump
			if (theEvent == Event.Done)
			{
				Bridge.OnActivity(this, Strings.Starting_the_pump);

				// Only IPumpFM pumps receive the test's pump power. The valve operation for the
				// pump is added only when a pump exists, otherwise a null operation is passed.
				if (ProcessData.inPath.Pump is IPumpFM)
				{
					(ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
				}

				State.Create(string.Format("{0}({1}) : Starting the pump", test.Method, test.Name)).AddOperation(checkUiOp)
					.AddOperations(generalOps)
					.AddOperation((ProcessData.inPath.Pump != null) ? cb.SetValvesOp(ProcessData.inPath.Pump, null) : null)
					.EnterState();
				while (true)
				{
					retVal = StateMachine.WaitRunDevsRunOps(false);
					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Test_2));
					if (TestAndLogUiCmdStop(test, retVal))
					{
						theEvent = Event.UiCmdStop;
						break;
					}
					if (retVal.Contains(Event.Error))
					{
						theEvent = Event.Error;
						break;
					}

					// The pump phase ends once the valves no longer report ValvesBusy.
					if (!retVal.Contains(Event.ValvesBusy))
					{
						break;
					}
				}
			}
			#endregion

			#region Waiting after pump starts
			// Skipped when TimePump2StartV is 0 or less. The loop ends only on user stop or
			// TimerExpired.
			if (theEvent == Event.Done && test.TimePump2StartV > 0)
			{
				State.Create(string.Format("{0}({1}) : Waiting after the pump started", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(generalOps)
					.AddOperation(new TimerOp(test.TimePump2StartV)).EnterState();
				while (true)
				{
					retVal = StateMachine.WaitRunDevsRunOps(false);
					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Test_2));
					if (TestAndLogUiCmdStop(test, retVal))
					{
						theEvent = Event.UiCmdStop;
						break;
					}

					if (retVal.Contains(Event.TimerExpired))
					{
						break;
					}
				}
			}
			#endregion

			#region   Open stop do Backflow valves
			if (theEvent == Event.Done && ProcessData.benchPath.StopBFValve != null)
			{
				// The main control board is used through IValveControl here, and the phase ends
				// when ValvesSet is reported.
				State.Create(string.Format("{0}({1}) : Opening the stop backflow valve", test.Method, test.Name)).AddOperation(checkUiOp)
					.AddOperations(generalOps).AddOperation(((IValveControl)StateMachine.ControlBoardMain).SetValvesOp(ProcessData.benchPath.StopBFValve, null)).EnterState();
				while (true)
				{
					retVal = StateMachine.WaitRunDevsRunOps(false);
					if (TestAndLogUiCmdStop(test, retVal))
					{
						theEvent = Event.UiCmdStop;
						break;
					}
					if (retVal.Contains(Event.Error))
					{
						theEvent = Event.Error;
						break;
					}
					if (retVal.Contains(Event.ValvesSet))
					{
						break;
					}
				}
			}
			#endregion

			#region  Wait before flow setting
			if (theEvent == Event.Done && test.TimeBeforeFlow > 0)
			{
				State.Create(string.Format("{0}({1}) : Waiting before flow setting process starts",test.Method,test.Name))
					.AddOperation(checkUiOp).AddOperations(generalOps).AddOperation(new TimerOp(test.TimeBeforeFlow))
					.EnterState();
				while (true)
				{
					retVal = StateMachine.WaitRunDevsRunOps(false);
					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Test_2));
					if (TestAndLogUiCmdStop(test, retVal))
					{
						theEvent = Event.UiCmdStop;
						break;
					}

					if (retVal.Contains(Event.TimerExpired))
					{
						break;
					}
				}
			}
			#endregion

			int tFlowSet = 0;

			#region  Flow adjustment
			if (theEvent == Event.Done)
			{
				Bridge.OnActivity(this, Strings.Setting_the_flow);
				// The target flow range is taken from the test in m3/h and uses
				// ProcessData.RefFlow as feedback.
				State.Create(string.Format("{0}({1}) : Setting the flow",test.Method,test.Name))
					.AddOperation(checkUiOp).AddOperations(generalOps).AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300))
					.EnterState();
				while (true)
				{
					retVal = StateMachine.WaitRunDevsRunOps(false);
					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Test_2));
					if (retVal.Contains(Event.OpArgumentError))
					{
						theEvent = Event.OpArgumentError;
						break;
					}
					if (TestAndLogUiCmdStop(test, retVal))
					{
						theEvent = Event.UiCmdStop;
						break;
					}

					// A regulation valve timeout reports a flow adjustment error and yields
					// RecoverableError, which skips measuring and stops the board.
					if (retVal.Contains(Event.RegulValveTimeOut))
					{
						Bridge.OnError(this, Strings.Flow_adjustment_failed);
						theEvent = Event.RecoverableError;
						break;
					}

					if (retVal.Contains(Event.Next) || retVal.Contains(Event.FlowReached))
					{
						// Flow setting time counts from tStart, so it also includes the pump,
						// valve and waiting phases before it.
						tFlowSet = StateMachine.Time - tStart;
						break;
					}
				}
			}
			#endregion

			#region  Wait until the water temperature is within limits
			// Runs only when the test names a temperature control and both bench temperature
			// meters exist.
			if (theEvent == Event.Done && !String.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
			{
				Bridge.OnActivity(this, Strings.Setting_temperature);
				State.Create(string.Format("{0}({1}) : Wait until the water temperature is within limits", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(generalOps).EnterState();
				while (true)
				{
					retVal = StateMachine.WaitRunDevsRunOps(false);
					if (TestAndLogUiCmdStop(test, retVal))
					{
						theEvent = Event.UiCmdStop;
						break;
					}

					if (retVal.Contains(Event.Next))
					{
						break;
					}

					// Both readings must lie inside the inclusive limits. With limits 15..25,
					// TempUp 20 and TempDown 26 keep the loop waiting. A Next event skips the
					// wait.
					if (test.TempLimLo <= ProcessData.TempUp.Val  &&
						ProcessData.TempUp.Val <= test.TempLimHi  &&
						test.TempLimLo <= ProcessData.TempDown.Val &&
						ProcessData.TempDown.Val <= test.TempLimHi)
					{
						break;
					}
				}
			}
			#endregion

			if (theEvent == Event.Done)
			{
				#region   State and WM errors
				// Invoke blocks until OpenWMErrorsForm has run on the UI thread, so modelessDlg is
				// set before the loop starts.
				Program.MainWnd.Invoke(new ErrorsFormDlgt(this.OpenWMErrorsForm), new object[] { this, WaterMeters });
				#endregion


				// One pass per measurement. The pass repeats while the errors form is still open
				// and not completed.
				while (true)
				{
					bool aborted = false;

					#region  Get wired and cameras
					// Only detected live-camera readers are used. Cameras are deduplicated so each
					// one has its reading areas cleared once before every reader registers its own
					// area.
					IList<IRegReaderLiveCamera> liveCameraRegRdrs = new List<IRegReaderLiveCamera>();
					foreach (IRegReader rr in ProcessData.sensPath.RegisterReaders)
					{
						IRegReaderLiveCamera lcr = rr as IRegReaderLiveCamera;
						if (lcr != null && lcr.Detected) { liveCameraRegRdrs.Add(lcr);}
					}
					IList<ICamera> diffCameras = new List<ICamera>();
					//clear reading areas
					foreach (IRegReaderLiveCamera lcr in liveCameraRegRdrs)
					{
						if (lcr.Camera != null && !diffCameras.Contains(lcr.Camera))
						{
							lcr.Camera.ClearRoiParams();
							diffCameras.Add(lcr.Camera);
						}
					}

					//populate reading areas
					foreach (IRegReaderLiveCamera lcr in liveCameraRegRdrs)
					{
						lcr.RegisterRoiToCamera();
					}
					#endregion

					#region Prepare live preview operatiions (CAMERA)
					// One measurement operation per distinct camera, which runs alongside the test
					// operation for live preview.
					IList<IOperation> cameraOps = new List<IOperation>();
					foreach (ICamera dc in diffCameras)
					{
						cameraOps.Add(dc.MeasurementOp());
					}
					#endregion

					Bridge.OnActivity(this, Strings.Test_in_progress);
					// Full emulation only waits on a 5-unit timer, and no statistics, results or
					// CSV data are produced in this branch.
					if (mode == DebugMode.FullEmulation)
					{
						State.Create(string.Format("{0}({1}) : Simulating the test", test.Method, test.Name)).AddOperation(checkUiOp)
							.AddOperations(generalOps)
							.AddOperation(new TimerOp(5)).EnterState();
						while (true)
						{
							retVal = StateMachine.WaitRunDevsRunOps(false);
							if (retVal.Contains(Event.Error))
							{
								theEvent = Event.Error;
								aborted = true;
								break;
							}
							if (TestAndLogUiCmdStop(test, retVal))
							{
								theEvent = Event.UiCmdStop;
								aborted = true;
								break;
							}
							if (retVal.Contains(Event.TimerExpired)) { break; }
						}
					}
					else
					{
						// Target reference pulses for the test volume. For example, 100 L at 0.01
						// L per pulse gives 10000. Math.Round rounds a midpoint to the even value.
						int pulsesAimed = Convert.ToInt32(Math.Round(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse));
						// Statistics started here are updated every cycle by UpdateAllStatistics
						// and stopped once the test completes without an abort.
						ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);

						State.Create(string.Format("{0}({1}) : FlyingStartStopTestOp is running",test.Method,test.Name))
							.AddOperation(checkUiOp).AddOperations(generalOps).AddOperations(cameraOps)
							.AddOperation(cb.FlyingStartStopTestOp(test, test.QfromM3ph(), test.QtoM3ph(), pulsesAimed, false, false, false, 0, false, null, null))
							.EnterState();
						while (true)
						{
							retVal = StateMachine.WaitRunDevsRunOps(false);
							if (retVal.Contains(Event.OpArgumentError))
							{
								theEvent = Event.OpArgumentError;
								aborted = true;
								break;
							}
							if (retVal.Contains(Event.Error))
							{
								theEvent = Event.Error;
								aborted = true;
								break;
							}
							if (TestAndLogUiCmdStop(test, retVal))
							{
								theEvent = Event.UiCmdStop;
								aborted = true;
								break;
							}

							// Each cycle copies the board's reference frequency and a fresh flow
							// meter reading into ProcessData before the statistics and progress
							// update.
							ProcessData.RefFrequency.Val = cb.RefFrequency;
							
							ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();
							ProcessData.UpdateAllStatistics(); 
							Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Test_5));

							if (retVal.Contains(Event.TestCompleted) || retVal.Contains(Event.Next))
							{
								break;
							}
						}

						if (!aborted)
						{
							ProcessData.StopRecordingStatistics();
							Bridge.OnActivity(this, Strings.Adjustment_in_progress);


							ProcessData.TestEndTime = DateTime.Now;


							// A Stop from this wait aborts the pass, and no result is recorded.
							if (WaitBeginFormClosed() == UIFlowControl.Stop)
							{
								theEvent = Event.UiCmdStop;
								aborted = true;
							}
							else
							{
								#region  Reporting
								// A null result record means nothing is reported for this
								// repetition, though the pass still continues to the UI and CSV
								// steps.
								TestRslt newTest = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
								if (newTest != null)
								{
									Results.Utils.GetCounterStates(newTest, Program.LocalSettings.Counters);

									UpdateTempPressDensAmb(newTest);

									newTest.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
									newTest.StartTime = ProcessData.TestStartTime;
									newTest.EndTime = ProcessData.TestEndTime;
									newTest.FlowSetTime = tFlowSet;
									newTest.TestTime = cb.TestTime;

									newTest.PulsesMaster = Convert.ToDouble(cb.RefPulses);

									// No scale or diverter takes part in this method, so the mass
									// and diverter fields are written as 0.
									newTest.MassStartRaw = 0.0;
									newTest.MassStart = 0.0;
									newTest.MassEndRaw = 0.0;
									newTest.MassEnd = 0.0;
									newTest.MassOfEvapWater = 0.0;
									newTest.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;

									// Raw master volume is liters per pulse times the board's
									// reference pulse count.
									newTest.VolumeMaster = newTest.ConstMasterRaw * newTest.PulsesMaster;

									// Raw flow is 3.6 times volume over test time. For example, 50
									// over 100 gives 1.8. The flow meter then corrects the
									// constant using this flow and the mean downstream
									// temperature.
									double flowReadRaw = 3.6 * newTest.VolumeMaster / newTest.TestTime;
									newTest.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flowReadRaw, newTest.TempDownMean);
									newTest.ConstMaster = newTest.ConstMasterCorr;
									// Volume and flow are recomputed with the corrected constant,
									// which becomes ConstMaster.
									newTest.VolumeCTV = newTest.ConstMasterCorr * newTest.PulsesMaster;
									newTest.Flow = 3.6 * newTest.VolumeCTV / newTest.TestTime;
									newTest.ErrorMaster = 0.0;
									// The reference flow statistics are scaled by the ratio
									// ConstMaster / ConstMasterRaw. With a ratio of 1.002 and an
									// average of 2.0, FlowMean is 2.004.
									newTest.FlowMean = Convert.ToSingle(newTest.ConstMaster * ProcessData.RefFlowStat.Average / newTest.ConstMasterRaw);
									newTest.FlowStart = Convert.ToSingle(newTest.ConstMaster * ProcessData.RefFlowStat.First / newTest.ConstMasterRaw);
									newTest.FlowEnd = Convert.ToSingle(newTest.ConstMaster * ProcessData.RefFlowStat.Last / newTest.ConstMasterRaw);
									newTest.FlowMin = Convert.ToSingle(newTest.ConstMaster * ProcessData.RefFlowStat.Min / newTest.ConstMasterRaw);
									newTest.FlowMax = Convert.ToSingle(newTest.ConstMaster * ProcessData.RefFlowStat.Max / newTest.ConstMasterRaw);
									newTest.DiverterStart = 0.0f;
									newTest.DiverterEnd = 0.0f;

									long tempInfoFlags = 0;

									// Without a flag computer the flags are 0 and both the info
									// flags and errorFlagsStop stay false or 0.
									newTest.ErrorFlags = (ProcessData.ErrorFlagsComp == null) 
														? 0 
														: ProcessData.ErrorFlagsComp.GetErrorFlags(newTest,false,false,0,0,out tempInfoFlags, out errorFlagsStop);

									newTest.InfoFlags = tempInfoFlags;

									// Position i pairs with part number i+1 and register reader i.
									// Only positions compatible with the test's part get a meter
									// result.
									for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
									{
										if (test.IsPartCompatible(Utils.PartNr(i+1, ProcessData.BatchRslts.Batch.Compound)))
										{
											MeterTestRslt meter = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.Unspecified);
											IRegReader reader = ProcessData.sensPath.RegisterReaders[i];
											if (meter != null && reader != null)
											{
												meter.RegReaderType = (int)reader.RegisterReaderType;

												meter.PulsesPerLiter = reader.PulsesPerLtr;
												meter.PulsesMeter = Convert.ToDouble(reader.WMPulses);
												meter.PulsesMaster = Convert.ToDouble(reader.WMRefPulses);

												meter.VolumeStart = 0.0;
												meter.VolumeEnd = 0.0;
												// Meter volume comes from the meter's own pulses,
												// and reference volume comes from the reference
												// pulses seen by that reader times the corrected
												// master constant.
												meter.VolumeMeter = meter.PulsesMeter * reader.LtrsPerPulse;
												meter.VolumeRef = meter.PulsesMaster * newTest.ConstMaster;
												meter.TestTime = newTest.TestTime;

												meter.Error = Common.Formulas.ErrorFromVolumes(meter.VolumeMeter, meter.VolumeRef);
												// The pass window is the error limits narrowed by
												// the uncertainty on both sides. With limits -2..+2
												// and uncertainty 0.3, errors from -1.7 to 1.7 pass.
												meter.Passed = (meter.Error >= test.GetErrLimLo(newTest.VolumeCTV, newTest.TestTime) + test.Uncertainty)
																 && (meter.Error <= test.GetErrLimHi(newTest.VolumeCTV, newTest.TestTime) - test.Uncertainty);

												meter.TestDone = true;
												newTest.TestDone = true;
											}
										}
									}

									// Records the devices used. Without bench info the bench id 1
									// and name "testbench" are used, and a missing device gives an
									// empty name.
									newTest.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList, 
											new Components(
												ProcessData.BenchInfo == null ? 1 : ProcessData.BenchInfo.TestBenchId,
												ProcessData.BenchInfo == null ? "testbench" : ProcessData.BenchInfo.TestBenchName,
												ProcessData.inPath.Pump == null ? String.Empty : ProcessData.inPath.Pump.Name,
												ProcessData.outPath.FlowMeter == null ? String.Empty : ProcessData.outPath.FlowMeter.Name,
												ProcessData.outPath.Scale == null ? String.Empty : ProcessData.outPath.Scale.Name,
												ProcessData.outPath.RegValve == null ? String.Empty : ProcessData.outPath.RegValve.Name,
												ProcessData.outPath.Diverter == null ? String.Empty : ProcessData.outPath.Diverter.Name
												));

									if (ProcessData.ErrorFlagsComp != null)
									{
										// Per-meter flags are recomputed from all of that meter's
										// test results. Null or disabled meters are skipped.
										for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
										{
											if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null && !ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled)
											{
												long infoFlags;
												ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags =
												ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(
													ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts,
													out infoFlags);
												ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = infoFlags;
											}
										}
									}


									Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, newTest));
								}
								#endregion
							}
						}
					}

					if (!aborted)
					{
						#region  Remove from UI
						// The UI is told the adjustment is in progress. While the form is not
						// completed the pass repeats, skipping the CSV line.
						Bridge.OnAdjustmentInProgress(this, new AdjustmentInProgressEventArgs(testName));

						if (modelessDlg is IHasCompleted && !(modelessDlg as IHasCompleted).Completed)
						{
							continue;
						}
						// Reached when the form is completed or does not implement IHasCompleted.
						// After this the check below finds null and the loop ends.
						modelessDlg = null;
						#endregion

						// Writes one CSV line per finished pass through the shared results logger.
						allResults.Info(TestResult2CsvLine(testName, test.Part));

						if (errorFlagsStop) 
						{ 
							theEvent = Event.ErrorFlagsStop;
						}
					}

					// Reached mainly after an abort. If the form is still open and not completed,
					// the measurement is run again.
					if (modelessDlg is IHasCompleted && !(modelessDlg as IHasCompleted).Completed)
					{
						continue;	//wait until adjustment form closes
					}

					break;
				}
			}

			#region  Stop pump and PID control

			modelessDlg = null;
			// Between repetitions the pump and flow control keep running, and StopAll runs only on
			// the last repetition or on a failure event.
			if (isLastRepetition ||
				theEvent == Event.UiCmdStop ||
				theEvent == Event.OpArgumentError ||
				theEvent == Event.RecoverableError ||
				theEvent == Event.ErrorFlagsStop ||
				theEvent == Event.Error ||
				theEvent == Event.ConfigurationError)
			{
				cb.StopAll(false);
			}
			#endregion

			return new List<Event>(new Event[] { theEvent });
		}
		#endregion
	}

	#endregion

	#region  TestMethod
	
	/// <summary>
	/// Component wrapper for the adjustment sequence, limited to domestic meters. CheckDeviceCaps
	/// delegates to the static check in AdjustmentSeq.
	/// </summary>
	public class TestMethod : ComponentBase, ITestMethod
	{
		static readonly ILog log = LogManager.GetLogger(typeof(TestMethod));

		public override string ToString()
		{
			return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		public bool CanTest(MetersKind meters)
		{
			return meters == MetersKind.Domestic;
		}

		public bool DoTransitions()
		{
			return true;
		}

		public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
		{
			return AdjustmentSeq.CheckDeviceCaps(test, devices, out message);
		}

		public TestMethod() { }
		public TestMethod(MELSAVIA.Rig.Generic.IComponentCfg cfg) : 
			base(cfg) 
		{
			// Logs the component and its configuration at Warn level on every configured
			// construction.
			log.Warn(ToString());
		}

		public override void Initialize() {}

		public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
		{
			// A new sequence is made for each call, so modelessDlg never carries over between
			// repetitions. DebugLevel selects emulation.
			return new AdjustmentSeq().Execute(test, repetNr, isLastRepetition, DebugLevel);
		}
	}
	#endregion

	#region  Factory
	public class Factory : MELSAVIA.Rig.Generic.IComponentFactory
	{
		public string ClassName
		{
			get
			{
				// For the namespace MELSAVIA.Rig.TestMethods.Adjustment the result is
				// "TestMethods.Adjustment.Single".
				String name = GetType().Namespace;
				// Drops the "MELSAVIA.Rig." prefix of the namespace and appends ".Single".
				return name.Substring("MELSAVIA.Rig.".Length) + ".Single";
			}
		}

		public override string ToString()
		{
			return ClassName;
		}

		public MELSAVIA.Rig.Generic.IComponent DummyComponent()
		{
			// Built without a configuration, and unlike the configured constructor it logs
			// nothing.
			return new TestMethod();
		}

		public MELSAVIA.Rig.Generic.IComponent  GetComponent(MELSAVIA.Rig.Generic.IComponentCfg cfg, IList<MELSAVIA.Rig.Generic.IComponent> components)
		{
			return new TestMethod(cfg);
		}

		public MELSAVIA.Rig.Generic.IComponentCfg DefaultConfig()
		{
			// The configuration name is the namespace without its "MELSAVIA.Rig.TestMethods." prefix characters.
			return new MELSAVIA.Rig.Configs.NameOnly.TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
		}

		public MELSAVIA.Rig.Generic.IComponentCfg CmpntCfgFromCmpntEntity(Component component)
		{
			// Rebuilds the name-only configuration from a stored component entity using that
			// configuration's serializer.
			return ComponentCfgBase.CreateFromDbEntity(MELSAVIA.Rig.Configs.NameOnly.TestMethodCfg.Serializer, component, this);
		}
	}
	#endregion
}
