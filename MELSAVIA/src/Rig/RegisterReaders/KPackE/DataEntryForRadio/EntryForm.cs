/*
 * Runs the operator data-entry dialogs for water meters that are read over a radio link, and acts
 * as a sequence operation. A Show...Op call records which step is wanted and returns this object.
 * Start then opens the matching modeless dialog on the main window's thread, and for the test
 * start and end steps it first hands the register readers to the radio. Run is polled until the
 * dialog reports completion, and then it copies the dialog's results into per-meter arrays once.
 * Stop asks the bridge to close the dialog and clears the step, so the next Show...Op is accepted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using log4net;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.RegisterReaders.KPackE.RegisterReader;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.RegisterReaders.KPackE.DataEntryForRadio;
using MELSAVIA.Rig.RegisterReaders.KPackE.Radio;
using CycleBeginningForm = MELSAVIA.Rig.DataEntry.CycleBeginningForm;

namespace MELSAVIA.Rig.RegisterReaders.KPackE.DataEntryForRadio
{
    public class EntryForm : ComponentBase, IOperation, IDataEntry, IComponent, IHasCycleBeginForm, IHasWMStatesForm, IReceivesDataFromRadio
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(EntryForm));
        private readonly EntryFormCfg entryFormCfg;
        private Radio.Radio radio;
        private GenericDevices.IRegReader[] regReaders;
        /// <summary>
        /// Per-meter flags taken from the cycle-beginning dialog. Disabled positions are skipped
        /// when start and end states are copied, and this same array is passed to the test dialogs.
        /// </summary>
        private bool[] disabled;
        private string[] wmCycleEndState;
        /// <summary>
        /// Start and end readings indexed by meter position and sized to ProcessData.WMsCount in
        /// Initialize. A position that is skipped in Run keeps its earlier value.
        /// </summary>
        private double[] wmStartState;
        private double[] wmEndState;
        /// <summary>
        /// Start readings as text, handed to the end-of-test dialog next to the end entries.
        /// </summary>
        private string[] wmStartStateStr;

        #region UI related fields
        private Form modelessDlg = null;
        double refVolume;
        double errLimLo;
        double errLimHi;
        /// <summary>
        /// Set in Run once the dialog results are copied, so later polls return without copying
        /// again. Start clears it for the next dialog.
        /// </summary>
        bool resultSaved;
        #endregion

        /// <summary>
        /// Batch meters captured at the cycle-beginning step. The test start and end steps use this
        /// list, so that step must have run first.
        /// </summary>
        private IList<WaterMeter> waterMeters = null;

        #region Initialization
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public Boolean UsesCameras()
        {
            return false;
        }
        /// <summary>
        /// An out-of-range position gives an empty string here, and the two numeric accessors below
        /// give 0.0, instead of throwing.
        /// </summary>
        public string WMCycleEndState(int wmNr)
        {
            if (wmNr < 0 || wmNr >= wmCycleEndState.Length)
            {
                return string.Empty;
            }

            return wmCycleEndState[wmNr];
        }

        public double WMStartState(int wmNr)
        {
            if (wmNr < 0 || wmNr >= wmStartState.Length)
            {
                return 0.0;
            }

            return wmStartState[wmNr];
        }

        public double WMEndState(int wmNr)
        {
            if (wmNr < 0 || wmNr >= wmEndState.Length)
            {
                return 0.0;
            }

            return wmEndState[wmNr];
        }

        /// <summary>
        /// True when no dialog that reports completion is held, which includes the time after Run
        /// has cleared it.
        /// </summary>
        public bool Completed
        {
            get
            {
                if (!(modelessDlg is IHasCompleted))
                {
                    return true;
                }
                else
                {
                    return (modelessDlg as IHasCompleted).Completed;
                }
            }
        }

        /// <summary>
        /// Leaves every field unset; Factory.DummyComponent uses this constructor.
        /// </summary>
        public EntryForm()
        {
        }
        public EntryForm(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            entryFormCfg = cfg as EntryFormCfg;

        }

        /// <summary>
        /// Finds the radio named in the config, gives it a back reference to this object, and then
        /// sizes each per-meter array. This must run before the accessors or any Show...Op are
        /// used.
        /// </summary>
        public override void Initialize()
        {
            radio = (Radio.Radio)MelsaviaComponents.FindComponent(entryFormCfg.Radio);
            if (radio == null)
            {
                throw new Exception("Cannot find Radio");
            }
            radio.EntryForm = this;
         
            disabled = new bool[ProcessData.WMsCount];
            wmStartState = new double[ProcessData.WMsCount];
            wmStartStateStr = new string[ProcessData.WMsCount];
            wmEndState = new double[ProcessData.WMsCount];
            wmCycleEndState = new string[ProcessData.WMsCount];
            currentOp = CurrentOp.None;
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }
        #endregion Initialization


        #region Public Functions
        /// <summary>
        /// Like the other active Show...Op methods, this throws unless currentOp is None, which
        /// holds after Initialize or Stop. It then records the step and returns this object for the
        /// caller to Start and poll.
        /// </summary>
        public IOperation ShowCycleBeginFormOp()
        {
            if (currentOp != CurrentOp.None)
            {
                throw new Exception("Sequence error");
            }

            currentOp = CurrentOp.ShowFormAtCycleBeginning;
            // Captures the batch's meter list for this step and the later test steps.
            waterMeters = ProcessData.BatchRslts.Batch.WaterMeters;
            return this;
        }

        public IOperation ShowTestStartFormOp(IRegReader[] regReaders)
        {
            if (currentOp != CurrentOp.None)
            {
                throw new Exception("Sequence error");
            }

            currentOp = CurrentOp.EnterTestStartStates;
            this.regReaders = regReaders;
            return this;
        }

        
        /// <summary>
        /// The radio entry has no form at the end of the cycle, so there is no operation to run.
        /// </summary>
        public IOperation ShowCycleEndFormOp(IList<WaterMeter> waterMeters)
        {
            return null;
        }

        /// <summary>
        /// Returns null, so neither the advanced start step nor the collect step has an operation
        /// here.
        /// </summary>
        public IOperation ShowAdvancedTestStartFormOp(IRegReader[] regReaders, IList<WaterMeter> waterMeters, bool isCondOp)
        {
            return null;
        }
        public IOperation ShowTestCollectFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi)
        {
            return null;
        }
        /// <summary>
        /// Keeps the reference volume and error limits for the end dialog that Start opens.
        /// </summary>
        public IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi)
        {
            if (currentOp != CurrentOp.None)
            {
                throw new Exception("Sequence error");
            }

            currentOp = CurrentOp.EnterTestEndStates;
            this.regReaders = regReaders;
            this.refVolume = refVolume;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;
            return this;
        }

        /// <summary>
        /// Step chosen by the last Show...Op; Start and Run both branch on it.
        /// </summary>
        public enum CurrentOp { None, ShowFormAtCycleBeginning, EnterTestStartStates, EnterTestEndStates }
        private CurrentOp currentOp;
        #endregion
        #region UI Related

        private delegate void EntryFormDlgt(EntryForm myRef);
        /// <summary>
        /// The dialog builders run on the UI thread through Invoke in Start. Each one stores the
        /// new dialog in the field that Run, Completed and WMStateReceived read.
        /// </summary>
        private void OpenBeginningDlg(EntryForm myRef)
        {
            myRef.modelessDlg = new CycleBeginningForm(ProcessData.WMsCount);
            modelessDlg.Show();
        }

        private void OpenTestStartStatesDlg(EntryForm myRef)
        {
            // Passes the disabled array itself, so the dialog sees the flags set at the cycle
            // beginning.
            myRef.modelessDlg = new TestStartEndForm(myRef.waterMeters, myRef.regReaders, disabled);
            modelessDlg.Show();
        }
        private void OpenTestEndStatesDlg(EntryForm myRef)
        {
            // The end dialog also receives the start strings and the limits saved by
            // ShowTestEndFormOp.
            myRef.modelessDlg = new TestStartEndForm(myRef.waterMeters, myRef.regReaders, wmStartStateStr, disabled,
                refVolume, errLimLo, errLimHi);
            modelessDlg.Show();
        }

        #endregion
        // These function will be called from the Radio Thread
        public void WMStateReceived(string serialNr, double wmState)
        {
            // Readings are dropped when no open dialog accepts them.
            if (modelessDlg is IReceivesDataFromRadio)
            {
                (modelessDlg as IReceivesDataFromRadio).WMStateReceived(serialNr, wmState);
            }
        }

        public void Start()
        {
            // Cleared so that Run copies the new dialog's results.
            resultSaved = false;
            switch (currentOp)
            {
                case CurrentOp.ShowFormAtCycleBeginning:
                    // Invoke blocks until the dialog has been created on the main window's thread.
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), new object[] { this });
                    break;

                case CurrentOp.EnterTestStartStates:
                    // Readers are bound before the dialog opens, with the end-of-test flag false
                    // here and true for the end step.
                    BindRegisterReadersToRadio(waterMeters, regReaders, false);
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestStartStatesDlg), new object[] { this });
                    break;

                case CurrentOp.EnterTestEndStates:
                    BindRegisterReadersToRadio(waterMeters, regReaders, true);
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestEndStatesDlg), new object[] { this });
                    break;

                default:
                    break;
            }
        }

        public Event Run()
        {
            // While the dialog is still open, the caller gets ModelessFormIsOpen and polls again.
            if (modelessDlg is IHasCompleted && !(modelessDlg as IHasCompleted).Completed)
            {
                return Event.ModelessFormIsOpen;
            }

            if (!resultSaved)
            {
                if (currentOp == CurrentOp.ShowFormAtCycleBeginning)
                {
                    CycleBeginningForm dlg = modelessDlg as CycleBeginningForm;

                    if (dlg != null)
                    {
                        // Only positions present in both the dialog and the batch are copied. For
                        // example, a 10-meter dialog with a 6-meter batch copies indexes 0 to 5.
                        int len = Math.Min(dlg.WaterMetersCount, waterMeters.Count);
                        for (int i = 0; i < len; ++i)
                        {
                            if (waterMeters[i] != null)
                            {
                                // The flag goes both to the meter and to disabled, which the test
                                // steps read later.
                                waterMeters[i].Disabled = disabled[i] = dlg.Disabled[i];
                                waterMeters[i].SerialNr = dlg.SNText[i];
                                // A null purchase order leaves each meter's existing value
                                // unchanged.
                                if(dlg.PurchaseOrder!=null) waterMeters[i].PurchaseOrder = dlg.PurchaseOrder;
                            }
                        }
                    }
                }
                else if ((modelessDlg is TestStartEndForm) && currentOp == CurrentOp.EnterTestStartStates)
                {
                    TestStartEndForm dlg = modelessDlg as TestStartEndForm;

                    if (dlg != null)
                    {
                        for (int i = 0; i < dlg.WaterMetersCount; ++i)
                        {
                            // Disabled positions and positions without a reader are skipped. A
                            // position beyond the end of either array is still copied.
                            if (i < disabled.Length && disabled[i])
                            {
                                continue;
                            }

                            if (i < regReaders.Length && regReaders[i] == null)
                            {
                                continue;
                            }

                            // For example, with disabled[2] true, wmStartState[2] keeps whatever
                            // it held before.
                            wmStartState[i] = dlg.WMStartState[i];
                            wmStartStateStr[i] = dlg.WMStartStateStr[i];
                        }
                    }
                }
                else if ((modelessDlg is TestStartEndForm) && currentOp == CurrentOp.EnterTestEndStates)
                {
                    TestStartEndForm dlg = modelessDlg as TestStartEndForm;

                    if (dlg != null)
                    {
                        for (int i = 0; i < dlg.WaterMetersCount; ++i)
                        {
                            if (i < disabled.Length && disabled[i])
                            {
                                continue;
                            }

                            if (i < regReaders.Length && regReaders[i] == null)
                            {
                                continue;
                            }

                            wmEndState[i] = dlg.WMEndState[i];
                        }
                    }
                }

                // Marked saved and dropped even when no branch matched, so a later poll returns
                // ModelessFormClosed at once.
                resultSaved = true;
                modelessDlg = null;
            }
            return Event.ModelessFormClosed;
        }

        public void Stop()
        {
            // Only a dialog that reports completion is closed through the bridge. The step is
            // reset in every case, so a new Show...Op is accepted.
            if (modelessDlg is IHasCompleted)
            {
                Bridge.OnCloseModelessForm(this, null);
                modelessDlg = null;
            }
            currentOp = CurrentOp.None;
        }

        /// <summary>
        /// Rebuilds the radio's reader list from scratch, pairing readers and meters by index up to
        /// the shorter of the two lists.
        /// </summary>
        private void BindRegisterReadersToRadio(IList<WaterMeter> wMeters, IRegReader[] rReaders, bool isEndOfTest)
        {
            radio.RegReaders.Clear();
            
            for (int i = 0; i < Math.Min(wMeters.Count, rReaders.Length); i++)
            {
                RegisterReader.RegisterReader rr = rReaders[i] as RegisterReader.RegisterReader;

                // For example, with three meters, four readers and meter 1 lacking a serial
                // number, readers 0 and 2 are added; reader 1 is skipped and reader 3 is never
                // reached.
                if (rr == null || wMeters[i] == null || String.IsNullOrEmpty(wMeters[i].SerialNr))
                {
                    continue;
                }
                // Each added reader carries its meter's serial number and the start or end flag.
                rr.SerialNr = wMeters[i].SerialNr;
                rr.IsEndOfTest = isEndOfTest;
                radio.RegReaders.Add(rr);
            }
        }
    }

}
