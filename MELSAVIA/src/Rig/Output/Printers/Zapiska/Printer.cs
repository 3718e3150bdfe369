/*
 * Prints a batch's water-meter results as a Zapiska document, acting as a rig component, an
 * operation and a results processor. A factory builds it with a PrinterCfg, and Initialize derives
 * header, footer and item lists from that config. In the AllOff debug mode, Initialize also checks
 * the printer. ProcessResultsOp stores a batch and hands back this object: its Start formats a
 * document name under the configured culture and prints, and its Run then reports ResultsPrinted.
 * Live config edits arrive through a static event that OnCfgChange raises for every started
 * instance, and each instance copies the edited fields into its own config when the name matches.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Threading;
using Common;
using log4net;
using Results;
using Results.Entities;
using Results.Output.Printers.Zapiska;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Output.Printers.Zapiska
{
    public class Printer : ComponentBase, IOperation, IResultsPrinter, IResultsProcessor
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (Printer));

        /// <summary>
        /// Null when built by the parameterless constructor. Initialize, Start and SupressPrinting
        /// all read it.
        /// </summary>
        private readonly PrinterCfg printerCfg;

        /// <summary>
        /// Static, so one raise reaches the handlers of every Printer that ran StartChangeHandler.
        /// </summary>
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
        /// <summary>
        /// Set by ProcessResultsOp and read by Start, so that call must come first.
        /// </summary>
        private Batch batch;
        /// <summary>
        /// Parsed from CommonItems1 by ApplyConfig; testItems comes from SelectedItems the same
        /// way.
        /// </summary>
        private IList<WMeterRsltItemSpec> commonItems;
        /// <summary>
        /// Header and footer text with each "~" turned into a line break, or empty when unset.
        /// </summary>
        private string footer;
        private string header;
        private IList<WMeterRsltItemSpec> testItems;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public bool SupressPrinting
        {
            get { return printerCfg.SupressPrinting; }
        }

        /// <summary>
        /// Builds a config-less instance for the factories' DummyComponent.
        /// </summary>
        public Printer()
        {
        }

        public Printer(IComponentCfg cfg)
            : base(cfg)
        {
            // The as cast yields null for a config of any other type.
            printerCfg = cfg as PrinterCfg;
        }

        public override void Initialize()
        {
            // ApplyConfig runs first, so the derived fields exist in simulated modes too.
            ApplyConfig();
            // AllOff means real hardware: only then is the printer checked here and printed to in
            // Start. Any other debug mode logs and skips both.
            if (printerCfg.DebugLevel == DebugMode.AllOff)
            {
                string status;
                // A false result throws with the returned message, which aborts initialization.
                if (!PrinterStatus.IsOnline(printerCfg.PrinterName, out status))
                    throw new ApplicationException(status);
                log.FatalFormat("{0} initialized: {1}", Name, this);
            }
            else
            {
                log.FatalFormat("{0} simulated: {1}", Name, this);
            }
        }

        private void ApplyConfig()
        {
            header = string.IsNullOrEmpty(printerCfg.Header) ? string.Empty : printerCfg.Header.Replace("~", Environment.NewLine);
            commonItems = WMeterRsltItemSpec.FromStrArray(printerCfg.CommonItems1);
            testItems = WMeterRsltItemSpec.FromStrArray(printerCfg.SelectedItems);
            footer = string.IsNullOrEmpty(printerCfg.Footer) ? string.Empty : printerCfg.Footer.Replace("~", Environment.NewLine);
        }

        /// <summary>
        /// Raises the shared event for all subscribed printers. The handlers run in subscription
        /// order as one multicast call, so an exception in one is logged here and the handlers
        /// after it do not run.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            if (CfgChangeHandler == null)
                return;
            try
            {
                CfgChangeHandler(sender, args);
            }
            catch (Exception ex)
            {
                log.Error("CfgChangeHandler(...) failed", ex);
            }
        }

        /// <summary>
        /// Each call adds one more handler to the static event.
        /// </summary>
        public override void StartChangeHandler()
        {
            CfgChangeHandler += (sender, args) =>
            {
                var cfg = args.Cfg as PrinterCfg;
                // Events for another printer name, or carrying a config that is not a PrinterCfg,
                // are ignored.
                if (cfg == null || !cfg.Name.Equals(Name)) return;
                // Only CfgChange copies values; other commands do nothing here.
                if (args.Command == CfgChangeCmd.CfgChange)
                {
                    // Values are copied into the existing config object rather than replacing it.
                    // PrinterName, DebugLevel and MetersKind are not copied, so they keep their
                    // current values.
                    printerCfg.PageOrientation = cfg.PageOrientation;
                    printerCfg.Template = cfg.Template;
                    printerCfg.TopMargin = cfg.TopMargin;
                    printerCfg.BottomMargin = cfg.BottomMargin;
                    printerCfg.LeftMargin = cfg.LeftMargin;

                    printerCfg.TitFntFml = cfg.TitFntFml;
                    printerCfg.TitFntSz = cfg.TitFntSz;
                    printerCfg.TitFntSty = cfg.TitFntSty;

                    printerCfg.HdrFntFml = cfg.HdrFntFml;
                    printerCfg.HdrFntSz = cfg.HdrFntSz;
                    printerCfg.HdrFntSty = cfg.HdrFntSty;

                    printerCfg.BodyFntFml = cfg.BodyFntFml;
                    printerCfg.BodyFntSz = cfg.BodyFntSz;
                    printerCfg.BodyFntSty = cfg.BodyFntSty;

                    printerCfg.FooterFntFml = cfg.FooterFntFml;
                    printerCfg.FooterFntSz = cfg.FooterFntSz;
                    printerCfg.FooterFntSty = cfg.FooterFntSty;

                    printerCfg.SupressPrinting = cfg.SupressPrinting;
                    printerCfg.GoodOnly = cfg.GoodOnly;
                    printerCfg.Culture = cfg.Culture;

                    printerCfg.Header = cfg.Header;

                    printerCfg.ColW0Pct = cfg.ColW0Pct;
                    printerCfg.ColW1Pct = cfg.ColW1Pct;
                    printerCfg.ColW2Pct = cfg.ColW2Pct;

                    printerCfg.CommonItems1 = cfg.CommonItems1;
                    printerCfg.CommonItems2 = cfg.CommonItems2;
                    printerCfg.CommonItems3 = cfg.CommonItems3;

                    printerCfg.SelectedItems = cfg.SelectedItems;

                    printerCfg.BelowW0Pct = cfg.BelowW0Pct;
                    printerCfg.BelowW1Pct = cfg.BelowW1Pct;
                    printerCfg.BelowW2Pct = cfg.BelowW2Pct;

                    printerCfg.BelowItems1 = cfg.BelowItems1;
                    printerCfg.BelowItems2 = cfg.BelowItems2;
                    printerCfg.BelowItems3 = cfg.BelowItems3;

                    printerCfg.Footer = cfg.Footer;
                    printerCfg.DocName = cfg.DocName;

                    // Rebuilds header, footer and item lists from the values just copied.
                    ApplyConfig();
                }
            };
        }

        /// <summary>
        /// Replaces any earlier batch. Returning this means the caller's Start, Run and Stop act on
        /// this printer and the stored batch.
        /// </summary>
        public IOperation ProcessResultsOp(Batch batch)
        {
            this.batch = batch;
            return this;
        }

        public void Start()
        {
            // In simulated modes Start prints nothing.
            if (printerCfg.DebugLevel == DebugMode.AllOff)
            {
                // The thread culture is saved and restored after printing. Switching it makes the
                // dates in the document name follow the configured culture.
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                if (printerCfg.Culture != Culture.system)
                {
                    // The Culture member's name is used as the culture name.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(printerCfg.Culture.ToString());
                }
                string documentName;
                try
                {
                    // An empty DocName throws to reach the fallback below, and a malformed format
                    // string lands there too. The placeholders are {0} start time, {1} end time
                    // and {2} batch number, so "Batch {2}" for batch number 7 gives "Batch 7".
                    if (string.IsNullOrEmpty(printerCfg.DocName))
                        throw new Exception();
                    documentName = string.Format(printerCfg.DocName, batch.StartTime, batch.EndTime, batch.BatchNr);
                }
                catch
                {
                    // Fallback name from the end time: eight date digits, a dash, then four digits
                    // of 24-hour time.
                    documentName = string.Format("{0:yyyyMMdd-HHmm}", batch.EndTime);
                }
                PrintResults(batch, documentName);
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Printing already finished in Start, so Run only reports the event.
        /// </summary>
        public Event Run()
        {
            return Event.ResultsPrinted;
        }

        public void Stop()
        {
        }


        /// <summary>
        /// A batch with no water meters prints nothing.
        /// </summary>
        private void PrintResults(Batch batch, string documentName)
        {
            if (batch.WaterMeters.Count <= 0) return;
            // Snapshot of the current config for the print document. Culture is resolved to a
            // CultureInfo here, with system meaning the thread's current culture. PrinterName and
            // DocName are not part of it.
            var cfg = new ZapiskaPrinterCfg
            {
                PageOrientation = printerCfg.PageOrientation,
                Template = printerCfg.Template,
                TopMargin = printerCfg.TopMargin,
                BottomMargin = printerCfg.BottomMargin,
                LeftMargin = printerCfg.LeftMargin,

                TitFntFml = printerCfg.TitFntFml,
                TitFntSz = printerCfg.TitFntSz,
                TitFntSty = printerCfg.TitFntSty,

                HdrFntFml = printerCfg.HdrFntFml,
                HdrFntSz = printerCfg.HdrFntSz,
                HdrFntSty = printerCfg.HdrFntSty,

                BodyFntFml = printerCfg.BodyFntFml,
                BodyFntSz = printerCfg.BodyFntSz,
                BodyFntSty = printerCfg.BodyFntSty,

                FooterFntFml = printerCfg.FooterFntFml,
                FooterFntSz = printerCfg.FooterFntSz,
                FooterFntSty = printerCfg.FooterFntSty,

                SupressPrinting = printerCfg.SupressPrinting,
                GoodOnly = printerCfg.GoodOnly,
                CultureInfo = printerCfg.Culture == Culture.system ? Thread.CurrentThread.CurrentCulture : new CultureInfo(printerCfg.Culture.ToString()),

                Header = printerCfg.Header,

                ColW0Pct = printerCfg.ColW0Pct,
                ColW1Pct = printerCfg.ColW1Pct,
                ColW2Pct = printerCfg.ColW2Pct,

                CommonItems1 = printerCfg.CommonItems1,
                CommonItems2 = printerCfg.CommonItems2,
                CommonItems3 = printerCfg.CommonItems3,

                SelectedItems = printerCfg.SelectedItems,

                BelowW0Pct = printerCfg.BelowW0Pct,
                BelowW1Pct = printerCfg.BelowW1Pct,
                BelowW2Pct = printerCfg.BelowW2Pct,

                BelowItems1 = printerCfg.BelowItems1,
                BelowItems2 = printerCfg.BelowItems2,
                BelowItems3 = printerCfg.BelowItems3,

                Footer = printerCfg.Footer
            };

            var doc = new ZapiskaPrintDocument(batch, cfg, documentName);

            // An empty PrinterName leaves the document's own printer setting in place.
            if (!string.IsNullOrEmpty(printerCfg.PrinterName))
                doc.PrinterSettings.PrinterName = printerCfg.PrinterName;
            doc.Print();
        }
    }
}
