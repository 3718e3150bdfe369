/*
 * Prints one label per eligible water meter in a batch, as an operation the caller polls.
 * ProcessResultsOp stores the batch, Start clears the two progress flags, and Run is then called
 * repeatedly. While the printer is offline, Run opens one status window on its own thread and
 * returns Busy; once the printer is online, it closes that window, prints every eligible meter
 * once and returns ResultsPrinted. Configuration changes arrive through a static event and are
 * copied into the existing printerCfg.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Common;
using log4net;
using Results;
using Results.Entities;
using Results.Output;
using Results.Output.Printers;
using Results.Output.Printers.Label;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Output.Printers.Label {
    public class Printer : ComponentBase, IOperation, IResultsPrinter {
        static readonly ILog log = LogManager.GetLogger(typeof(Printer));
        readonly PrinterCfg printerCfg;

        /// <summary>
        /// Set by ProcessResultsOp and read only by Run.
        /// </summary>
        Batch batch;
        IList<WMeterRsltItemSpec> commonItems;
        /// <summary>
        /// Reset by Start; once true, later Run calls return ResultsPrinted without printing again.
        /// </summary>
        bool printingCompleted;
        /// <summary>
        /// Ensures at most one status window per offline spell; Run clears it when the printer is
        /// back online.
        /// </summary>
        bool statusDlgShown;
        /// <summary>
        /// Created by Run and shown with its own message loop on a separate thread.
        /// </summary>
        Common.Forms.ModelessForm modelessForm;

        public override string ToString() {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// With zero copies, the loop in PrintResults never runs.
        /// </summary>
        public bool SupressPrinting {
            get { return printerCfg.NrOfCopies == 0; }
        }

        #region construction

        /// <summary>
        /// Leaves printerCfg null, so only members that do not read the configuration may be used.
        /// </summary>
        public Printer() {
        }

        /// <summary>
        /// The cast gives null when cfg is not a PrinterCfg.
        /// </summary>
        public Printer(IComponentCfg cfg) : base(cfg) {
            printerCfg = cfg as PrinterCfg;
        }

        public override void Initialize() {
            ApplyConfig();

            // Only the Disabled debug level checks the real printer; an offline printer aborts
            // initialization with the status message.
            if (printerCfg.DebugLevel == DebugMode.Disabled) {
                string msg;
                if (!PrinterStatus.IsOnline(printerCfg.PrinterName, out msg))
                    throw new ApplicationException(msg);
                log.FatalFormat("{0} initialized: {1}", Name, this);
            } else {
                log.FatalFormat("{0} simulated: {1}", Name, this);
            }
        }

        void ApplyConfig() {
            commonItems = WMeterRsltItemSpec.FromStrArray(printerCfg.ItemsToPrint);
        }

        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
        /// <summary>
        /// The event is static and shared by every Printer; a handler exception is logged, not
        /// passed to the sender.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args) {
            if (CfgChangeHandler == null)
                return;
            try {
                CfgChangeHandler(sender, args);
            } catch (Exception ex) {
                log.Error("CfgChangeHandler(...) failed", ex);
            }

        }

        public override void StartChangeHandler() {
            // Each call adds one more handler. It applies a change only for a matching name and
            // the CfgChange command, copying fields into the existing object; PrinterName and
            // DebugLevel keep their startup values.
            CfgChangeHandler += delegate (object sender, CfgChangeArgs args) {
                PrinterCfg newCfg = args.Cfg as PrinterCfg;
                if (newCfg != null)
                    if (newCfg.Name.Equals(Name))
                        if (args.Command == CfgChangeCmd.CfgChange) {
                            printerCfg.Template = newCfg.Template;
                            printerCfg.PageOrientation = newCfg.PageOrientation;
                            printerCfg.PaperWidth = newCfg.PaperWidth;
                            printerCfg.PaperHeight = newCfg.PaperHeight;
                            printerCfg.ItemsToPrint = newCfg.ItemsToPrint;
                            printerCfg.FontFamily = newCfg.FontFamily;
                            printerCfg.FontSize = newCfg.FontSize;
                            printerCfg.FontStyle = newCfg.FontStyle;
                            printerCfg.Culture = newCfg.Culture;
                            printerCfg.NrOfCopies = newCfg.NrOfCopies;
                            printerCfg.GoodOnly = newCfg.GoodOnly;
                            printerCfg.BarcodeType = newCfg.BarcodeType;
                            printerCfg.BarcodeLeft = newCfg.BarcodeLeft;
                            printerCfg.BarcodeTop = newCfg.BarcodeTop;
                            printerCfg.BarcodeWidth = newCfg.BarcodeWidth;
                            printerCfg.BarcodeHeight = newCfg.BarcodeHeight;

                            ApplyConfig();
                        }
            };
        }
        #endregion construction

        #region IOperation members

        public IOperation ProcessResultsOp(Batch batch) {
            this.batch = batch;
            return this;
        }

        public void Start() {
            printingCompleted = false;
            statusDlgShown = false;
        }

        public Event Run() {
            // Any debug level other than Disabled reports success without printing.
            if (printingCompleted || printerCfg.DebugLevel != DebugMode.Disabled)
                return Event.ResultsPrinted;

            string msg;
            if (PrinterStatus.IsOnline(printerCfg.PrinterName, out msg)) {
                if (statusDlgShown) {
                    statusDlgShown = false;
                    // The form runs on another thread, so Close is marshalled through BeginInvoke;
                    // the handle check covers a window not yet created.
                    if (modelessForm != null && modelessForm.IsHandleCreated)
                        modelessForm.BeginInvoke(new System.Windows.Forms.MethodInvoker(modelessForm.Close));
                }

                // The thread culture is switched only while printing and restored afterwards.
                CultureInfo orgCulture = Thread.CurrentThread.CurrentCulture;
                if (printerCfg.Culture != Culture.system)
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(printerCfg.Culture.ToString());

                // A meter is printed only if present, enabled and marked for a label, and, with
                // GoodOnly set, only if it passed. Batch 42, position 3 gives the document name
                // "42-3".
                foreach (WaterMeter wm in batch.WaterMeters)
                    if (wm != null)
                        if (!wm.Disabled)
                            if (wm.PrintLabel)
                                if (!printerCfg.GoodOnly || wm.Passed)
                                    PrintResults(wm, string.Format("{0}-{1}", batch.BatchNr, wm.WMPosition));

                Thread.CurrentThread.CurrentCulture = orgCulture;
                printingCompleted = true;
                return Event.ResultsPrinted;
            }

            if (!statusDlgShown) {
                statusDlgShown = true;
                // Application.Run gives the window its own message loop on a new thread, so Run
                // can return Busy at once.
                modelessForm = new Common.Forms.ModelessForm(msg, 0, 0, null, null);
                Thread thread = new Thread(delegate () {
                    System.Windows.Forms.Application.Run(modelessForm);
                });
                thread.Start();
            }

            return Event.Busy;
        }

        public void Stop() {
        }
        #endregion IOparation members

        #region members

        public void PrintResults(WaterMeter wm, String documentName) {
            // A fresh settings object is built on each call; the system culture option takes the
            // thread culture current at that moment.
            LabelPrinterCfg labelCfg = new LabelPrinterCfg {
                Template = printerCfg.Template,
                PageOrientation = printerCfg.PageOrientation,
                PaperWidth = printerCfg.PaperWidth,
                PaperHeight = printerCfg.PaperHeight,
                ItemsToPrint = printerCfg.ItemsToPrint,
                FontFamily = printerCfg.FontFamily,
                FontSize = printerCfg.FontSize,
                FontStyle = printerCfg.FontStyle,
                CultureInfo = printerCfg.Culture == Culture.system
                    ? Thread.CurrentThread.CurrentCulture
                    : new CultureInfo(printerCfg.Culture.ToString()),
                GoodOnly = printerCfg.GoodOnly,
                BarcodeType = printerCfg.BarcodeType,
                BarcodeLeft = printerCfg.BarcodeLeft,
                BarcodeTop = printerCfg.BarcodeTop,
                BarcodeWidth = printerCfg.BarcodeWidth,
                BarcodeHeight = printerCfg.BarcodeHeight
            };
            for (int copy = 1; copy <= printerCfg.NrOfCopies; copy++) {
                // With one copy the name stays "42-3"; with two copies it becomes "42-3_1" and
                // "42-3_2".
                string wmDocumentName = string.Format(printerCfg.NrOfCopies == 1 ? "{0}" : "{0}_{1}", documentName, copy);
                LabelPrintDocument doc = new LabelPrintDocument(labelCfg, wm, wmDocumentName);
                // An empty printer name leaves the system default printer in place.
                if (!string.IsNullOrEmpty(printerCfg.PrinterName))
                    doc.PrinterSettings.PrinterName = printerCfg.PrinterName;
                doc.Print();
            }
        }
        #endregion members
    }
}
