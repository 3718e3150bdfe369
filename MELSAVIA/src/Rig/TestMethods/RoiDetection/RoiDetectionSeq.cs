/*
 * Runs one repetition of ROI detection on a flow rig. It prepares the control board, starts the
 * pump, optionally waits, opens the backflow stop valve and sets the flow. It then repeats
 * detection of regions of interest on the live-camera register readers until the operator stops
 * retrying. Each stage builds a State holding the UI check op and the shared sensor read ops,
 * enters it, and polls StateMachine.WaitRunDevsRunOps until that stage's completion event appears.
 * A stop command, errors and a failed flow adjustment jump to Exit, which decides whether to stop
 * the board, and a single result event is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;

using log4net;

using Config;
using Config.Entities;


using Dirichlet.Numerics;


using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;

using MELSAVIA.UiBridge;
using MELSAVIA.Resources;

using Results;

namespace MELSAVIA.Rig.TestMethods.RoiDetection
{
    ///
    public class RoiDetectionSeq : SequenceBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RoiDetectionSeq));

        ///
        public IList<Event> Execute(Test test, ICameraDisplay display, int repetitionNr, bool isLastRepetition)
        {
            IList<Event> events;
            var res = Event.Done;
            // The main control board is used for valves, flow setting and the final stop.
            var board = StateMachine.ControlBoardMain;
            checkUiOp = new CheckUIOp(true);
            processDataLoggingOp = null;

            // Only a UniCB board receives the pulse filter settings, the PID coefficients and the
            // test's short-pulse setting before the run.
            if (board is ControlBoard.Uni.UniCB)
            {
                // Eight slots, one per pulse input position; a slot with no pulse reader stays 0.
                int[] filters = new int[8];
                if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null)
                {
                    foreach (IRegReader r in ProcessData.sensPath.RegisterReaders)
                    {
                        IRegReaderPulses rp = r as IRegReaderPulses;
                        // Positions are 1-based, so a reader at position 3 writes filters[2];
                        // positions outside 1–8 are skipped.
                        if (rp != null && (rp.Position >= 1 && rp.Position <= 8))
                            filters[rp.Position - 1] = rp.Filter;
                    }
                }
                (board as ControlBoard.Uni.UniCB).SetFiltersPidShortPulses(filters, ProcessData.outPath.PidCoef, test.ShortPulses);
            }

            // Read operations for every present temperature, pressure and electric meter, each
            // writing into its ProcessData field by reference. The same list is added to every
            // state below, so readings continue through all stages.
            var rOps = new List<IOperation>();
            if(ProcessData.benchPath.TempMtrUp != null)
                rOps.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            
            if (ProcessData.benchPath.TempMtrDown != null)
                rOps.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));


            if (ProcessData.outPath.TempMtrDiv != null)
                rOps.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));


            if (ProcessData.benchPath.PressMtrUp != null)
                rOps.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            
            if (ProcessData.benchPath.PressMtrDown != null)
                rOps.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            
            if (ProcessData.benchPath.PressMtrDelta != null)
                rOps.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));
            

            if (ProcessData.benchPath.ElectricMtrUp != null)
                rOps.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));

            if (ProcessData.benchPath.ElectricMtrDown != null)
                rOps.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
            
            if (ProcessData.benchPath.ElectricMtrDelta != null)
                rOps.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));
            

            // When the heat-meter path exists, all four of its reference thermometers are read.
            if (ProcessData.heatMetersPath != null)
                rOps.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));

            if (ProcessData.heatMetersPath != null)
                rOps.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));

            if (ProcessData.heatMetersPath != null)
                rOps.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));

            if (ProcessData.heatMetersPath != null)
                rOps.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));
            
            Convert.ToInt32(test.Volume/ProcessData.outPath.FlowMeter.LtrPerPulse);
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath,
                                                ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath,
                                                ProcessData.heatMetersPath));


            Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            // The start time is recorded before the pump is turned on.
            ProcessData.TestStartTime = DateTime.Now;

            Bridge.OnActivity(this, Strings.Starting_the_pump);

            // Only pumps implementing IPumpFM are powered here, using the test's pump power; the
            // valves for any pump are set in the next state.
            if (ProcessData.inPath.Pump is IPumpFM)
                (ProcessData.inPath.Pump as IPumpFM).TurnOn(test.PumpPower);

            State
                .Create($"{test.Method}({test.Name}) : Starting the pump")
                .AddOperation(checkUiOp)
                .AddOperations(rOps)
                .AddOperation(ProcessData.inPath.Pump != null ? board.SetValvesOp(ProcessData.inPath.Pump, null) : null)
                .EnterState();
            // Polls again while the valves report busy; a stop command or an error ends the run
            // early.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this,
                    new TestProgressEventArgs(test, repetitionNr, Common.Progress.Preparing));
                if (TestAndLogUiCmdStop(test, events))
                {
                    res = Event.UiCmdStop;
                    goto Exit;
                }

                if (events.Contains(Event.Error))
                {
                    res = Event.Error;
                    goto Exit;
                }
            } while (events.Contains(Event.ValvesBusy));

            // A zero or negative delay skips this wait entirely.
            if (test.TimePump2StartV > 0)
            {
                State
                    .Create($"{test.Method}({test.Name}) : Waiting after the pump started")
                    .AddOperation(checkUiOp)
                    .AddOperations(rOps)
                    .AddOperation(new TimerOp(test.TimePump2StartV))
                    .EnterState();
                // This wait ends only on the timer or a stop command; an error event does not end
                // it.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this,
                        new TestProgressEventArgs(test, repetitionNr, Common.Progress.Preparing));
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        res = Event.UiCmdStop;
                        goto Exit;
                    }
                } while (!events.Contains(Event.TimerExpired));
            }

            // Skipped on benches without a stop backflow valve. Otherwise it waits for ValvesSet,
            // and a stop command or an error ends the run.
            if (ProcessData.benchPath.StopBFValve != null)
            {
                State
                    .Create($"{test.Method}({test.Name}) : Opening the stop backflow valve")
                    .AddOperation(checkUiOp)
                    .AddOperations(rOps)
                    .AddOperation(StateMachine.ControlBoardMain.SetValvesOp(ProcessData.benchPath.StopBFValve, null))
                    .EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        res = Event.UiCmdStop;
                        goto Exit;
                    }

                    if (events.Contains(Event.Error))
                    {
                        res = Event.Error;
                        goto Exit;
                    }
                } while (!events.Contains(Event.ValvesSet));
            }

            // Same rule as the pump wait: there is no wait unless TimeBeforeFlow is positive.
            if (test.TimeBeforeFlow > 0)
            {
                State
                    .Create($"{test.Method}({test.Name}) : Waiting before flow setting process starts")
                    .AddOperation(checkUiOp)
                    .AddOperations(rOps)
                    .AddOperation(new TimerOp(test.TimeBeforeFlow))
                    .EnterState();
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this,
                        new TestProgressEventArgs(test, repetitionNr, Common.Progress.Preparing));
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        res = Event.UiCmdStop;
                        goto Exit;
                    }
                } while (!events.Contains(Event.TimerExpired));
            }

            Bridge.OnActivity(this, Strings.Setting_the_flow);
            // The flow is regulated into the test's Qfrom–Qto band in m3/h, using the reference
            // flow.
            State
                .Create($"{test.Method}({test.Name}) : Setting the flow")
                .AddOperation(checkUiOp)
                .AddOperations(rOps)
                .AddOperation(board.SetFlowOp(test.QfromM3ph(), test.QtoM3ph(), ProcessData.RefFlow, 300))
                .EnterState();
            // Ends on Next or FlowReached. A bad operation argument ends the run, and a regulating
            // valve timeout shows an error and returns RecoverableError.
            do
            {
                events = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this,
                    new TestProgressEventArgs(test, repetitionNr, Common.Progress.Preparing));
                if (events.Contains(Event.OpArgumentError))
                {
                    res = Event.OpArgumentError;
                    goto Exit;
                }

                if (TestAndLogUiCmdStop(test, events))
                {
                    res = Event.UiCmdStop;
                    goto Exit;
                }

                if (events.Contains(Event.RegulValveTimeOut))
                {
                    Bridge.OnError(this, Strings.Flow_adjustment_failed);
                    res = Event.RecoverableError;
                    goto Exit;
                }
            } while (!events.Contains(Event.Next) && !events.Contains(Event.FlowReached));

            // One slot per register reader, indexed the same as RegisterReaders and the display's
            // SelectedImages; non-camera readers keep null, so the log below skips them.
            var imageNames = new string[ProcessData.sensPath.RegisterReaders.Length];
            for (int i=0; i<ProcessData.sensPath.RegisterReaders.Length; ++i)
            {
                IRegReaderLiveCamera reader = ProcessData.sensPath.RegisterReaders[i] as IRegReaderLiveCamera;
                // Existing ROIs are cleared on every camera reader before the first detection
                // pass.
                if (reader != null)
                    reader.ClearRoi();
                else
                    imageNames[i] = null;
            }

            // Each pass detects, shows the result images, and then either ends or, on Retry,
            // clears the ROIs of the images the operator selected and detects again.
            while (true) // ROIs detection loop
            {
                Bridge.OnActivity(this, Strings.ROI_Detection_in_Progress);

                var detectionState = State.Create($"{test.Method}({test.Name}) : Detection of ROI-s");
                detectionState.AddOperation(checkUiOp).AddOperations(rOps);
                for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; ++i)
                {
                    var camRegReader = ProcessData.sensPath.RegisterReaders[i] as IRegReaderLiveCamera;
                    // Only readers whose Detected is false get a detection op and a fresh image
                    // name. Names set in earlier passes stay in imageNames.
                    if (camRegReader != null && !camRegReader.Detected)
                    {
                        detectionState.AddOperation(camRegReader.RoiDetectionOp());
                        imageNames[i] = camRegReader.ImageFileNamePrefix + "detected.jpg";
                    }
                }
                detectionState.EnterState();

                // Polls again while a camera is busy; an error or a stop command ends the run.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr,
                        Common.Progress.VerifyingResults));
                    if (events.Contains(Event.Error))
                    {
                        res = Event.Error;
                        goto Exit;
                    }

                    if (TestAndLogUiCmdStop(test, events))
                    {
                        res = Event.UiCmdStop;
                        goto Exit;
                    }
                } while (events.Contains(Event.CameraBusy));

                // This only reports the outcome; a failed detection does not end the loop, because
                // the operator chooses between Retry and leaving.
                if (events.Contains(Event.RoiDetectionPreviousFailed))
                {
                    Bridge.OnActivity(this, Strings.Camera_error);
                }
                else if (events.Contains(Event.RoiDetectionFailed))
                {
                    Bridge.OnActivity(this, Strings.Detection_failed);
                }
                else
                {
                    Bridge.OnActivity(this, Strings.Detection_completed);
                }

                log.WarnFormat("display: {0}", display != null ? display.Name : "-none-");
                log.Warn("imageNames:");
                for (int i = 0; i < imageNames.Length; ++i)
                    if (!string.IsNullOrEmpty(imageNames[i]))
                        log.WarnFormat("   " + imageNames[i]);

                var display_msg = Strings.Select_images_and_press_Retry_to_retry_RoI_detection;
                // When display is null, no image operation is built for this state.
                State
                    .Create($"{test.Method}({test.Name}) : Select images and press Retry to retry RoI detection")
                    .AddOperation(checkUiOp)
                    .AddOperations(rOps)
                    .AddOperation(display == null ? null : display.ShowStaticImageOp(imageNames, display_msg))
                    .EnterState();
                
                // Polls again while the modeless image form stays open; the events from the last
                // poll decide between Retry and leaving the loop.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);
                    if (TestAndLogUiCmdStop(test, events))
                    {
                        res = Event.UiCmdStop;
                        goto Exit;
                    }
                } while (events.Contains(Event.ModelessFormIsOpen));

                // Any result other than Retry, including Abort, ends detection.
                if (!events.Contains(Event.Retry)) break;

                // SelectedImages is walked by reader index, and each selected camera has its ROI
                // cleared before the next pass.
                for (int i = 0; display != null && i < display.SelectedImages.Length; ++i)
                {
                    var camRegReader = ProcessData.sensPath.RegisterReaders[i] as IRegReaderLiveCamera;
                    if (camRegReader != null && display.SelectedImages[i])
                        camRegReader.ClearRoi();
                }
            }

            // An Abort after the form closes is reported as a user stop.
            if (events.Contains(Event.Abort))
            {
                res = Event.UiCmdStop;
            }
            else
            {
                Bridge.OnActivity(this, Strings.Detection_completed);
            }
            
            // The board is left running after a successful repetition that is not the last. The
            // last repetition, or any of the listed failure results, stops everything.
            Exit:
            if (isLastRepetition || res == Event.UiCmdStop || res == Event.OpArgumentError ||
                res == Event.RecoverableError || res == Event.ErrorFlagsStop || res == Event.Error ||
                res == Event.ConfigurationError)
                board.StopAll(false);

            // A single event describes the result, and it stays Done when nothing changed it.
            return new List<Event>() { res };
        }
    }
}
