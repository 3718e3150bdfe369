/*
 * Runs a manual-entry test step: it clears the measured fields of the test result and of each
 * compatible meter result, marks them passed and done, and records the bench components in use.
 * Then, for each enabled water meter, it opens a modeless entry form on the UI thread and polls
 * the state machine until an error, a stop command or the form's completion. The form is shared
 * through the modelessDlg field. After all meters are handled, it recomputes each meter's error
 * flags, reports test completion, writes a CSV line and returns Done. An error or stop ends the
 * step at once with that single event.
 */
using Common;
using Config.Entities;
using log4net;
using Results;
using Results.Entities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.ManualEntry
{
    /// <summary>Implements TestMethod sequence.</summary>
    public class ManualEntrySeq : SequenceBase
    {
        /// <summary>
        /// Lets OpenManualEntryForm be marshalled to the UI thread through Program.MainWnd.Invoke,
        /// since the form must be created and shown there.
        /// </summary>
        private delegate void ManualEntryFormDlgt(ManualEntrySeq myRef, MeterTestRslt mtr, string prompt, IList<ManualEntryItemSpec> items);
        /// <summary>
        /// Holds the currently open entry form. It is written on the UI thread and read by the
        /// polling loop in Execute. The loop casts it to IHasCompleted, so the form it holds must
        /// implement that interface.
        /// </summary>
        private Form modelessDlg;
        private void OpenManualEntryForm(ManualEntrySeq myRef, MeterTestRslt mtr, string prompt, IList<ManualEntryItemSpec> items)
        {
            // Writes through myRef, which Execute passes as this, so the assignment lands on the
            // instance that then polls the field.
            myRef.modelessDlg = new ManualEntryForm(mtr, prompt, items);
            modelessDlg.Show();
        }

        /// <summary>Executes the test.</summary>
        /// <param name="test">Specifies the test to execute</param>
        /// <param name="repetitionNr">Instructs which repetition of the test to execute</param>
        /// <param name="isLastRepetition">Used to determin whether results should be saved or not</param>
        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, ManualEntryCfg cfg, DebugMode mode)
        {
            // A fresh UI-check operation is attached to each per-meter entry state created below.
            checkUiOp = new CheckUIOp(true);
            Bridge.OnTestSelected(this,
                new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));

            // The name from GetTestName is the key for every result lookup in this method, both
            // for the test result and for each meter result.
            string testName = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            TestRslt tr = ProcessData.BatchRslts.GetTestRslt(testName, test.Part);
            // When no result exists for this test and part, all resetting and entry are skipped,
            // yet the CSV line is still written and Done is returned.
            if (tr != null)
            {
                Results.Utils.GetCounterStates(tr, Program.LocalSettings.Counters);
                UpdateTempPressDensAmb(tr);
                tr.MethodClass = MelsaviaComponents.FindComponent(test.Method).ClassName;
                tr.StartTime = DateTime.Now;
                tr.FlowSetTime = 0;
                tr.TestTime = 0;
                tr.PulsesMaster = 0;
                tr.MassStartRaw = 0;
                tr.MassStart = 0;
                tr.MassEndRaw = 0;
                tr.MassEnd = 0;
                tr.MassOfEvapWater = 0;
                tr.Flow = 0;
                tr.VolumeMaster = 0;
                tr.ConstMasterRaw = 0;
                tr.ConstMasterCorr = 0;
                tr.ConstMaster = 0;
                tr.VolumeCTV = 0;
                tr.ErrorMaster = 0;
                tr.FlowMean = 0;
                tr.FlowStart = 0;
                tr.FlowEnd = 0;
                tr.FlowMin = 0;
                tr.FlowMax = 0;
                tr.DiverterStart = 0;
                tr.DiverterEnd = 0;
                long infoFlagsP = 0;
                bool massCrit = false;
                // Flags are computed on the freshly zeroed result. Without an error-flags
                // component, both ErrorFlags and InfoFlags stay 0.
                tr.ErrorFlags = ProcessData.ErrorFlagsComp != null ? ProcessData.ErrorFlagsComp.GetErrorFlags(tr, false, false, 0, 0, out infoFlagsP, out massCrit) : 0;
                tr.InfoFlags = infoFlagsP;
                for (int wmPos = 0; wmPos < ProcessData.BatchRslts.WMPositionsCount; wmPos++)
                {
                    // wmPos is zero-based here, while PartNr receives the one-based position, so
                    // the first slot is passed as 1.
                    if (test.IsPartCompatible(Utils.PartNr(wmPos + 1, ProcessData.BatchRslts.Batch.Compound)))
                    {
                        MeterTestRslt mtr = ProcessData.BatchRslts.GetMeterTestRslt(testName, wmPos, CompoundMeterId.Main);
                        if (mtr != null)
                        {
                            mtr.RegReaderType = 0;
                            mtr.PulsesPerLiter = 0;
                            mtr.PulsesMeter = 0;
                            mtr.PulsesMaster = 0;
                            mtr.VolumeStart = 0;
                            mtr.VolumeEnd = 0;
                            mtr.VolumeMeter = 0;
                            mtr.VolumeRef = 0;
                            mtr.TestTime = 0;
                            mtr.Error = 0;
                            // Leave test set to true
                            mtr.Passed = true;
                            // Both the meter result and the test result are marked done before any
                            // data is entered, so they stay marked done even if the user later
                            // stops the step.
                            mtr.TestDone = true;
                            tr.TestDone = true;
                        }
                    }
                }

                // Update list with the latest used components
                tr.Components = Results.Entities.Components.UpdateList(ProcessData.BatchRslts.ComponentsList,
                    new Results.Entities.Components(ProcessData.BenchInfo?.TestBenchId ?? 1, ProcessData.BenchInfo?.TestBenchName ?? "testbench"
                        , ProcessData.inPath.Pump?.Name ?? string.Empty
                        , ProcessData.outPath.FlowMeter?.Name ?? string.Empty
                        , ProcessData.outPath.Scale?.Name ?? string.Empty
                        , ProcessData.outPath.RegValve?.Name ?? string.Empty
                        , ProcessData.outPath.Diverter?.Name ?? string.Empty));

                // Update UI to prepare for Manual Entry
                IList<ManualEntryItemSpec> items = ManualEntryItemSpec.FromStrArray(cfg.Items);
                // Walks the batch's meter objects rather than the position indexes used above.
                // Null and disabled meters get no form, and no form opens at all when the
                // configuration yields zero items.
                foreach (WaterMeter wm in ProcessData.BatchRslts.Batch.WaterMeters)
                {
                    if (wm != null && !wm.Disabled)
                    {
                        MeterTestRslt mtr = wm.GetMeterTestRslt(testName);
                        if (mtr != null && items.Count>0)
                        {
                            // For example, a prompt of "Enter reading" for the meter at position 3
                            // gives "Enter reading", then the localized water-meter text, then
                            // "3".
                            string prompt = string.Format("{0} {1} {2}", cfg.Prompt, Resources.Strings.Water_Meter, wm.WMPosition);
                            // Invoke blocks until the form is created and shown, so modelessDlg is
                            // set before the polling loop below reads it.
                            Program.MainWnd.Invoke(new ManualEntryFormDlgt(OpenManualEntryForm), new object[] { this, mtr, prompt, items });
                            State.Create(string.Format("{0}({1}) : Entering data", test.Method, test.Name)).AddOperation(checkUiOp).EnterState();
                            IList<Event> events;
                            do
                            {
                                // Each pass waits for devices and operations once. The loop ends
                                // on Error, on a stop command logged by TestAndLogUiCmdStop, or
                                // when the form reports Completed.
                                events = StateMachine.WaitRunDevsRunOps(false);
                            } while (!events.Contains(Event.Error) && !TestAndLogUiCmdStop(test, events) && !(modelessDlg as GenericDevices.IHasCompleted).Completed);
                            Program.MainWnd.Invoke(new MethodInvoker(modelessDlg.Close));
                            // This path returns a list holding only Error, or only UiCmdStop, and
                            // leaves the remaining meters without a form. EndTime, meter flags,
                            // OnTestCompleted and the CSV line are then not produced.
                            if (events.Contains(Event.Error) || events.Contains(Event.UiCmdStop))
                            {
                                Program.MainWnd.Invoke(new MethodInvoker(modelessDlg.Close));
                                // Spins until the form reports Completed, and only then clears the
                                // field.
                                do { } while (!(modelessDlg as GenericDevices.IHasCompleted).Completed);
                                modelessDlg = null;
                                return events.Contains(Event.Error) ? new List<Event> { Event.Error } : new List<Event> { Event.UiCmdStop };
                            }

                            // Tells the UI that the test is in progress again before moving on to
                            // the next meter.
                            Bridge.OnActivity(this, Resources.Strings.Test_in_progress);
                        }
                    }
                }


                tr.EndTime = DateTime.Now;

                if (ProcessData.ErrorFlagsComp != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
                {
                    // Indexes WaterMeters from 0 up to WMPositionsCount, so the list must have at
                    // least that many slots.
                    for (int i = 0; i < ProcessData.BatchRslts.WMPositionsCount; i++) if (ProcessData.BatchRslts.Batch.WaterMeters[i] != null && !ProcessData.BatchRslts.Batch.WaterMeters[i].Disabled)
                        {
                            // Meter-level flags are derived from all of that meter's test results,
                            // not only from the result of this test.
                            ProcessData.BatchRslts.Batch.WaterMeters[i].ErrorFlags =
                                ProcessData.ErrorFlagsComp.GetWMtrErrorFlags(ProcessData.BatchRslts.Batch.WaterMeters[i].MeterTestRslts, out long infoFlags);
                            ProcessData.BatchRslts.Batch.WaterMeters[i].InfoFlags = infoFlags;
                        }
                }
                Bridge.OnTestCompleted(this, new TestCompletedEventArgs(testName, tr));
            }

            // allResults
            allResults.Info(TestResult2CsvLine(testName, test.Part));

            // Returned after a full pass, and also when no test result was found.
            return new List<Event> { Event.Done };
        }

        /// <summary>Log4Net Logger.</summary>
        static readonly ILog log = LogManager.GetLogger(typeof(ManualEntrySeq));
    } // class ManualEntrySeq
} // namespace
