/*
 * Drives the operator data-entry forms of a test rig cycle. A sequence step calls one of the
 * Show…FormOp methods to record which form is wanted and which meters and readers it concerns,
 * then calls Start, then polls Run, then calls Stop. Start opens the matching modeless form on the
 * main window's thread, built from the item and column layout in EntryFormCfg; the test forms also
 * get an OcrVidi loaded from the configured workspace and cached per path. Run reports the form as
 * open until it is completed, then copies start or end meter readings from the form into arrays
 * sized in Initialize, which the WM…State accessors expose. Stop closes any form still held and
 * frees the component for the next Show…FormOp call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
// The configured item contents are the data-entry contents (Ct).
using DEItemContent = MELSAVIA.Rig.DataEntry.Ct;

namespace MELSAVIA.Rig.DataEntry.Uni {
    public class EntryFormNoStartEnd : ComponentBase, IOperation, IDataEntry, IHasCycleBeginForm, IHasCycleEndForm {
        /// <summary>
        /// Which form the pending operation shows. None means idle, and every Show…FormOp that
        /// records an operation throws unless the state is None.
        /// </summary>
        public enum CurrentOp { None=0, FormAtCycleBeginning, FormAtCycleEnd, TestStartStates, TestEndStates, DeferredTestEval };
        private const string DfltOcrWorkspaceFolder = @"C:\MELSAVIA\OCR\";
        private const string DfltOcrWorkspaceExt = ".vrws";
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(EntryFormNoStartEnd));
        private readonly EntryFormCfg myCfg;
        /// <summary>
        /// Caches one OcrVidi per resolved workspace path and is shared by every instance, so a
        /// workspace is loaded once and reused by later forms.
        /// </summary>
        private static Dictionary<string, OcrVidi> ocrDictionary = new Dictionary<string, OcrVidi>();

        public override string ToString() {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// Empty when the config or its procedure parameters are missing, and GetOcr then returns
        /// no OCR engine.
        /// </summary>
        public string OcrWorkspace { get { return myCfg == null || myCfg.ProcParams == null ? string.Empty : myCfg.ProcParams.OcrWorkspace; } }
        public string OcrStream { get { return myCfg == null || myCfg.ProcParams == null ? string.Empty : myCfg.ProcParams.OcrStream; } }

        private IRegReader[] regReaders = null;
        private string[] startImages = null;
        private string[] endImages = null;

        /// <summary>
        /// Array od Strings that contains String information that was recorded at the end of the cycle 
        /// </summary>
        private string[] wmCycleEndState = null;

        /// <summary>
        /// Value that was read and set at the beginning of the cycle.
        /// </summary>
        private double[] wmStartState = null;

        /// <summary>
        /// Value that was read and set at the end of the cycle.
        ///  </summary>
        private double[] wmEndState = null;

        /// <summary>
        /// Array of Strings that contains String information that was recorded at the beginning of the cycle, as well as the reference volume.
        /// </summary>
        private string[] wmStartStateStr = null;

        /// <summary>
        /// housekeeping
        /// </summary>
        private Form modelessDlg = null;

        /// <summary>
        /// helper structures
        /// </summary>
        private Common.Unit volumeUnit = Common.Unit.m3;

        /// <summary>
        /// Reference volume and lower/upper error limits stored by ShowTestEndFormOp or
        /// ShowDeferredTestEvalFormOp and handed to the end or deferred-evaluation form.
        /// </summary>
        private double refVolume = 0.0;
        private double errLimLo = 0.0;
        private double errLimHi = 0.0;

        /// <summary>
        /// helper flag
        /// </summary>
        private bool resultSaved = false;

        /// <summary>
        /// helper storage pointer
        /// </summary>
        private IList<Results.Entities.WaterMeter> waterMeters = null;

        /// <summary>
        /// type of current operation
        /// </summary>
        private CurrentOp currentOp = CurrentOp.None;

        // testservice properties
        public string[] StartImages { get { return startImages; } set {
                // In bench-test debug mode the assigned value is ignored. A fixed list of 20 test
                // image paths is used instead, made of five files repeated four times.
                if (myCfg.DebugLevel == Common.DebugMode.BenchTest) {
                    startImages = new string[] { @"C:\MELSAVIA\Images\Test\Image1.bmp", @"C:\MELSAVIA\Images\Test\Image2.bmp", @"C:\MELSAVIA\Images\Test\Image3.bmp", @"C:\MELSAVIA\Images\Test\Image4.bmp", @"C:\MELSAVIA\Images\Test\Image5.bmp",
                                                    @"C:\MELSAVIA\Images\Test\Image1.bmp", @"C:\MELSAVIA\Images\Test\Image2.bmp", @"C:\MELSAVIA\Images\Test\Image3.bmp", @"C:\MELSAVIA\Images\Test\Image4.bmp", @"C:\MELSAVIA\Images\Test\Image5.bmp",
                                                    @"C:\MELSAVIA\Images\Test\Image1.bmp", @"C:\MELSAVIA\Images\Test\Image2.bmp", @"C:\MELSAVIA\Images\Test\Image3.bmp", @"C:\MELSAVIA\Images\Test\Image4.bmp", @"C:\MELSAVIA\Images\Test\Image5.bmp",
                                                    @"C:\MELSAVIA\Images\Test\Image1.bmp", @"C:\MELSAVIA\Images\Test\Image2.bmp", @"C:\MELSAVIA\Images\Test\Image3.bmp", @"C:\MELSAVIA\Images\Test\Image4.bmp", @"C:\MELSAVIA\Images\Test\Image5.bmp"}; 
                } else {
                    startImages = value;
                }
        } }
        public string[] EndImages { get { return endImages; } set { endImages = value; } }
        /// <summary>
        /// True when either the start or the end picture name pattern is configured.
        /// </summary>
        public bool SaveImages { get { return (!String.IsNullOrEmpty(myCfg.TestStartPicName) || !string.IsNullOrEmpty(myCfg.TestEndPicName)); } }
        /// <summary>
        /// These bounds-checked reads of the per-meter arrays need Initialize to have run, because
        /// the check reads the array length. An out-of-range index gives an empty string or 0.0.
        /// </summary>
        public string WMCycleEndState(int wmNr) {
            if (wmNr < 0 || wmNr >= wmCycleEndState.Length) return string.Empty;
            return wmCycleEndState[wmNr];
        }
        public double WMStartState(int wmNr) {
            if (wmNr < 0 || wmNr >= wmStartState.Length) return 0.0;
            return wmStartState[wmNr];
        }
        public double WMEndState(int wmNr) {
            if (wmNr < 0 || wmNr >= wmEndState.Length) return 0.0;
            return wmEndState[wmNr];
        }
        /// <summary>
        /// A dialog that does not implement IHasCompleted counts as completed, and so does no
        /// dialog at all.
        /// </summary>
        public bool Completed { get { return this.modelessDlg is IHasCompleted ? (this.modelessDlg as IHasCompleted).Completed : true; } }

        /// <summary>
        /// Formats the configured start picture pattern with {0} test name, {1} serial number, {2}
        /// auxiliary serial, {3} radio address, {4} remark, {5} archive path, {6} production year,
        /// {7} batch start time, {8} batch number and {9} position. For example, "{0}_{1}.bmp" with
        /// test "Q1" and serial 123 gives "Q1_123.bmp". It returns empty without a config, without
        /// meters or with an index out of range.
        /// </summary>
        public string TestStartImgName(int wmNr0, string testName) {
            if (myCfg == null || waterMeters == null || wmNr0 < 0 || wmNr0 >= waterMeters.Count) return String.Empty;
            Results.Entities.WaterMeter wmPtr = waterMeters[wmNr0];
            return String.Format(myCfg.TestStartPicName, testName, wmPtr.SerialNr, wmPtr.SerialNrAux, wmPtr.RadioAddress, wmPtr.Remark, wmPtr.ArchivePath, wmPtr.YearOfProduction, wmPtr.Batch.StartTime, wmPtr.Batch.BatchNr, wmPtr.WMPosition);
        }
        /// <summary>
        /// Uses the same placeholders and guards as TestStartImgName, applied to the end picture
        /// pattern.
        /// </summary>
        public string TestEndImgName(int wmNr0, string testName) {
            if (myCfg == null || waterMeters == null || wmNr0 < 0 || wmNr0 >= waterMeters.Count) return String.Empty;
            Results.Entities.WaterMeter wmPtr = waterMeters[wmNr0];
            return String.Format(myCfg.TestEndPicName, testName, wmPtr.SerialNr, wmPtr.SerialNrAux, wmPtr.RadioAddress, wmPtr.Remark, wmPtr.ArchivePath, wmPtr.YearOfProduction, wmPtr.Batch.StartTime, wmPtr.Batch.BatchNr, wmPtr.WMPosition);
        }

        // constructors
        public EntryFormNoStartEnd() { }
        /// <summary>
        /// The cast leaves myCfg null for any other config type, and only the OCR properties check
        /// for that.
        /// </summary>
        public EntryFormNoStartEnd(IComponentCfg cfg) : base(cfg) { this.myCfg = cfg as EntryFormCfg; }

        //----------------------------------------------------------------------------------------
        // implementation of IComponent
        //----------------------------------------------------------------------------------------
        public override void Initialize() {
            // Every per-meter array is sized to the rig's meter count, which also drops readings
            // from a previous cycle.
            this.wmStartState = new double[Data.WMsCount];
            this.wmStartStateStr = new string[Data.WMsCount];
            this.wmEndState = new double[Data.WMsCount];
            this.wmCycleEndState = new string[Data.WMsCount];
            // Uses the bench's volume unit when bench info exists and names a unit, otherwise
            // cubic metres.
            this.volumeUnit = MELSAVIA.Rig.Sequences.ProcessData.BenchInfo != null && MELSAVIA.Rig.Sequences.ProcessData.BenchInfo.VolumeUnit != Common.Unit.None ?
                              MELSAVIA.Rig.Sequences.ProcessData.BenchInfo.VolumeUnit : Common.Unit.m3;
            this.currentOp = CurrentOp.None;
            log.FatalFormat("{0} initialized: {1}", this.Name, this);
        }

        //----------------------------------------------------------------------------------------
        // implementation of IComponentOperation (used in Cycle sequences)
        //----------------------------------------------------------------------------------------

        public IOperation ShowCycleBeginFormOp() {
            // Throws while an earlier operation is still pending, so each Show…FormOp must be
            // followed by Stop before the next one.
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error"); 
            currentOp = CurrentOp.FormAtCycleBeginning;
            // The meters come from the current batch results, whereas ShowCycleEndFormOp uses the
            // list passed by the caller.
            waterMeters = Rig.Sequences.ProcessData.BatchRslts.Batch.WaterMeters;
            return this;
        }

        public IOperation ShowCycleEndFormOp(IList<Results.Entities.WaterMeter> waterMeters) {
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");
            currentOp = CurrentOp.FormAtCycleEnd;
            this.waterMeters = waterMeters;
            return this;
        }

        public IOperation ShowTestStartFormOp(IRegReader[] regReaders) {
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");
            currentOp = CurrentOp.TestStartStates;
            this.waterMeters = Rig.Sequences.ProcessData.BatchRslts.Batch.WaterMeters;
            this.regReaders = regReaders; // if not null and reading is not empty, then take that after confirmation; otherwise use data from the form
            return this;
        }

        public IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi) {
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");
            currentOp = CurrentOp.TestEndStates;
            this.waterMeters = Rig.Sequences.ProcessData.BatchRslts.Batch.WaterMeters;
            this.regReaders = regReaders; // if not null and reading is not empty, then take that after confirmation; otherwise use data from the form
            this.refVolume = refVolume;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;
            return this;
        }

        public IOperation ShowAdvancedTestStartFormOp(IRegReader[] regReaders, IList<Results.Entities.WaterMeter> waterMeters, bool isCondOp = false) {
            // Returns no operation, so the caller gets nothing to start or run.
            return null;
        }

        /// <summary>
        /// dlg open to be compatible with Multiface
        /// </summary>
        /// <returns></returns>
        public IOperation ShowTestCollectFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi) {
            // Likewise returns no operation.
            return null;
        }

        public IOperation ShowDeferredTestEvalFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi) {
            if (currentOp != CurrentOp.None) throw new Exception("Sequence error");
            currentOp = CurrentOp.DeferredTestEval;
            this.waterMeters = Rig.Sequences.ProcessData.BatchRslts.Batch.WaterMeters;
            this.regReaders = regReaders; // if not null and reading is not empty, then take that after confirmation; otherwise use data from the form
            this.refVolume = refVolume;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;
            return this;
        }


        //----------------------------------------------------------------------------------------
        // implementation of IOperation
        //----------------------------------------------------------------------------------------

        private delegate void EntryFormDlgt(EntryFormNoStartEnd myRef);

        /// <summary>
        /// Runs on the UI thread through Start. It fills the DEItem item and column lists from the
        /// cycle-beginning config, skipping entries whose content is None, then shows the cycle
        /// form modelessly.
        /// </summary>
        private void OpenBeginningDlg(EntryFormNoStartEnd myRef) {
            string strMsg;
            // get ocr
            OcrVidi ocr = this.GetOcr(myRef.OcrWorkspace, out strMsg);
            // open CycleBgEndForm
            // initialize form parameters
            DEItem.ClearItems();
            for (int col = 0; col < myCfg.GetBgItemsCount(); col++) {
                if (myCfg.BgItemContent[col] != DEItemContent.None) {
                    DEItem.AddItem(myCfg.BgItemContent[col], myCfg.BgItemCaption[col], myCfg.BgItemAction[col], myCfg.BgItemWidth[col]);
                }
            }
            DEItem.ClearColumns();
            for (int col = 0; col < myCfg.GetBgColumnsCount(); col++) {
                if (myCfg.BgColumnContent[col] != DEItemContent.None) {
                    DEItem.AddColumn(myCfg.BgColumnContent[col], myCfg.BgColumnCaption[col], myCfg.BgColumnAction[col], myCfg.BgColumnWidth[col]);
                }
            }
            // initialize and show
            this.modelessDlg = new CycleBgEnForm(this.waterMeters, Data.LineSize, myCfg.BgTitle, myCfg.BgSize, myCfg.BgIsLrOrder, myCfg.BgIsCameraPicture, myCfg.BgFormCloseKeys,
                                                 DEItem.GetItems(), DEItem.GetColumns(), false);
            // Show returns at once, and Run later polls the form for completion.
            this.modelessDlg.Show();
        }

        /// <summary>
        /// Mirrors OpenBeginningDlg using the cycle-end config, passing true as the last form
        /// argument where the beginning form passes false.
        /// </summary>
        private void OpenEndDlg(EntryFormNoStartEnd myRef) {
            string strMsg;
            // get ocr
            OcrVidi ocr = this.GetOcr(myRef.OcrWorkspace, out strMsg);
            // open CycleBgEndForm
            // initialize form parameters
            DEItem.ClearItems();
            for (int col = 0; col < myCfg.GetEnItemsCount(); col++) {
                if (myCfg.EnItemContent[col] != DEItemContent.None) {
                    DEItem.AddItem(myCfg.EnItemContent[col], myCfg.EnItemCaption[col], myCfg.EnItemAction[col], myCfg.EnItemWidth[col]);
                }
            }
            DEItem.ClearColumns();
            for (int col = 0; col < myCfg.GetEnColumnsCount(); col++) {
                if (myCfg.EnColumnContent[col] != DEItemContent.None) {
                    DEItem.AddColumn(myCfg.EnColumnContent[col], myCfg.EnColumnCaption[col], myCfg.EnColumnAction[col], myCfg.EnColumnWidth[col]);
                }
            }
            // initialize and show
            this.modelessDlg = new CycleBgEnForm(this.waterMeters, Data.LineSize, myCfg.EnTitle, myCfg.EnSize, myCfg.EnIsLrOrder, myCfg.EnIsCameraPicture, myCfg.EnFormCloseKeys,
                                                 DEItem.GetItems(), DEItem.GetColumns(), true);
            this.modelessDlg.Show();
        }

        /// <summary>
        /// Builds only columns from the test config. It then opens TestStartEndForm with the
        /// readers, the images, the OCR engine and any OCR load message from GetOcr.
        /// </summary>
        private void OpenTestStartStatesDlg(EntryFormNoStartEnd myRef) {
            string strMsg;
            // get ocr
            OcrVidi ocr = this.GetOcr(myRef.OcrWorkspace, out strMsg);
            // open TestStartForm
            // initialize form parameters
            DEItem.ClearColumns();
            for (int col = 0; col < myCfg.GetTestColumnsCount(); col++) {
                if (myCfg.TestColumnContent[col] != DEItemContent.None) {
                    DEItem.AddColumn(myCfg.TestColumnContent[col], myCfg.TestColumnCaption[col], myCfg.TestColumnAction[col], myCfg.TestColumnWidth[col]);
                }
            }
            // The compound flag is read from the first meter's batch only, so at least one meter
            // must be present.
            bool compound = waterMeters[0].Batch.Compound;
            // initialize and show
            this.modelessDlg = new TestStartEndForm(this.waterMeters, myRef.regReaders, Data.LineSize, myCfg.TestTitle, myCfg.TestSize, myCfg.TestStartBoxAlwaysEn, myCfg.TestIsLrOrder,
                                                    myCfg.TestFormCloseKeys, DEItem.GetColumns(), compound, volumeUnit, myCfg.TestIsCameraPicture, startImages, endImages, ocr, strMsg, myRef.OcrStream);
            this.modelessDlg.Show();
        }

        /// <summary>
        /// Works like OpenTestStartStatesDlg, but also passes the start-state strings that Run took
        /// from the start form, plus the reference volume and error limits.
        /// </summary>
        private void OpenTestEndStatesDlg(EntryFormNoStartEnd myRef) {
            string strMsg;
            // get ocr
            OcrVidi ocr = this.GetOcr(myRef.OcrWorkspace, out strMsg);
            // open TestStartForm
            // initialize form parameters
            DEItem.ClearColumns();
            for (int col = 0; col < myCfg.GetTestColumnsCount(); col++) {
                if (myCfg.TestColumnContent[col] != DEItemContent.None) {
                    DEItem.AddColumn(myCfg.TestColumnContent[col], myCfg.TestColumnCaption[col], myCfg.TestColumnAction[col], myCfg.TestColumnWidth[col]);
                }
            }
            // beware dimensions missmatch if using FW meters and radio readouts exist (regReaders)
            bool compound = waterMeters[0].Batch.Compound;
            // initialize and show
            this.modelessDlg = new TestStartEndForm(this.waterMeters, myRef.regReaders, Data.LineSize, myCfg.TestTitle, myCfg.TestSize, myCfg.TestStartBoxAlwaysEn, myCfg.TestIsLrOrder,
                                                    myCfg.TestFormCloseKeys, DEItem.GetColumns(), compound, volumeUnit, myCfg.TestIsCameraPicture, startImages, endImages, ocr, strMsg, myRef.OcrStream,
                                                    wmStartStateStr, refVolume, errLimLo, errLimHi);
            this.modelessDlg.Show();
        }

        /// <summary>
        /// Opens the same form with the same arguments as the test end step, but Run copies no
        /// readings back for this operation.
        /// </summary>
        private void OpenDeferredTestEvalDlg(EntryFormNoStartEnd myRef) {
            string strMsg;
            // get ocr
            OcrVidi ocr = this.GetOcr(myRef.OcrWorkspace, out strMsg);
            // open TestStartForm
            // initialize form parameters
            DEItem.ClearColumns();
            for (int col = 0; col < myCfg.GetTestColumnsCount(); col++) {
                if (myCfg.TestColumnContent[col] != DEItemContent.None) {
                    DEItem.AddColumn(myCfg.TestColumnContent[col], myCfg.TestColumnCaption[col], myCfg.TestColumnAction[col], myCfg.TestColumnWidth[col]);
                }
            }
            bool compound = waterMeters[0].Batch.Compound;
            // initialize and show
            this.modelessDlg = new TestStartEndForm(this.waterMeters, myRef.regReaders, Data.LineSize, myCfg.TestTitle, myCfg.TestSize, myCfg.TestStartBoxAlwaysEn, myCfg.TestIsLrOrder,
                                                   myCfg.TestFormCloseKeys, DEItem.GetColumns(), compound, volumeUnit, myCfg.TestIsCameraPicture, startImages, endImages, ocr, strMsg, myRef.OcrStream,
                                                   wmStartStateStr, refVolume, errLimLo, errLimHi);
            this.modelessDlg.Show();
        }

        /// <summary>
        /// Resolves the workspace to a file path, then returns the cached engine for that path or
        /// loads and caches a new one. An empty name means no OCR and returns null with an empty
        /// message.
        /// </summary>
        private OcrVidi GetOcr(string ocrWorkspace, out string message) {
            message = string.Empty;
            if (string.IsNullOrEmpty(ocrWorkspace)) {
                return null;
            }
            // A value holding a slash or backslash is treated as a path and has '/' turned into
            // '\'; a bare name goes under the default folder. Example: "meters" becomes
            // C:\MELSAVIA\OCR\meters.vrws.
            string actOcrWorkspace = ocrWorkspace.Contains(@"\") || ocrWorkspace.Contains(@"/") ? ocrWorkspace.Replace('/', '\\') : Path.Combine(DfltOcrWorkspaceFolder, ocrWorkspace);
            // The extension is added only when the whole path has no dot. So "D:/ocr/meters"
            // becomes D:\ocr\meters.vrws, while a folder name containing a dot prevents it.
            if(!actOcrWorkspace.Contains(".")) {
                actOcrWorkspace += DfltOcrWorkspaceExt;
            }
            OcrVidi ocr;
            if (ocrDictionary.TryGetValue(actOcrWorkspace, out ocr)) {
                log.InfoFormat("existing OcrVidi({0}) was retrieved from dictionary", actOcrWorkspace);
                return ocr;
            }
            // A failed load is logged and reported through message for the form to show. Nothing
            // is cached, so the next call tries to load again.
            try {
                ocr = new OcrVidi(actOcrWorkspace);
                ocrDictionary.Add(actOcrWorkspace, ocr);
                log.WarnFormat("new OcrVidi({0}) was added to dictionary", actOcrWorkspace);
                return ocr;
            } catch (Exception ex) {
                if (ex.InnerException != null) {
                    log.ErrorFormat("new OcrVidi({0}) thrown {1}: {2} / {3}", actOcrWorkspace, ex.GetType().ToString(), ex.Message, ex.InnerException.Message);
                } else {
                    log.ErrorFormat("new OcrVidi({0}) thrown {1}: {2}", actOcrWorkspace, ex.GetType().ToString(), ex.Message);
                }
                log.ErrorFormat("Stack trace:\r\n{0}", ex.StackTrace);
                message = string.Format("Cannot load OCR workspace:\r\n{0}\r\nOCR workspace file is {1}", ex.Message, actOcrWorkspace);
                return null;
            }
        }

        /// <summary>
        /// Clearing resultSaved lets the next Run copy readings once more. Each form is opened
        /// through Invoke on the main window so it is created on the UI thread; Invoke waits for
        /// the delegate, which returns as soon as the modeless form is shown. When the config
        /// disables a form, nothing is opened, and with no dialog held Run reports the form closed
        /// on its first call.
        /// </summary>
        public void Start() {
            resultSaved = false; // clear save flag on start
            switch(currentOp) {
                case CurrentOp.FormAtCycleBeginning:
                    if(myCfg.BgShowForm) {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), new object[] { this });
                    }
                    break;
                case CurrentOp.FormAtCycleEnd:
                    if(myCfg.EnShowForm) {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenEndDlg), new object[] { this });
                    }
                    break;
                case CurrentOp.TestStartStates:
                    if(myCfg.TestStartEndShowForm) {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestStartStatesDlg), new object[] { this });
                    }
                    break;
                case CurrentOp.TestEndStates:
                    if(myCfg.TestStartEndShowForm) {
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestEndStatesDlg), new object[] { this });
                    }
                    break;
                // The deferred evaluation form has no show-form switch and opens whenever this
                // operation is started.
                case CurrentOp.DeferredTestEval:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenDeferredTestEvalDlg), new object[] { this });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Polled by the sequence. While the form is not completed it returns ModelessFormIsOpen;
        /// after that it transfers readings once, drops the dialog and returns ModelessFormClosed
        /// on this call and every later one until the next Start.
        /// </summary>
        public Event Run() {
            if(this.modelessDlg is IHasCompleted && !(this.modelessDlg as IHasCompleted).Completed) {
                return Event.ModelessFormIsOpen;
            }
            // transfer results
            if(!resultSaved) {
                switch(currentOp) {
                    case CurrentOp.TestStartStates:
                        if(this.modelessDlg is TestStartEndForm) {
                            TestStartEndForm testStartForm = this.modelessDlg as TestStartEndForm;
                            if(testStartForm != null) {
                                // The unit chosen on the form replaces the bench default for the
                                // forms opened later in the cycle.
                                this.volumeUnit = testStartForm.VolumeUnit;
                                for(int i = 0; i < waterMeters.Count; i++) {
                                    // Disabled meters keep their previous value, which is 0.0
                                    // after Initialize.
                                    if(i < waterMeters.Count && waterMeters[i].Disabled) continue;
                                    if(this.regReaders != null && i < this.regReaders.Length && this.regReaders[i] == null) continue; // take radio readouts directly from DB
                                    this.wmStartState[i] = testStartForm.WMStartState[i];
                                }
                                // The form's string array itself is kept and later passed to the
                                // end and deferred-evaluation forms.
                                this.wmStartStateStr = testStartForm.WMStartStateStr;
                            }
                        }
                        break;
                    case CurrentOp.TestEndStates:
                        if(this.modelessDlg is TestStartEndForm) {
                            TestStartEndForm testStartForm = this.modelessDlg as TestStartEndForm;
                            if(testStartForm != null) {
                                this.volumeUnit = testStartForm.VolumeUnit;
                                // End readings follow the same skip rules as the start readings.
                                for(int i = 0; i < waterMeters.Count; i++) {
                                    if(i < waterMeters.Count && waterMeters[i].Disabled) continue;
                                    if(this.regReaders != null && i < this.regReaders.Length && this.regReaders[i] == null) continue; // take radio readouts directly from DB
                                    this.wmEndState[i] = testStartForm.WMEndState[i];
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Set even when no form was shown, so results are copied at most once per Start.
                resultSaved = true;
                modelessDlg = null;
            }
            return Event.ModelessFormClosed;
        }

        /// <summary>
        /// Asks the UI bridge to close a completable form still held, then returns to idle so a new
        /// Show…FormOp is accepted.
        /// </summary>
        public void Stop() {
            if(this.modelessDlg is IHasCompleted) {
                Bridge.OnCloseModelessForm(this, null);
                modelessDlg = null;
            }
            currentOp = CurrentOp.None;
        }

    }

}
