/*
 * Drives operator data entry for a heat-meter rig as a small state machine. A Show...Op call
 * records which form is pending and its inputs, then returns the component itself as the
 * IOperation. Start creates and shows the matching modeless form on the UI thread. Run is polled
 * until the form reports completion, then copies the entered values, once, into the per-meter
 * arrays and the WaterMeter objects. Stop closes any form still held and resets the pending
 * operation. Initialize must run first because it allocates the arrays that Run writes and the
 * getters read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.HeatMeters12
{
    /// <summary>
    /// Data-entry component for heat meters: it opens one modeless form per operation (serial
    /// numbers at the cycle beginning or end, cycle end states, test start and end readings of
    /// volume and energy) and copies what the operator entered once the form reports completion.
    /// Energy readings are stored converted from the unit chosen in the form.
    /// </summary>
    public class EntryForm : ComponentBase, IOperation, IDataEntry, IHasCycleBeginForm, IHasCycleEndForm, IHasHeatMtrStatesForm
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(EntryForm));

        /// <summary>
        /// Holds the configuration only when the constructor received an EntryFormCfg; otherwise
        /// the as-cast leaves it null, and Start, Run and the Open...Dlg methods read its flags
        /// directly.
        /// </summary>
        private readonly EntryFormCfg entryFormCfg;
        /// <summary>
        /// Set by ShowTestStartFormOp and ShowTestEndFormOp. A null entry makes Run skip that meter
        /// when copying readings; indices past this array's length are not filtered by it.
        /// </summary>
        private IRegReader[] regReaders;
        /// <summary>
        /// Written from the cycle-beginning form in Run, then passed to both readings forms, and
        /// Run skips meters flagged here. It keeps its values across operations until Initialize
        /// allocates a new array.
        /// </summary>
        private bool[] disabled;
        private string[] wmCycleEndState;
        private double[] wmStartState;
        private double[] wmEndState;
        /// <summary>
        /// Text of the start readings as entered; Run fills it, with energyStartStateStr, after the
        /// start form, and both are handed to the end-readings form.
        /// </summary>
        private string[] wmStartStateStr;
        private double[] energyStartState;
        private double[] energyEndState;
        private string[] energyStartStateStr;
        /// <summary>
        /// The form currently shown. The Open...Dlg methods set it on the UI thread, and Run (after
        /// copying) and Stop clear it; Completed and Run treat null as finished.
        /// </summary>
        private Form modelessDlg;
        /// <summary>
        /// The reference values and error limits are stored by ShowTestEndFormOp only to be passed
        /// on to the end-readings form.
        /// </summary>
        private double refVolume;
        private double errLimLo;
        private double errLimHi;
        private double refEnergy;
        private double energyErrLimLo;
        private double energyErrLimHi;
        /// <summary>
        /// Cleared by Start and set by Run after the first copy, so later polls of a finished form
        /// return ModelessFormClosed without copying again.
        /// </summary>
        private bool resultSaved = false;
        /// <summary>
        /// Run updates these WaterMeter objects in place (Disabled, SerialNr, PurchaseOrder,
        /// EndState), so the caller's list sees the entered values.
        /// </summary>
        private IList<WaterMeter> waterMeters;

        /// <summary>
        /// Every Show...Op requires None and sets one of the other values; only Initialize and Stop
        /// set it back to None.
        /// </summary>
        public enum CurrentOp
        {
            None,
            ShowFormAtCycleBeginning,
            ShowFormAtCycleEnd,
            EnterTestStartStates,
            EnterTestEndStates
        }

        private CurrentOp currentOp;

        /// <summary>
        /// Signature used with Control.Invoke; the instance is passed as the single argument so the
        /// Open...Dlg methods can set its form.
        /// </summary>
        private delegate void EntryFormDlgt(EntryForm myRef);

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public bool UsesCameras()
        {
            return false;
        }

        #region IDataEntry values

        /// <summary>
        /// The getters return an empty string or 0.0 for a meter number outside the arrays.
        /// </summary>
        public string WMCycleEndState(int wmNr)
        {
            // Indices inside the range can still return null, because the string arrays start out
            // null until an end form fills them.
            return (0 <= wmNr && wmNr < wmCycleEndState.Length) ? wmCycleEndState[wmNr] : string.Empty;
        }

        public double WMStartState(int wmNr)
        {
            return (0 <= wmNr && wmNr < wmStartState.Length) ? wmStartState[wmNr] : 0.0;
        }

        public double WMEndState(int wmNr)
        {
            return (0 <= wmNr && wmNr < wmEndState.Length) ? wmEndState[wmNr] : 0.0;
        }

        public double EnergyStartState(int wmNr)
        {
            return (0 <= wmNr && wmNr < energyStartState.Length) ? energyStartState[wmNr] : 0.0;
        }

        public double EnergyEndState(int wmNr)
        {
            return (0 <= wmNr && wmNr < energyEndState.Length) ? energyEndState[wmNr] : 0.0;
        }

        public bool Completed
        {
            get
            {
                // A null form, as after Run has copied the data or when Start showed none, or a
                // form without IHasCompleted, counts as completed.
                return !(modelessDlg is IHasCompleted) ? true : (modelessDlg as IHasCompleted).Completed;
            }
        }

        #endregion

        public EntryForm()
        {
        }

        public EntryForm(IComponentCfg cfg)
            : base(cfg)
        {
            entryFormCfg = cfg as EntryFormCfg;
        }

        /// <summary>
        /// Every per-meter array is sized to Data.HeatMetersCount.
        /// </summary>
        public override void Initialize()
        {
            // Reallocating clears all entered states and disabled flags from any earlier cycle;
            // the new arrays hold false, 0.0 and null.
            disabled = new bool[Data.HeatMetersCount];
            wmStartState = new double[Data.HeatMetersCount];
            wmStartStateStr = new string[Data.HeatMetersCount];
            wmEndState = new double[Data.HeatMetersCount];
            wmCycleEndState = new string[Data.HeatMetersCount];
            energyStartState = new double[Data.HeatMetersCount];
            energyStartStateStr = new string[Data.HeatMetersCount];
            energyEndState = new double[Data.HeatMetersCount];

            // Resetting here lets the first Show...Op call pass its sequence check.
            currentOp = CurrentOp.None;

            log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        #region Show...Op

        public IOperation ShowCycleBeginFormOp()
        {
            // A previous operation that was never stopped makes this throw, so Stop must run
            // between operations.
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");

            currentOp = CurrentOp.ShowFormAtCycleBeginning;
            // The beginning form takes the meters of the current batch, while the end form takes
            // the list passed by the caller.
            waterMeters = ProcessData.BatchRslts.Batch.WaterMeters;
            // The caller drives the returned operation through Start, Run and Stop.
            return this;
        }

        public IOperation ShowCycleEndFormOp(IList<WaterMeter> waterMeters)
        {
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");

            currentOp = CurrentOp.ShowFormAtCycleEnd;
            this.waterMeters = waterMeters;
            return this;
        }

        public IOperation ShowTestStartFormOp(IRegReader[] regReaders)
        {
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");

            currentOp = CurrentOp.EnterTestStartStates;
            this.regReaders = regReaders;
            return this;
        }

        /// <summary>
        /// No advanced start or collect form is offered by this component; callers get null.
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
        /// Without an energy reference the energy readings are taken with the volume's error
        /// limits and no reference energy.
        /// </summary>
        public IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi)
        {
            // Example: ShowTestEndFormOp(r, 10.0, -2.0, 3.0) forwards refEnergy 0.0 and energy
            // limits -2.0 and 3.0.
            return ShowTestEndFormOp(regReaders, refVolume, errLimLo, errLimHi, 0.0, errLimLo, errLimHi);
        }

        public IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi,
            double refEnergy, double energyErrLimLo, double energyErrLimHi)
        {
            // Same sequence check as the other Show...Op methods; the values below are only stored
            // here and used when Start opens the form.
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");

            currentOp = CurrentOp.EnterTestEndStates;
            this.regReaders = regReaders;
            this.refVolume = refVolume;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;
            this.refEnergy = refEnergy;
            this.energyErrLimLo = energyErrLimLo;
            this.energyErrLimHi = energyErrLimHi;
            return this;
        }

        #endregion

        #region Forms

        private void OpenBeginningDlg(EntryForm myRef)
        {
            // myRef is this instance, passed through Invoke, so myRef.modelessDlg and modelessDlg
            // name the same field and Show acts on the form just created.
            myRef.modelessDlg = new CycleBeginningForm(myRef.waterMeters, entryFormCfg.EnterSerialNrsAtTheEnd,
                entryFormCfg.AlrenoExtensions, true);
            modelessDlg.Show();
        }

        private void OpenEndDlg(EntryForm myRef)
        {
            // The end form is sized from Data.HeatMetersCount and Data.LineSize and gets no meter
            // list; Run matches its rows to the list by index.
            myRef.modelessDlg = new CycleEndForm(Data.HeatMetersCount, Data.LineSize);
            modelessDlg.Show();
        }

        private void OpenTestStartStatesDlg(EntryForm myRef)
        {
            // The disabled array passed here is the same array object that Run fills from the
            // beginning form.
            myRef.modelessDlg = new TestStartEndForm(entryFormCfg, Data.HeatMetersCount, myRef.regReaders, disabled);
            modelessDlg.Show();
        }

        private void OpenTestEndStatesDlg(EntryForm myRef)
        {
            // The start-reading strings come from the Run that followed the start form; if that
            // form did not complete, or a meter was skipped there, the entries hold whatever was
            // stored earlier, null after Initialize.
            myRef.modelessDlg = new TestStartEndForm(entryFormCfg, Data.HeatMetersCount, myRef.regReaders, wmStartStateStr, energyStartStateStr,
                disabled, refVolume, errLimLo, errLimHi, refEnergy, energyErrLimLo, energyErrLimHi);
            modelessDlg.Show();
        }

        #endregion

        #region IOperation

        /// <summary>
        /// Shows the modeless form of the pending operation; it completes at once after showing
        /// it. The forms are created on the UI thread through MainWnd.Invoke.
        /// </summary>
        public void Start()
        {
            // Cleared before a new form opens so Run copies that form's data once it completes.
            resultSaved = false;

            switch (currentOp)
            {
                // With no pending operation nothing is shown; Run then finds no form and returns
                // ModelessFormClosed at once.
                default: return;

                case CurrentOp.ShowFormAtCycleBeginning:
                    // At the beginning the form is shown only when serial numbers are entered
                    // then; otherwise the same CycleBeginningForm is shown at cycle end.
                    if (!entryFormCfg.EnterSerialNrsAtTheEnd)
                    {
                        // Control.Invoke runs the method on the UI thread and blocks until it
                        // returns, so modelessDlg is set when Start returns.
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), new object[] { this });
                    }
                    break;

                case CurrentOp.ShowFormAtCycleEnd:
                    // EnterSerialNrsAtTheEnd takes precedence over ShowCycleEndForm; with both
                    // false no form is shown and Run copies nothing.
                    if (entryFormCfg.EnterSerialNrsAtTheEnd)
                    {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), new object[] { this });
                    }
                    else if (entryFormCfg.ShowCycleEndForm)
                    {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenEndDlg), new object[] { this });
                    }
                    break;

                case CurrentOp.EnterTestStartStates:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestStartStatesDlg), new object[] { this });
                    break;

                case CurrentOp.EnterTestEndStates:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestEndStatesDlg), new object[] { this });
                    break;
            }
        }

        /// <summary>
        /// Returns Event.ModelessFormIsOpen while the form is not completed by the user. When it
        /// is, copies the entered data once and returns Event.ModelessFormClosed.
        /// </summary>
        public Event Run()
        {
            // Run is polled; a null form, or one without IHasCompleted, skips the wait.
            if (modelessDlg is IHasCompleted && !(modelessDlg as IHasCompleted).Completed) return Event.ModelessFormIsOpen;

            if (!resultSaved)
            {
                // These are the same conditions under which Start opened a CycleBeginningForm, so
                // this branch reads that form; if the cast gives null, nothing is copied.
                if ((!entryFormCfg.EnterSerialNrsAtTheEnd && currentOp == CurrentOp.ShowFormAtCycleBeginning) ||
                    (entryFormCfg.EnterSerialNrsAtTheEnd && currentOp == CurrentOp.ShowFormAtCycleEnd))
                {
                    CycleBeginningForm dlg = modelessDlg as CycleBeginningForm;
                    if (dlg != null)
                    {
                        // Example: a form with 12 rows and a list of 6 meters copies rows 0 to 5;
                        // null list entries are passed over.
                        for (int i = 0; i < Math.Min(dlg.WaterMetersCount, waterMeters.Count); i++)
                        {
                            if (waterMeters[i] != null)
                            {
                                // The chained assignment stores the flag both on the meter and in
                                // disabled, which the later readings forms and copies use.
                                waterMeters[i].Disabled = disabled[i] = dlg.Disabled[i];
                                waterMeters[i].SerialNr = dlg.SNText[i];
                                // A null PurchaseOrder leaves each meter's order number unchanged.
                                if (dlg.PurchaseOrder != null) waterMeters[i].PurchaseOrder = dlg.PurchaseOrder;
                            }
                        }
                    }
                }
                else if (entryFormCfg.ShowCycleEndForm && currentOp == CurrentOp.ShowFormAtCycleEnd)
                {
                    // Reached only when EnterSerialNrsAtTheEnd is false, since the branch above
                    // takes the end operation otherwise.
                    CycleEndForm dlg = modelessDlg as CycleEndForm;

                    // Without a form every meter in the list gets an empty end state.
                    int n = waterMeters.Count;
                    // Example: 14 meters in the list and a form with 12 rows give n = 12, so
                    // meters 12 and 13 are left unchanged.
                    if (dlg != null && n > dlg.WaterMetersCount) n = dlg.WaterMetersCount;

                    for (int i = 0; i < n; i++)
                    {
                        if (waterMeters[i] != null)
                        {
                            // The chained assignment sets the meter's EndState and the value
                            // returned by WMCycleEndState for the same index.
                            wmCycleEndState[i] = waterMeters[i].EndState = dlg != null ? dlg.EndStateText[i] : string.Empty;
                        }
                    }
                }
                else if (modelessDlg is TestStartEndForm && currentOp == CurrentOp.EnterTestStartStates)
                {
                    // The loop runs over the form's rows, not over Data.HeatMetersCount.
                    var dlg = modelessDlg as TestStartEndForm;
                    for (int i = 0; i < dlg.WaterMetersCount; i++)
                    {
                        // Skipped meters keep the values stored before; indices beyond disabled or
                        // regReaders are not filtered by that array.
                        if (i < disabled.Length && disabled[i]) continue;
                        if (i < regReaders.Length && regReaders[i] == null) continue;
                        wmStartState[i] = dlg.WMStartState[i];
                        wmStartStateStr[i] = dlg.WMStartStateStr[i];
                        energyStartState[i] = dlg.EnergyStartState[i];
                        energyStartStateStr[i] = dlg.EnergyStartStateStr[i];
                    }
                }
                else if (modelessDlg is TestStartEndForm && currentOp == CurrentOp.EnterTestEndStates)
                {
                    // Only numeric end values are copied, with no text form of the end readings
                    // stored, and the same skip rules as the start readings apply.
                    var dlg = modelessDlg as TestStartEndForm;
                    for (int i = 0; i < dlg.WaterMetersCount; i++)
                    {
                        if (i < disabled.Length && disabled[i]) continue;
                        if (i < regReaders.Length && regReaders[i] == null) continue;
                        wmEndState[i] = dlg.WMEndState[i];
                        energyEndState[i] = dlg.EnergyEndState[i];
                    }
                }

                // Marking the result saved and dropping the form makes Completed true and keeps
                // later polls from copying again; Stop then has no form to close.
                resultSaved = true;
                modelessDlg = null;
            }

            // Every call after completion returns ModelessFormClosed.
            return Event.ModelessFormClosed;
        }

        /// <summary>
        /// Closes a form that is still open through the bridge and resets the operation so the
        /// next Show...Op call is accepted.
        /// </summary>
        public void Stop()
        {
            // A form is still held here only if Run has not copied its data, for example when the
            // operation is stopped before the operator finishes; its entries are not copied.
            if (modelessDlg is IHasCompleted)
            {
                Bridge.OnCloseModelessForm(this, null);
                modelessDlg = null;
            }
            // Resetting lets the next Show...Op pass its sequence check; resultSaved stays as is
            // until Start clears it.
            currentOp = CurrentOp.None;
        }

        #endregion
    }
}
