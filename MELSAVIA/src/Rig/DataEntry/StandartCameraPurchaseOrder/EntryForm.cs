/*
 * Drives one operator dialog at a time for a water-meter test cycle. A Show...Op method requires
 * the idle state None, records which dialog is wanted and its inputs, and returns this object as
 * the operation. Start then opens that modeless form on the main window's thread, and Run is
 * polled until the form reports completion. Run then copies serial numbers, end-state text or
 * start and end readings into the water meters and the per-meter arrays, and Stop closes any form
 * still held and returns to None. The per-meter arrays persist between operations, so start
 * readings captured by one operation feed the next dialog.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using Config.Entities;
using log4net;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder
{
    public class EntryForm : ComponentBase, IOperation, IDataEntryForCamera, IHasWMStatesForm, IHasCycleBeginForm, IHasCycleEndForm
    #region --- members etc ---
    {
        #region - members -

        #region -- static --

        private static readonly ILog log = LogManager.GetLogger(typeof(EntryForm));
        private const string DfltOcrWorkspaceFolder = @"C:\MELSAVIA\OCR\";
        private const string DfltOcrWorkspaceExt = ".vrws";
        /// <summary>
        /// Shared by every EntryForm instance and keyed by the resolved workspace path, so a
        /// workspace that loaded successfully is reused rather than loaded again.
        /// </summary>
        private static Dictionary<string, OcrVidi> ocrDictionary = new Dictionary<string, OcrVidi>();

        #endregion

        /// <summary>
        /// Null when the object is built with the parameterless constructor or with a config of
        /// another type; OcrWorkspace and OcrStream then return empty strings.
        /// </summary>
        private readonly EntryFormCfg entryFormCfg;
        /// <summary>
        /// Register readers passed in by the test operations and handed on to the test dialogs.
        /// </summary>
        private IRegReader[] regReaders;
        /// <summary>
        /// Image names supplied from outside through StartImages and EndImages and handed to the
        /// test dialogs as they stand.
        /// </summary>
        private string[] startImages;
        private string[] endImages;
        /// <summary>
        /// One flag per meter place, filled by Run from the serial-number form and passed to every
        /// test dialog; Initialize sizes it.
        /// </summary>
        private bool[] disabled;

        #region - WaterMeter states -

        /// <summary>
        /// Per-meter results copied by Run: end-state text from the cycle end form, plus numeric
        /// start and end readings and the start reading's text from the test dialogs. Initialize
        /// sizes these to Data.WMsCount, and they are not cleared between operations.
        /// </summary>
        private string[] wmCycleEndState;
        private double[] wmStartState;
        private double[] wmEndState;
        private string[] wmStartStateStr;

        #endregion

        /// <summary>
        /// The single open dialog, or null; Run drops it once its results are copied, and Stop
        /// closes it only if it is still held.
        /// </summary>
        private Form modelessDlg;
        private double refVolume; // see: ShowTestEndFormOp()
        private double errLimLo; // see: ShowTestEndFormOp()
        private double errLimHi; // see: ShowTestEndFormOp()
        /// <summary>
        /// Start clears it and Run sets it after the first copy, so further Run calls return
        /// ModelessFormClosed without copying again.
        /// </summary>
        private bool resultSaved; // result saved in this object group
        /// <summary>
        /// Meters that Run writes serial numbers, disabled flags, purchase orders and end states
        /// into; taken from the batch results at cycle beginning or from the caller at cycle end.
        /// </summary>
        private IList<WaterMeter> waterMeters;

        #region -- operation management --

        /// <summary>
        /// Selects which dialog the next Start opens and which results Run copies; None means idle
        /// and is the only state in which a new operation is accepted.
        /// </summary>
        public enum CurrentOp { None, ShowFormAtCycleBeginning, ShowFormAtCycleEnd, TestStartStates, TestEndStates, DeferredTestEval, TestBothStates }
        private CurrentOp currentOp;

        #endregion

        #endregion - members -

        #region - helpers -

        public override string ToString()
        {
            return string.Format("{0}({1})", this.ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// Workspace name or path from the procedure parameters; an empty value means GetOcr
        /// returns no reader.
        /// </summary>
        public string OcrWorkspace
        {
            get
            {
                if ((this.entryFormCfg == null) || (this.entryFormCfg.ProcParams == null)) return string.Empty;
                return this.entryFormCfg.ProcParams.OcrWorkspace;
            }
        }

        public string OcrStream
        {
            get
            {
                if ((this.entryFormCfg == null) || (this.entryFormCfg.ProcParams == null)) return string.Empty;
                return this.entryFormCfg.ProcParams.OcrStream;
            }
        }

        public string[] StartImages
        {
            get { return this.startImages; }
            set { this.startImages = value; }
        }

        public string[] EndImages
        {
            get { return this.endImages; }
            set { this.endImages = value; }
        }

        public bool SaveImages
        {
            get { return this.entryFormCfg.SaveImages; }
        }

        /// <summary>
        /// End-state text for a zero-based meter place; an index outside the array yields an empty
        /// string instead of throwing.
        /// </summary>
        public string WMCycleEndState(int wmNr)
        {
            if ((wmNr < 0) || (wmNr >= this.wmCycleEndState.Length))
                return string.Empty;

            return this.wmCycleEndState[wmNr];
        }

        /// <summary>
        /// Numeric start reading for a zero-based meter place; an out-of-range index yields 0 after
        /// logging instead of throwing.
        /// </summary>
        public double WMStartState(int wmNr)
        {
            bool b = ((wmNr >= 0) && (wmNr < this.wmStartState.Length));
            log.DebugFormat("WMEndState, wmNr:{0}, wmEndState real: {1}, wmEndState[wmNr]: {2} ", wmNr, b, b ? this.wmStartState[wmNr] : (double)0);
            if (!b) return default(double);
            return this.wmStartState[wmNr];
        }

        /// <summary>
        /// End-reading counterpart of WMStartState, with the same fallback to 0 for an out-of-range
        /// index.
        /// </summary>
        public double WMEndState(int wmNr)
        {
            bool b = ((wmNr >= 0) && (wmNr < this.wmEndState.Length));
            log.DebugFormat("WMEndState, wmNr:{0}, wmEndState real: {1}, wmEndState[wmNr]: {2} ", wmNr, b, b ? this.wmEndState[wmNr] : (double)0);
            if (!b) return default(double);
            return this.wmEndState[wmNr];
        }

        /// <summary>
        /// True when no dialog is held or the held dialog does not track completion; otherwise it
        /// mirrors the dialog's own flag.
        /// </summary>
        public bool Completed
        {
            get
            {
                if (!(this.modelessDlg is IHasCompleted)) return true;
                return (this.modelessDlg as IHasCompleted).Completed;
            }
        }

        /// <summary>
        /// Spaces in the test name become underscores: "Test 1" gives "Test_1-start.bmp".
        /// </summary>
        public string TestStartImgName(int wmNr0, string testName)
        {
            return string.Format(@"{0}-start.bmp", testName).Replace(' ', '_');
        }

        /// <summary>
        /// Same rule with an -end suffix: "Test 1" gives "Test_1-end.bmp".
        /// </summary>
        public string TestEndImgName(int wmNr0, string testName)
        {
            return string.Format(@"{0}-end.bmp", testName).Replace(' ', '_');
        }

        #endregion
        
        #region - life cycle -

        /// <summary>
        /// Used by Factory.DummyComponent; the config stays null.
        /// </summary>
        public EntryForm()
        {
        }

        /// <summary>
        /// The config is kept as EntryFormCfg; any other config type leaves entryFormCfg null.
        /// </summary>
        public EntryForm(IComponentCfg cfg)
            : base(cfg)
        {
            this.entryFormCfg = cfg as EntryFormCfg;
        }

        /// <summary>
        /// Must run before any operation or WM accessor, because it creates the per-meter arrays
        /// with one slot per meter place. Calling it again discards earlier readings and returns
        /// the state to None.
        /// </summary>
        public override void Initialize()
        {
            this.disabled = new bool[Data.WMsCount];
            this.wmStartState = new double[Data.WMsCount];
            this.wmStartStateStr = new string[Data.WMsCount];
            this.wmEndState = new double[Data.WMsCount];
            this.wmCycleEndState = new string[Data.WMsCount];
            this.currentOp = CurrentOp.None;
            log.FatalFormat("{0} initialized: {1}", this.Name, this);
        }
        #endregion

        #region - IDataEntry: Operations -

        /// <summary>
        /// Every Show...Op method throws unless Stop has ended the previous operation, and returns
        /// this object so that the caller runs it through Start, Run and Stop. Here the meters come
        /// from the current batch results.
        /// </summary>
        public IOperation ShowCycleBeginFormOp()
        {
            if (this.currentOp != CurrentOp.None) throw new System.Exception("Sequence error");
            this.currentOp = CurrentOp.ShowFormAtCycleBeginning;
            this.waterMeters = ProcessData.BatchRslts.Batch.WaterMeters;
            return this;
        }

        /// <summary>
        /// Cycle-end variant; the caller supplies the meters whose end states or late serial
        /// numbers are collected.
        /// </summary>
        public IOperation ShowCycleEndFormOp(IList<WaterMeter> waterMeters)
        {
            if (this.currentOp != CurrentOp.None) throw new System.Exception("Sequence error");
            this.currentOp = CurrentOp.ShowFormAtCycleEnd;
            this.waterMeters = waterMeters;
            return this;
        }

        /// <summary>
        /// Collects start readings; Run stores them in wmStartState and wmStartStateStr, where
        /// later end-state or both-state dialogs receive them.
        /// </summary>
        public IOperation ShowTestStartFormOp(IRegReader[] regReaders)
        {
            if (this.currentOp != CurrentOp.None) throw new System.Exception("Sequence error");
            this.currentOp = CurrentOp.TestStartStates;
            this.regReaders = regReaders;
            return this;
        }

        public IOperation ShowAdvancedTestStartFormOp(IRegReader[] regReaders, IList<WaterMeter> waterMeters, bool isCondOp)
        {
            return null;
        }

        /// <summary>
        /// Collects start and end readings in one dialog; the reference volume and error limits are
        /// stored for OpenTestBothStatesDlg.
        /// </summary>
        public IOperation ShowTestCollectFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi)
        {
            if (this.currentOp != CurrentOp.None) throw new System.Exception("Sequence error");
            this.currentOp = CurrentOp.TestBothStates;
            this.regReaders = regReaders;
            this.refVolume = volumeRef;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;
            return this;
        }

        /// <summary>
        /// Collects end readings; the dialog also receives the stored start readings together with
        /// the reference volume and error limits.
        /// </summary>
        public IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi)
        {
            if (this.currentOp != CurrentOp.None) throw new System.Exception("Sequence error");
            this.currentOp = CurrentOp.TestEndStates;
            this.regReaders = regReaders;
            this.refVolume = refVolume;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;
            return this;
        }

        /// <summary>
        /// Evaluates from the start and end images without passing stored start readings; Run
        /// copies back whatever start and end readings the dialog produced.
        /// </summary>
        public IOperation ShowDeferredTestEvalFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi)
        {
            if (this.currentOp != CurrentOp.None) throw new System.Exception("Sequence error");
            this.currentOp = CurrentOp.DeferredTestEval;
            this.regReaders = regReaders;
            this.refVolume = refVolume;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;
            return this;
        }

        /// <summary>
        /// Signature used with Control.Invoke, which passes this object as the only argument.
        /// </summary>
        private delegate void EntryFormDlgt(EntryForm myRef);

        /// <summary>
        /// Creates the serial-number form on the UI thread; HideOrder decides whether the purchase
        /// order field is offered.
        /// </summary>
        private void OpenBeginningDlg(EntryForm myRef)
        {
            myRef.modelessDlg = new CycleBeginningForm(Data.WMsCount, entryFormCfg.HideOrder);
            this.modelessDlg.Show();
        }

        /// <summary>
        /// The end-state form is sized by the meter places and by Data.LineSize.
        /// </summary>
        private void OpenEndDlg(EntryForm myRef)
        {
            myRef.modelessDlg = new CycleEndForm(Data.WMsCount, Data.LineSize);
            this.modelessDlg.Show();
        }

        /// <summary>
        /// Loads or reuses the OCR reader first; a load failure yields a null reader plus a message
        /// that the form receives.
        /// </summary>
        private void OpenTestStartStatesDlg(EntryForm myRef)
        {
            log.Debug(string.Format("-- OpenTestStartStatesDlg --"));
            string ocrMessage;
            OcrVidi ocrVidi = this.GetOcr(myRef.OcrWorkspace, out ocrMessage);
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, ocrVidi, ocrMessage, myRef.OcrStream, startImages, disabled);
            this.modelessDlg.Show();
        }

        /// <summary>
        /// Passes the start readings and their text as they stand in the arrays, so the form sees
        /// whatever the last start-state or test operation left there (zeros and nulls right after
        /// Initialize).
        /// </summary>
        private void OpenTestEndStatesDlg(EntryForm myRef)
        {
            log.Debug(string.Format("-- OpenTestEndStatesDlg --"));
            string ocrMessage;
            OcrVidi ocrVidi = this.GetOcr(myRef.OcrWorkspace, out ocrMessage);
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, ocrVidi, ocrMessage, myRef.OcrStream,
                startImages, wmStartState, wmStartStateStr, endImages, disabled, refVolume, errLimLo, errLimHi);
            this.modelessDlg.Show();
        }

        private void OpenTestBothStatesDlg(EntryForm myRef)
        {
            log.Debug(string.Format("-- OpenTestBothStatesDlg --"));
            string ocrMessage;
            OcrVidi ocrVidi = this.GetOcr(myRef.OcrWorkspace, out ocrMessage);
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, ocrVidi, ocrMessage, myRef.OcrStream,
                startImages, wmStartState, wmStartStateStr, endImages, disabled, refVolume, errLimLo, errLimHi, true); // last bool: bothOperationMode
            this.modelessDlg.Show();
        }

        /// <summary>
        /// Receives both image sets but no stored start readings.
        /// </summary>
        private void OpenDeferredTestEvalDlg(EntryForm myRef)
        {
            string ocrMessage;
            OcrVidi ocrVidi = this.GetOcr(myRef.OcrWorkspace, out ocrMessage);
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, ocrVidi, ocrMessage, myRef.OcrStream,
                startImages, endImages, disabled, refVolume, errLimLo, errLimHi);
            this.modelessDlg.Show();
        }

        /// <summary>
        /// Resolves the workspace to a full file name, then either reuses a cached reader for that
        /// exact string or constructs and caches a new one. Empty input returns null with an empty
        /// message. A failed load logs the exception, sets the message for the dialog and returns
        /// null without caching, so the next call tries again.
        /// </summary>
        private OcrVidi GetOcr(string ocrWorkspace, out string message)
        {
            OcrVidi ocrVidi;
            message = string.Empty;
            if (string.IsNullOrEmpty(ocrWorkspace)) return null;
            string fullname = new System.Func<string>(() =>
            {
                // Any path separator means the name is taken as a path, and forward slashes become
                // backslashes. A bare name such as "meters" resolves to C:\MELSAVIA\OCR\meters.
                if (ocrWorkspace.Contains("\\") || ocrWorkspace.Contains("/"))
                    return ocrWorkspace.Replace('/', '\\');
                return System.IO.Path.Combine(DfltOcrWorkspaceFolder, ocrWorkspace);
            })();
            // A name without any dot gets the default extension, so "meters" becomes
            // C:\MELSAVIA\OCR\meters.vrws; a dot anywhere, even in a folder name, suppresses the
            // extension.
            if (!fullname.Contains(".")) fullname = fullname + DfltOcrWorkspaceExt;

            // The key is the exact resolved string compared case-sensitively, so two spellings of
            // one file load separate readers.
            if (ocrDictionary.TryGetValue(fullname, out ocrVidi))
            {
                log.InfoFormat("existing OcrVidi({0}) was retrieved from dictionary", fullname);
                return ocrVidi;
            }
            try
            {
                ocrVidi = new OcrVidi(fullname);
                ocrDictionary.Add(fullname, ocrVidi);
                log.WarnFormat("new OcrVidi({0}) was added to dictionary", fullname);
                return ocrVidi;
            }
            catch (System.Exception e)
            {
                if (e.InnerException != null)
                    log.ErrorFormat("new OcrVidi({0}) thrown {1}: {2} / {3}", fullname, e.GetType().ToString(), e.Message, e.InnerException.Message);
                else
                    log.ErrorFormat("new OcrVidi({0}) thrown {1}: {2}", fullname, e.GetType().ToString(), e.Message);
                log.ErrorFormat("Stack trace:\r\n{0}", e.StackTrace);
                message = string.Format("Cannot load OCR workspace:\r\n{0}\r\nOCR workspace file is {1}", e.Message, fullname);
            }
            return null;
        }

        #endregion

        #region - IOperation: implementaion -

        /// <summary>
        /// Clears resultSaved so that Run copies again, then opens the dialog for the pending
        /// operation through Control.Invoke, which blocks until the form is created and shown on
        /// the main window's thread. At cycle beginning nothing opens when serial numbers are
        /// entered at the end. At cycle end the serial-number form takes precedence over the
        /// end-state form, which opens only if configured.
        /// </summary>
        public void Start()
        {
            this.resultSaved = false;
            switch (this.currentOp)
            {
                case CurrentOp.ShowFormAtCycleBeginning:
                    if (!this.entryFormCfg.EnterSerialNrsAtTheEnd)
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), this);
                    break;
                case CurrentOp.ShowFormAtCycleEnd:
                    if (this.entryFormCfg.EnterSerialNrsAtTheEnd)
                    {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), this);
                    }
                    else if (this.entryFormCfg.ShowCycleEndForm)
                    {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenEndDlg), this);
                    }
                    break;
                case CurrentOp.TestStartStates:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestStartStatesDlg), this);
                    break;
                case CurrentOp.TestEndStates:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestEndStatesDlg), this);
                    break;
                case CurrentOp.TestBothStates:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestBothStatesDlg), this);
                    break;
                case CurrentOp.DeferredTestEval:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenDeferredTestEvalDlg), this);
                    break;
                // None opens nothing; Run then returns ModelessFormClosed at once.
                default:
                    break;
            }
        }

        /// <summary>
        /// Polled by the sequence: returns ModelessFormIsOpen while the dialog tracks completion
        /// and is not done. Otherwise it copies the results once, drops the dialog, and returns
        /// ModelessFormClosed on this call and on every later call until Start.
        /// </summary>
        public Event Run()
        {
            if ((this.modelessDlg is IHasCompleted) // for CycleEndAccess form is not completed
            && !(this.modelessDlg as IHasCompleted).Completed) return Event.ModelessFormIsOpen;

            if (!this.resultSaved)
            {
                // Matches the cases in which Start opened the serial-number form: at cycle
                // beginning, or at cycle end when serial numbers are entered at the end.
                if ((!this.entryFormCfg.EnterSerialNrsAtTheEnd && (this.currentOp == CurrentOp.ShowFormAtCycleBeginning))
                    || (this.entryFormCfg.EnterSerialNrsAtTheEnd && (this.currentOp == CurrentOp.ShowFormAtCycleEnd)))
                {
                    CycleBeginningForm cbf = this.modelessDlg as CycleBeginningForm;
                    if (cbf != null)
                    {
                        // Copies only as many places as both the form and the meter list have, so
                        // a form with 10 places and 6 meters fills indices 0 to 5; null meter
                        // slots are skipped.
                        for (int i = 0; i < System.Math.Min(cbf.WaterMetersCount, waterMeters.Count); ++i)
                        {
                            if (waterMeters[i] != null)
                            {
                                // The disabled flag is also kept locally so that later test
                                // dialogs receive it.
                                waterMeters[i].Disabled = this.disabled[i] = cbf.Disabled[i];
                                waterMeters[i].SerialNr = cbf.SNText[i];
                                // When the order field is hidden or no order was entered, meters
                                // keep their existing purchase order.
                                if (!this.entryFormCfg.HideOrder && (cbf.PurchaseOrder != null))
                                    waterMeters[i].PurchaseOrder = cbf.PurchaseOrder;
                            }
                        }
                    }
                }
                else if (this.currentOp == CurrentOp.ShowFormAtCycleEnd)
                {
                    if (this.modelessDlg is CycleEndForm)
                    {
                        CycleEndForm cef = this.modelessDlg as CycleEndForm;
                        // Limited to the smaller of the meter count and the form's places, as
                        // above.
                        int n = waterMeters.Count;
                        if ((cef != null) && (n > cef.WaterMetersCount)) n = cef.WaterMetersCount;
                        for (int i = 0; i < n; ++i)
                        {
                            if (waterMeters[i] != null)
                            {
                                // The text is written to the meter and also kept for
                                // WMCycleEndState.
                                this.wmCycleEndState[i] = waterMeters[i].EndState = (cef != null ? cef.EndStateText[i] : string.Empty);
                            }
                        }
                    }
                }
                else if ((this.modelessDlg is TestStartEndForm) && (currentOp == CurrentOp.TestStartStates))
                {
                    TestStartEndForm tsf = this.modelessDlg as TestStartEndForm;
                    if (tsf != null)
                    {
                        // Only start readings are taken here; end readings stay as they were.
                        for (int i = 0; i < tsf.WaterMetersCount; ++i)
                        {
                            this.wmStartState[i] = tsf.WMStartState[i];
                            this.wmStartStateStr[i] = tsf.WMStartStateStr[i];
                        }
                    }
                }
                else if ((this.modelessDlg is TestStartEndForm) && (currentOp == CurrentOp.TestEndStates))
                {
                    TestStartEndForm tsf = this.modelessDlg as TestStartEndForm;
                    if (tsf != null)
                    {
                        for (int i = 0; i < tsf.WaterMetersCount; ++i)
                        {
                            this.wmStartState[i] = tsf.WMStartState[i];
                            this.wmStartStateStr[i] = tsf.WMStartStateStr[i];
                            this.wmEndState[i] = tsf.WMEndState[i];
                        }
                    }
                }
                else if ((this.modelessDlg is TestStartEndForm) && (currentOp == CurrentOp.TestBothStates))
                {
                    TestStartEndForm tsf = this.modelessDlg as TestStartEndForm;
                    if (tsf != null)
                    {
                        for (int i = 0; i < tsf.WaterMetersCount; ++i)
                        {
                            this.wmStartState[i] = tsf.WMStartState[i];
                            this.wmStartStateStr[i] = tsf.WMStartStateStr[i];
                            this.wmEndState[i] = tsf.WMEndState[i];
                        }
                    }
                }
                else if ((this.modelessDlg is TestStartEndForm) && (currentOp == CurrentOp.DeferredTestEval))
                {
                    TestStartEndForm tsf = this.modelessDlg as TestStartEndForm;
                    if (tsf != null)
                    {
                        for (int i = 0; i < tsf.WaterMetersCount; ++i)
                        {
                            this.wmStartState[i] = tsf.WMStartState[i];
                            this.wmStartStateStr[i] = tsf.WMStartStateStr[i];
                            this.wmEndState[i] = tsf.WMEndState[i];
                        }
                    }
                }
                // Marking the result saved and dropping the dialog stops later Run calls from
                // copying again and makes Completed true.
                this.resultSaved = true;
                this.modelessDlg = null;
            }
            return Event.ModelessFormClosed;
        }

        /// <summary>
        /// A dialog still held here was not taken over by Run, so it is handed to
        /// Bridge.OnCloseModelessForm and released. In every case the state returns to None so that
        /// the next Show...Op is accepted.
        /// </summary>
        public void Stop()
        {
            if (this.modelessDlg is IHasCompleted)
            {
                Bridge.OnCloseModelessForm(this, null);
                this.modelessDlg = null;
            }
            this.currentOp = CurrentOp.None;
        }

        #endregion
    }
    #endregion
}
