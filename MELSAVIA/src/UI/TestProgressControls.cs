/*
 * Keeps one progress control per test instance of the selected procedure inside a parent
 * container, driven by Bridge events. The constructor subscribes to five events, and each handler
 * forwards to the main window's thread with Invoke when raised elsewhere, so the controls are only
 * touched on the UI thread. A procedure being selected or completed rebuilds all controls. A test
 * being selected picks and resets the current control, progress events update the matching
 * control, and a completed test marks the current control as passed or failed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.UI.Shared;
using Config.Entities;
using NHibernate.Mapping.ByCode;
using NHibernate.Connection;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig;

namespace MELSAVIA.UI
{
    public class TestProgressControls
    {
        /// <summary>
        /// The container's whole control collection is cleared on every reset, so it should hold
        /// nothing but these progress controls.
        /// </summary>
        private Control parent;
        private IList<TestProgressCtrl> progresses;
        /// <summary>
        /// Set by OnTestSelected and read by OnTestCompleted; it is null after a reset or when no
        /// control matched.
        /// </summary>
        private TestProgressCtrl currentProgress;

        public TestProgressControls(Control parent)
        {
            this.parent = parent;
            progresses = new List<TestProgressCtrl>();
            currentProgress = null;

            Bridge.ProcedureSelectedHandler += (sender, args) =>
                {
                    if (Program.MainWnd.InvokeRequired)
                    {
                        // Invoke is synchronous, so the raising thread waits until the UI-thread
                        // handler has finished.
                        Program.MainWnd.Invoke(new EventHandler<ProcedureSelectedEventArgs>(OnProcedureSelected), 
                                               new object[] { sender, args });
                    }
                    else
                    {
                        OnProcedureSelected(sender, args);
                    }
                };

            Bridge.TestSelectedHandler += (sender, args) =>
                {
                    if (Program.MainWnd.InvokeRequired)
                    {
                        Program.MainWnd.Invoke(new EventHandler<TestSelectedEventArgs>(OnTestSelected),
                                               new object[] { sender, args });
                    }
                    else
                    {
                        OnTestSelected(sender, args);
                    }
                };

            Bridge.TestProgressHandler += (sender, args) =>
            {
                if (Program.MainWnd.InvokeRequired)
                {
                    Program.MainWnd.Invoke(new EventHandler<TestProgressEventArgs>(OnTestProgress),
                                           new object[] { sender, args });
                }
                else
                {
                    OnTestProgress(sender, args);
                }
            };

            Bridge.TestCompletedHandler += (sender, args) =>
            {
                if (Program.MainWnd.InvokeRequired)
                {
                    Program.MainWnd.Invoke(new EventHandler<TestCompletedEventArgs>(OnTestCompleted),
                                           new object[] { sender, args });
                }
                else
                {
                    OnTestCompleted(sender, args);
                }
            };

            Bridge.ProcedureCompletedHandler += (sender, args) =>
            {
                if (Program.MainWnd.InvokeRequired)
                {
                    Program.MainWnd.Invoke(new EventHandler<ProcedureCompletedEventArgs>(OnProcedureCompleted),
                                           new object[] { sender, args });
                }
                else
                {
                    OnProcedureCompleted(sender, args);
                }
            };


        }

        /// <summary>
        /// Layout is suspended while all controls are cleared and recreated, one per test instance
        /// in procedure order.
        /// </summary>
        private void ResetProgressBars(Procedure procedure)
        {
            parent.SuspendLayout();

            currentProgress = null;
            parent.Controls.Clear();
            progresses.Clear();

            // If the test instances have not been built yet, they are built using the state
            // machine's loop start and end names.
            if (procedure.GetTestInstances() == null)
            {
                procedure.UpdateTestInstances(StateMachine.LoopStartNames, StateMachine.LoopEndNames, null);
            }

            foreach (TestInstance nm in procedure.GetTestInstances())
            {
                // Each control keeps the test id, part and repetition number that later events use
                // to find it.
                TestProgressCtrl p = new TestProgressCtrl(nm.Name, nm.Test.Id, nm.Test.Part, nm.Repetition);
                progresses.Add(p);
                parent.Controls.Add(p);
            }

            parent.ResumeLayout();
        }

        /// <summary>
        /// Does the same rebuild as the bridge event, but is called directly without Invoke, so the
        /// caller must already be on the UI thread.
        /// </summary>
        public void ProcedureSelectedInUI(object sender, ProcedureSelectedEventArgs args)
        {
            ResetProgressBars(args.Procedure);
        }

        private void OnProcedureSelected(object sender, ProcedureSelectedEventArgs args)
        {
            ResetProgressBars(args.Procedure);
        }

        private void OnTestSelected(object sender, TestSelectedEventArgs args)
        {
            // count forward, no pair-loops
            if (progresses != null)
            {
                foreach (TestProgressCtrl p in progresses)
                {
                    // The first control matching both test id and repetition becomes current and
                    // is reset to zero progress and NotDone. With no match, current is cleared so
                    // a later completion is ignored.
                    if (p.TestId == args.Test.Id && p.RepetitionNr == args.RepetitionNr)
                    {
                        currentProgress = p;
                        currentProgress.Progress = 0;
                        currentProgress.TestResult = TestProgressCtrl.Result.NotDone;
                        return;
                    }
                }
            }

            currentProgress = null;
        }

        private void OnTestProgress(object sender, TestProgressEventArgs args)
        {
            // find by test name and part, update Progress
            foreach (TestProgressCtrl p in progresses)
            {
                // Matching is by full test name, part and repetition, and is independent of the
                // current control; only the first match is updated.
                if (p.ComplTestName == args.TestName && p.Part == args.Part && p.RepetitionNr == args.RepetitionNr)
                {
                    p.Progress = args.Progress;
                    break;
                }
            }

        }

        /// <summary>
        /// The result goes to the control chosen by the last test selection, not one found from the
        /// event arguments; a missing result counts as Failed.
        /// </summary>
        private void OnTestCompleted(object sender, TestCompletedEventArgs args)
        {
            if (currentProgress != null)
            {
                // A test done without error flags shows Passed; any other completion shows Failed.
                currentProgress.TestResult = args.TestRslt != null && args.TestRslt.TestDone && args.TestRslt.ErrorFlags == 0
                    ? TestProgressCtrl.Result.Passed : TestProgressCtrl.Result.Failed;
            }
        }

        /// <summary>
        /// Once the procedure is done, all controls are replaced by new ones built from the
        /// procedure.
        /// </summary>
        private void OnProcedureCompleted(object sender, ProcedureCompletedEventArgs args)
        {
            ResetProgressBars(args.Procedure);
        }

    }
}
