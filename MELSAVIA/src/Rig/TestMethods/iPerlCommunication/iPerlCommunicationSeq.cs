/*
 * Runs one configured step of a water-meter test batch, and the text of testParams.Activity
 * selects what the step does. The step can fetch default Q2 pre-corrections, derive a test result
 * from earlier results, check a Q2 correction, flag meters whose previous work step is marked, or
 * produce simulated results; by default it opens a modeless communication form and waits until
 * that form reports completion. Execute compares the activity case-insensitively against fixed
 * prefixes in a fixed order, runs the first branch that matches, and returns Done, or UiCmdStop
 * when the operator stops. All branches read and write the shared ProcessData.BatchRslts. Q2
 * pre-corrections come from a REST client, and when that fails they fall back to a per-meter-type
 * dictionary in Program.LocalSettings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using Common;
using Config.Entities;
using Results.Entities;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.DataContainer.iPerlBenchInfo;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Resources;
using System.Drawing;
using RestClient;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication {

	// =======================================================================================
	public class iPerlCommunicationSeq : SequenceBase {
		#region Data members

		/// <summary>
		/// The activity prefixes below are found with a lowercased Contains, but each argument is
		/// cut out with Substring(prefix.Length), so the prefix has to start the activity string
		/// for the argument to be parsed correctly. For example, "Q2 corrected from Q2a" yields
		/// "Q2a". Nothing trims the result.
		/// </summary>
		public const string Q2correctedFromCmd = "Q2 corrected from ";
		public const string StrictQ2ErrorCheckStr = "Strict Q2 error check ";
		public const string Q2correctionCheckCmd = "Q2 correction check ";
		public const string IperlCheckCmd = "iPERL_check ";

		/// <summary>
		/// This is a single bit. The iPERL_check branch ORs it into the water meter's ErrorFlags,
		/// which persists across tests, and into that test's ErrorIndicators. Nothing in this class
		/// clears the bit from ErrorFlags, so once it is set the meter fails every later
		/// prevworkstep check.
		/// </summary>
		private const long PrevWorkStepErrorFlag = 0x8000000;

		/// <summary>
		/// Has the same signature as OpenIPerlCommForm, so the form can be created on the main
		/// window's thread through Control.Invoke.
		/// </summary>
		private delegate void iPerlCommFormDlgt(iPerlCommunicationSeq myRef, TestMethodCfg cfg, Test test, iPerlCommunicationParams testParams);
		/// <summary>
		/// Holds the form shown by the real-mode branch of Execute. The polling loop reads it
		/// through IHasCompleted. It is reset to null at the start of Execute and again when the
		/// wait ends, so the Completed flag of an old form is never read.
		/// </summary>
		private Form modelessDlg;
		private static readonly ILog log = LogManager.GetLogger(typeof(iPerlCommunicationSeq));

		#endregion
		#region Vlastne funkcie metody

		// -------------------------------------------------------------------------------------
		private void OpenIPerlCommForm(iPerlCommunicationSeq myRef, TestMethodCfg cfg, Test test, iPerlCommunicationParams testParams) {
			// Runs on the UI thread. The form is stored on myRef so that the polling loop in
			// Execute, which runs on the sequence thread, can see it.
			myRef.modelessDlg = new iPerlCommunicationForm(cfg, test, testParams);
			myRef.modelessDlg.Show();
		}

		// -------------------------------------------------------------------------------------
		private void CloseIPerlCommForm() {
			// Asks the UI bridge to close the form and then drops the reference. This is only
			// called on the abort path of Execute.
			Bridge.OnCloseModelessForm(this, null);
			modelessDlg = null;
		}


		// -------------------------------------------------------------------------------------
		public IList<Event> Execute(Test test, int repetitionNr, TestMethodCfg cfg, iPerlCommunicationParams testParams) {
			// The UI check operation and the logging operation are created new on every call, so
			// no operation state carries over from a previous run of this instance.
			checkUiOp = new CheckUIOp(true);
			modelessDlg = null;
			processDataLoggingOp = new ProcessDataLoggingOp(processDataLogger, this, false);

			// This is the only branch that needs the whole activity to match (ignoring case)
			// rather than merely contain the text.
			if (testParams.Activity.ToLower().Equals("Get default Q2 corrections".ToLower())) {
				// Every non-form branch sets the same estimated-time array before it reports
				// progress.
				TestProgressEventArgs.SetEstimatedTimes(new[] { 0, 0, 0, 30, 0, 30, 0, 0 });
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Initializing));
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Running));

				// Takes the WMType_ID of the first head with a positive id. If there are no heads,
				// or none has a positive id, wmType stays 0, and ReadCorrectionsFromWebService
				// then returns zero corrections as a success without making any request.
				int wmType = 0;
				if (ProcessData.IperlHeads != null) {
					foreach (MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.IperlHead iPerlWM in ProcessData.IperlHeads) {
						if (iPerlWM.WMType_ID > 0) {
							wmType = iPerlWM.WMType_ID;
							break;
						}
					}
				}

				// When the web service is turned off, the correction values and
				// IsQ2PreCorrectionCalculated in ProcessData keep whatever they held before this
				// call.
				if (cfg.UseWebService) {
					ProcessData.IsQ2PreCorrectionCalculated = GetQ2PreCorrectionsOrBackups(cfg, wmType, out ProcessData.CalculatedQ2PreCorrectionLR, out ProcessData.CalculatedQ2PreCorrectionRL);
				} //if UseWebService

				// A missing result for this test skips the marking, but the branch still reports
				// completion and returns Done.
				TestRslt tr = ProcessData.BatchRslts.GetTestRslt(test.Name);
				if (tr != null) {
					tr.StartTime = DateTime.Now;
					tr.TestDone = true;
					foreach (WaterMeter wm in ProcessData.BatchRslts.Batch.WaterMeters) {
						if (!wm.Disabled) {
							foreach(MeterTestRslt mtr in wm.MeterTestRslts) {
								if (mtr.TestRslt == tr) {
									// Without the web service every meter passes. With it, a meter
									// passes only if corrections were obtained, either from the
									// service or from the stored dictionary. Only the first
									// MeterTestRslt that belongs to this test is marked for each
									// enabled meter. Disabled meters are left untouched.
									mtr.Passed = !(cfg.UseWebService) || ProcessData.IsQ2PreCorrectionCalculated;
									mtr.TestDone = true;
									break;
								}
							}
						}
					}
				}

				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Completed));
				// The result is looked up again by name, so the completion event carries null when
				// the test has no result.
				Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, ProcessData.BatchRslts.GetTestRslt(test.Name)));
				allResults.Info(TestResult2CsvLine(test.Name, test.Part));

				return new List<Event> { Event.Done };
			}

			if (testParams.Activity.ToLower().Contains(Q2correctedFromCmd.ToLower())) {
				TestProgressEventArgs.SetEstimatedTimes(new[] { 0, 0, 0, 30, 0, 30, 0, 0 });
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Initializing));
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Running));

				// Everything after the prefix is used as the name of the source test.
				string oriTestName = testParams.Activity.Substring(Q2correctedFromCmd.Length);
				MakeQ2CorrectedFrom(test.Name, oriTestName);

				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Completed));
				Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, ProcessData.BatchRslts.GetTestRslt(test.Name)));
				allResults.Info(TestResult2CsvLine(test.Name, test.Part));

				return new List<Event> { Event.Done };
			}
			if (testParams.Activity.ToLower().Contains(StrictQ2ErrorCheckStr.ToLower())) {
				TestProgressEventArgs.SetEstimatedTimes(new[] { 0, 0, 0, 30, 0, 30, 0, 0 });
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Initializing));
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Running));

				// Same parsing as the Q2 corrected from branch: the rest of the activity names the
				// source test.
				string oriTestName = testParams.Activity.Substring(StrictQ2ErrorCheckStr.Length);
				StrictQ2ErrorCheck(test.Name, oriTestName);

				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Completed));
				Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, ProcessData.BatchRslts.GetTestRslt(test.Name)));
				allResults.Info(TestResult2CsvLine(test.Name, test.Part));

				return new List<Event> { Event.Done };
			}
			if (testParams.Activity.ToLower().Contains(Q2correctionCheckCmd.ToLower())) {
				TestProgressEventArgs.SetEstimatedTimes(new[] { 0, 0, 0, 30, 0, 30, 0, 0 });
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Initializing));
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Running));

				// Splits on single spaces. The first token names the test before correction and
				// the second the test after it. With fewer than two tokens no check runs, yet
				// completion is still reported. Two spaces in a row produce an empty token, which
				// would be taken as a test name.
				string[] testNames = testParams.Activity.Substring(Q2correctionCheckCmd.Length).Split(' ');
				if (testNames.Length >= 2) {
					string testNameQ2bc = testNames[0];
					string testNameQ2ac = testNames[1];
					CheckQ2Correction(test.Name, testNameQ2bc, testNameQ2ac);
				}

				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Completed));
				Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, ProcessData.BatchRslts.GetTestRslt(test.Name)));
				allResults.Info(TestResult2CsvLine(test.Name, test.Part));

				return new List<Event> { Event.Done };
			}

			if (testParams.Activity.ToLower().Contains(IperlCheckCmd.ToLower())) {
				TestProgressEventArgs.SetEstimatedTimes(new[] { 0, 0, 0, 30, 0, 30, 0, 0 });
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Initializing));
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Running));

				// Each token is a check key. Only "prevworkstep" is recognised; other keys are
				// ignored, and a meter checked only with such keys passes.
				string[] testNames = testParams.Activity.Substring(IperlCheckCmd.Length).Split(' ');
				TestRslt testRslt = ProcessData.BatchRslts.GetTestRslt(test.Name);

				if (testRslt != null) {
					testRslt.StartTime = DateTime.Now;
					int errorsFound = 0;
					string errorMessages = string.Empty;
					// Walks positions 0 to WMPositionsCount-1 and indexes Batch.WaterMeters by the
					// same position. A position that has no meter or no result for this test is
					// skipped and left unmarked.
					for (var i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++) {
						WaterMeter wm = ProcessData.BatchRslts.Batch.WaterMeters[i];
						MeterTestRslt mtr = ProcessData.BatchRslts.GetMeterTestRslt(test.Name, i);

						if (wm != null && mtr != null) { 
							long errorFlags = 0;
							bool thisWMhasErrors = false;
							foreach (var checkKey in testNames) {
								if (checkKey.ToLower() == "prevworkstep") {
									// LastRecordIsNok sets the persistent flag first. The flag is
									// then tested as it stands, so the meter fails if the flag was
									// set now or by any earlier check.
									if (wm.LastRecordIsNok)
										wm.ErrorFlags |= PrevWorkStepErrorFlag;
									if ((wm.ErrorFlags & PrevWorkStepErrorFlag) != 0) {
										thisWMhasErrors = true;
										// Failure text builds up one line per failing meter and is
										// shown together in the message box below.
										errorMessages += string.Format("iPerl{0} : Predchádzajúci krok nebol zaznamenaný{1}", wm.WMPosition, Environment.NewLine);
										errorFlags |= PrevWorkStepErrorFlag;
									}
								} 
							}

							mtr.TestDone = true;
							// ErrorIndicators is overwritten with the flags found in this run;
							// earlier values are not kept.
							mtr.ErrorIndicators = errorFlags;
							if (thisWMhasErrors) {
								mtr.Passed = false;
								errorsFound++;
							}
							else {
								mtr.Passed = true;
							}
						}
					}

					testRslt.EndTime = DateTime.Now;
					testRslt.TestDone = true;

					Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Completed));
					Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, testRslt));
					allResults.Info(TestResult2CsvLine(test.Name, test.Part));

					// The message box opens only when the count of failing meters reaches the
					// configured threshold. For example, with IperlCheckErrorsToStop = 2, two
					// failing meters open it and one does not. A threshold of 0 opens it on every
					// run, even when errorMessages is empty.
					if (errorsFound >= cfg.IperlCheckErrorsToStop) {
						IList<Event> checkEvents;
						State.Create("iPerlCommunicationSeq : Show check result").AddOperation(
							new LargeMessageBoxOp(errorMessages)
							).EnterState();
						// Events other than Continue and Abort are ignored, and the loop keeps
						// waiting for the operator.
						do {
							checkEvents = StateMachine.WaitRunDevsRunOps(false);
						} while (!checkEvents.Contains(Event.Continue) && !checkEvents.Contains(Event.Abort));

						if (checkEvents.Contains(Event.Abort)) {
							Bridge.OnError(this, string.Format("Niečo nie je v poriadku !"));
							// The meter results have already been marked done and reported, so
							// stopping here does not undo them.
							return new List<Event> { Event.UiCmdStop };
						}
					}
				}
				// When this test has no result, nothing is marked and no completion is reported,
				// but Done is still returned.
				return new List<Event> { Event.Done };
			}

			//--------------------------
			// test in simulation mode
			if (testParams.Activity.ToLower().Contains("simulate ")) {
				TestProgressEventArgs.SetEstimatedTimes(new[] { 0, 0, 0, 30, 0, 30, 0, 0 });
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Initializing));
				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Running));

				// "q3" is matched anywhere in the activity, while the other cases require the text
				// after "simulate " to match exactly (ignoring case). For example, "simulate q2"
				// passes 0.5f to MakeSimulated. A remainder that matches no case simulates nothing
				// but still reports completion.
				if (testParams.Activity.ToLower().Contains("q3")) {
					MakeSimulated(test, 1, 0, -0.5f);
				}
				else if (testParams.Activity.Substring("simulate ".Length).ToLower() == "q2") {
					MakeSimulated(test, 1, 0, 0.5f);
				}
				else if (testParams.Activity.Substring("simulate ".Length).ToLower() == "q1") {
					MakeSimulated(test, 1, 0, -5.1f);
				}
				else if (testParams.Activity.Substring("simulate ".Length).ToLower() == "compound ok") {
					MakeSimulatedCompound(test, 1, 0, 0.7f, 1.0f);
				}
				else if (testParams.Activity.Substring("simulate ".Length).ToLower() == "compound nok") {
					MakeSimulatedCompound(test, 1, 0, 4.7f, 0.90f);
				}
				else if (testParams.Activity.Substring("simulate ".Length).ToLower() == "compound rise") {
					MakeSimulatedCompound(test, 1, 0, 0.7f, 0.0f);
				}
				else if (testParams.Activity.Substring("simulate ".Length).ToLower() == "compound fall") {
					MakeSimulatedCompound(test, 1, 0, 0.7f, 0.9f);
				}

				Bridge.OnTestProgress(this, new TestProgressEventArgs(test, Progress.Completed));
				// Unlike the other branches, the completion event carries the result named by
				// Results.Utils.GetTestName(test.Name, 1, 1), not the result named test.Name.
				Bridge.OnTestCompleted(this, new TestCompletedEventArgs(test.Name, ProcessData.BatchRslts.GetTestRslt(Results.Utils.GetTestName(test.Name, 1, 1))));
				allResults.Info(TestResult2CsvLine(test.Name, test.Part));

				Bridge.OnActivity(this, testParams.Activity);
				// After a simulation the sequence waits once on the UI check operation, and it
				// stops only if TestAndLogUiCmdStop reports a stop command among the events.
				State.Create(String.Format("iPerlCommunicationSeq : {0}", testParams.Activity)).AddOperation(checkUiOp).EnterState();
				IList<Event> events = StateMachine.WaitRunDevsRunOps(false);
				if (TestAndLogUiCmdStop(test, events))
					return new List<Event> { Event.UiCmdStop };
				//--------------------------
				// test in real mode
			}
			else {
				// Invoke is synchronous, so modelessDlg is assigned before the polling loop below
				// starts.
				Program.MainWnd.Invoke(new iPerlCommFormDlgt(OpenIPerlCommForm), this, cfg, test, testParams);

				Bridge.OnActivity(this, Strings.iPerl_Communication_in_progress);

				bool abortTest;
				bool testCompleted;
				State.Create("iPerlCommunicationSeq : Wait until the entry form is closed").AddOperation(checkUiOp).EnterState();
				do {
					IList<Event> events = StateMachine.WaitRunDevsRunOps(false);
					abortTest = TestAndLogUiCmdStop(test, events);
					// A form that does not implement IHasCompleted never ends the wait; only a
					// stop command does.
					testCompleted = modelessDlg is IHasCompleted && (modelessDlg as IHasCompleted).Completed;
				}
				while (!abortTest && !testCompleted);

				if (abortTest) {
					// On abort the form is closed through the bridge before UiCmdStop is returned.
					CloseIPerlCommForm();
					return new List<Event> { Event.UiCmdStop };
				}

				// signal completion of the test
				Bridge.OnTestProgress(null, new TestProgressEventArgs(test.Name, Progress.Completed));
				modelessDlg = null;
			}

			return new List<Event> { Event.Done };
		}


		// -------------------------------------------------------------------------------------
		private static bool ReadCorrectionsFromWebService(TestMethodCfg cfg, int wmType, out int q2PreCorrectionLR, out int q2PreCorrectionRL) {
			if (wmType == 0) {
				q2PreCorrectionLR = 0;
				q2PreCorrectionRL = 0;

				return true;
			}

			try {
				GetQ2PreCorrectionClient client = new GetQ2PreCorrectionClient(cfg.BaseUrl);
				// Blocks on the token request, so the correction request below is sent only after
				// authentication has finished.
				client.GetToken(cfg.LoginUser, cfg.LoginPassword, "https://corrections.example/Core/api/v1/Locations/1/Login2").Wait();
				// cfg.RelativeUrl is used as a format string whose {0} is replaced by wmType.
				Q2PreCorrection Q2PreCorrReq = client.GetQ2Correction(string.Format(cfg.RelativeUrl, wmType)).Result;
				if (Q2PreCorrReq != null && Q2PreCorrReq.AreDataCalculated) {
					q2PreCorrectionLR = Q2PreCorrReq.CorrLR;
					q2PreCorrectionRL = Q2PreCorrReq.CorrRL;

					log.WarnFormat("Q2 corrections from a REST client for WM Type = {0} are: LR = {1}, RL = {2}", wmType, q2PreCorrectionLR, q2PreCorrectionRL);

					return true;
				}
				else {
					log.ErrorFormat("Failed to obtain Q2 corrections from a REST client for WM Type = {0}", wmType);
					q2PreCorrectionLR = 0;
					q2PreCorrectionRL = 0;

					return false;
				}
			}
			catch (Exception ex) {
				log.ErrorFormat("Failed to obtain Q2 corrections from a REST client for WM Type = {0}: {1}", wmType, ex.Message);
				q2PreCorrectionLR = 0;
				q2PreCorrectionRL = 0;

				return false;
			}
		}


		// -------------------------------------------------------------------------------------
		public static bool GetQ2PreCorrectionsOrBackups(TestMethodCfg cfg, int wmType, out int q2PreCorrectionLR, out int q2PreCorrectionRL) {
			if (ReadCorrectionsFromWebService(cfg, wmType, out q2PreCorrectionLR, out q2PreCorrectionRL)) {
				// the values from the web service were read successfully

				// add these values to the dictionary (named Q2PreCorrections) with the key = wmType in the local registry 
				// keep previous values if the wmType is already in the dictionary and change it only if it is not the same
				Point point;
				// Because wmType 0 counts as success, a (0, 0) entry is stored under key 0.
				if (!Program.LocalSettings.Q2PreCorrections.TryGetValue(wmType, out point)) {
					Program.LocalSettings.Q2PreCorrections.Add(wmType, new Point(q2PreCorrectionLR, q2PreCorrectionRL));
					log.WarnFormat("Q2 corrections added to dictionary for WM Type = {0}: LR = {1}, RL = {2}", wmType, q2PreCorrectionLR, q2PreCorrectionRL);
				}
				else if (point.X != q2PreCorrectionLR || point.Y != q2PreCorrectionRL) {
					Program.LocalSettings.Q2PreCorrections[wmType] = new Point(q2PreCorrectionLR, q2PreCorrectionRL);
					log.WarnFormat("Q2 corrections modified in dictionary for WM Type = {0}: LR = {1}, RL = {2}", wmType, q2PreCorrectionLR, q2PreCorrectionRL);
				}
				else {
					log.WarnFormat("Q2 corrections in dictionary for WM Type = {0} are the same and were not changed", wmType, q2PreCorrectionLR, q2PreCorrectionRL);
				}

			}
			else { 
				// if the values from the web service were not read successfully, try to get them from the dictionary
				Point point;
				if (Program.LocalSettings.Q2PreCorrections.TryGetValue(wmType, out point)) {
					q2PreCorrectionLR = point.X;
					q2PreCorrectionRL = point.Y;
					log.WarnFormat("Q2 corrections loaded from dictionary for WM Type = {0}: LR = {1}, RL = {2}", wmType, q2PreCorrectionLR, q2PreCorrectionRL);
				}
				else {
					q2PreCorrectionLR = 0;
					q2PreCorrectionRL = 0;
					log.ErrorFormat("Q2 corrections not found in the dictionary for WM Type = {0}, using zeros", wmType, q2PreCorrectionLR, q2PreCorrectionRL);

					return false;
				}
			}

			return true;
		}


		// -------------------------------------------------------------------------------------
		private void MakeQ2CorrectedFrom(string testName, string oriTestName) {
			TestRslt oriTestRslt = ProcessData.BatchRslts.GetTestRslt(oriTestName);
			TestRslt copyTestRslt = ProcessData.BatchRslts.GetTestRslt(testName);

			if (oriTestRslt == null || copyTestRslt == null) {
				return;
			}

			copyTestRslt.Components = oriTestRslt.Components;
			copyTestRslt.AmbTempMean = oriTestRslt.AmbTempMean;
			copyTestRslt.AmbTempStart = oriTestRslt.AmbTempStart;
			copyTestRslt.AmbTempEnd = oriTestRslt.AmbTempEnd;
			copyTestRslt.AmbTempMin = oriTestRslt.AmbTempMin;
			copyTestRslt.AmbTempMax = oriTestRslt.AmbTempMax;
			copyTestRslt.AmbPressMean = oriTestRslt.AmbPressMean;
			copyTestRslt.AmbPressStart = oriTestRslt.AmbPressStart;
			copyTestRslt.AmbPressEnd = oriTestRslt.AmbPressEnd;
			copyTestRslt.AmbPressMin = oriTestRslt.AmbPressMin;
			copyTestRslt.AmbPressMax = oriTestRslt.AmbPressMax;
			copyTestRslt.AmbHumiMean = oriTestRslt.AmbHumiMean;
			copyTestRslt.AmbHumiStart = oriTestRslt.AmbHumiStart;
			copyTestRslt.AmbHumiEnd = oriTestRslt.AmbHumiEnd;
			copyTestRslt.AmbHumiMin = oriTestRslt.AmbHumiMin;
			copyTestRslt.AmbHumiMax = oriTestRslt.AmbHumiMax;
			copyTestRslt.PressUpMean = oriTestRslt.PressUpMean;
			copyTestRslt.PressUpStart = oriTestRslt.PressUpStart;
			copyTestRslt.PressUpEnd = oriTestRslt.PressUpEnd;
			copyTestRslt.PressUpMin = oriTestRslt.PressUpMin;
			copyTestRslt.PressUpMax = oriTestRslt.PressUpMax;
			copyTestRslt.PressDownMean = oriTestRslt.PressDownMean;
			copyTestRslt.PressDownStart = oriTestRslt.PressDownStart;
			copyTestRslt.PressDownEnd = oriTestRslt.PressDownEnd;
			copyTestRslt.PressDownMin = oriTestRslt.PressDownMin;
			copyTestRslt.PressDownMax = oriTestRslt.PressDownMax;
			copyTestRslt.PressDeltaMean = oriTestRslt.PressDeltaMean;
			copyTestRslt.PressDeltaStart = oriTestRslt.PressDeltaStart;
			copyTestRslt.PressDeltaEnd = oriTestRslt.PressDeltaEnd;
			copyTestRslt.PressDeltaMin = oriTestRslt.PressDeltaMin;
			copyTestRslt.PressDeltaMax = oriTestRslt.PressDeltaMax;
			copyTestRslt.ConductMean = oriTestRslt.ConductMean;
			copyTestRslt.ConductStart = oriTestRslt.ConductStart;
			copyTestRslt.ConductEnd = oriTestRslt.ConductEnd;
			copyTestRslt.ConductMin = oriTestRslt.ConductMin;
			copyTestRslt.ConductMax = oriTestRslt.ConductMax;
			copyTestRslt.TempUpMean = oriTestRslt.TempUpMean;
			copyTestRslt.TempUpStart = oriTestRslt.TempUpStart;
			copyTestRslt.TempUpEnd = oriTestRslt.TempUpEnd;
			copyTestRslt.TempUpMin = oriTestRslt.TempUpMin;
			copyTestRslt.TempUpMax = oriTestRslt.TempUpMax;
			copyTestRslt.TempDownMean = oriTestRslt.TempDownMean;
			copyTestRslt.TempDownStart = oriTestRslt.TempDownStart;
			copyTestRslt.TempDownEnd = oriTestRslt.TempDownEnd;
			copyTestRslt.TempDownMin = oriTestRslt.TempDownMin;
			copyTestRslt.TempDownMax = oriTestRslt.TempDownMax;
			copyTestRslt.TempDivMean = oriTestRslt.TempDivMean;
			copyTestRslt.TempDivStart = oriTestRslt.TempDivStart;
			copyTestRslt.TempDivEnd = oriTestRslt.TempDivEnd;
			copyTestRslt.TempDivMin = oriTestRslt.TempDivMin;
			copyTestRslt.TempDivMax = oriTestRslt.TempDivMax;
			copyTestRslt.DensityIn = oriTestRslt.DensityIn;
			copyTestRslt.DensityLine = oriTestRslt.DensityLine;
			copyTestRslt.DensityDiv = oriTestRslt.DensityDiv;
			copyTestRslt.StartTime = oriTestRslt.StartTime;
			copyTestRslt.EndTime = oriTestRslt.EndTime;
			copyTestRslt.FlowSetTime = oriTestRslt.FlowSetTime;
			copyTestRslt.TestTime = oriTestRslt.TestTime;
			copyTestRslt.PulsesMaster = oriTestRslt.PulsesMaster;
			copyTestRslt.ConstMasterRaw = oriTestRslt.ConstMasterRaw;
			copyTestRslt.ConstMaster = oriTestRslt.ConstMaster;
			copyTestRslt.MassStartRaw = oriTestRslt.MassStartRaw;
			copyTestRslt.MassStart = oriTestRslt.MassStart;
			copyTestRslt.MassEndRaw = oriTestRslt.MassEndRaw;
			copyTestRslt.MassEnd = oriTestRslt.MassEnd;
			copyTestRslt.MassOfEvapWater = oriTestRslt.MassOfEvapWater;
			copyTestRslt.Qdetected = oriTestRslt.Qdetected;
			copyTestRslt.Flow = oriTestRslt.Flow;
			copyTestRslt.VolumeCTV = oriTestRslt.VolumeCTV;
			copyTestRslt.VolumeMaster = oriTestRslt.VolumeMaster;
			copyTestRslt.ErrorMaster = oriTestRslt.ErrorMaster;
			copyTestRslt.FlowMean = oriTestRslt.FlowMean;
			copyTestRslt.FlowMin = oriTestRslt.FlowMin;
			copyTestRslt.FlowMax = oriTestRslt.FlowMax;
			copyTestRslt.Custom1 = oriTestRslt.Custom1;
			copyTestRslt.Custom2 = oriTestRslt.Custom2;
			copyTestRslt.Custom3 = oriTestRslt.Custom3;
			copyTestRslt.Custom4 = oriTestRslt.Custom4;
			copyTestRslt.Custom5 = oriTestRslt.Custom5;
			copyTestRslt.Custom6 = oriTestRslt.Custom6;
			copyTestRslt.Custom7 = oriTestRslt.Custom7;
			copyTestRslt.Custom8 = oriTestRslt.Custom8;

			// For each position both results must exist; otherwise that position of the target
			// test is left as it was.
			for (var i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++) {
				MeterTestRslt oriMtr = ProcessData.BatchRslts.GetMeterTestRslt(oriTestName, i);
				MeterTestRslt copyMtr = ProcessData.BatchRslts.GetMeterTestRslt(testName, i);
				// The head is the position's register reader, but only when sensPath and its
				// reader array exist, the index is within range and the reader is an IperlHead. In
				// every other case it is null.
				var head = ((ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null && i < ProcessData.sensPath.RegisterReaders.Length) ? ProcessData.sensPath.RegisterReaders[i] as MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.IperlHead : null);

				if (copyMtr != null && oriMtr != null) {
					copyMtr.PulsesMeter = oriMtr.PulsesMeter;
					copyMtr.PulsesMaster = oriMtr.PulsesMaster;
					copyMtr.PulsesPerLiter = oriMtr.PulsesPerLiter;
					copyMtr.VolumeRef = oriMtr.VolumeRef;
					copyMtr.TestTime = oriMtr.TestTime;

					// With no head, or with both correction values at zero, the meter's error and
					// volumes are copied unchanged.
					if (head == null || (head.Q2CorrRL == 0 && head.Q2CorrLR == 0)) {
						copyMtr.Error = oriMtr.Error;
						copyMtr.VolumeMeter = oriMtr.VolumeMeter;
						copyMtr.VolumeStart = oriMtr.VolumeStart;
						copyMtr.VolumeEnd = oriMtr.VolumeEnd;
						// A meter passes only when its error lies inside the limits narrowed by
						// the margin on both sides. For example, lo = -2, hi = 2 and margin = 0.3
						// give a passing range of -1.7 to 1.7.
						copyMtr.Passed = copyMtr.Error >= copyTestRslt.ErrLimLo() + copyTestRslt.ErrLimMargin() && copyMtr.Error <= copyTestRslt.ErrLimHi() - copyTestRslt.ErrLimMargin();
						copyMtr.TestDone = true;
						copyTestRslt.TestDone = true;
					}
					else {
						var errTarget = head.CalibTargetQ2;
						// The deviation from the calibration target is reversed in sign and scaled
						// to a tenth. For example, with target 0 and original error 2.0, the new
						// error is 0 - (2.0 - 0) * 0.1 = -0.2.
						copyMtr.Error = errTarget - ((oriMtr.Error - errTarget) * 0.1);
						// The meter volume is rebuilt from the reference volume and the new error.
						// For example, VolumeRef 10 with error -0.2 gives 10 * 99.8 / 100 = 9.98.
						copyMtr.VolumeMeter = oriMtr.VolumeRef * (100 + copyMtr.Error) / 100;
						copyMtr.VolumeStart = oriMtr.VolumeStart;
						// The end volume keeps the direction of the original reading. If the
						// original end was below its start, 9.98 is subtracted from the start
						// instead of added.
						var dir = (oriMtr.VolumeEnd > oriMtr.VolumeStart ? 1 : -1);
						copyMtr.VolumeEnd = copyMtr.VolumeStart + dir * copyMtr.VolumeMeter;
						copyMtr.Passed = copyMtr.Error >= copyTestRslt.ErrLimLo() + copyTestRslt.ErrLimMargin() && copyMtr.Error <= copyTestRslt.ErrLimHi() - copyTestRslt.ErrLimMargin();
						copyMtr.TestDone = true;
						copyTestRslt.TestDone = true;
					}
				}
			}
		}


		// -------------------------------------------------------------------------------------
		private void StrictQ2ErrorCheck(string testName, string oriTestName) {
			TestRslt oriTestRslt = ProcessData.BatchRslts.GetTestRslt(oriTestName);
			TestRslt copyTestRslt = ProcessData.BatchRslts.GetTestRslt(testName);

			if (oriTestRslt == null || copyTestRslt == null) {
				return;
			}

			copyTestRslt.Components = oriTestRslt.Components;
			copyTestRslt.AmbTempMean = oriTestRslt.AmbTempMean;
			copyTestRslt.AmbTempStart = oriTestRslt.AmbTempStart;
			copyTestRslt.AmbTempEnd = oriTestRslt.AmbTempEnd;
			copyTestRslt.AmbTempMin = oriTestRslt.AmbTempMin;
			copyTestRslt.AmbTempMax = oriTestRslt.AmbTempMax;
			copyTestRslt.AmbPressMean = oriTestRslt.AmbPressMean;
			copyTestRslt.AmbPressStart = oriTestRslt.AmbPressStart;
			copyTestRslt.AmbPressEnd = oriTestRslt.AmbPressEnd;
			copyTestRslt.AmbPressMin = oriTestRslt.AmbPressMin;
			copyTestRslt.AmbPressMax = oriTestRslt.AmbPressMax;
			copyTestRslt.AmbHumiMean = oriTestRslt.AmbHumiMean;
			copyTestRslt.AmbHumiStart = oriTestRslt.AmbHumiStart;
			copyTestRslt.AmbHumiEnd = oriTestRslt.AmbHumiEnd;
			copyTestRslt.AmbHumiMin = oriTestRslt.AmbHumiMin;
			copyTestRslt.AmbHumiMax = oriTestRslt.AmbHumiMax;
			copyTestRslt.PressUpMean = oriTestRslt.PressUpMean;
			copyTestRslt.PressUpStart = oriTestRslt.PressUpStart;
			copyTestRslt.PressUpEnd = oriTestRslt.PressUpEnd;
			copyTestRslt.PressUpMin = oriTestRslt.PressUpMin;
			copyTestRslt.PressUpMax = oriTestRslt.PressUpMax;
			copyTestRslt.PressDownMean = oriTestRslt.PressDownMean;
			copyTestRslt.PressDownStart = oriTestRslt.PressDownStart;
			copyTestRslt.PressDownEnd = oriTestRslt.PressDownEnd;
			copyTestRslt.PressDownMin = oriTestRslt.PressDownMin;
			copyTestRslt.PressDownMax = oriTestRslt.PressDownMax;
			copyTestRslt.PressDeltaMean = oriTestRslt.PressDeltaMean;
			copyTestRslt.PressDeltaStart = oriTestRslt.PressDeltaStart;
			copyTestRslt.PressDeltaEnd = oriTestRslt.PressDeltaEnd;
			copyTestRslt.PressDeltaMin = oriTestRslt.PressDeltaMin;
			copyTestRslt.PressDeltaMax = oriTestRslt.PressDeltaMax;
			copyTestRslt.ConductMean = oriTestRslt.ConductMean;
			copyTestRslt.ConductStart = oriTestRslt.ConductStart;
			copyTestRslt.ConductEnd = oriTestRslt.ConductEnd;
			copyTestRslt.ConductMin = oriTestRslt.ConductMin;
			copyTestRslt.ConductMax = oriTestRslt.ConductMax;
			copyTestRslt.TempUpMean = oriTestRslt.TempUpMean;
			copyTestRslt.TempUpStart = oriTestRslt.TempUpStart;
			copyTestRslt.TempUpEnd = oriTestRslt.TempUpEnd;
			copyTestRslt.TempUpMin = oriTestRslt.TempUpMin;
			copyTestRslt.TempUpMax = oriTestRslt.TempUpMax;
			copyTestRslt.TempDownMean = oriTestRslt.TempDownMean;
			copyTestRslt.TempDownStart = oriTestRslt.TempDownStart;
			copyTestRslt.TempDownEnd = oriTestRslt.TempDownEnd;
			copyTestRslt.TempDownMin = oriTestRslt.TempDownMin;
			copyTestRslt.TempDownMax = oriTestRslt.TempDownMax;
			copyTestRslt.TempDivMean = oriTestRslt.TempDivMean;
			copyTestRslt.TempDivStart = oriTestRslt.TempDivStart;
			copyTestRslt.TempDivEnd = oriTestRslt.TempDivEnd;
			copyTestRslt.TempDivMin = oriTestRslt.TempDivMin;
			copyTestRslt.TempDivMax = oriTestRslt.TempDivMax;
			copyTestRslt.DensityIn = oriTestRslt.DensityIn;
			copyTestRslt.DensityLine = oriTestRslt.DensityLine;
			copyTestRslt.DensityDiv = oriTestRslt.DensityDiv;
			copyTestRslt.StartTime = oriTestRslt.StartTime;
			copyTestRslt.EndTime = oriTestRslt.EndTime;
			copyTestRslt.FlowSetTime = oriTestRslt.FlowSetTime;
			copyTestRslt.TestTime = oriTestRslt.TestTime;
			copyTestRslt.PulsesMaster = oriTestRslt.PulsesMaster;
			copyTestRslt.ConstMasterRaw = oriTestRslt.ConstMasterRaw;
			copyTestRslt.ConstMaster = oriTestRslt.ConstMaster;
			copyTestRslt.MassStartRaw = oriTestRslt.MassStartRaw;
			copyTestRslt.MassStart = oriTestRslt.MassStart;
			copyTestRslt.MassEndRaw = oriTestRslt.MassEndRaw;
			copyTestRslt.MassEnd = oriTestRslt.MassEnd;
			copyTestRslt.MassOfEvapWater = oriTestRslt.MassOfEvapWater;
			copyTestRslt.Qdetected = oriTestRslt.Qdetected;
			copyTestRslt.Flow = oriTestRslt.Flow;
			copyTestRslt.VolumeCTV = oriTestRslt.VolumeCTV;
			copyTestRslt.VolumeMaster = oriTestRslt.VolumeMaster;
			copyTestRslt.ErrorMaster = oriTestRslt.ErrorMaster;
			copyTestRslt.FlowMean = oriTestRslt.FlowMean;
			copyTestRslt.FlowMin = oriTestRslt.FlowMin;
			copyTestRslt.FlowMax = oriTestRslt.FlowMax;
			copyTestRslt.Custom1 = oriTestRslt.Custom1;
			copyTestRslt.Custom2 = oriTestRslt.Custom2;
			copyTestRslt.Custom3 = oriTestRslt.Custom3;
			copyTestRslt.Custom4 = oriTestRslt.Custom4;
			copyTestRslt.Custom5 = oriTestRslt.Custom5;
			copyTestRslt.Custom6 = oriTestRslt.Custom6;
			copyTestRslt.Custom7 = oriTestRslt.Custom7;
			copyTestRslt.Custom8 = oriTestRslt.Custom8;

			for (var i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++) {
				MeterTestRslt oriMtr = ProcessData.BatchRslts.GetMeterTestRslt(oriTestName, i);
				MeterTestRslt copyMtr = ProcessData.BatchRslts.GetMeterTestRslt(testName, i);
				var head = ((ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null && i < ProcessData.sensPath.RegisterReaders.Length) ? ProcessData.sensPath.RegisterReaders[i] as MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.IperlHead : null);

				if (copyMtr != null && oriMtr != null) {
					copyMtr.PulsesMeter = oriMtr.PulsesMeter;
					copyMtr.PulsesMaster = oriMtr.PulsesMaster;
					copyMtr.PulsesPerLiter = oriMtr.PulsesPerLiter;
					copyMtr.VolumeRef = oriMtr.VolumeRef;
					copyMtr.TestTime = oriMtr.TestTime;

					// Indexes Batch.WaterMeters directly by the same position used for the results
					// and readers.
					if (head != null && ProcessData.BatchRslts.Batch.WaterMeters[i] != null && !ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled) {
						copyMtr.Error = oriMtr.Error;
						copyMtr.VolumeMeter = oriMtr.VolumeMeter;
						copyMtr.VolumeStart = oriMtr.VolumeStart;
						copyMtr.VolumeEnd = oriMtr.VolumeEnd;
						copyMtr.Passed = oriMtr.Passed;
						copyMtr.TestDone = true;
						copyTestRslt.TestDone = true;
					}
				}
			}
		}


		// -------------------------------------------------------------------------------------
		private void CheckQ2Correction(string testName, string testNameQ2bc, string testNameQ2ac) {
			TestRslt ctestRslt = ProcessData.BatchRslts.GetTestRslt(testName);
			TestRslt testRsltQ2bc = ProcessData.BatchRslts.GetTestRslt(testNameQ2bc);
			TestRslt testRsltQ2ac = ProcessData.BatchRslts.GetTestRslt(testNameQ2ac);

			if (ctestRslt == null || testRsltQ2bc == null || testRsltQ2ac == null) {
				return;
			}

			ctestRslt.Components = testRsltQ2ac.Components;
			ctestRslt.AmbTempMean = testRsltQ2ac.AmbTempMean;
			ctestRslt.AmbTempStart = testRsltQ2ac.AmbTempStart;
			ctestRslt.AmbTempEnd = testRsltQ2ac.AmbTempEnd;
			ctestRslt.AmbTempMin = testRsltQ2ac.AmbTempMin;
			ctestRslt.AmbTempMax = testRsltQ2ac.AmbTempMax;
			ctestRslt.AmbPressMean = testRsltQ2ac.AmbPressMean;
			ctestRslt.AmbPressStart = testRsltQ2ac.AmbPressStart;
			ctestRslt.AmbPressEnd = testRsltQ2ac.AmbPressEnd;
			ctestRslt.AmbPressMin = testRsltQ2ac.AmbPressMin;
			ctestRslt.AmbPressMax = testRsltQ2ac.AmbPressMax;
			ctestRslt.AmbHumiMean = testRsltQ2ac.AmbHumiMean;
			ctestRslt.AmbHumiStart = testRsltQ2ac.AmbHumiStart;
			ctestRslt.AmbHumiEnd = testRsltQ2ac.AmbHumiEnd;
			ctestRslt.AmbHumiMin = testRsltQ2ac.AmbHumiMin;
			ctestRslt.AmbHumiMax = testRsltQ2ac.AmbHumiMax;
			ctestRslt.PressUpMean = testRsltQ2ac.PressUpMean;
			ctestRslt.PressUpStart = testRsltQ2ac.PressUpStart;
			ctestRslt.PressUpEnd = testRsltQ2ac.PressUpEnd;
			ctestRslt.PressUpMin = testRsltQ2ac.PressUpMin;
			ctestRslt.PressUpMax = testRsltQ2ac.PressUpMax;
			ctestRslt.PressDownMean = testRsltQ2ac.PressDownMean;
			ctestRslt.PressDownStart = testRsltQ2ac.PressDownStart;
			ctestRslt.PressDownEnd = testRsltQ2ac.PressDownEnd;
			ctestRslt.PressDownMin = testRsltQ2ac.PressDownMin;
			ctestRslt.PressDownMax = testRsltQ2ac.PressDownMax;
			ctestRslt.PressDeltaMean = testRsltQ2ac.PressDeltaMean;
			ctestRslt.PressDeltaStart = testRsltQ2ac.PressDeltaStart;
			ctestRslt.PressDeltaEnd = testRsltQ2ac.PressDeltaEnd;
			ctestRslt.PressDeltaMin = testRsltQ2ac.PressDeltaMin;
			ctestRslt.PressDeltaMax = testRsltQ2ac.PressDeltaMax;
			ctestRslt.ConductMean = testRsltQ2ac.ConductMean;
			ctestRslt.ConductStart = testRsltQ2ac.ConductStart;
			ctestRslt.ConductEnd = testRsltQ2ac.ConductEnd;
			ctestRslt.ConductMin = testRsltQ2ac.ConductMin;
			ctestRslt.ConductMax = testRsltQ2ac.ConductMax;
			ctestRslt.TempUpMean = testRsltQ2ac.TempUpMean;
			ctestRslt.TempUpStart = testRsltQ2ac.TempUpStart;
			ctestRslt.TempUpEnd = testRsltQ2ac.TempUpEnd;
			ctestRslt.TempUpMin = testRsltQ2ac.TempUpMin;
			ctestRslt.TempUpMax = testRsltQ2ac.TempUpMax;
			ctestRslt.TempDownMean = testRsltQ2ac.TempDownMean;
			ctestRslt.TempDownStart = testRsltQ2ac.TempDownStart;
			ctestRslt.TempDownEnd = testRsltQ2ac.TempDownEnd;
			ctestRslt.TempDownMin = testRsltQ2ac.TempDownMin;
			ctestRslt.TempDownMax = testRsltQ2ac.TempDownMax;
			ctestRslt.TempDivMean = testRsltQ2ac.TempDivMean;
			ctestRslt.TempDivStart = testRsltQ2ac.TempDivStart;
			ctestRslt.TempDivEnd = testRsltQ2ac.TempDivEnd;
			ctestRslt.TempDivMin = testRsltQ2ac.TempDivMin;
			ctestRslt.TempDivMax = testRsltQ2ac.TempDivMax;
			ctestRslt.DensityIn = testRsltQ2ac.DensityIn;
			ctestRslt.DensityLine = testRsltQ2ac.DensityLine;
			ctestRslt.DensityDiv = testRsltQ2ac.DensityDiv;
			ctestRslt.StartTime = testRsltQ2ac.StartTime;
			ctestRslt.EndTime = testRsltQ2ac.EndTime;
			ctestRslt.FlowSetTime = testRsltQ2ac.FlowSetTime;
			ctestRslt.TestTime = testRsltQ2ac.TestTime;
			ctestRslt.PulsesMaster = testRsltQ2ac.PulsesMaster;
			ctestRslt.ConstMasterRaw = testRsltQ2ac.ConstMasterRaw;
			ctestRslt.ConstMaster = testRsltQ2ac.ConstMaster;
			ctestRslt.MassStartRaw = testRsltQ2ac.MassStartRaw;
			ctestRslt.MassStart = testRsltQ2ac.MassStart;
			ctestRslt.MassEndRaw = testRsltQ2ac.MassEndRaw;
			ctestRslt.MassEnd = testRsltQ2ac.MassEnd;
			ctestRslt.MassOfEvapWater = testRsltQ2ac.MassOfEvapWater;
			ctestRslt.Qdetected = testRsltQ2ac.Qdetected;
			ctestRslt.Flow = testRsltQ2ac.Flow;
			ctestRslt.VolumeCTV = testRsltQ2ac.VolumeCTV;
			ctestRslt.VolumeMaster = testRsltQ2ac.VolumeMaster;
			ctestRslt.ErrorMaster = testRsltQ2ac.ErrorMaster;
			ctestRslt.FlowMean = testRsltQ2ac.FlowMean;
			ctestRslt.FlowMin = testRsltQ2ac.FlowMin;
			ctestRslt.FlowMax = testRsltQ2ac.FlowMax;
			ctestRslt.Custom1 = testRsltQ2ac.Custom1;
			ctestRslt.Custom2 = testRsltQ2ac.Custom2;
			ctestRslt.Custom3 = testRsltQ2ac.Custom3;
			ctestRslt.Custom4 = testRsltQ2ac.Custom4;
			ctestRslt.Custom5 = testRsltQ2ac.Custom5;
			ctestRslt.Custom6 = testRsltQ2ac.Custom6;
			ctestRslt.Custom7 = testRsltQ2ac.Custom7;
			ctestRslt.Custom8 = testRsltQ2ac.Custom8;

			for (var i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++) {
				MeterTestRslt ctestMtr = ProcessData.BatchRslts.GetMeterTestRslt(testName, i);
				MeterTestRslt mtrQ2bc = ProcessData.BatchRslts.GetMeterTestRslt(testNameQ2bc, i);
				MeterTestRslt mtrQ2ac = ProcessData.BatchRslts.GetMeterTestRslt(testNameQ2ac, i);

				// A position is handled only when all three meter results exist.
				if (ctestMtr != null && mtrQ2bc != null && mtrQ2ac != null) {
					ctestMtr.PulsesMeter = mtrQ2ac.PulsesMeter;
					ctestMtr.PulsesMaster = mtrQ2ac.PulsesMaster;
					ctestMtr.PulsesPerLiter = mtrQ2ac.PulsesPerLiter;
					ctestMtr.VolumeRef = mtrQ2ac.VolumeRef;
					ctestMtr.TestTime = mtrQ2ac.TestTime;
					ctestMtr.VolumeStart = mtrQ2ac.VolumeStart;
					ctestMtr.VolumeEnd = mtrQ2ac.VolumeEnd;
					ctestMtr.VolumeMeter = mtrQ2ac.VolumeMeter;
					ctestMtr.Error = mtrQ2ac.Error;
					// TestDone is taken from the after-correction meter, while the test itself is
					// always marked done.
					ctestMtr.TestDone = mtrQ2ac.TestDone;
					ctestRslt.TestDone = true;

					// The target defaults to 0.0 when the position has no IperlHead reader.
					var Q2CorrCalibTarget = 0.0;
					if (ProcessData.sensPath != null && ProcessData.sensPath.RegisterReaders != null && ProcessData.sensPath.RegisterReaders.Length > i && ProcessData.sensPath.RegisterReaders[i] is MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.IperlHead) {
						Q2CorrCalibTarget = (ProcessData.sensPath.RegisterReaders[i] as MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.IperlHead).CalibTargetQ2;
					}
					// A meter fails when its error before correction lay more than 0.51 from the
					// target and the correction moved it further away in the same direction. For
					// example, with target 0, before 1.0 and after 1.2 the meter fails, while
					// before 1.0 and after 0.4 it passes. A before value within 0.51 of the target
					// always passes.
					if (mtrQ2bc.Error - Q2CorrCalibTarget < -0.51 && mtrQ2ac.Error < mtrQ2bc.Error ||
							mtrQ2bc.Error - Q2CorrCalibTarget > 0.51 && mtrQ2ac.Error > mtrQ2bc.Error) {

						ctestMtr.Passed = false;
					}
					else {
						ctestMtr.Passed = true;
					}
				}
			}
		}

		#endregion
	} // iPerlCommunicationSeq

} // MELSAVIA.Rig.TestMethods.iPerlCommunication
