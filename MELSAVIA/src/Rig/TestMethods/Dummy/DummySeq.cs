/*
 * Runs a placeholder test. It reads every configured temperature, pressure and electric meter and
 * the four heat-meter reference thermometers while statistics are recorded, then marks the test
 * result and each primary meter result as done and passed. The reads are built as operations,
 * entered into one state together with a UI check, and polled until the state machine no longer
 * reports Busy. An Error event or a UI stop ends the run early with a single event; otherwise Done
 * is returned.
 */
using System.Collections.Generic;
using Common;
using log4net;
using Config.Entities;
using System.Linq;
using System;
using MELSAVIA.Rig.GenericDevices;
using Results.Entities;
using Results;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Operations;

namespace MELSAVIA.Rig.TestMethods.Dummy
{
    public class DummySeq : SequenceBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DummySeq));

        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition, DebugMode mode)
        {
            IList<Event> events = new List<Event>();

            // A new UI check is made for each run and added to the state ahead of the reads, so UI
            // commands are seen while measuring.
            checkUiOp = new CheckUIOp(true);

            IList<IOperation> ops = new List<IOperation>();
            // Each meter is optional; a null one is skipped rather than read.
            if (ProcessData.benchPath.TempMtrUp != null) ops.Add(ProcessData.benchPath.TempMtrUp.ReadTempOp(ref ProcessData.TempUp));
            if (ProcessData.benchPath.TempMtrDown != null) ops.Add(ProcessData.benchPath.TempMtrDown.ReadTempOp(ref ProcessData.TempDown));
            if (ProcessData.outPath.TempMtrDiv != null) ops.Add(ProcessData.outPath.TempMtrDiv.ReadTempOp(ref ProcessData.TempDiv));

            if (ProcessData.benchPath.PressMtrUp != null) ops.Add(ProcessData.benchPath.PressMtrUp.ReadPressureOp(ref ProcessData.PressUp));
            if (ProcessData.benchPath.PressMtrDown != null) ops.Add(ProcessData.benchPath.PressMtrDown.ReadPressureOp(ref ProcessData.PressDown));
            if (ProcessData.benchPath.PressMtrDelta != null) ops.Add(ProcessData.benchPath.PressMtrDelta.ReadPressureOp(ref ProcessData.PressDelta));

            if (ProcessData.benchPath.ElectricMtrUp != null) ops.Add(ProcessData.benchPath.ElectricMtrUp.ReadPressureOp(ref ProcessData.ElectricUp));
            if (ProcessData.benchPath.ElectricMtrDown != null) ops.Add(ProcessData.benchPath.ElectricMtrDown.ReadPressureOp(ref ProcessData.ElectricDown));
            if (ProcessData.benchPath.ElectricMtrDelta != null) ops.Add(ProcessData.benchPath.ElectricMtrDelta.ReadPressureOp(ref ProcessData.ElectricDelta));

            // Only heatMetersPath itself is tested, so when it is set all four of its reference
            // thermometers are read and each must be present.
            if (ProcessData.heatMetersPath != null) ops.Add(ProcessData.heatMetersPath.TMeterRefWarm1.ReadTempOp(ref ProcessData.TempRefHi1));
            if (ProcessData.heatMetersPath != null) ops.Add(ProcessData.heatMetersPath.TMeterRefWarm2.ReadTempOp(ref ProcessData.TempRefHi2));
            if (ProcessData.heatMetersPath != null) ops.Add(ProcessData.heatMetersPath.TMeterRefCold1.ReadTempOp(ref ProcessData.TempRefLo1));
            if (ProcessData.heatMetersPath != null) ops.Add(ProcessData.heatMetersPath.TMeterRefCold2.ReadTempOp(ref ProcessData.TempRefLo2));

            // Tells the UI which test and repetition start and which device paths are in use.
            Bridge.OnTestSelected(this, new TestSelectedEventArgs(test, repetitionNr, ProcessData.inPath, ProcessData.benchPath, ProcessData.outPath, ProcessData.sensPath, ProcessData.heatMetersPath));
            // Statistics for this batch, test and repetition start before the state is entered, so
            // the readings taken in the loop are recorded; recording stops after the loop.
            ProcessData.StartNewStatistics(null, ProcessData.BatchRslts.Batch.BatchNr, test, repetitionNr, 0);
            State.Create(string.Format("{0}({1}) : Measuring process data", test.Method, test.Name)).AddOperation(checkUiOp).AddOperations(ops).EnterState();
            do
            {
                // Each pass runs devices and operations again and returns the events raised; the
                // loop repeats while Busy is among them.
                events = StateMachine.WaitRunDevsRunOps(false);

                // Error is checked before the UI stop, so when both events appear the run reports
                // Error.
                if (events.Contains(Event.Error)) return new List<Event> { Event.Error };
                if (TestAndLogUiCmdStop(test, events))
                    return new List<Event> { Event.UiCmdStop };
            } while (events.Contains(Event.Busy));

            ProcessData.StopRecordingStatistics();
            // The result is found by the name built from test name, repeat count and repetition
            // number, within test.Part; when none exists nothing is marked, yet Done is still
            // returned.
            string testname = Results.Utils.GetTestName(test.Name, test.Repeats, repetitionNr);
            TestRslt rslt = ProcessData.BatchRslts.GetTestRslt(testname, test.Part);
            if (rslt != null)
            {
                Results.Utils.GetCounterStates(rslt, Program.LocalSettings.Counters);
                UpdateTempPressDensAmb(rslt);
                // MethodClass stores the class name of the component registered under test.Method.
                rslt.MethodClass = (MelsaviaComponents.FindComponent(test.Method)).ClassName;
                // Start and end are both stamped at completion, so the recorded duration is about
                // zero.
                rslt.StartTime = DateTime.Now;
                rslt.EndTime = DateTime.Now;
                rslt.TestDone = true;

                // Every meter position is visited; only positions with a primary meter result are
                // marked done and passed, with no check of the readings.
                for (int wmPos = 0; wmPos < ProcessData.BatchRslts.WMPositionsCount; wmPos++)
                {
                    MeterTestRslt meterRslt = ProcessData.BatchRslts.GetMeterTestRslt(testname, wmPos, CompoundMeterId.Primary);
                    if (meterRslt != null)
                    {
                        meterRslt.TestDone = true;
                        meterRslt.Passed = true;
                    }
                }
            }
            return new List<Event> { Event.Done };

        }
    }
}
