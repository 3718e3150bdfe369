/*
 * Runs one S640CommSeq step by opening a modeless form on the main window's thread, then polling
 * it from the sequence thread until the operator finishes or stops the test. The form receives the
 * activity, config, process parameters, test and the batch's water meters. Its Completed and
 * IsSealedOk flags are read on each pass through the state machine loop. A stop returns UiCmdStop,
 * a finished End step may end the whole session, and anything else returns Done.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public class S640CommSeq : SequenceBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(S640CommSeq));

        private delegate void S640CommFormDlgt(S640CommSeq myRef, S640Activity activity, I640Cfg config, ProcParams procParams, Config.Entities.Test test);

        private S640CommForm modelessDlg = null;
        private void OpenS640CommForm(S640CommSeq myRef, S640Activity activity, I640Cfg config, ProcParams procParams, Config.Entities.Test test)
        {
            myRef.modelessDlg = new S640CommForm(activity, config, procParams, test, ProcessData.BatchRslts.Batch.WaterMeters);
            myRef.modelessDlg.Show();
        }
        private void CloseS640CommForm()
        {
            UiBridge.Bridge.OnCloseModelessForm(this, null);
            modelessDlg = null;
        }

        public IList<Event> Execute(Config.Entities.Test test, int repetitionNr, S640Activity activity, I640Cfg config, ProcParams procParams)
        {
            checkUiOp = new Operations.CheckUIOp(true);

            processDataLoggingOp = new Operations.ProcessDataLoggingOp(SequenceBase.processDataLogger, this, false);

            modelessDlg = null;
            // Invoke runs OpenS640CommForm synchronously on the main window's thread, so
            // modelessDlg is set before the loop below reads it.
            Program.MainWnd.Invoke(new S640CommFormDlgt(OpenS640CommForm), this, activity, config, procParams, test);

            UiBridge.Bridge.OnActivity(this, Resources.Strings.iPerl_Communication_in_progress);
            IList<Event> retVal;
            bool bAbort = false;
            bool bCompleted = false;
            bool bSealedOk = false;
            State.Create("iPerlCommunicationSeq : Wait until the entry form is closed")
                .AddOperation(checkUiOp)
                .EnterState();
            do
            {
                retVal = StateMachine.WaitRunDevsRunOps(false);
                bAbort = TestAndLogUiCmdStop(test, retVal);
                // Both flags are sampled every pass, so IsSealedOk reflects the form's state on
                // the same pass that saw Completed.
                bCompleted = modelessDlg.Completed;
                bSealedOk = modelessDlg.IsSealedOk;
            }
            while (!bAbort && !bCompleted);

            if (bAbort)
            {
                CloseS640CommForm();
                return new List<Event> { Event.UiCmdStop };
            }
            UiBridge.Bridge.OnTestProgress(null, new UiBridge.TestProgressEventArgs(test.Name, Common.Progress.Complete));

            modelessDlg = null;

            // EndSession needs all four conditions. A sealed Start step, or an End config with
            // EndSessionWhenCompleted off, still returns Done.
            if (activity == S640Activity.End && (config is S640EndCfg) && (config as S640EndCfg).EndSessionWhenCompleted && bSealedOk)
            {
                return new List<Event> { Event.EndSession };
            }

            return new List<Event> { Event.Done };
        }
    }
}
