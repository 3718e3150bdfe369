/*
 * Tests of the bench's data entry forms, driven the way an operator drives them. Each builds a
 * form or its factory, shows it, types into controls found by name, presses OK with PerformClick
 * and checks what the form hands on. Most set static state first (Program.LocalSettings,
 * Data.SetData, Program.MainWnd or ProcessData), because the forms read it; the tests that set
 * MainWnd or the ProcessData fields clear them in finally blocks. The iPerl test also needs a
 * tracing database, which places the class in the Database collection.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELSAVIA;
using MELSAVIA.Rig.DataEntry;
using MELSAVIA.Rig.DataEntry.S620;
using MELSAVIA.Rig.GenericDevices;
using Results.Entities;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class DataEntryTests
    {
        /// <summary>
        /// Controls.Find with true searches nested containers too; Single throws if no control, or
        /// more than one, has the name, so a renamed control fails the test here.
        /// </summary>
        static void Type(Form form, string name, string text)
        {
            form.Controls.Find(name, true).Single().Text = text;
        }

        static Button OkButton(Form form)
        {
            return (Button)form.Controls.Find("okButton", true).Single();
        }

        [Fact]
        public void CycleBeginningFormHandsOnTheEnteredSerialNumbers()
        {
            // A fresh LocalSettings keeps serial numbers stored by other tests out of the
            // LastMainSNTexts check below.
            Program.LocalSettings = new LocalSettings();
            var meters = new List<WaterMeter> { new WaterMeter(), new WaterMeter() };
            using (var form = new CycleBeginningForm(meters, false, false, false))
            {
                // Showing the form creates its controls; PerformClick only clicks a button that
                // can be selected, which needs it visible.
                form.Show();
                // The spaces around " PO-17 " and " SN-0002" test that the form trims its entries
                // before handing them on.
                Type(form, "orderComboBox", " PO-17 ");
                Type(form, "snComboBox1", "SN-0001");
                Type(form, "snComboBox2", " SN-0002");
                ((CheckBox)form.Controls.Find("checkBox2", true).Single()).Checked = false;
                OkButton(form).PerformClick();

                Assert.True(form.Completed);
                Assert.Equal("PO-17", form.PurchaseOrder);
                Assert.Equal(new[] { "SN-0001", "SN-0002" }, form.SNText);
                Assert.Equal(new[] { false, true }, form.Disabled);
                // The entered serial numbers are also kept in the local settings.
                Assert.Equal(new[] { "SN-0001", "SN-0002" }, Program.LocalSettings.LastMainSNTexts);
            }
        }

        [Fact]
        public void S620FormRefusesOneBodyNumberGivenToTwoMeters()
        {
            Program.LocalSettings = new LocalSettings();
            var meters = new List<WaterMeter> { new WaterMeter(), new WaterMeter() };
            using (var form = new FormForMechanicalMeters(meters, 0, '+', false, false))
            {
                form.Show();
                Type(form, "bodyNrTextBox1", "B-100");
                // Both meters get the same body number, which the form must refuse.
                Type(form, "bodyNrTextBox2", "B-100");

                // The refusal is a modal message box: note it and close it, as the operator does.
                string shown = null;
                // The message box is modal, so PerformClick does not return until it is closed; a
                // Windows Forms Timer ticks on the UI thread inside the modal message loop and can
                // close it.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    // Any open form other than the test's own is taken to be the box; until it
                    // appears the tick does nothing.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (box == null) return;
                    // Stopping first keeps a later tick from closing some other form.
                    timer.Stop();
                    shown = box.Text;
                    box.Close();
                };
                timer.Start();
                OkButton(form).PerformClick();
                timer.Dispose();

                Assert.NotNull(shown);
                Assert.False(form.Completed);
                Assert.True(form.Visible);
                // The refused numbers are not handed on: both entries stay empty.
                Assert.Equal(new[] { "", "" }, form.BodyNrText);
            }
        }

        [Fact]
        public void Standard24EndFormGivesEveryMeterItsOwnRowAndHandsOnTheTypedEndReadings()
        {
            // 10 meters in 4 lines: a line holds 3 meters, so the last line holds one.
            Data.SetData(10, 0, 4);
            // Start readings "100" through "1000" for meters 1 to 10.
            string[] startTexts = Enumerable.Range(1, 10).Select(n => (n * 100).ToString()).ToArray();
            using (var form = new MELSAVIA.Rig.DataEntry.Standard24.TestStartEndForm(
                10, new IRegReader[0], startTexts, new bool[10], 1000, -2, 2, Common.Unit.L))
            {
                form.Show();
                // Each shown row is labelled with its meter number; its end box is typed into.
                var rows = Enumerable.Range(1, 24).Select(k => form.Controls.Find("label" + k, true).Single())
                    .Where(label => label.Visible).ToList();
                // Sorted by number, the visible labels must be exactly 1 to 10: every meter
                // appears once, with no gap or duplicate, in whatever row order the form uses.
                Assert.Equal(Enumerable.Range(1, 10).Select(n => n.ToString()), rows.Select(label => label.Text).OrderBy(t => int.Parse(t)));
                foreach (var label in rows)
                    Type(form, "endTextBox" + label.Name.Substring("label".Length), (int.Parse(label.Text) * 100 + 7).ToString());
                OkButton(form).PerformClick();

                Assert.True(form.Completed);
                // End readings come back in meter order, 107 through 1007, however the rows were
                // laid out, so the form maps each row back to its meter.
                Assert.Equal(Enumerable.Range(1, 10).Select(n => (n * 100 + 7).ToString()), form.WMEndStateStr);
            }
        }

        [Fact]
        public void HeatMeterFormOnAOneLineBenchGivesEachOfFewerMetersItsOwnRow()
        {
            // 16 positions in one line hold 8 heat meters, fewer than the form's 12 rows.
            Data.SetData(16, 0, 1);
            var cfg = (MELSAVIA.Rig.DataEntry.HeatMeters12.EntryFormCfg)new MELSAVIA.Rig.DataEntry.HeatMeters12.Factory().DefaultConfig();
            using (var form = new MELSAVIA.Rig.DataEntry.HeatMeters12.TestStartEndForm(cfg, 8, new IRegReader[0], new bool[8]))
            {
                form.Show();
                var shown = Enumerable.Range(1, 12).Select(k => form.Controls.Find("label" + k, true).Single())
                    .Where(label => label.Visible).Select(label => label.Text).ToList();
                // Eight rows show, one per meter...
                Assert.Equal(8, shown.Count);
                // ...and their labels all differ, so no meter is shown twice.
                Assert.Equal(8, shown.Distinct().Count());
            }
        }

        [Fact]
        public void UniFormSettingsKeepTheChosenColumnContentAndRefuseANegativeColumnsCount()
        {
            var cfg = (MELSAVIA.Rig.DataEntry.Uni.EntryFormCfg)new MELSAVIA.Rig.DataEntry.Uni.Factory().DefaultConfig();
            // Parameters are found by their display name; Single fails if the name is missing or
            // occurs twice. Column B is entry 1 of TestColumnContent.
            int content = Enumerable.Range(0, cfg.ParamsCount()).Single(i => cfg.ParamName(i) == "Test start/end: Column B content");
            string message;
            Assert.True(cfg.ValidateParam(content, "Start state", out message));
            // ValidateParam only checks the value; UpdateParam stores it.
            cfg.UpdateParam(content, "Start state");
            Assert.Equal(Ct.StartState, cfg.TestColumnContent[1]);

            int count = Enumerable.Range(0, cfg.ParamsCount()).Single(i => cfg.ParamName(i) == "Test start/end: Columns count");
            // A negative column count fails validation.
            Assert.False(cfg.ValidateParam(count, "-1", out message));
        }

        [Fact]
        public void CombinedCycleEndFormHandsOnTheEnteredStatesAndFlows()
        {
            Data.SetData(2, 1, 1);
            // BareMainWnd gives Program.MainWnd a value, which the finally block clears so that
            // later tests start without it.
            TestMethodsMiscTests.BareMainWnd();
            try
            {
                var factory = new MELSAVIA.Rig.DataEntry.Combined.EntryFormFactory();
                var cfg = (MELSAVIA.Rig.DataEntry.Combined.EntryFormCfg)factory.DefaultConfig();
                // With this flag set, the operation below shows the cycle end form.
                cfg.ShowCycleEndForm = true;
                var entry = (MELSAVIA.Rig.DataEntry.Combined.EntryForm)factory.GetComponent(cfg, new List<MELSAVIA.Rig.Generic.IComponent>());
                entry.Initialize();
                var meters = new List<WaterMeter> { new WaterMeter() };
                // Starting the operation opens the form modeless, so it is fetched from
                // Application.OpenForms; Single requires exactly one such form.
                MELSAVIA.Rig.IOperation op = entry.ShowCycleEndFormOp(meters);
                op.Start();
                Form form = Application.OpenForms.OfType<MELSAVIA.Rig.DataEntry.Combined.CycleEndForm>().Single();
                Type(form, "mainState1TextBox", "1234");
                Type(form, "auxState1TextBox", "56");
                Type(form, "qRise1TextBox", "0.5");
                Type(form, "qFall1TextBox", "0.75");
                OkButton(form).PerformClick();

                // After OK, Run reports the modeless form as closed, and the typed values are then
                // on the meter.
                Assert.Equal(MELSAVIA.Rig.Event.ModelessFormClosed, op.Run());
                Assert.Equal("1234", meters[0].EndState);
                Assert.Equal("56", meters[0].EndStateAux);
                Assert.Equal(0.5, meters[0].QRise);
                Assert.Equal(0.75, meters[0].QFall);
                // With one meter, index 0 gives its main end state and index 1 its auxiliary one.
                Assert.Equal("1234", entry.WMCycleEndState(0));
                Assert.Equal("56", entry.WMCycleEndState(1));
            }
            finally { Program.MainWnd = null; }
        }

        [Fact]
        public void FactoriesOfFormsWithStartAndEndReadingsOfferTheFormTheyBuildAsTheirDummy()
        {
            // These five factories build forms that take start and end readings.
            var factories = new MELSAVIA.Rig.Generic.IComponentFactory[]
            {
                new MELSAVIA.Rig.DataEntry.Standard24.Factory(), new MELSAVIA.Rig.DataEntry.Standard12.Factory(),
                new MELSAVIA.Rig.DataEntry.Standard6.Factory(), new MELSAVIA.Rig.DataEntry.Single.Factory(),
                new MELSAVIA.Rig.DataEntry.Uni.Factory(),
            };
            foreach (var factory in factories)
            {
                var built = factory.GetComponent(factory.DefaultConfig(), new List<MELSAVIA.Rig.Generic.IComponent>());
                // Assert.IsType(Type, object) requires the exact type, so a dummy of a base class
                // or subclass fails.
                Assert.IsType(built.GetType(), factory.DummyComponent());
            }
        }

        [Fact]
        public void IPerlFormMakesTheTracingOrderTheOperatorChoseCurrent()
        {
            var tracingFactory = new MELSAVIA.Rig.Output.DB.ProductionTracing.Factory();
            var tracingCfg = (MELSAVIA.Rig.Output.DB.ProductionTracing.MonitoringCfg)tracingFactory.DefaultConfig();
            // The tracing component gets a database of its own, where the two orders below are
            // saved.
            tracingCfg.ConnStr = TestDatabase.Create("melsavia_test_tracing_orders");
            tracingCfg.DebugLevel = Common.DebugMode.Off;
            var tracing = (MELSAVIA.Rig.Output.DB.ProductionTracing.Tracing)tracingFactory.GetComponent(tracingCfg, new List<MELSAVIA.Rig.Generic.IComponent>());
            tracing.Initialize();
            // PO-1 is the order selected at the start, and PO-2 the one the operator types.
            var selected = new SharedDatabase.Entities.OrderInfo { POName = "PO-1", POState = 1, Workflow = "WF-1" };
            using (NHibernate.ISession session = tracing.SessionFactory.OpenSession())
            using (NHibernate.ITransaction tx = session.BeginTransaction())
            {
                session.Save(selected);
                session.Save(new SharedDatabase.Entities.OrderInfo { POName = "PO-2", POState = 1, Workflow = "WF-2" });
                tx.Commit();
            }
            // The form's picture of the flow direction, where the form looks for it.
            string folder = Path.Combine(Path.GetTempPath(), "melsavia_test_iperl_" + System.Guid.NewGuid().ToString("N"));
            // The real executable folder is kept and restored in the finally block.
            string exeDir = Program.ExecutableDir;
            Program.ExecutableDir = folder;
            using (var picture = new Bitmap(1, 1)) picture.Save(string.Format(@"{0}\Pictures\forward_dir_left.jpg", folder));
            Program.LocalSettings = new LocalSettings();
            // The form looks up orders through this static tracing component; it is cleared in the
            // finally block with the order data it leads to.
            MELSAVIA.Rig.Sequences.ProcessData.TracingDB = tracing;
            TestMethodsMiscTests.BareMainWnd();
            // The selected procedure comes from the tracing database and names PO-1 as its order.
            Program.MainWnd.SelectedProcedure = new MELSAVIA.UI.ProcedureInfo(Common.ProcedureSelection.TracingPrdctnDB, 0, "PO-1", "", null, selected);
            try
            {
                var cfg = (MELSAVIA.Rig.DataEntry.iPerl.EntryFormCfg)new MELSAVIA.Rig.DataEntry.iPerl.Factory().DefaultConfig();
                cfg.Orders = MELSAVIA.Rig.DataEntry.iPerl.Orders.FromTracingDB;
                // The form opens with PO-1 as its order; typing PO-2 changes it.
                using (var form = new MELSAVIA.Rig.DataEntry.iPerl.CycleBeginningForm(2, cfg, "PO-1"))
                {
                    form.Show();
                    Type(form, "orderComboBox", "PO-2");
                    OkButton(form).PerformClick();

                    Assert.True(form.Completed);
                    Assert.Equal("PO-2", form.PurchaseOrder);
                    // Choosing PO-2 also replaces ProcessData.OrderInfo with PO-2's row from the
                    // tracing database.
                    Assert.Equal("PO-2", Assert.IsType<SharedDatabase.Entities.OrderInfo>(MELSAVIA.Rig.Sequences.ProcessData.OrderInfo).POName);
                }
            }
            finally
            {
                Program.MainWnd = null;
                Program.ExecutableDir = exeDir;
                MELSAVIA.Rig.Sequences.ProcessData.TracingDB = null;
                MELSAVIA.Rig.Sequences.ProcessData.OrderInfo = null;
                MELSAVIA.Rig.Sequences.ProcessData.WorkflowSummary = null;
                // Only the picture is deleted; the temporary folder is left in place.
                File.Delete(string.Format(@"{0}\Pictures\forward_dir_left.jpg", folder));
            }
        }
    }
}
