/*
 * Collect step of the standing-start mass-collection method. For a test measured but not yet
 * collected, it shows the water meter data-entry form and copies the entered start and end
 * readings into the register readers. It then computes each meter's volume, error and pass state
 * and recomputes the meters' error flags. The form runs as a state operation in SequenceBase's
 * state machine, and a loop waits for it to close or for a UI stop. Every path past the early
 * check stops statistics recording and returns one end event.
 */
using System;
using System.Collections.Generic;
using log4net;
using Common;
using Config.Entities;
using System.Collections;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;
using System.Xml.Schema;
using Results.Entities;
using SchematicDrawing;

using MELSAVIA.UiBridge;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance;
using Config;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvanceCollect
{
	public class StandingStartMassCollectionAdvanceCollectSeq : SequenceBase
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(StandingStartMassCollectionAdvanceCollectSeq));

		Procedure parentProcedure;

		/// <summary>
		/// Places no requirements on the devices; message is always empty.
		/// </summary>
		public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
		{
			message = string.Empty;
            
			return true;
		}

		public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition
                                  , DebugMode debugLevel)
		{
			String testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
			TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
			// Continues only when no result exists yet, or when the test is measured but not
			// collected. A collected test or one not yet measured returns an empty list, and
			// neither recording nor statistics are touched.
			if (testRslt != null && ((testRslt.TestCollected && testRslt.TestMeasured) || !testRslt.TestMeasured))
				return new List<Event>();

            // Bounds the positions whose readings get copied, so RegisterReaders is not indexed
            // past its end; for example, 6 bench meters and 4 readers give 4.
            int waterMetersCount = Math.Min(ProcessData.BenchInfo.WaterMetersCount, ProcessData.sensPath.RegisterReaders.Length);

            checkUiOp = new CheckUIOp(true);
            processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this);

			// Runs devices and operations once before the test is announced; the form loop
			// overwrites these events.
			IList<Event> events = StateMachine.WaitRunDevsRunOps(false);
            log.DebugFormat("WaitRunDevsRunOps - initialisation done");
            Event endEvent = Event.Done;

			Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));
			log.DebugFormat("Start the test - testName: {0}, test -> name: {1} -> Repeats: {2} -> repetitionNr: {3}", testName, test.Name, test.Repeats, repetitionNr);

            IHasWMStatesForm iHasWeighing;
			// Without a data-entry component that offers the state form, entry and copying are
			// skipped, and results use the readers' current states.
			iHasWeighing = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IHasWMStatesForm;

			log.DebugFormat("Collect process - Enter watermeter end states here");

		    if (iHasWeighing != null)
			{
                if (iHasWeighing is IDataEntryForCamera)
				{

					// Both arrays are sized to all readers; entries whose reader is not a still
					// camera stay null.
					string[] pathAndImageName = new string[ProcessData.sensPath.RegisterReaders.Length];
					string[] pathAndImageNameEnd = new string[ProcessData.sensPath.RegisterReaders.Length];
					log.Debug("Save images  EndWMState...");
					// store end images for collect step
					for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++)
					{
						if (ProcessData.sensPath.RegisterReaders[i] is IRegReaderStillCamera) 
						{
							// Images go to C:\Melsavia\Images\<batch number>\<position starting at
							// 1>.
							string dir = System.IO.Path.Combine(@"C:\Melsavia\Images\", ProcessData.BatchRslts.Batch.BatchNr.ToString(), (i + 1).ToString());
							// Spaces and slashes become underscores, so a name like "A 1/2"
							// becomes "A_1_2" and cannot add directory levels.
							string fileNameEnd = (iHasWeighing as IDataEntryForCamera).TestEndImgName(i, testName).Replace(' ', '_').Replace('/', '_');
							log.DebugFormat("End test image {1} - destination file name to fileName: {0} filepath: {2}", fileNameEnd, i, dir);
							pathAndImageNameEnd[i] = dir + @"\" + fileNameEnd;
							string fileName = (iHasWeighing as IDataEntryForCamera).TestStartImgName(i, testName).Replace(' ', '_').Replace('/', '_');
							log.DebugFormat("Start test image {1} - destination file name to filePath: {0} filePath: {2}", fileName, i, dir);
							pathAndImageName[i] = dir + @"\" + fileName;
						}
					}
                    // path to eidt form after end of collect.
					(iHasWeighing as IDataEntryForCamera).EndImages = pathAndImageNameEnd;
					(iHasWeighing as IDataEntryForCamera).StartImages = pathAndImageName;
				}

				Bridge.OnActivity(this, MELSAVIA.Resources.Strings.Enter_water_meter_data);
                State state = State.Create(String.Format("{0}({1}) : Entering the end-state", test.Method, test.Name));
                // The form gets the test limits narrowed by the uncertainty on both sides; for
                // example, -2 and 2 with uncertainty 0.5 give -1.5 and 1.5.
                state.AddOperation(iHasWeighing.ShowTestCollectFormOp(ProcessData.sensPath.RegisterReaders, 0, test.ErrLimLo + test.Uncertainty, test.ErrLimHi - test.Uncertainty));
				state.AddOperation(checkUiOp).EnterState();
                // Waits for the modeless form to close. A UI stop jumps to Test_Done and skips
                // both the state copy and the result computation.
                do
                {
                    events = StateMachine.WaitRunDevsRunOps(false);

                    if (TestAndLogUiCmdStop(test, events))
                    {
                        endEvent = Event.UiCmdStop;
                        goto Test_Done;
                    }

                } while (!events.Contains(Event.ModelessFormClosed));

                // Copies the entered start and end states into readers of the three types that
                // hold them; other readers keep their own states.
                for (int i = 0; i < waterMetersCount; i++)
				{
					IRegReader reader = ProcessData.sensPath.RegisterReaders[i];
					if (reader is RegisterReaders.StandingStartStop.RegisterReader)
                    {
                        (reader as RegisterReaders.StandingStartStop.RegisterReader).EndWMState = iHasWeighing.WMEndState(i);
                        (reader as RegisterReaders.StandingStartStop.RegisterReader).BeginWMState = iHasWeighing.WMStartState(i);
                    }
                    if (reader is Network.Camera.RoiForFixedStart.Roi)
                    {
                        (reader as Network.Camera.RoiForFixedStart.Roi).EndWMState = iHasWeighing.WMEndState(i);
                        (reader as Network.Camera.RoiForFixedStart.Roi).BeginWMState = iHasWeighing.WMStartState(i);
                    }
                    if (reader is Network.Camera.RoiForFixedStartKeyence.Roi)
                    {
                        (reader as Network.Camera.RoiForFixedStartKeyence.Roi).EndWMState = iHasWeighing.WMEndState(i);
                        (reader as Network.Camera.RoiForFixedStartKeyence.Roi).BeginWMState = iHasWeighing.WMStartState(i) ;
                        log.DebugFormat(" StandingStartMassCollectionAdvanceSeq.cs - BeginWMState [{0}], EndWMState [{1}] -> RoiForFixedStartKeyence.Roi", iHasWeighing.WMStartState(i), iHasWeighing.WMEndState(i));
                    }
				}
			}
			
            Bridge.OnActivity (this, MELSAVIA.Resources.Strings.Test_completed);
			// A stop while waiting for the begin form sets the end event to UiCmdStop and skips
			// all results.
			if (UIFlowControl.Stop != WaitBeginFormClosed())
			{
				bool errorFlagsStop = false;

				if (testRslt != null)
				{
						//Calculate waterMeter level values and display data
						for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
						{
							// Only positions whose part number suits the test are evaluated; those
							// without a meter result or a reader are skipped.
							if (test.IsPartCompatible(Utils.PartNr(i + 1, ProcessData.BatchRslts.Batch.Compound)))
							{
								MeterTestRslt meterTestRslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, i);
								IRegReader reader = i < ProcessData.sensPath.RegisterReaders.Length ? ProcessData.sensPath.RegisterReaders[i] : null;

								if (meterTestRslt != null && reader != null)
								{
									meterTestRslt.VolumeStart = reader.BeginWMState;
									meterTestRslt.VolumeEnd = reader.EndWMState;
                                    // The absolute difference keeps the volume positive when the
                                    // end reading is below the start; for example, 120.5 and 118.0
                                    // give 2.5, which is also stored as the pulse value.
                                    meterTestRslt.VolumeMeter = Math.Abs(meterTestRslt.VolumeEnd - meterTestRslt.VolumeStart);
                                    meterTestRslt.PulsesMeter = meterTestRslt.VolumeMeter;
									meterTestRslt.Error = Formulas.ErrorFromVolumes(meterTestRslt.VolumeMeter, meterTestRslt.VolumeRef);
                                    // Passes only inside the limits for the test's CTV volume and
                                    // time, narrowed by the uncertainty, and only when the test
                                    // result has no error flags. For example, limits -2 and 2 with
                                    // uncertainty 0.5 reject an error of 1.6.
                                    meterTestRslt.Passed = meterTestRslt.Error >= test.GetErrLimLo(testRslt.VolumeCTV, testRslt.TestTime) + test.Uncertainty && meterTestRslt.Error <= test.GetErrLimHi(testRslt.VolumeCTV, testRslt.TestTime) - test.Uncertainty && testRslt.ErrorFlags == 0;
									meterTestRslt.TestDone = true;
									testRslt.TestDone = true;
									// Marking the test collected makes any later call for the same
									// test return at the early check.
									testRslt.TestCollected = true;
								}
							}
						}

						// Recomputes error and info flags for each enabled water meter from its
						// test results; disabled or missing meters keep their current flags.
						if (ProcessData.ErrorFlagsComp != null)
						{
							if (ProcessData.BatchRslts.Batch != null)
							{
								if (ProcessData.BatchRslts.Batch.WaterMeters != null)
								{
									for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++)
									{
										if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null)
										{
											if (!ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled)
											{
                                                Int64 wmInfoFlags;
												ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags =
													ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(
														ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts,
														out wmInfoFlags
													);
                                                ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = wmInfoFlags;	
											}
										}
									}
								}
							}
						}
					// Announced only when a test result exists; progress and the CSV line below go
					// out on every run that was not stopped.
					Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, testRslt));
				}

                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, repetitionNr, Progress.Test));

                // Writes one CSV line for the test through the allResults logger.
                allResults.Info(TestResult2CsvLine (testName, test.Part));

				if (errorFlagsStop)
					endEvent = Event.ErrorFlagsStop;
			}
			else
				endEvent = Event.UiCmdStop;
            // Reached after a UI stop in the form loop and at the normal end, so statistics
            // recording stops on every path past the early check.
            Test_Done:
            ProcessData.StopRecordingStatistics();
            
            return (new List<Event> { endEvent });
		}

		/// <summary>
		/// Stores the procedure that the collect component passes in before calling Execute.
		/// </summary>
		public void DefineParentProcess(Procedure parentProcedure)
		{
			this.parentProcedure = parentProcedure;
		}
	}
}
