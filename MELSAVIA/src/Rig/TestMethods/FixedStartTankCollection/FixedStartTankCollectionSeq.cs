/*
 * Runs one repetition of a fixed-start, tank-collection meter test on the main control board and
 * turns the readings into stored results. CheckDeviceCaps is a static gate that rejects a test
 * whose bench lacks the needed devices. Execute then walks a fixed chain of states: each is built
 * with State.Create, entered, and polled through StateMachine.WaitRunDevsRunOps until a
 * state-specific event appears. Every state carries checkUiOp and the auxiliary temperature and
 * pressure reads, so ProcessData keeps refreshing through pump start, valve steps, flow
 * regulation, the pulse-counted run, the tank level reading and the optional camera and data-entry
 * forms. Start and end meter states, master pulses and tank volume are then combined into test and
 * meter results. Every exit path meets at ExitSub, which stops the board when needed and returns a
 * single event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using MELSAVIA.Boxes;
using Common;
using Config;
using Config.Entities;
using log4net;
using Results.Entities;
using static Results.Utils;
using MELSAVIA.Resources;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.RegisterReaders.StandingStartStop;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.FixedStartTankCollection.Single;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStart;
using MELSAVIA.Rig.TestMethods.FixedStartTankCollection.Compound;
using MELSAVIA.UiBridge;
using SingleTestParams = MELSAVIA.Rig.TestMethods.FixedStartTankCollection.Single.TestParams;
using CompoundTestParams = MELSAVIA.Rig.TestMethods.FixedStartTankCollection.Compound.TestParams;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence;


namespace MELSAVIA.Rig.TestMethods.FixedStartTankCollection
{
	/// <summary>
	/// Besides its own logger, the sequence uses fields inherited from SequenceBase (checkUiOp,
	/// processDataLoggingOp, processDataLogger, queryEnd1, allResults) and reads and writes the
	/// static ProcessData and StateMachine members.
	/// </summary>
	public class FixedStartTankCollectionSeq : SequenceBase
	{
		//..............................................................................
		private static readonly ILog log = LogManager.GetLogger(typeof(FixedStartTankCollectionSeq));

		//..............................................................................
		public static bool CheckDeviceCaps(Test test, OutputPath devices, out String message)
		{
			// Checks run in order and stop at the first failure, returning false with the test
			// name prefixed to the reason. The message is empty only on success.
			if(!(StateMachine.ControlBoardMain is UniCB))
			{
				message = $"{test.Name}: {Strings.Test_bench_does_not_suport_selected_test_method}";
				return false;
			}

			// A null Scale also fails here, because the is-test is false for null. The capacity
			// check below therefore never reads Capacity from a null scale.
			if(!(devices.Scale is IVolumeMeter))
			{
				message = $"{test.Name}: {Strings.Missing_a_volume_meter}";
				return false;
			}

			// The test volume may fill the tank only up to Constants.TankFullFactor of its
			// capacity. For example, a capacity of 200 allows at most 200 times that factor.
			if(test.Volume > Constants.TankFullFactor * devices.Scale.Capacity)
			{
				message = $"{test.Name}: {Strings.Test_volume_exceeds_the_scale_capacity}";
				return false;
			}
			
			if(devices.FlowMeter==null)
			{
				message = $"{test.Name}: {Strings.Missing_a_flow_meter}";
				return false;
			}

			if(devices.RegValve==null)
			{
				message = $"{test.Name}: {Strings.Missing_a_regulation_valve}";
				return false;
			}

			message = string.Empty;
			return true;
		}

		//..............................................................................
		public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, SingleTestParams singleTestParams, CompoundTestParams compoundTestParams, DebugMode debugLevel)
		{
			//..............................................................................
			if(ProcessData.outPath.Scale == null || !(ProcessData.outPath.Scale is IVolumeMeter))
			{
				// The end result comes from the tank's level reading, so without a
				// volume-reporting tank the sequence returns a configuration error before any
				// device is touched.
				Bridge.OnError(this, Strings.Missing_a_tank_with_volume_measurement);
				return new List<Event>() {Event.ConfigurationError};
			}

			var volumeMeter = ProcessData.outPath.Scale as IVolumeMeter;

			// The manual-level choice is taken from whichever parameter set is given, the single
			// set first. It later decides whether the level is entered by hand or read as a stable
			// value.
			var manualLevel = singleTestParams != null ? singleTestParams.ManualLevelMsrmnt : compoundTestParams.ManualLevelMsrmnt;

			// GetRange returns -1 when the single-range flow meter has no range for the test's
			// temperature limits. Flow meters of other kinds skip this check.
			if(ProcessData.outPath.FlowMeter is IFlowMeterSingle && (ProcessData.outPath.FlowMeter as IFlowMeterSingle).GetRange(test.TempLimLo, test.TempLimHi) == -1)
			{
				Bridge.OnError(this, Strings.Flow_meter_temperature_range_does_not_fit_this_test_conditions);
				return new List<Event>() {Event.ConfigurationError};
			}

			var cb = StateMachine.ControlBoardMain;
			
			//..............................................................................
			checkUiOp = new CheckUIOp(true);
			// Both operations are stored in base-class fields. checkUiOp goes into every state so
			// UI commands are polled throughout, while processDataLoggingOp joins only the states
			// after the measuring run.
			processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, false);

			//..............................................................................
			if(cb is UniCB)
			{
				// Slot k holds the filter of the pulse reader at 1-based position k+1. Readers at
				// other positions, or not of the pulse kind, are ignored, and empty slots stay 0.
				// For example, a reader at Position 3 with Filter 5 sets shortPulses[2] to 5.
				var shortPulses = new int[8];
				if(ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
				{
					foreach(var rReader in ProcessData.sensPath.RegisterReaders)
					{
						var rp = rReader as IRegReaderPulses;
						if(rp != null && rp.Position >= 1 && rp.Position <= 8)
						{
							shortPulses[rp.Position - 1] = rp.Filter;
						}
					}
				}
				(cb as UniCB).SetFiltersPidShortPulses(shortPulses, ProcessData.outPath.PidCoef, test.ShortPulses);
			}

			// Each operation writes its reading by ref into a ProcessData field. The same list is
			// added to every state below, so temperatures and pressures keep updating for the
			// statistics, the temperature wait and the result calculation.
			IList<IOperation> auxOps = new List<IOperation>();

			if(ProcessData.benchPath.TempMtrUp != null)
			{
				auxOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
			}

			if(ProcessData.benchPath.TempMtrDown != null)
			{
				auxOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
			}

			//...............................
			if(ProcessData.outPath.TempMtrDiv != null)
			{
				auxOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));
			}

			if(ProcessData.benchPath.PressMtrUp != null)
			{
				auxOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
			}

			if(ProcessData.benchPath.PressMtrDown != null)
			{
				auxOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
			}

			if(ProcessData.benchPath.PressMtrDelta != null)
			{
				auxOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
			}

			//...............................
			if(ProcessData.benchPath.ElectricMtrUp != null)
			{
				// The electric meters are read through their IPressureMeter interface into the
				// Electric fields of ProcessData.
				auxOps.Add((ProcessData.benchPath.ElectricMtrUp as IPressureMeter).ReadPressureOp(ref ProcessData.ElectricUp));
			}

			if(ProcessData.benchPath.ElectricMtrDown != null)
			{
				auxOps.Add((ProcessData.benchPath.ElectricMtrDown as IPressureMeter).ReadPressureOp(ref ProcessData.ElectricDown));
			}

			if(ProcessData.benchPath.ElectricMtrDelta != null)
			{
				auxOps.Add((ProcessData.benchPath.ElectricMtrDelta as IPressureMeter).ReadPressureOp(ref ProcessData.ElectricDelta));
			}

			// All four reference thermometers of the heat-meter path are read whenever that path
			// exists.
			if(ProcessData.heatMetersPath != null)
			{
				auxOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
			}

			if(ProcessData.heatMetersPath != null)
			{
				auxOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
			}

			if(ProcessData.heatMetersPath != null)
			{
				auxOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
			}

			if(ProcessData.heatMetersPath != null)
			{
				auxOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
			}

			//..............................................................................
			var testResult = Event.Done;
			var openSwitchTimeTest1 = 0.001f;
			var closeSwitchTimeTest2 = 0.001f;

			// Sets the number of master flow-meter pulses that ends the measuring loop.
			// Convert.ToInt32 rounds to the nearest integer, halves to even. For example, a volume
			// of 100 at 0.01 per pulse gives 10000 pulses.
			var stopPulses = Convert.ToInt32(test.Volume / ProcessData.outPath.FlowMeter.LtrPerPulse);

			IRegReaderStillCamera auxCamera;
			int index = 0;

			// The box is passed by ref to the volume operation, which fills it with the tank level
			// read after the run.
			var waterLevel = new DoubleBox();

			//..............................................................................
			var state0 = State.Create($"{test.Method}({test.Name}) : Measuring process data")
				.AddOperation(checkUiOp)
				.AddOperations(auxOps);

			//.............................
			state0.EnterState();

			//.............................
			IList<Event> evs;

			// Runs the first state until no device reports Busy, so every auxiliary value has its
			// first reading before the test is announced. An error or a stop request jumps to
			// ExitSub.
			do
			{
				evs = StateMachine.WaitRunDevsRunOps(false);

				if(evs.Contains(Event.Error))
				{
					testResult = Event.Error;
					goto ExitSub;
				}

				// When TestAndLogUiCmdStop reports a stop request among the events, the sequence
				// ends with UiCmdStop.
				if(TestAndLogUiCmdStop(test, evs))
				{
					testResult = Event.UiCmdStop;
					goto ExitSub;
				}
			}

			while(evs.Contains(Event.Busy));

			//..............................................................................
			Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

			//..............................
			var partTestId = GetTestName(test.Name, test.Repeats, repetitionNr);

			//..............................
			Event drainTheTankResult;
			if(test.DoDraining)
			{
				// Empties the tank before collection when the test asks for it. Any result other
				// than a stop request or an error lets the sequence continue.
				drainTheTankResult = DrainTheTank(ProcessData.outPath.Scale);

				switch(drainTheTankResult)
				{
					case Event.UiCmdStop:
						testResult = Event.UiCmdStop;
						goto ExitSub;
					
					case Event.Error:
						testResult = Event.Error;
						goto ExitSub;
				}
			}

			// Inicia el bombeo
			Bridge.OnActivity(this, Strings.Starting_the_pump);
			Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.RegisterReadersBusy));

			// Marks the start of the time stored as FlowSetTime. That span covers pump start, the
			// optional waits, the valve steps and regulation up to the point the flow is reached.
			var tq0 = StateMachine.Time;

			// A frequency-driven pump is given the test power before its valve state is set. The
			// same call is repeated before flow setting.
			if(ProcessData.inPath.Pump is IPumpFM)
			{
				(ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
			}

			var stateStartPump = State.Create($"{test.Method}({test.Name}) : Starting the pump")
				.AddOperation(checkUiOp)
				.AddOperations(auxOps)
				.AddOperation(ProcessData.inPath.Pump != null ? ((IValveControl) cb).SetValvesOp(ProcessData.inPath.Pump, null) : null);

			//.............................
			stateStartPump.EnterState();

			//.............................
			do
			{
				// Polled until the valves stop reporting ValvesBusy, with progress sent on every
				// pass.
				evs = StateMachine.WaitRunDevsRunOps(false);
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.RegisterReadersBusy));

				if(TestAndLogUiCmdStop(test, evs))
				{
					testResult = Event.UiCmdStop;
					goto ExitSub;
				}

				if(evs.Contains(Event.Error))
				{
					testResult = Event.Error;
					goto ExitSub;
				}
			}

			while(evs.Contains(Event.ValvesBusy));

			//.............................
			if(test.TimePump2StartV > 0)
			{
				// This pause after pump start runs only for a positive TimePump2StartV. It ends on
				// TimerExpired or on a stop request.
				var stateWaitAfterPumpStartsV = State.Create($"{test.Method}({test.Name}) : Waiting after the pump started")
					.AddOperation(checkUiOp)
					.AddOperations(auxOps)
					.AddOperation(new TimerOp(test.TimePump2StartV));

				//.............................
				stateWaitAfterPumpStartsV.EnterState();

				//.............................
				do
				{
					evs = StateMachine.WaitRunDevsRunOps(false);
					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.RegisterReadersBusy));

					if(TestAndLogUiCmdStop(test, evs))
					{
						testResult = Event.UiCmdStop;
						goto ExitSub;
					}
				} while(!evs.Contains(Event.TimerExpired));
			}

			// Open the Stop valve connected to the backflow branch
			if(ProcessData.benchPath.StopBFValve != null)
			{
				// The backflow stop valve is opened only when the bench has one. This state waits
				// for ValvesSet rather than for the end of ValvesBusy.
				var stateOpenStopBFValve = State.Create($"{test.Method}({test.Name}) : Opening the stop backflow valve")
					.AddOperation(checkUiOp)
					.AddOperations(auxOps)
					.AddOperation(((IValveControl) StateMachine.ControlBoardMain).SetValvesOp(ProcessData.benchPath.StopBFValve, null));

				//.............................
				stateOpenStopBFValve.EnterState();

				//.............................
				do
				{
					evs = StateMachine.WaitRunDevsRunOps(false);

					if(TestAndLogUiCmdStop(test, evs))
					{
						testResult = Event.UiCmdStop;
						goto ExitSub;
					}

					if(evs.Contains(Event.Error))
					{
						testResult = Event.Error;
						goto ExitSub;
					}
				}
				while(!evs.Contains(Event.ValvesSet));
			}

			// Espera antes de iniciar el proceso de Fijado de Caudal
			if(test.TimeBeforeFlow > 0)
			{
				// This pause before flow setting runs only when TimeBeforeFlow is positive.
				var stateWaitBeforeFlow = State.Create($"{test.Method}({test.Name}) : Waiting before flow setting process starts")
					.AddOperation(checkUiOp)
					.AddOperations(auxOps)
					.AddOperation(new TimerOp(test.TimeBeforeFlow));

				//.............................
				stateWaitBeforeFlow.EnterState();

				//.............................
				do
				{
					evs = StateMachine.WaitRunDevsRunOps(false);
					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.RegisterReadersBusy));

					if(TestAndLogUiCmdStop(test, evs))
					{
						testResult = Event.UiCmdStop;
						goto ExitSub;
					}
				}
				while(!evs.Contains(Event.TimerExpired));
			}

			// Comienza el Fijado de Caudal
			Bridge.OnActivity(this, Strings.Setting_the_flow);

			if(ProcessData.inPath.Pump is IPumpFM)
			{
				(ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);
			}

			// Applies the pump valve state again and waits for it before the start valve is
			// opened.
			var stateStartFlowSetting = State.Create($"{test.Method}({test.Name}) : Pump on")
				.AddOperation(checkUiOp)
				.AddOperations(auxOps)
				.AddOperation(((IValveControl) StateMachine.ControlBoardMain).SetValvesOp(ProcessData.inPath.Pump, null));

			//.............................
			stateStartFlowSetting.EnterState();

			//.............................
			do
			{
				evs = StateMachine.WaitRunDevsRunOps(false);
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.RegisterReadersBusy));

				if(TestAndLogUiCmdStop(test, evs))
				{
					testResult = Event.UiCmdStop;
					goto ExitSub;
				}
			}
			while(evs.Contains(Event.ValvesBusy));

			//.............................
			var stateOpenStartValve = State.Create($"{test.Method}({test.Name}) : Start valve open")
						.AddOperation(checkUiOp)
						.AddOperations(auxOps)
						.AddOperation(((IValveControl) cb).OpenStartValveOp());

			//.............................
			stateOpenStartValve.EnterState();

			//.............................
			do
			{
				// Polled until the start valve has finished switching, so regulation begins with
				// the line open.
				evs = StateMachine.WaitRunDevsRunOps(false);
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.RegisterReadersBusy));

				if(TestAndLogUiCmdStop(test, evs))
				{
					testResult = Event.UiCmdStop;
					goto ExitSub;
				}
			}
			while(evs.Contains(Event.ValvesBusy));

			//.............................
			var stateSettingFlow = State.Create($"{test.Method}({test.Name}) : Setting the flow")
				.AddOperation(checkUiOp)
				.AddOperations(auxOps)
				.AddOperation(cb.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300));

			//.............................
			stateSettingFlow.EnterState();

			//.............................
			do
			{
				// Ends on FlowReached or on Next. An argument error ends the test at once; a
				// regulation-valve timeout shows an error message and ends it as RecoverableError.
				evs = StateMachine.WaitRunDevsRunOps(false);
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.RegisterReadersBusy));

				if(evs.Contains(Event.OpArgumentError))
				{
					testResult = Event.OpArgumentError;
					goto ExitSub;
				}

				if(TestAndLogUiCmdStop(test, evs))
				{
					testResult = Event.UiCmdStop;
					goto ExitSub;
				}

				if(evs.Contains(Event.RegulValveTimeOut))
				{
					Bridge.OnError(this, Strings.Flow_adjustment_failed);
					testResult = Event.RecoverableError;
					goto ExitSub;
				}
			}
			while(!evs.Contains(Event.Next) && !evs.Contains(Event.FlowReached));

			//.............................
			var flowSetTime = StateMachine.Time - tq0;

			// Comienza el control de Temperatura (en caso de que sea necesario)
			if(!String.IsNullOrEmpty(test.TempControl) && ProcessData.benchPath.TempMtrUp != null && ProcessData.benchPath.TempMtrDown != null)
			{
				// Temperature control runs only when the test names one and both bench
				// thermometers exist.
				Bridge.OnActivity(this, Strings.Setting_temperature);

				State stateTempControl;

				stateTempControl = State.Create($"{test.Method}({test.Name}) : Wait until the water temperature is within limits")
							.AddOperation(checkUiOp)
							.AddOperations(auxOps);

				//.............................
				stateTempControl.EnterState();

				//.............................
				do
				{
					// Ends on Next, or once both TempUp and TempDown lie within TempLimLo to
					// TempLimHi inclusive. For example, with limits 20 to 30, readings of 25 and
					// 31 keep the loop waiting.
					evs = StateMachine.WaitRunDevsRunOps(false);

					if(TestAndLogUiCmdStop(test, evs))
					{
						testResult = Event.UiCmdStop;
						goto ExitSub;
					}
				}
				while(!evs.Contains(Event.Next) && !(test.TempLimLo <= ProcessData.TempUp.Val && ProcessData.TempUp.Val <= test.TempLimHi && test.TempLimLo <= ProcessData.TempDown.Val && ProcessData.TempDown.Val <= test.TempLimHi));
			}

			// Closing the start valve stops the flow, so the meters stand still while their start
			// states are recorded and the run begins from rest.
			Bridge.OnActivity(this, Strings.Stopping_flow_for_the_fixed_start);

			var stateCloseStartValve1 = State.Create($"{test.Method}({test.Name}) : Closing the start/stop valve before the fixed start test")
						.AddOperation(checkUiOp)
						.AddOperations(auxOps)
						.AddOperation(((IValveControl) cb).CloseStartValveOp());

			//.............................
			stateCloseStartValve1.EnterState();

			//.............................
			do
			{
				evs = StateMachine.WaitRunDevsRunOps(false);

				if(evs.Contains(Event.Error))
				{
					testResult = Event.Error;
					goto ExitSub;
				}
			}
			while(!evs.Contains(Event.ValvesSet));

			// Images and data-entry forms are used only when the procedure's data-entry component
			// implements IHasWMStatesForm. Without it, no start or end meter states are set here.
			var dataEntry = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IHasWMStatesForm;

			if(dataEntry != null)
			{
				var imgTestStartName = $"{test.Name}-start.bmp";

				// Grabación de imagenes de Start Test
				if(dataEntry is IDataEntryForCamera)
				{
					// Holds one slot per register reader; slots of readers that are not still
					// cameras stay null.
					var arrayImgTestStartName = new string[ProcessData.sensPath.RegisterReaders.Length];

					var stateGrabImageStartTest = State.Create($"{test.Method}({test.Name}) : Grabbing images")
												.AddOperation(checkUiOp)
												.AddOperations(auxOps);

					for(int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
					{
						auxCamera = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;

						if(auxCamera != null)
						{
							// Each image goes in the temporary image folder, under the batch
							// number and then the 1-based reader position. For example, batch 7
							// and reader index 0 give subfolders 7 and 1. The folder is created
							// before the grab so the camera can write to it.
							var rootDirCamFormTest = @"C:\Melsavia\Images\Temp\";
							index = ProcessData.BatchRslts.Batch.BatchNr;
							var bestProdDirCamFormTest = index.ToString();
							index = i + 1;
							var meterDirCamFormTest = index.ToString();

							var fullPathCamFormTest = Path.Combine(rootDirCamFormTest, bestProdDirCamFormTest, meterDirCamFormTest);

							Directory.CreateDirectory(fullPathCamFormTest);

							arrayImgTestStartName[i] = Path.Combine(fullPathCamFormTest, imgTestStartName);

							stateGrabImageStartTest.AddOperation(auxCamera.GrabImageOp(arrayImgTestStartName[i]));
						}
					}

					// All camera grabs run together in one state, which is polled while any camera
					// reports CameraBusy.
					stateGrabImageStartTest.EnterState();

					do
					{
						evs = StateMachine.WaitRunDevsRunOps(false);

						Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.CameraBusy));

						if(evs.Contains(Event.Error))
						{
							testResult = Event.Error;
							// A camera error ends only the image loop. The start form is still
							// shown, and testResult keeps the error state to the end.
							break;
						}

						if(TestAndLogUiCmdStop(test, evs))
						{
							testResult = Event.UiCmdStop;
							goto ExitSub;
						}
					}
					
					while(evs.Contains(Event.CameraBusy));
					
					(dataEntry as IDataEntryForCamera).StartImages = arrayImgTestStartName;
				}

				//..............................
				Bridge.OnActivity(this, Strings.Enter_water_meter_data);

				// Shows the start form, where the meter states are entered, and waits until it
				// closes.
				var state1 = State.Create($"{test.Method}({test.Name}) : Entering begin-state")
					.AddOperation(checkUiOp)
					.AddOperations(auxOps)
					.AddOperation(dataEntry.ShowTestStartFormOp(ProcessData.sensPath.RegisterReaders));

				//.............................
				state1.EnterState();

				//.............................
				do
				{
					evs = StateMachine.WaitRunDevsRunOps(false);

					if(TestAndLogUiCmdStop(test, evs))
					{
						testResult = Event.UiCmdStop;
						goto ExitSub;
					}
				}
				while(!evs.Contains(Event.ModelessFormClosed));

				//..............................
				for(int i = 0; i < Data.WMsCount; i++)
				{
					// Copies each entered start state into its reader, for the three reader kinds
					// that hold one. The loop runs over Data.WMsCount entries, which must not
					// exceed the length of the reader array.
					var rReader = ProcessData.sensPath.RegisterReaders[i];

					if(rReader is MELSAVIA.Rig.RegisterReaders.StandingStartStop.RegisterReader)
					{
						(rReader as MELSAVIA.Rig.RegisterReaders.StandingStartStop.RegisterReader).BeginWMState = dataEntry.WMStartState(i);
					}

					if(rReader is MELSAVIA.Rig.Network.Camera.RoiForFixedStart.Roi)
					{
						(rReader as MELSAVIA.Rig.Network.Camera.RoiForFixedStart.Roi).BeginWMState = dataEntry.WMStartState(i);
					}

					if(rReader is MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi)
					{
						(rReader as MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi).BeginWMState = dataEntry.WMStartState(i);
					}
				}

				//.......................
				if(dataEntry is IDataEntryForCamera && (dataEntry as IDataEntryForCamera).SaveImages)
				{
					// When images are to be kept, each camera's start image is copied from the
					// temporary folder into the same batch and position folders under the image
					// root.
					for(int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
					{
						if(ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)
						{
							var rootFromDirCamFormTest = @"C:\Melsavia\Images\Temp\";
							index = ProcessData.BatchRslts.Batch.BatchNr;
							var bestProdFromDirCamFormTest = index.ToString();
							index = i + 1;
							var meterFromDirCamFormTest = index.ToString();

							var fullPathFromCamFormTest = Path.Combine(rootFromDirCamFormTest, bestProdFromDirCamFormTest, meterFromDirCamFormTest);

							var rootToDirCamFormTest = @"C:\Melsavia\Images\";
							index = ProcessData.BatchRslts.Batch.BatchNr;
							var bestProdToDirCamFormTest = index.ToString();
							index = i + 1;
							var meterToDirCamFormTest = index.ToString();

							var fullPathToCamFormTest = Path.Combine(rootToDirCamFormTest, bestProdToDirCamFormTest, meterToDirCamFormTest);

							try
							{
								if(File.Exists(Path.Combine(fullPathFromCamFormTest, imgTestStartName)))
								{
									Directory.CreateDirectory(fullPathToCamFormTest);

									// The data-entry component may supply a name per reader and
									// test. A null or empty name falls back to the grabbed file
									// name.
									var imgName1 = String.IsNullOrEmpty((dataEntry as IDataEntryForCamera).TestStartImgName(i, partTestId)) ? imgTestStartName : (dataEntry as IDataEntryForCamera).TestStartImgName(i, partTestId);

									// Overwrites any existing file. A failed copy is only logged
									// and does not stop the test.
									File.Copy(Path.Combine(fullPathFromCamFormTest, imgTestStartName), Path.Combine(fullPathToCamFormTest, imgName1), true);
								}
							}
							catch(Exception e)
							{
								log.ErrorFormat("Failed to copy image {0} to {1}: {2}", imgTestStartName, fullPathToCamFormTest, e.Message);
							}
						}
					}
				}
			}

			// The wall-clock start is kept for the result, separately from the StateMachine.Time
			// stamps used for the duration.
			ProcessData.TestStartTime = DateTime.Now;

			LogProcessDataTestInfo(processDataLogger, test.Procedure.Name, test.Name);
			LogProcessDataHeader(processDataLogger, "Measurement");

			Bridge.OnActivity(this, Strings.Test_in_progress);

			// The board's start/stop test counts the reference pulses of the volume and times them;
			// it reports TestInProgress and, as the test-end query, TestCompleted.
			IOperation startStopTestOp = cb.StandingStartStopTestOp(test, stopPulses, false);
			// The counting test is started first, and the sequence waits for TestInProgress, so
			// the board is already counting when the start valve opens.
			var state2 = State.Create($"{test.Method}({test.Name}) : Starting the test")
						.AddOperation(checkUiOp)
						.AddOperations(auxOps)
						.AddOperation(startStopTestOp);

			//.............................
			state2.EnterState();

			//.............................
			do
			{
				evs = StateMachine.WaitRunDevsRunOps(false);

				if(evs.Contains(Event.Error))
				{
					testResult = Event.Error;
					goto ExitSub;
				}

				if(TestAndLogUiCmdStop(test, evs))
				{
					testResult = Event.UiCmdStop;
					goto ExitSub;
				}
			}
			while(!evs.Contains(Event.TestInProgress));

			//.............................
			ProcessData.StartTime = StateMachine.Time;

			//.............................
			var state3 = State.Create($"{test.Method}({test.Name}) : Opening the start/stop valve at the beginning of the fixed start test")
				.AddOperation(checkUiOp)
				.AddOperations(auxOps)
				.AddOperation(((IValveControl) cb).OpenStartValveOp())
				.AddOperation(startStopTestOp);

			//.............................
			state3.EnterState();

			//.............................
			do
			{
				// The counting operation is added again so it keeps running while the start valve
				// opens. The state ends on ValvesSet.
				evs = StateMachine.WaitRunDevsRunOps(false);

				if(evs.Contains(Event.Error))
				{
					testResult = Event.Error;
					goto ExitSub;
				}
			}
			while(!evs.Contains(Event.ValvesSet));

			//.............................
			openSwitchTimeTest1 = 0.001f * cb.ValveOpenCloseTime;
			// The board's valve switching time is in milliseconds, as logged, and is kept in
			// seconds for the result; for example, 120 becomes 0.12.
			log.WarnFormat("Start valve switch time on test start = {0} ms", cb.ValveOpenCloseTime);

			//.............................
			queryEnd1 = cb.QueryMeasurementEndOp() ?? startStopTestOp;

			//.............................
			ProcessData.StartNewStatistics(ProcessData.outPath.FlowMeter, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, Math.Max((int) (test.TestTime / 10), 5));
			//.............................
			var endTime =  StateMachine.Time + (int) test.TestTime;

			// In this measuring loop, the run ends on TestCompleted from the register read, or
			// when the board's reference pulses reach stopPulses. test.TestTime only sets the
			// countdown text and the statistics argument above, which is a tenth of TestTime but
			// at least 5: 120 gives 12 and 30 gives 5.
			do
			{
				//.............................
				var ret = ReadRegistersTempPressAmbient(null, true);

				// Any other event from the register, temperature and pressure read lets the loop
				// continue.
				switch(ret)
				{
					case Event.TestCompleted: // test completed by multiple flags defined in StandingStartStopCB.
						goto Testcompleted;
					
					case Event.UiCmdStop:
						testResult = Event.UiCmdStop;
						goto ExitSub;

					case Event.Error:
						testResult = Event.Error;
						goto ExitSub;
				}

				//.............................
				var timeRemaining = Math.Max(endTime - StateMachine.Time, 0);

				// The remaining time is clamped at 0. Above 60 it shows minutes and seconds, so
				// 125 gives 2 min 5; at 60 or less it shows seconds only.
				if(timeRemaining > 60)
				{
					Bridge.OnActivity(this, $"{Strings.Test_in_progress} ... {timeRemaining / 60} min {timeRemaining % 60} {Strings.sec}");
				}
				else
				{
					Bridge.OnActivity(this, $"{Strings.Test_in_progress} ... {timeRemaining} s");
				}

				//.............................
				ProcessData.RefFrequency.Val = cb.RefFrequency;
				ProcessData.RefFlow.Val = ProcessData.outPath.FlowMeter.ReadFlow();

				//.............................
				ProcessData.UpdateAllStatistics();

				//.............................
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.CameraBusy));
			}
			
			//.............................
			while(cb.RefPulses < stopPulses);

			//..............................................................................
			Testcompleted:

			ProcessData.StopRecordingStatistics();
			// EndTime is taken when the pulse target or completion is reached, before the valve
			// closes, so TestTime covers the counted run.
			ProcessData.EndTime = StateMachine.Time;

			//.............................
			var state4 = State.Create($"{test.Method}({test.Name}) : Closing the start/stop valve at the end of the fixed start test")
				.AddOperation(checkUiOp)
				.AddOperations(auxOps)
				.AddOperation(((IValveControl) cb).CloseStartValveOp());

			//.............................
			state4.EnterState();

			//.............................
			do
			{
				// Closing the start valve ends flow into the tank. The state ends once ValvesBusy
				// is no longer reported.
				evs = StateMachine.WaitRunDevsRunOps(false);

				if(evs.Contains(Event.Error))
				{
					testResult = Event.Error;
					goto ExitSub;
				}
			}
			while(evs.Contains(Event.ValvesBusy));

			//.............................
			closeSwitchTimeTest2 = 0.001f * cb.ValveOpenCloseTime;
			// Applies the same millisecond-to-second conversion as at the start, here for the end
			// of the run.
			log.WarnFormat("Start valve switch time on test end = {0} ms", cb.ValveOpenCloseTime);
			
			//.............................
			var state5 = State.Create($"{test.Method}({test.Name}) : Waiting before 2nd mass measurement")
				.AddOperation(checkUiOp)
				.AddOperations(auxOps)
				.AddOperation(new TimerOp(test.TimeStop2Mass))
				.AddOperation(processDataLoggingOp);

			//.............................
			state5.EnterState();

			//.............................
			do
			{
				// Waits TimeStop2Mass before the level is read, and logs process data during the
				// wait.
				evs = StateMachine.WaitRunDevsRunOps(false);

				if(evs.Contains(Event.Error))
				{
					testResult = Event.Error;
					goto ExitSub;
				}

				if(TestAndLogUiCmdStop(test, evs))
				{
					testResult = Event.UiCmdStop;
					goto ExitSub;
				}
			}
			while(!evs.Contains(Event.TimerExpired));

			//..............................
			LogProcessDataHeader(processDataLogger, "Water level measurement");

			//..............................
			Bridge.OnActivity(this, Strings.Measuring_the_weight);

			// In manual mode the level is entered by hand; otherwise a stable reading is taken
			// with MassSpread as its spread. Either way the state ends on VolumeDone.
			var state6 = State.Create($"{test.Method}({test.Name}) : Water level measurement")
				.AddOperation(checkUiOp)
				.AddOperations(auxOps)
				.AddOperation(manualLevel ? volumeMeter.ManualReadVolumeOp(ref waterLevel) : volumeMeter.ReadStableVolumeOp(ref waterLevel, test.MassSpread))
				.AddOperation(processDataLoggingOp);

			//.............................
			state6.EnterState();

			//.............................
			do
			{
				evs = StateMachine.WaitRunDevsRunOps(false);

				if(evs.Contains(Event.Error))
				{
					testResult = Event.Error;
					goto ExitSub;
				}

				if(TestAndLogUiCmdStop(test, evs))
				{
					testResult = Event.UiCmdStop;
					goto ExitSub;
				}
			}
			while(!evs.Contains(Event.VolumeDone));

			log.WarnFormat("Volumes = {0}l", waterLevel.Val);

			ProcessData.TestEndTime = DateTime.Now;

			// The board is stopped once the level is known, before the end forms are shown.
			cb.StopAll(false);

			//..............................
			var volume = waterLevel.Val;

			if(dataEntry != null)
			{
				var imgTestEndName = $"{test.Name}-end.bmp";

				// Grabación de imagenes de End Test
				if(dataEntry is IDataEntryForCamera)
				{
					// Repeats the image capture done at the start, this time with the end file
					// name.
					var arrayImgTestEndName = new string[ProcessData.sensPath.RegisterReaders.Length];

					var stateGrabImageEndTest = State.Create($"{test.Method}({test.Name}) : Grabbing images")
					    						.AddOperation(checkUiOp)
					    						.AddOperations(auxOps);

					for(int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
					{
						auxCamera = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;

						if(auxCamera != null)
						{
							var rootDirCamEndFormTest = @"C:\Melsavia\Images\Temp\";
							index = ProcessData.BatchRslts.Batch.BatchNr;
							var bestProdDirCamEndFormTest = index.ToString();
							index = i + 1;
							var meterDirCamEndFormTest = index.ToString();

							var fullPathCamEndFormTest = Path.Combine(rootDirCamEndFormTest, bestProdDirCamEndFormTest, meterDirCamEndFormTest);

							Directory.CreateDirectory(fullPathCamEndFormTest);

							arrayImgTestEndName[i] = Path.Combine(fullPathCamEndFormTest, imgTestEndName);

							stateGrabImageEndTest.AddOperation(auxCamera.GrabImageOp(arrayImgTestEndName[i]));
						}
					}

					stateGrabImageEndTest.EnterState();

					do
					{
						evs = StateMachine.WaitRunDevsRunOps(false);

						Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.CameraBusy));

						if(evs.Contains(Event.Error))
						{
							testResult = Event.Error;
							break;
						}

						if(TestAndLogUiCmdStop(test, evs))
						{
							testResult = Event.UiCmdStop;
							// A stop request here only ends the image loop. The end form is still
							// shown, and testResult keeps UiCmdStop.
							break;
						}
					}
					
					while(evs.Contains(Event.CameraBusy));
					
					(dataEntry as IDataEntryForCamera).EndImages = arrayImgTestEndName;
				}

				//..............................
				Bridge.OnActivity(this, Strings.Enter_water_meter_data);

				// The end form receives the tank volume and the error limits narrowed by the
				// uncertainty. For example, limits of -2 and 2 with an uncertainty of 0.3 become
				// -1.7 and 1.7.
				var state7 = State.Create($"{test.Method}({test.Name}) : Entering the end-state")
							.AddOperation(checkUiOp)
							.AddOperations(auxOps)
							.AddOperation(dataEntry.ShowTestEndFormOp(ProcessData.sensPath.RegisterReaders, volume, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty));

				//.............................
				state7.EnterState();

				//.............................
				do
				{
					evs = StateMachine.WaitRunDevsRunOps(false);

					if(TestAndLogUiCmdStop(test, evs))
					{
						testResult = Event.UiCmdStop;
						goto ExitSub;
					}
				}
				while(!evs.Contains(Event.ModelessFormClosed));

				//..............................
				for(int i = 0; i < Data.WMsCount; i++)
				{
					// Entered end states are copied into the readers as at the start, and each
					// assignment is logged at debug level.
					var rReader = ProcessData.sensPath.RegisterReaders[i];

					if(rReader is MELSAVIA.Rig.RegisterReaders.StandingStartStop.RegisterReader)
					{
						(rReader as MELSAVIA.Rig.RegisterReaders.StandingStartStop.RegisterReader).EndWMState = dataEntry.WMEndState(i);
						log.DebugFormat(" FixedStartTankCollectionSeq.cs - EndWMState [{0}] -> Rig.RegisterReaders.StandingStartStop.RegisterReader", dataEntry.WMEndState(i));
					}
					if(rReader is MELSAVIA.Rig.Network.Camera.RoiForFixedStart.Roi)
					{
						(rReader as MELSAVIA.Rig.Network.Camera.RoiForFixedStart.Roi).EndWMState = dataEntry.WMEndState(i);
						log.DebugFormat(" FixedStartTankCollectionSeq.cs - EndWMState [{0}] -> Rig.Network.Camera.RoiForFixedStart.Roi", dataEntry.WMEndState(i));
					}

					if(rReader is MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi)
					{
						(rReader as MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Roi).EndWMState = dataEntry.WMEndState(i);
						log.DebugFormat(" FixedStartTankCollectionSeq.cs - EndWMState [{0}] -> Rig.Network.Camera.RoiForFixedStartKeyence.Roi", dataEntry.WMEndState(i));
					}
				}

				//.......................
				if(dataEntry is IDataEntryForCamera && (dataEntry as IDataEntryForCamera).SaveImages)
				{
					// Repeats the camera image copy done for the start, this time with the end
					// image names.
					for(int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
					{
						if(ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera)
						{
							var rootFromEndDirCamFormTest = @"C:\Melsavia\Images\Temp\";
							index = ProcessData.BatchRslts.Batch.BatchNr;
							var bestProdFromEndDirCamFormTest = index.ToString();
							index = i + 1;
							var meterFromEndDirCamFormTest = index.ToString();

							var fullPathFromEndCamFormTest = Path.Combine(rootFromEndDirCamFormTest, bestProdFromEndDirCamFormTest, meterFromEndDirCamFormTest);

							var rootToEndDirCamFormTest = @"C:\Melsavia\Images\";
							index = ProcessData.BatchRslts.Batch.BatchNr;
							var bestProdToEndDirCamFormTest = index.ToString();
							index = i + 1;
							var meterToEndDirCamFormTest = index.ToString();

							var fullPathToEndCamFormTest = Path.Combine(rootToEndDirCamFormTest, bestProdToEndDirCamFormTest, meterToEndDirCamFormTest);

							try
							{
								if(File.Exists(Path.Combine(fullPathFromEndCamFormTest, imgTestEndName)))
								{
									Directory.CreateDirectory(fullPathToEndCamFormTest);

									var imgName2 = String.IsNullOrEmpty((dataEntry as IDataEntryForCamera).TestEndImgName(i, partTestId)) ? imgTestEndName : (dataEntry as IDataEntryForCamera).TestEndImgName(i, partTestId);

									File.Copy(Path.Combine(fullPathFromEndCamFormTest, imgTestEndName), Path.Combine(fullPathToEndCamFormTest, imgName2), true);
								}
							}
							catch(Exception e)
							{
								log.ErrorFormat("Failed to copy image {0} to {1}: {2}", imgTestEndName, fullPathToEndCamFormTest, e.Message);
							}
						}
					}
				}
			}

			Bridge.OnActivity(this, Strings.Test_completed);
			// A stop answer while waiting for the begin form to close ends the sequence with
			// UiCmdStop.
			if(UIFlowControl.Stop == WaitBeginFormClosed())
			{
				testResult = Event.UiCmdStop;
				goto ExitSub;
			}

			//..............................................................................
			var testResult1 = ProcessData.BatchRslts.GetTestRslt(partTestId, test.Part);
			bool tempDownOutOfRangePrior = false;

			if(testResult1 != null)
			{
				// Counter states and the temperature, pressure, density and ambient values enter
				// the result before the calculations that use TempDownMean.
				GetCounterStates(testResult1, Program.LocalSettings.Counters);
				UpdateTempPressDensAmb(testResult1);

				testResult1.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
				testResult1.StartTime = ProcessData.TestStartTime;
				testResult1.EndTime = ProcessData.TestEndTime;
				testResult1.FlowSetTime = flowSetTime;
				// Sets the duration in StateMachine time, at least 1, so the flow divisions below
				// never divide by zero.
				testResult1.TestTime = Math.Max(1, ProcessData.EndTime - ProcessData.StartTime);
				testResult1.PulsesMaster = Convert.ToDouble(cb.RefPulses);

				// The mass fields stay 0, because the reference volume comes from the tank level
				// rather than from weighing.
				testResult1.MassStartRaw = 0;
				testResult1.MassEndRaw = 0;
				testResult1.ConstMasterRaw = ProcessData.outPath.FlowMeter.LtrPerPulse;
				// The master volume is the pulse count times the raw per-pulse constant; for
				// example, 10000 pulses at 0.01 give 100.
				testResult1.VolumeMaster = testResult1.ConstMasterRaw * testResult1.PulsesMaster;
				
				// The factor 3.6 turns litres per second into cubic metres per hour; for example,
				// 100 over 120 gives 3.0. This flow and TempDownMean select the corrected
				// constant.
				var flow1 = 3.6 * testResult1.VolumeMaster / testResult1.TestTime;
				
				testResult1.MassStart = 0;
				testResult1.MassEnd = 0;
				testResult1.MassOfEvapWater = 0;
				testResult1.ConstMasterCorr = ProcessData.outPath.FlowMeter.LtrPerPulseCorrected(flow1, testResult1.TempDownMean);
				testResult1.VolumeCTV = volume;

				testResult1.Flow = 3.6 * testResult1.VolumeCTV / testResult1.TestTime;
				// When master pulses exist, the constant is scaled so the pulse count reproduces
				// the tank volume. For example, 0.01 with a master volume of 100 and a tank volume
				// of 99 gives 0.0099. With no pulses, the corrected constant is used instead.
				testResult1.ConstMaster = testResult1.VolumeMaster != 0 ? testResult1.ConstMasterRaw * testResult1.VolumeCTV / testResult1.VolumeMaster : testResult1.ConstMasterCorr;
				testResult1.ErrorMaster = Formulas.ErrorFromVolumes(testResult1.VolumeMaster, testResult1.VolumeCTV);
				
				// The recorded reference flows are scaled by the same ConstMaster over
				// ConstMasterRaw ratio, so the mean, first, last, minimum and maximum agree with
				// the tank volume.
				testResult1.FlowMean = Convert.ToSingle(testResult1.ConstMaster * ProcessData.RefFlowStat.Average / testResult1.ConstMasterRaw);
				testResult1.FlowStart = Convert.ToSingle(testResult1.ConstMaster * ProcessData.RefFlowStat.First / testResult1.ConstMasterRaw);
				testResult1.FlowEnd = Convert.ToSingle(testResult1.ConstMaster * ProcessData.RefFlowStat.Last / testResult1.ConstMasterRaw);
				testResult1.FlowMin = Convert.ToSingle(testResult1.ConstMaster * ProcessData.RefFlowStat.Min / testResult1.ConstMasterRaw);
				testResult1.FlowMax = Convert.ToSingle(testResult1.ConstMaster * ProcessData.RefFlowStat.Max / testResult1.ConstMasterRaw);
				
				testResult1.DiverterStart = openSwitchTimeTest1;
				testResult1.DiverterEnd = closeSwitchTimeTest2;

				long infoFlags = 0;
				// Without ErrorFlagsComp, no flags are set, infoFlags stays 0 and
				// tempDownOutOfRangePrior stays false.
				testResult1.ErrorFlags = ProcessData.ErrorFlagsComp != null ? ProcessData.ErrorFlagsComp.GetErrorFlags(testResult1, false, true, openSwitchTimeTest1, closeSwitchTimeTest2, out infoFlags, out tempDownOutOfRangePrior) : 0;
				testResult1.InfoFlags = infoFlags;

				if(compoundTestParams != null)
				{
					// Init the test results (one test, a couple of MeterTestRslt) common data, E2 and E3.	
					for(int j = 0; j < ProcessData.BatchRslts.WMPositionsCount; j++)
					{
						// Only positions whose part number fits the test are filled in.
						if(test.IsPartCompatible(Utils.PartNr(j + 1, ProcessData.BatchRslts.Batch.Compound)))
						{
							var meterTestRslt2 = ProcessData.BatchRslts.GetMeterTestRslt(partTestId, j, CompoundMeterId.E2);
							var meterTestRslt3 = ProcessData.BatchRslts.GetMeterTestRslt(partTestId, j, CompoundMeterId.E3);

							for(int i = 0; i <= 1; i++)
							{
								var meterTestRslt = (i == 0 ? meterTestRslt2 : meterTestRslt3);
								// Each compound position uses two readers: index 2j for E2 and
								// 2j+1 for E3. For example, position 1 uses readers 2 and 3.
								var rReader = ProcessData.sensPath.RegisterReaders[2*j + i];

								if(meterTestRslt != null && rReader != null)
								{
									meterTestRslt.RegReaderType = (int) rReader.RegisterReaderType;
									meterTestRslt.PulsesPerLiter = rReader.PulsesPerLtr;
									meterTestRslt.VolumeStart = rReader.BeginWMState;
									meterTestRslt.VolumeEnd = rReader.EndWMState;
									// The meter volume is the absolute difference of the entered
									// end and start states, so it is positive whichever way they
									// are ordered. The same number is stored as PulsesMeter.
									meterTestRslt.VolumeMeter = Math.Abs(meterTestRslt.VolumeEnd - meterTestRslt.VolumeStart);
									meterTestRslt.VolumeRef = testResult1.VolumeCTV;
									meterTestRslt.PulsesMeter = meterTestRslt.VolumeMeter;
									meterTestRslt.PulsesMaster = testResult1.PulsesMaster;
									meterTestRslt.TestTime = testResult1.TestTime;

									meterTestRslt.Error = Formulas.ErrorFromVolumes(meterTestRslt.VolumeMeter, meterTestRslt.VolumeRef);
								}
							}

							var meterTestRslt4 = ProcessData.BatchRslts.GetMeterTestRslt(partTestId, j, CompoundMeterId.E);

							if(meterTestRslt4 != null && meterTestRslt2 != null && meterTestRslt3 != null)
							{
								meterTestRslt4.VolumeRef = testResult1.VolumeCTV;
								// The combined meter E is judged on the sum of the E2 and E3
								// volumes against the tank volume. Its pass result is then copied
								// to both parts.
								meterTestRslt4.VolumeMeter = meterTestRslt2.VolumeMeter + meterTestRslt3.VolumeMeter;
								meterTestRslt4.PulsesMaster = testResult1.PulsesMaster;
								meterTestRslt4.TestTime = testResult1.TestTime;
								meterTestRslt4.Error = Formulas.ErrorFromVolumes(meterTestRslt4.VolumeMeter, meterTestRslt4.VolumeRef);

								// Passes when the error lies within the limits for this volume and
								// time, narrowed by the uncertainty on both sides, and the test
								// itself carries no error flags.
								meterTestRslt4.Passed = meterTestRslt4.Error >= test.GetErrLimLo(testResult1.VolumeCTV, testResult1.TestTime) + test.Uncertainty && meterTestRslt4.Error <= test.GetErrLimHi(testResult1.VolumeCTV, testResult1.TestTime) - test.Uncertainty && testResult1.ErrorFlags == 0;
								meterTestRslt2.Passed = meterTestRslt3.Passed = meterTestRslt4.Passed;

								meterTestRslt2.TestDone = meterTestRslt3.TestDone = meterTestRslt4.TestDone = true;

								testResult1.TestDone = true;
							}
						}
					}
				}
				else
				{
					for(int j = 0; j < ProcessData.BatchRslts.WMPositionsCount; j++)
					{
						if(test.IsPartCompatible(Utils.PartNr(j + 1, ProcessData.BatchRslts.Batch.Compound))) // Hay que pasar el MeterId o el número de parte
						{
							// A single meter at position j uses the reader at the same index j.
							var meterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(partTestId, j, CompoundMeterId.SingleMeter);
							var rReader = ProcessData.sensPath.RegisterReaders[j];

							if(meterTestRslt != null && rReader != null)
							{
								meterTestRslt.RegReaderType = (int) rReader.RegisterReaderType;
								meterTestRslt.PulsesPerLiter = rReader.PulsesPerLtr;
								meterTestRslt.VolumeStart = rReader.BeginWMState;
								meterTestRslt.VolumeEnd = rReader.EndWMState;
								meterTestRslt.VolumeMeter = Math.Abs(meterTestRslt.VolumeEnd - meterTestRslt.VolumeStart);
								meterTestRslt.VolumeRef = testResult1.VolumeCTV;
								meterTestRslt.PulsesMeter = meterTestRslt.VolumeMeter;
								meterTestRslt.PulsesMaster = testResult1.PulsesMaster;
								meterTestRslt.TestTime = testResult1.TestTime;

								meterTestRslt.Error = Formulas.ErrorFromVolumes(meterTestRslt.VolumeMeter, meterTestRslt.VolumeRef);
								meterTestRslt.Passed = meterTestRslt.Error >= test.GetErrLimLo(testResult1.VolumeCTV, testResult1.TestTime) + test.Uncertainty && meterTestRslt.Error <= test.GetErrLimHi(testResult1.VolumeCTV, testResult1.TestTime) - test.Uncertainty && testResult1.ErrorFlags == 0;

								meterTestRslt.TestDone = true;

								testResult1.TestDone = true;
							}
						}
					}
				}

				// Missing bench info or devices fall back to id 1, the name testbench, or empty
				// names.
				testResult1.Components = Components.UpdateList(ProcessData.BatchRslts.ComponentsList, new Components(ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchId : 1, ProcessData.BenchInfo != null ? ProcessData.BenchInfo.TestBenchName : "testbench", ProcessData.inPath.Pump != null ? ProcessData.inPath.Pump.Name : String.Empty, ProcessData.outPath.FlowMeter != null ? ProcessData.outPath.FlowMeter.Name : String.Empty, ProcessData.outPath.Scale != null ? ProcessData.outPath.Scale.Name : String.Empty, ProcessData.outPath.RegValve != null ? ProcessData.outPath.RegValve.Name : String.Empty, ProcessData.outPath.Diverter != null ? ProcessData.outPath.Diverter.Name : String.Empty));

				if(ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
				{
					for(int wp = 0; wp < ProcessData.BatchRslts.WMPositionsCount; wp++)
					{
						// Each enabled meter's flags are recomputed from all of its test results.
						if(ProcessData.BatchRslts.Batch.WaterMeters[wp] != null && !ProcessData.BatchRslts.Batch.WaterMeters[wp].Disabled)
						{
							long infoFlags1;
							ProcessData.BatchRslts.Batch.WaterMeters[wp].ErrorFlags = ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[wp].MeterTestRslts, out infoFlags1);
							ProcessData.BatchRslts.Batch.WaterMeters[wp].InfoFlags = infoFlags1;
						}
					}
				}

				Bridge.OnTestCompleted(this, new TestCompletedEventArgs(partTestId, testResult1));
			}

			// This progress event is sent even when no result was found.
			Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.TestCompleted));

			//..............................
			allResults.Info(TestResult2CsvLine(partTestId, test.Part));

			//..............................
			if(tempDownOutOfRangePrior)
			{
			    // When the flag computation reports tempDownOutOfRangePrior, the result becomes
			    // ErrorFlagsStop, which makes ExitSub stop the board.
			    testResult = Event.ErrorFlagsStop;
			}

		//..............................
		ExitSub:
		{
			// Every path ends here. Statistics recording is stopped again in case an early exit
			// left it running.
			ProcessData.StopRecordingStatistics();

			//..............................
			if(isLastRepetition || testResult == Event.UiCmdStop || testResult == Event.OpArgumentError || testResult == Event.RecoverableError || testResult == Event.ErrorFlagsStop || testResult == Event.Error || testResult == Event.ConfigurationError)
			{
				// The board is stopped after the last repetition and on every abnormal result.
				// Between normal repetitions it is left as it is.
				cb.StopAll(false);
			}

			// Returns a list holding the single final event.
			return new List<Event>() {testResult};
		}
		}
	}
}
