using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Config.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UI.Process;
using MELSAVIA.UiBridge;
using Results;
using Results.Entities;
using Results.Forms;
using SchematicDrawing;
using Xunit;

namespace Tests
{
    public class ProcessRunTests
    {
        /// <summary>
        /// The results grid of one meter position (the Results tab and the previous results show
        /// it) has a column for each done test of a single meter, holding the item's value.
        /// </summary>
        [Fact]
        public void ResultsGridShowsTheDoneTestOfASingleMeter()
        {
            WaterMeter meter = ResultsTests.NewBatch(11).Batch.WaterMeters[0];
            var ctrl = new OneWMResultsColumnsCtrl();
            ctrl.Update(new List<WMeterRsltItemSpec> { WMeterRsltItemSpec.GetItem(ItemID.Error) });
            ctrl.Update(meter);

            Assert.Equal(new[] { "1", "Q3" }, ctrl.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray());
            ListView grid = Descendants(ctrl).OfType<ListView>().Single();
            Assert.Equal(1.3.ToString(), grid.Items[0].SubItems[1].Text);
        }

        /// <summary>
        /// The Process tab on a bench of two lines with one compound meter each: a test of line 1
        /// without hydraulic paths (as a manual entry test has none) is selected and completes.
        /// The schematic drawing takes redraws again, and the rows of the line-2 meter, which has
        /// no result of that test, keep their serial numbers.
        /// </summary>
        [Fact]
        public void ProcessTabKeepsTheRowsOfACompoundMeterWithoutResultAndRedraws()
        {
            MELSAVIA.Data.SetData(4, 2, 2);
            var procedure = new Procedure("Compound", 1) { Revision = 1, MetersKind = MetersKind.Compound };
            Test test = new Test("Q3", 0, procedure) { Repeats = 1, Part = 1 };
            procedure.Tests.Add(test);
            procedure.UpdateTestInstances(new List<string>(), new List<string>());
            var data = new WaterMeterData { ProductName = "WM-50", DN = 50, Q3_Qn = 25 };
            BatchResults results = BatchResults.NewFromProcedure(12, 1, "Bench1", "", "", "", "", "",
                "alice~Alice Smith~", 42, "1.0.0", procedure, new[] { data, data }, new[] { 1, 2 },
                "", "", "", "", 998.2, 20, 1);
            results.Batch.WaterMeters[1].SerialNr = "SN-0002";
            BatchResults batchBefore = ProcessData.BatchRslts;
            IRegReader[] readersBefore = ProcessData.RegisterReaders;
            var ctrl = new ProcessTabPageCtrl();
            try
            {
                ProcessData.BatchRslts = results;
                ProcessData.RegisterReaders = new IRegReader[4];
                // As the sequences tell the tab, through the bridge.
                System.Type bridge = typeof(MELSAVIA.Program).Assembly.GetType("MELSAVIA.UiBridge.Bridge");
                bridge.GetMethod("OnProcedureSelected").Invoke(null, new object[] { this, new ProcedureSelectedEventArgs(procedure) });
                bridge.GetMethod("OnTestSelected").Invoke(null, new object[] { this, new TestSelectedEventArgs(test, 1, null, null, null, null, null) });
                bridge.GetMethod("OnTestCompleted").Invoke(null, new object[] { this, new TestCompletedEventArgs("Q3", results.Batch.TestRslts[0]) });

                var flags = BindingFlags.NonPublic | BindingFlags.Instance;
                var drawing = (SchematicDrawingCtrl)typeof(ProcessTabPageCtrl).GetField("processDrawingCtrl", flags).GetValue(ctrl);
                Assert.False(drawing.SupressRedraws);
                var meters = (ListView)typeof(ProcessTabPageCtrl).GetField("metersListView", flags).GetValue(ctrl);
                Assert.Equal("SN-0002", meters.Items[4].SubItems[6].Text);
            }
            finally
            {
                ProcessData.BatchRslts = batchBefore;
                ProcessData.RegisterReaders = readersBefore;
                ctrl.Dispose();
            }
        }

        /// <summary>
        /// The main window's progress bar of a test that completes done and without error flags
        /// shows it passed.
        /// </summary>
        [Fact]
        public void ProgressBarOfATestDoneWithoutErrorFlagsShowsPassed()
        {
            var procedure = new Procedure("Verification", 1) { Revision = 1 };
            Test test = new Test("Q3", 0, procedure) { Repeats = 1 };
            procedure.Tests.Add(test);
            procedure.UpdateTestInstances(new List<string>(), new List<string>());
            System.Type bridge = typeof(MELSAVIA.Program).Assembly.GetType("MELSAVIA.UiBridge.Bridge");
            var events = new[] { "ProcedureSelectedHandler", "TestSelectedHandler", "TestProgressHandler", "TestCompletedHandler", "ProcedureCompletedHandler" }
                .Select(n => bridge.GetField(n, BindingFlags.NonPublic | BindingFlags.Static)).ToList();
            var handlersBefore = events.Select(f => f.GetValue(null)).ToList();
            var panel = new FlowLayoutPanel();
            TestMethodsMiscTests.BareMainWnd();
            try
            {
                new MELSAVIA.UI.TestProgressControls(panel);
                // As the sequences tell the main window, through the bridge.
                bridge.GetMethod("OnProcedureSelected").Invoke(null, new object[] { this, new ProcedureSelectedEventArgs(procedure) });
                bridge.GetMethod("OnTestSelected").Invoke(null, new object[] { this, new TestSelectedEventArgs(test, 1, null, null, null, null, null) });
                bridge.GetMethod("OnTestCompleted").Invoke(null, new object[] { this, new TestCompletedEventArgs("Q3", new TestRslt { TestDone = true }) });

                Assert.Equal(MELSAVIA.UI.TestProgressCtrl.Result.Passed, panel.Controls.OfType<MELSAVIA.UI.TestProgressCtrl>().Single().TestResult);
            }
            finally
            {
                for (int i = 0; i < events.Count; i++)
                    events[i].SetValue(null, handlersBefore[i]);
                MELSAVIA.Program.MainWnd = null;
                panel.Dispose();
            }
        }

        /// <summary>Every control below the given one, at any depth.</summary>
        internal static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
