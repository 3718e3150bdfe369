/*
 * Drives the procedure editing dialogs as an operator would, each test starting from a bench
 * configuration database made by TestDatabase.CreateBenchConfig. Controls are found by name
 * through Controls.Find or by type through Descendants, and the dialogs are shown modeless. Clicks
 * go through PerformClick or a mouse-up event raised by reflection. Modal questions and wizard
 * pages are answered by a WinForms timer that sets DialogResult on the open modal forms while the
 * action that showed them waits. Where the dialog edits a procedure held only in memory, the test
 * saves it after OK and reads the rows back from the database.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Config;
using Config.Entities;
using MELSAVIA;
using MELSAVIA.UI.Procedures;
using MELSAVIA.UI.Procedures.TestWizard;
using NHibernate;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class ProceduresTests
    {
        /// <summary>
        /// Runs the action with each question it asks answered Yes.
        /// </summary>
        static void AnsweringYes(System.Action action)
        {
            // A WinForms timer fires on the UI thread whenever the message loop runs, which
            // includes the loop of a modal dialog that the action shows, so it can answer that
            // dialog.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The modal forms are copied to a list first, because setting DialogResult
                    // closes a modal form and changes Application.OpenForms while it is being
                    // walked.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        form.DialogResult = DialogResult.Yes;
                };
                timer.Start();
                // The action blocks while its dialogs are open; disposing the timer afterwards
                // stops any further answers.
                action();
            }
        }

        /// <summary>
        /// A right click on the list's cell.
        /// </summary>
        static void RightClick(ListView list, Rectangle cell)
        {
            // OnMouseUp is protected, so it is reached by reflection; invoking Control's method
            // runs the list's override, if it has one, and raises MouseUp with a right button at
            // the cell's centre.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0) });
        }

        [Fact]
        public void EditedProcedureShowsItsEarlierRevisionInHistory()
        {
            TestDatabase.CreateBenchConfig("melsavia_test_procedures");

            // An edit as ProceduresCtrl saves it: the revision before is disabled, its copy is in use.
            Procedure current;
            using (ISession session = DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // Revision 1 is saved first; its clone becomes revision 2 and the original is then
                // disabled, all in one transaction.
                var first = new Procedure("Verification", 0) { Revision = 1, LastChgUser = "operator", ProcedureState = ProcedureState.NotApproved };
                session.Save(first);
                current = first.Clone();
                current.Revision = 2;
                first.ProcedureState = ProcedureState.Disabled;
                session.Save(current);
                tx.Commit();
            }

            // The next edit opens the dialog on a copy of the revision in use.
            using (var dlg = new ProcedureDlg(current.Clone(), new List<string>(), ProcedureDlg.Mode.Locked, null))
            {
                // Show rather than ShowDialog, so the test goes on with the dialog's controls
                // built and loaded.
                dlg.Show();
                var history = (ListView)dlg.Controls.Find("historyListViewEx", true).Single();
                // The history lists only the earlier revision, and its second column holds
                // revision number "1".
                Assert.Equal("1", Assert.Single(history.Items.Cast<ListViewItem>()).SubItems[1].Text);
                dlg.Close();
            }
        }

        [Fact]
        public void ProcedureRemovedUnderAFilterLeavesTheOthersNumberedInTurn()
        {
            TestDatabase.CreateBenchConfig("melsavia_test_procedures");
            using (ISession session = DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                session.Save(new Procedure("A", 0) { Revision = 1, ProcedureState = ProcedureState.NotApproved });
                // B and C share AltProcName "P"; the three procedures are numbered 0, 1 and 2.
                session.Save(new Procedure("B", 1) { Revision = 1, ProcedureState = ProcedureState.NotApproved, AltProcName = "P" });
                session.Save(new Procedure("C", 2) { Revision = 1, ProcedureState = ProcedureState.NotApproved, AltProcName = "P" });
                tx.Commit();
            }

            // Only the procedures from a profile shown; B removed, its question answered Yes.
            using (var dlg = new ProceduresDlg())
            {
                dlg.Show();
                var ctrl = (ProceduresCtrl)dlg.Controls.Find("proceduresCtrl", true).Single();
                var profiles = (ComboBox)ctrl.Controls.Find("profileComboBox", true).Single();
                // Setting Text to the third item's text picks that profile, so the list shows only
                // B and C and item 0 is B.
                profiles.Text = profiles.Items[2].ToString();
                var list = (ListView)ctrl.Controls.Find("listViewEx", true).Single();
                list.Items[0].Selected = true;
                // RemoveSelected asks for confirmation, which AnsweringYes answers with Yes.
                AnsweringYes(ctrl.RemoveSelected);
            }

            // After B is removed, C moves from number 2 to 1 while A keeps 0; the names are sorted
            // so the result does not depend on query order.
            using (ISession session = DB.CreateSession())
                Assert.Equal(new[] { "A:0", "C:1" }, session.QueryOver<Procedure>().List().Select(p => p.Name + ":" + p.ItemNr).OrderBy(n => n));
        }

        [Fact]
        public void TestAddedInTheProcedureDialogKeepsItsMethodParameters()
        {
            TestDatabase.CreateBenchConfig("melsavia_test_procedures");
            var method = MELSAVIA.Rig.MelsaviaComponents.CmpntFactoryFromClassName("TestMethods.FlyingStartMassCollection.Single").DefaultConfig();
            using (ISession session = DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // The method's configuration is stored, so that the method selection list can
                // offer it.
                session.Save(method.CreateDbEntity());
                tx.Commit();
            }

            // The add wizard: pick the method, pass the flow and volume steps; any other box is closed.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Every modal form other than the method selection gets OK, which passes the
                    // flow and volume steps and closes any other box.
                    if (!(form is MethodSelection)) { form.DialogResult = DialogResult.OK; continue; }
                    form.Controls.OfType<ListBox>().Single().SelectedItem = method.Name;
                    // In the method selection, the method is picked in its only ListBox, and the
                    // only visible, enabled button without a preset DialogResult is clicked.
                    form.Controls.OfType<Button>().Single(b => b.Visible && b.Enabled && b.DialogResult == DialogResult.None).PerformClick();
                }
            };
            var procedure = new Procedure("Flying", 0) { Revision = 1, ProcedureState = ProcedureState.NotApproved };
            using (var dlg = new ProcedureDlg(procedure, new List<string>(), ProcedureDlg.Mode.Unlocked, null))
            {
                dlg.Show();
                ((TabControl)dlg.Controls.Find("tabControl", true).Single()).SelectedIndex = 2;
                // The timer starts just before the click that opens the wizard, so it is running
                // when the wizard blocks.
                timer.Start();
                ((Button)dlg.Controls.Find("addButton", true).Single()).PerformClick();
                ((Button)dlg.Controls.Find("okButton", true).Single()).PerformClick();
                // The timer is disposed once OK has been clicked, so it closes no more forms.
                timer.Dispose();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            using (ISession session = DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // The procedure is saved here, after OK, before the ComponentTest rows are read
                // back.
                session.SaveOrUpdate(procedure);
                tx.Commit();
            }

            using (ISession session = DB.CreateSession())
                Assert.Equal(method.Name, Assert.Single(session.QueryOver<ComponentTest>().List()).CmpntName);
        }

        [Fact]
        public void QtgCopiedDownInTheProcedureDialogIsKeptByTheTestsBelow()
        {
            TestDatabase.CreateBenchConfig("melsavia_test_procedures");
            var procedure = new Procedure("Verification", 0) { Revision = 1, ProcedureState = ProcedureState.NotApproved };
            // Each test has its own Qtg, 2.5, 0.5 and 0.1, so a copy down from Q1 is easy to see.
            procedure.Tests.Add(new Test("Q1", 0, procedure) { Qtg = 2.5 });
            procedure.Tests.Add(new Test("Q2", 1, procedure) { Qtg = 0.5 });
            procedure.Tests.Add(new Test("Q3", 2, procedure) { Qtg = 0.1 });

            // A right click on Q1's Qtg cell in Metrology I, its question answered Yes, then OK.
            using (var dlg = new ProcedureDlg(procedure, new List<string>(), ProcedureDlg.Mode.Unlocked, null))
            {
                dlg.Show();
                ((TabControl)dlg.Controls.Find("tabControl", true).Single()).SelectedIndex = 2;
                var list = (ListView)dlg.Controls.Find("metrology1ListViewEx", true).Single();
                // The cell is Q1's Qtg column in the first row, located through the MtrlgyClmn
                // index.
                Rectangle cell = list.Items[0].SubItems[(int)ProcedureDlg.MtrlgyClmn.Qtg].Bounds;
                // The right click offers to copy Q1's Qtg down; answering Yes sets Q2 and Q3 to
                // 2.5.
                AnsweringYes(() => RightClick(list, cell));
                ((Button)dlg.Controls.Find("okButton", true).Single()).PerformClick();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            using (ISession session = DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                session.SaveOrUpdate(procedure);
                tx.Commit();
            }

            using (ISession session = DB.CreateSession())
                Assert.Equal(new[] { 2.5, 2.5, 2.5 }, session.QueryOver<Test>().OrderBy(t => t.ItemNr).Asc.List().Select(t => t.Qtg));
        }

        /// <summary>
        /// A value copied down the water meters' parameters is shown only in the rows whose meter
        /// takes it: a row that refuses it keeps showing the value its meter keeps.
        /// </summary>
        [Fact]
        public void ValueCopiedDownTheWaterMetersParametersShowsWhatEachMeterKeeps()
        {
            TestDatabase.CreateBenchConfig("melsavia_test_procedures");
            var factory = MELSAVIA.Rig.MelsaviaComponents.CmpntFactoryFromClassName("WaterMeter");
            var procedure = new Procedure("Verification", 0) { Revision = 1, ProcedureState = ProcedureState.NotApproved };
            using (ISession session = DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // Two meters, WM1 and WM2, get ErrLimHiQ values of 3 and 2.
                for (int i = 1; i <= 2; i++)
                {
                    var cfg = factory.DefaultConfig();
                    cfg.Name = "WM" + i;
                    session.Save(cfg.CreateDbEntity());
                    procedure.MoreParams.Add(new MELSAVIA.Rig.WaterMeters.WaterMeter.ProcParams(true) { ErrLimHiQ = 4 - i }.ToDbEntity(cfg.Name, procedure));
                }
                tx.Commit();
            }

            // A right click on meter 1's "Err.lim. Hi Q" cell, its question answered Yes.
            using (var dlg = new ProcedureDlg(procedure, new List<string>(), ProcedureDlg.Mode.Unlocked, null))
            {
                dlg.Show();
                var ctrl = ProcessRunTests.Descendants(dlg).OfType<ProcedureParamsCtrl>().Single();
                ((TabControl)dlg.Controls.Find("tabControl", true).Single()).SelectedTab = (TabPage)ctrl.Parent;
                var list = ProcessRunTests.Descendants(ctrl).OfType<ListView>().Single();
                // The column is found by its header text, so it does not depend on the column
                // order.
                int column = list.Columns.Cast<ColumnHeader>().Single(c => c.Text == "Err.lim. Hi Q").Index;
                Rectangle cell = list.Items[0].SubItems[column].Bounds;
                // The right click on WM1's cell copies its 3 down to the rows below, once the
                // question is answered Yes.
                AnsweringYes(() => RightClick(list, cell));
                // The expected text comes from the second meter's own parameters, with the column
                // index shifted by two, so the check holds whether that meter took the 3 or kept
                // its 2.
                Assert.Equal(ctrl.CmpntsParams[1].ToString(column - 2), list.Items[1].SubItems[column].Text);
                dlg.Close();
            }
        }
    }
}
