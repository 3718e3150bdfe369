/*
 * Runs the operator data-entry dialogs for a rig's water meters as a sequenced operation. A
 * Show...Op method checks that no step is pending, records the step kind and its inputs, and
 * returns this object. Start then opens the matching modeless form on the main window's thread.
 * Run is polled and reports ModelessFormIsOpen until the form says it is done, then copies serial
 * numbers, disabled flags or readings out of it once. Stop closes any open form and clears the
 * step so the next Show...Op is accepted, while loaded OCR engines are shared by all instances
 * through a static cache.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Remoting;
using MELSAVIA.Rig.DataEntry;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using Config.Entities;
using Results.Entities;
using MELSAVIA.UiBridge;
using Common;

namespace MELSAVIA.Rig.DataEntry.StandardCamera
{
    public class EntryForm : ComponentBase, IOperation, IDataEntryForCamera, IHasWMStatesForm, IHasCycleBeginForm, IHasCycleEndForm
    {
        /// <summary>
        /// GetOcr puts plain workspace names from the config under this folder and adds this
        /// extension when the name has none.
        /// </summary>
        const string DfltOcrWorkspaceFolder = @"C:\MELSAVIA\OCR\";
        const string DfltOcrWorkspaceExt = ".vrws";

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// Signature of the Open...Dlg methods, so Start can pass them to the main window's Invoke
        /// and create the forms on the UI thread.
        /// </summary>
        private delegate void EntryFormDlgt(EntryForm myRef);

        private readonly EntryFormCfg entryFormCfg;

        /// <summary>
        /// Register readers handed over by the test start, end and deferred ops and passed
        /// unchanged to TestStartEndForm.
        /// </summary>
        private IRegReader[] regReaders;
        private string[] startImages;
        private string[] endImages;
        /// <summary>
        /// Per-meter disabled flags, filled by Run from the serial-number form and passed to every
        /// later test dialog; like the arrays below, Initialize sizes it to Data.WMsCount.
        /// </summary>
        private bool [] disabled;
        private string[] wmCycleEndState;
        /// <summary>
        /// Readings copied out of the test dialog by Run; the start states and their texts from the
        /// start step are fed into the end-step dialog, and callers read them through WMStartState
        /// and WMEndState.
        /// </summary>
        private double[] wmStartState;
        private double[] wmEndState;
        private string[] wmStartStateStr;
        /// <summary>
        /// The form opened by Start; Run sets it back to null once its results are taken, and Stop
        /// does so after closing it.
        /// </summary>
        private System.Windows.Forms.Form modelessDlg;

        /// <summary>
        /// Reference volume and error limits given by the end and deferred steps and passed
        /// straight to the test dialog.
        /// </summary>
        private double refVolume;
        private double errLimLo;
        private double errLimHi;
        
        /// <summary>
        /// Makes Run copy results only once per Start: Start sets it false and the first completed
        /// Run sets it true.
        /// </summary>
        private bool resultSaved;
        private IList<WaterMeter> waterMeters;

        public enum CurrentOp { None,
                                ShowFormAtCycleBeginning, ShowFormAtCycleEnd,
                                TestStartStates, TestEndStates, DeferredTestEval};
        /// <summary>
        /// Step chosen by the last Show...Op; each Show...Op throws unless it is None, and only
        /// Initialize and Stop reset it.
        /// </summary>
        private CurrentOp currentOp;


        #region Config properties
        public string OcrWorkspace
        {
            get
            {
                // Empty when either config level is missing, and GetOcr returns no engine for an
                // empty workspace.
                return entryFormCfg == null || entryFormCfg.ProcParams == null
                           ? string.Empty
                           : entryFormCfg.ProcParams.OcrWorkspace;
            }
        }

        public string OcrStream
        {
            get
            {
                return entryFormCfg == null || entryFormCfg.ProcParams == null
                           ? string.Empty
                           : entryFormCfg.ProcParams.OcrStream;
            }
        }

        /// <summary>
        /// Static, so an OCR workspace loaded once is reused by all EntryForm instances, keyed by
        /// the resolved file path.
        /// </summary>
        private static Dictionary<string, OcrVidi> ocrDictionary = new Dictionary<string, OcrVidi>(); 

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof (EntryForm));
        #endregion

        #region IDataEntryForCamera properties
        public string[] StartImages 
        { 
            get { return startImages; }
            set 
            { 
                // In OCR debug mode the given paths are ignored and twenty fixed test image paths,
                // cycling through five files, are used instead.
                if (entryFormCfg.DebugLevel == DebugMode.OcrDebug)
                {
                    startImages = new string[] {@"C:\MELSAVIA\Images\Test\Image1.jpg", @"C:\MELSAVIA\Images\Test\Image2.jpg", @"C:\MELSAVIA\Images\Test\Image3.jpg", @"C:\MELSAVIA\Images\Test\Image4.jpg",
                      @"C:\MELSAVIA\Images\Test\Image5.jpg", @"C:\MELSAVIA\Images\Test\Image1.jpg", @"C:\MELSAVIA\Images\Test\Image2.jpg", @"C:\MELSAVIA\Images\Test\Image3.jpg",
                      @"C:\MELSAVIA\Images\Test\Image4.jpg", @"C:\MELSAVIA\Images\Test\Image5.jpg", @"C:\MELSAVIA\Images\Test\Image1.jpg", @"C:\MELSAVIA\Images\Test\Image2.jpg",
                      @"C:\MELSAVIA\Images\Test\Image3.jpg", @"C:\MELSAVIA\Images\Test\Image4.jpg", @"C:\MELSAVIA\Images\Test\Image5.jpg", @"C:\MELSAVIA\Images\Test\Image1.jpg",
                      @"C:\MELSAVIA\Images\Test\Image2.jpg", @"C:\MELSAVIA\Images\Test\Image3.jpg", @"C:\MELSAVIA\Images\Test\Image4.jpg", @"C:\MELSAVIA\Images\Test\Image5.jpg"};
                }
                else
                    startImages = value;
            }
        }

        public string[] EndImages
        {
            get { return endImages; }
            set { endImages = value; }
        }

        public bool SaveImages
        {
            get { return entryFormCfg.SaveImages; }
        }

        /// <summary>
        /// Text end reading entered on the cycle-end form for the zero-based meter wmNr, or an
        /// empty string for an index out of range; it needs Initialize to have run.
        /// </summary>
        public string WMCycleEndState(int wmNr)
        {
            if (wmNr < 0 || wmNr >= wmCycleEndState.Length)
                return string.Empty;

            return wmCycleEndState[wmNr];
        }

        public double WMStartState(int wmNr)
        {
            // A meter number out of range gives 0 instead of throwing, and the lookup is logged at
            // debug level either way.
            bool wmStartState_real = wmNr >= 0 && wmNr < wmStartState.Length;
            log.DebugFormat("WMEndState, wmNr:{0}, wmEndState real: {1}, wmEndState[wmNr]: {2} ",
                            wmNr, wmStartState_real, wmStartState_real ? wmStartState[wmNr] : 0d);
            if (!wmStartState_real)
                return 0d;
            return wmStartState[wmNr];
        }

        public double WMEndState(int wmNr)
        {
            bool wmEndState_real = wmNr >= 0 && wmNr < wmEndState.Length;
            log.DebugFormat("WMEndState, wmNr:{0}, wmEndState real: {1}, wmEndState[wmNr]: {2} ",
                            wmNr, wmEndState_real, wmEndState_real ? wmEndState[wmNr] : 0d);
            if (!wmEndState_real)
                return 0d;

            return wmEndState[wmNr];
        }

        public bool Completed
        {
            // True when no form that can report completion is open, so a step that opened no
            // dialog counts as done at once.
            get { return !(modelessDlg is IHasCompleted) || (modelessDlg as IHasCompleted).Completed; }
        }
        #endregion

        #region IDataEntryForCamera methods
        public string TestStartImgName(int wmNr0, string testName)
        {
            // The name depends only on testName: for test "T1" any valid meter index gives
            // "T1-start.bmp", while a null meter list or a bad index gives an empty string.
            if (waterMeters == null || wmNr0 < 0 || wmNr0 >= waterMeters.Count)
                return string.Empty;
            return string.Format("{0}-start.bmp", testName);
        }

        public string TestEndImgName(int wmNr0, string testName)
        {
            if (waterMeters == null || wmNr0 < 0 || wmNr0 >= waterMeters.Count)
                return string.Empty;
            return string.Format("{0}-end.bmp", testName);
        }
        #endregion

        #region Constructors
        public EntryForm()
        {
            
        }

        /// <summary>
        /// Keeps the config as EntryFormCfg; a config of another type leaves entryFormCfg null.
        /// </summary>
        public EntryForm(IComponentCfg cfg) : base(cfg)
        {
            entryFormCfg = cfg as EntryFormCfg;
        }
        #endregion

        #region IComponent methods
        public override void Initialize()
        {
            // The per-meter arrays are sized to the rig's meter count only here, so the accessors
            // and Run rely on Initialize having been called first.
            disabled = new bool[Data.WMsCount];
            wmStartState = new double[Data.WMsCount];
            wmStartStateStr = new string[Data.WMsCount];
            wmEndState = new double[Data.WMsCount];
            wmCycleEndState = new string[Data.WMsCount];
            currentOp = CurrentOp.None;
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }
        #endregion

        #region IDataEntry methods
        public IOperation ShowCycleBeginFormOp()
        {
            // Every Show...Op guards the same way: a step still pending means Stop was not called
            // after the previous one.
            if (currentOp != CurrentOp.None)
                throw new Exception("Sequence error");
            currentOp = CurrentOp.ShowFormAtCycleBeginning;

            // The cycle-beginning step takes its meters from the current batch results, not from
            // the caller.
            waterMeters = ProcessData.BatchRslts.Batch.WaterMeters;         
            return this;
        }

        public IOperation ShowCycleEndFormOp(IList<WaterMeter> waterMeters)
        {
            if (currentOp != CurrentOp.None)
                throw new Exception("Sequence error");
            currentOp = CurrentOp.ShowFormAtCycleEnd;

            this.waterMeters = waterMeters;
            return this;
        }

        public IOperation ShowTestStartFormOp(IRegReader[] regReaders)
        {
            if (currentOp != CurrentOp.None)
                throw new Exception("Sequence error");
            currentOp = CurrentOp.TestStartStates;

            this.regReaders = regReaders;
            return this;
        }

        public IOperation ShowAdvancedTestStartFormOp(IRegReader[] regReaders, IList<WaterMeter> waterMeters, bool isCondOp)
        {
            return null;
        }

        public IOperation ShowTestCollectFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi)
        {
            return null;
        }

        public IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi)
        {
            if (currentOp != CurrentOp.None)
                throw new Exception("Sequence error");
            currentOp = CurrentOp.TestEndStates;

            this.regReaders = regReaders;
            this.refVolume = refVolume;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;
            return this;
        }

        public IOperation ShowDeferredTestEvalFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi)
        {
            if (currentOp != CurrentOp.None)
                throw new Exception("Sequence error");
            currentOp = CurrentOp.DeferredTestEval;

            this.regReaders = regReaders;
            this.refVolume = refVolume;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;
            return this;
        }

        /// <summary>
        /// Called on the UI thread through Invoke from Start; the form gets the meter count and
        /// whether to hide the order field.
        /// </summary>
        private void OpenBeginningDlg(EntryForm myRef)
        {
            myRef.modelessDlg = new CycleBeginningForm(Data.WMsCount, entryFormCfg.HideOrder);
            modelessDlg.Show();
        }

        private void OpenEndDlg(EntryForm myRef)
        {
            myRef.modelessDlg = new CycleEndForm(Data.WMsCount, Data.LineSize);
            modelessDlg.Show();
        }

        private void OpenTestStartStatesDlg(EntryForm myRef)
        {
            log.Debug("-- OpenTestStartStatesDlg --");
            string message;
            OcrVidi ocr = GetOcr(myRef.OcrWorkspace, out message);
            // An OCR load that failed, or an empty workspace, passes a null engine, and any load
            // error text reaches the form as message.
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders,
                                                     ocr, message, 
                                                     myRef.OcrStream,
                                                     startImages, disabled);
            modelessDlg.Show();
        }

        private void OpenTestEndStatesDlg(EntryForm myRef)
        {
            log.Debug("-- OpenTestEndStatesDlg --");
            string message;
            OcrVidi ocr = GetOcr(myRef.OcrWorkspace, out message);
            // The end-step dialog also gets the start states and texts that Run captured after the
            // start step, plus the reference volume and error limits.
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders,
                                                     ocr, message, 
                                                     myRef.OcrStream,
                                                     startImages, 
                                                     wmStartState, wmStartStateStr, endImages, 
                                                     disabled,
                                                     refVolume, errLimLo, errLimHi);
            modelessDlg.Show();
        }

        private void OpenDeferredTestEvalDlg(EntryForm myRef)
        {
            string message;
            OcrVidi ocr = GetOcr(myRef.OcrWorkspace, out message);
            // Unlike the end-step dialog it gets no start states, only both image sets with the
            // volume and limits.
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders,
                                                     ocr, message, 
                                                     myRef.OcrStream,
                                                     startImages, endImages, 
                                                     disabled,
                                                     refVolume, errLimLo, errLimHi);
            modelessDlg.Show();
        }

        /// <summary>
        /// Resolves the configured workspace to a file path and returns either the cached engine
        /// for that path or a newly loaded one. A failed load is logged and not cached, so the next
        /// call tries again, and it returns null with a message for the dialog. An empty workspace
        /// returns null with an empty message.
        /// </summary>
        private OcrVidi GetOcr(string ocrWorkspace, out string message)
        {
            message = string.Empty;
            if (string.IsNullOrEmpty(ocrWorkspace))
                return null;

            // A name with any slash is taken as a path, with '/' turned into '\'. A plain name
            // goes under the default folder, so "meter" becomes C:\MELSAVIA\OCR\meter.vrws.
            string workspacePath = ocrWorkspace.Contains(@"\") || ocrWorkspace.Contains(@"/")
                                   ? ocrWorkspace.Replace('/', '\\')      // provide rooted path as is any
                                   : System.IO.Path.Combine(DfltOcrWorkspaceFolder, ocrWorkspace);
            // Any dot in the path counts as an extension, so "meter" becomes "meter.vrws" while
            // "meter.v2" is left as it is.
            if (!workspacePath.Contains("."))
                workspacePath += DfltOcrWorkspaceExt;   // add exentsion if is missing

            OcrVidi ocr;
            if (ocrDictionary.TryGetValue(workspacePath, out ocr))
            {
                log.InfoFormat("existing OcrVidi({0}) was retrieved from dictionary", workspacePath);
                return ocr;
            }

            try
            {
                ocr = new OcrVidi(workspacePath);
                // Add runs only after the constructor succeeds, so the dictionary never holds a
                // failed load.
                ocrDictionary.Add(workspacePath, ocr);
                log.WarnFormat("new OcrVidi({0}) was added to dictionary", workspacePath);
                return ocr;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    log.ErrorFormat("new OcrVidi({0}) thrown {1}: {2} / {3}",
                                    workspacePath,
                                    e.GetType().ToString(), e.Message, e.InnerException.Message);
                else
                    log.ErrorFormat("new OcrVidi({0}) thrown {1}: {2}",
                                    workspacePath,
                                    e.GetType().ToString(), e.Message);
                log.ErrorFormat("Stack trace:\r\n{0}", e.StackTrace);
                message = string.Format("Cannot load OCR workspace:\r\n{0}\r\nOCR workspace file is {1}", e.Message, workspacePath);
                return null;    
            }
        }

        public void Start()
        {
            // Clearing this lets the next Run copy this step's results.
            resultSaved = false;

            switch (currentOp)
            {
                case CurrentOp.ShowFormAtCycleBeginning:
                    // Serial numbers are taken either at the cycle beginning or, with
                    // EnterSerialNrsAtTheEnd, at the cycle end; when this step opens no form, the
                    // next Run finds no dialog and finishes at once without copying anything.
                    if (entryFormCfg.EnterSerialNrsAtTheEnd == false)
                         Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), this);

                    break;
                case CurrentOp.ShowFormAtCycleEnd:
                    // At cycle end the serial-number form comes first; the end-state form opens
                    // only when serial numbers were entered at the beginning and ShowCycleEndForm
                    // is set.
                    if (entryFormCfg.EnterSerialNrsAtTheEnd == true)
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), this);
                    else if (entryFormCfg.ShowCycleEndForm == true)
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenEndDlg), this);

                    break;
                case CurrentOp.TestStartStates:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestStartStatesDlg), this);
                    break;
                case CurrentOp.TestEndStates:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestEndStatesDlg), this);
                    break;
                case CurrentOp.DeferredTestEval:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenDeferredTestEvalDlg), this);
                    break;
            }
        }

        /// <summary>
        /// Polled after Start. While the dialog is open it returns ModelessFormIsOpen; after that
        /// it copies the form's data once into the meters and this object's arrays, and it returns
        /// ModelessFormClosed on that call and every later one.
        /// </summary>
        public Event Run()
        {
            if (modelessDlg is IHasCompleted && !(modelessDlg as IHasCompleted).Completed)
                return Event.ModelessFormIsOpen;
            else if (!resultSaved)
            {
                // Same condition Start uses to open the serial-number form, so its results are
                // read only in the step that showed it.
                if ((entryFormCfg.EnterSerialNrsAtTheEnd == false && currentOp == CurrentOp.ShowFormAtCycleBeginning) ||
                    (entryFormCfg.EnterSerialNrsAtTheEnd == true && currentOp == CurrentOp.ShowFormAtCycleEnd)) 
                {
                    CycleBeginningForm cbForm = modelessDlg as CycleBeginningForm;
                    if (cbForm != null)
                    {
                        // Only as many meters as both the form and the list hold are updated, and
                        // null entries are skipped; the disabled flag goes both onto the meter and
                        // into disabled for the later test dialogs.
                        for (int i = 0; i < Math.Min(cbForm.WaterMetersCount, waterMeters.Count); i++)
                        {
                            if (waterMeters[i] != null)
                                waterMeters[i].Disabled = disabled[i] = cbForm.Disabled[i];
                            if (waterMeters[i] != null)
                                waterMeters[i].SerialNr = cbForm.SNText[i];
                            // The purchase order is one value for the whole form, copied to every
                            // meter unless the order field is hidden.
                            if (entryFormCfg.HideOrder == false && cbForm.PurchaseOrder != null && waterMeters[i] != null)
                                waterMeters[i].PurchaseOrder = cbForm.PurchaseOrder;
                        }
                    }
                }
                else if (currentOp == CurrentOp.ShowFormAtCycleEnd)
                {
                    if (modelessDlg is CycleEndForm)
                    {
                        CycleEndForm cEndForm = modelessDlg as CycleEndForm;
                        // Capped at the form's meter count: with 12 meters in the list and a form
                        // for 10, only the first 10 get end states.
                        int cnt = waterMeters.Count;
                        if (cEndForm != null && cnt > cEndForm.WaterMetersCount)
                            cnt = cEndForm.WaterMetersCount;
                        for (int i = 0; i < cnt; i++)
                        {
                            // The text is stored both on the meter and in wmCycleEndState, which
                            // WMCycleEndState returns.
                            if (waterMeters[i] != null)
                                wmCycleEndState[i] = waterMeters[i].EndState = cEndForm != null ? cEndForm.EndStateText[i] : string.Empty;
                        }
                    }
                }
                else if (modelessDlg is TestStartEndForm && currentOp == CurrentOp.TestStartStates)
                {
                    TestStartEndForm testForm = modelessDlg as TestStartEndForm;
                    if (testForm != null)
                    {
                        for (int i = 0; i < testForm.WaterMetersCount; i++)
                        {
                            // The start step keeps both the numeric reading and its text; both are
                            // handed to the end-step dialog later.
                            wmStartState[i] = testForm.WMStartState[i];
                            wmStartStateStr[i] = testForm.WMStartStateStr[i];
                        }
                    }
                }
                else if (modelessDlg is TestStartEndForm && currentOp == CurrentOp.TestEndStates)
                {
                    TestStartEndForm testForm = modelessDlg as TestStartEndForm;
                    if (testForm != null)
                    {
                        for (int i = 0; i < testForm.WaterMetersCount; i++)
                        {
                            wmStartState[i] = testForm.WMStartState[i];
                            wmStartStateStr[i] = testForm.WMStartStateStr[i];
                            wmEndState[i] = testForm.WMEndState[i];
                        }
                    }
                }
                else if (modelessDlg is TestStartEndForm && currentOp == CurrentOp.DeferredTestEval)
                {
                    TestStartEndForm testForm = modelessDlg as TestStartEndForm;
                    if (testForm != null)
                    {
                        for (int i = 0; i < testForm.WaterMetersCount; i++)
                        {
                            wmStartState[i] = testForm.WMStartState[i];
                            wmStartStateStr[i] = testForm.WMStartStateStr[i];
                            wmEndState[i] = testForm.WMEndState[i];
                        }
                    }
                }
                
                // The results count as saved and the form is dropped even when no branch matched,
                // so a step without a form completes on the first Run.
                resultSaved = true;                
                modelessDlg = null;
            }
            return Event.ModelessFormClosed;
        }

        /// <summary>
        /// Closes a dialog that is still open through the UI bridge and resets the step; this must
        /// happen before the next Show...Op is accepted.
        /// </summary>
        public void Stop()
        {
            if (modelessDlg is IHasCompleted)
            {
                Bridge.OnCloseModelessForm(this, null);
                modelessDlg = null;
            }
            currentOp = CurrentOp.None;
        }
        #endregion
    }
}
