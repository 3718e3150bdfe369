/*
 * Drives the operator data-entry dialogs of a test cycle as a small state machine. One Show...Op
 * call records which dialog is wanted and returns the component itself as the operation. Start
 * opens that dialog modelessly on the main window's thread. Run is polled until the dialog reports
 * completion, then copies the entered serial numbers, flags, remarks or meter states into the
 * water meter objects and into interleaved arrays, once per Start. Stop closes a dialog that is
 * still open and returns to None, which the next Show...Op call requires or it throws "Sequence
 * error". Initialize must run before any of this, because the state arrays are created there.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using log4net;

using Common;
using Config.Entities;
using Dirichlet.Numerics;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.Combined
{
    public class EntryForm : ComponentBase, IOperation, IDataEntry, IHasCycleBeginForm, IHasCycleEndForm, IHasWMStatesForm
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(EntryForm));

        /// <summary>
        /// None is the only state in which a new Show...Op call is accepted; Stop is what returns
        /// here.
        /// </summary>
        public enum CurrentOp { None, ShowFormAtCycleBeginning, ShowFormAtCycleEnd, EnterTestStartStates, EnterTestEndStates }

        private delegate void EntryFormDlgt(EntryForm myRef);
        private readonly EntryFormCfg entryFormCfg;
        private IRegReader[] regReaders;
        /// <summary>
        /// One flag per compound meter, filled from the cycle-beginning form and handed to the
        /// later test start and end forms.
        /// </summary>
        private bool[] disabled;
        /// <summary>
        /// This array and the three below hold two slots per compound meter: main register at 2*i
        /// and auxiliary register at 2*i+1. For example, meter 1 uses slots 2 and 3.
        /// </summary>
        private string[] wmCycleEndState;
        private double[] wmStartState;
        private double[] wmEndState;
        private string[] wmStartStateStr;
        /// <summary>
        /// The dialog currently open. It is cleared by Run after its values are copied, and by
        /// Stop.
        /// </summary>
        private Form modelessDlg;
        private double refVolume;
        private double errLimLo;
        private double errLimHi;
        /// <summary>
        /// Keeps Run from copying the dialog's values again on later polls; Start clears it.
        /// </summary>
        private bool resultSaved;
        private IList<WaterMeter> waterMeters;
        private CurrentOp currentOp;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public bool UsesCameras()
        {
            return false;
        }

        /// <summary>
        /// wmNr is a slot in the interleaved array, not a meter number: 2*i gives the main state
        /// and 2*i+1 the auxiliary state. An out-of-range slot yields an empty string.
        /// </summary>
        public string WMCycleEndState(int wmNr)
        {
            if ((wmNr < 0) || (wmNr >= wmCycleEndState.Length)) return string.Empty;
            return wmCycleEndState[wmNr];
        }

        public double WMStartState(int wmNr)
        {
            if ((wmNr < 0) || (wmNr >= wmStartState.Length)) return 0.0;
            return wmStartState[wmNr];
        }

        public double WMEndState(int wmNr)
        {
            if ((wmNr < 0) || (wmNr >= wmEndState.Length)) return 0.0;
            return wmEndState[wmNr];
        }

        public bool Completed
        {
            // True when no dialog is held or the dialog does not implement IHasCompleted, for
            // example after Run has cleared it.
            get { return modelessDlg is IHasCompleted ? ((IHasCompleted)modelessDlg).Completed : true; }
        }

        public EntryForm() { }

        public EntryForm(IComponentCfg cfg): base(cfg)
        {
            entryFormCfg = cfg as EntryFormCfg;
            log.Warn(this.ToString());
        }

        public override void Initialize()
        {
            // All state arrays are sized from Data.CompoundWMsCount here; the per-meter arrays are
            // doubled for the main/aux pairs.
            disabled = new bool[Data.CompoundWMsCount];
            wmStartState = new double[Data.CompoundWMsCount * 2];
            wmStartStateStr = new string[Data.CompoundWMsCount * 2];
            wmEndState = new double[Data.CompoundWMsCount * 2];
            wmCycleEndState = new string[Data.CompoundWMsCount * 2];
            currentOp = CurrentOp.None;
        }

        public IOperation ShowCycleBeginFormOp()
        {
            if(currentOp != CurrentOp.None) throw new Exception("Sequence error");
            currentOp = CurrentOp.ShowFormAtCycleBeginning;
            // Entries from the current batch receive the values typed into the cycle-beginning
            // form.
            waterMeters = ProcessData.BatchRslts.Batch.WaterMeters;
            return this;
        }

        public IOperation ShowCycleEndFormOp(IList<WaterMeter> waterMeters)
        {
            if (currentOp != CurrentOp.None)
            {
                throw new Exception("Sequence error");
            }
            currentOp = CurrentOp.ShowFormAtCycleEnd;
            this.waterMeters = waterMeters;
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

        public IOperation ShowAdvancedTestStartFormOp(IRegReader[] regReaders, IList<WaterMeter> waterMeters, bool isCondOp)
        { return null; }

        public IOperation ShowTestCollectFormOp(
            IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi)
        { return null; }

        public IOperation ShowTestEndFormOp(
            IRegReader[] regReaders,
            double refVolume,
            double errLimLo,
            double errLimHi)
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
        /// Reached only through Program.MainWnd.Invoke in Start, so the form is created and shown
        /// on the UI thread. Show is non-modal and returns at once, which leaves Run to poll for
        /// completion.
        /// </summary>
        void OpenBeginningDlg(EntryForm myRef)
        {
            
                myRef.modelessDlg = new CycleBeginningForm(
                    Data.CompoundWMsCount, myRef.entryFormCfg.RemarkEnabled
                    );
                modelessDlg.Show();
        }

        void OpenEndDlg(EntryForm myRef)
        {
            CycleEndForm ceForm = new CycleEndForm();
            myRef.modelessDlg = ceForm;
            modelessDlg.Show();
        }

        void OpenTestStartStatesDlg(EntryForm myRef)
        {
            myRef.modelessDlg = new TestStartEndForm(Data.CompoundWMsCount, myRef.regReaders, myRef.disabled);
            modelessDlg.Show();
        }

        void OpenTestEndStatesDlg(EntryForm myRef)
        {
            // Splits the interleaved start-state strings back into per-meter main and aux arrays.
            // With two meters, slots 0 and 2 go to start and slots 1 and 3 go to aux.
            string[] start = new string[Data.CompoundWMsCount];
            string[] aux = new string[Data.CompoundWMsCount];
            for (int i = 0; i < Data.CompoundWMsCount; i++)
            {
                start[i] = wmStartStateStr[2 * i];
                aux[i] = wmStartStateStr[2 * i + 1];
            }
            myRef.modelessDlg = new TestStartEndForm(
                Data.CompoundWMsCount, 
                myRef.regReaders,
                start,
                aux,
                disabled,
                refVolume,
                errLimLo,
                errLimHi);
            modelessDlg.Show();
        }

        public void Start()
        {
            // A new Start allows Run to copy results once more.
            resultSaved = false;
            switch (currentOp)
            {
                case CurrentOp.ShowFormAtCycleBeginning:
                    {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), this);
                    }
                    break;
                case CurrentOp.ShowFormAtCycleEnd:
                    {
                        // When the end form is disabled in config, no dialog is opened. Run then
                        // finds no CycleEndForm and reports the form as closed on its first call.
                        if (entryFormCfg.ShowCycleEndForm)
                        {
                            Program.MainWnd.Invoke(new EntryFormDlgt(OpenEndDlg), this);
                        }  
                    }
                    break;
                case CurrentOp.EnterTestStartStates:
                    {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestStartStatesDlg), this);
                    }
                    break;
                case CurrentOp.EnterTestEndStates:
                     {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestEndStatesDlg), this);
                    }
                    break;
                default: return;
            }
        }

        public Event Run()
        {
            // Dialogs that do not implement IHasCompleted count as finished straight away.
            if ((modelessDlg is IHasCompleted) && !((IHasCompleted)modelessDlg).Completed) 
                return Event.ModelessFormIsOpen;
            if (!resultSaved)
            {
                if (currentOp == CurrentOp.ShowFormAtCycleBeginning)
                {
                    CycleBeginningForm cbForm = modelessDlg as CycleBeginningForm;
                    if (cbForm != null)
                    {
                        // Copies only as many entries as both the form and the batch list hold,
                        // and skips null meters.
                        for (int i = 0; i < Math.Min(cbForm.WaterMetersCount, waterMeters.Count); i++)
                        {
                            if (waterMeters[i] != null)
                            {
                                // The chained assignment keeps the meter and the local disabled
                                // array in step, so the later test forms see the same flags.
                                waterMeters[i].Disabled = disabled[i] = cbForm.Disabled[i];
                                waterMeters[i].SerialNr = cbForm.MainSNText[i];
                                waterMeters[i].SerialNrAux = cbForm.AuxSNText[i];
                                if (cbForm.RemarksEnabled)
                                {
                                    waterMeters[i].Remark = cbForm.Remark[i];
                                }
                                // A null purchase order leaves any value already on the meter
                                // untouched.
                                if (cbForm.PurchaseOrder != null)
                                {
                                    waterMeters[i].PurchaseOrder = cbForm.PurchaseOrder;
                                }
                            }
                        }
                    }
                }
                else if (currentOp != CurrentOp.ShowFormAtCycleEnd) // Save values of start or end states in arrays
                {
                    // The start form's numeric and text states are both kept. The text is needed
                    // later to prefill the end form, while the end form's values are stored as
                    // numbers only.
                    if ((modelessDlg is TestStartEndForm) && (currentOp == CurrentOp.EnterTestStartStates))
                    {
                        TestStartEndForm wmStatesDlg = modelessDlg as TestStartEndForm;
                        for (int i = 0; i < wmStatesDlg.WaterMetersCount; i++)
                        {
                            wmStartState[2 * i] = wmStatesDlg.MainStartState[i];
                            wmStartStateStr[2 * i] = wmStatesDlg.MainStartStateStr[i];
                            wmStartState[2 * i + 1] = wmStatesDlg.AuxStartState[i];
                            wmStartStateStr[2 * i + 1] = wmStatesDlg.AuxStartStateStr[i];
                        }
                    }
                    else if ((modelessDlg is TestStartEndForm) && (currentOp == CurrentOp.EnterTestEndStates))
                    {
                        TestStartEndForm wmStatesDlg = modelessDlg as TestStartEndForm;
                        for (int i = 0; i < wmStatesDlg.WaterMetersCount; i++)
                        {
                            wmEndState[2 * i] = wmStatesDlg.MainEndState[i];
                            wmEndState[2 * i + 1] = wmStatesDlg.AuxEndState[i];
                        }
                    }
                }
                else if (currentOp == CurrentOp.ShowFormAtCycleEnd)
                {
                    CycleEndForm ceForm = modelessDlg as CycleEndForm;
                    if (ceForm != null)
                    {
                        for (int i = 0; i < Math.Min(ceForm.MainStateText.Length, waterMeters.Count); i++)
                        {
                            if (waterMeters[i] != null)
                            {
                                // End-state text is written both to the meter and to the
                                // interleaved array that WMCycleEndState reads.
                                wmCycleEndState[2 * i] = waterMeters[i].EndState = ceForm.MainStateText[i];
                                wmCycleEndState[2 * i + 1] = waterMeters[i].EndStateAux = ceForm.AuxStateText[i];
                                waterMeters[i].QRise = ceForm.QRise[i];
                                waterMeters[i].QFall = ceForm.QFall[i];
                            }
                        }
                    }
                }
                // Marking the result saved and dropping the dialog makes later Run calls return
                // ModelessFormClosed without copying again.
                resultSaved = true;
                modelessDlg = null;
            }
            return Event.ModelessFormClosed;
        }

        public void Stop()
        {
            // Only a dialog still held, one that Run has not already consumed, is closed through
            // the bridge.
            if (modelessDlg is IHasCompleted) 
            { 
                Bridge.OnCloseModelessForm(this, null); 
                modelessDlg = null; 
            }
            currentOp = CurrentOp.None;
        }
    }
}
