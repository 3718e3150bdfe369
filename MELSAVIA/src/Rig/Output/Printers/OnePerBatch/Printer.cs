/*
 * Prints one results document per batch, for the first meter in the batch that passes the
 * configured filters. The factory creates Printer instances and their PrinterCfg, either from
 * defaults or from a stored database entity through the shared XmlSerializer. Initialize derives
 * the header, footer and item lists and, outside debug mode, requires the named printer to be
 * online. ProcessResultsOp then stores the batch that the following Start walks. Config changes
 * reach the static OnCfgChange, which forwards them to the per-instance handlers added by
 * StartChangeHandler; these copy the new values into the live PrinterCfg in place and derive the
 * lists again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

using log4net;

using Common;

using Config;
using Config.Entities;

using Results;
using Results.Entities;
using Results.Output;
using Results.Output.Printers;
using Results.Output.Printers.OnePerBatch;

using RigGenericDevices = MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output.Printers.OnePerBatch;


namespace MELSAVIA.Rig.Output.Printers.OnePerBatch
{
    #region component builder
    /// <summary>
    /// With this class in namespace MELSAVIA.Rig.Output.Printers.OnePerBatch, ClassName and
    /// ToString give "Output.Printers.OnePerBatch".
    /// </summary>
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// The class name is the namespace with its "MELSAVIA.Rig." prefix removed.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString()
        {
            return ClassName;
        }
        public IComponent DummyComponent()
        {
            return new Printer();
        }
        /// <summary>
        /// The list of other components is not used; the cfg is passed on unchecked, and the
        /// Printer constructor casts it with "as".
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Printer(cfg);
        }
        /// <summary>
        /// From this namespace the default config is named "Printers.OnePerBatch", for Sxnn meters,
        /// with the defaults set in the PrinterCfg constructor.
        /// </summary>
        public IComponentCfg DefaultConfig()
        {
            // The default config's name is the namespace with its "MELSAVIA.Rig.Output." prefix removed.
            return new PrinterCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Output.".Length), this, MetersKind.Sxnn);
        }
        /// <summary>
        /// Uses the same static PrinterCfg.Serializer that PrinterCfg.GetSerializer returns, so
        /// stored and loaded configs share one XML form.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(PrinterCfg.Serializer, component, this);
        }
    }
    #endregion component builder
    /// <summary>
    /// The batch field is set by ProcessResultsOp and read by Start, so ProcessResultsOp must run
    /// first for each batch.
    /// </summary>
    public class Printer : ComponentBase, RigGenericDevices.IResultsPrinter, IOperation
    {

        #region class properties
        private static readonly ILog log = LogManager.GetLogger(typeof(Printer));
        #endregion class properties

        #region instance properties
        /// <summary>
        /// The change handler overwrites this object's fields in place instead of replacing it,
        /// which is why the field can stay readonly.
        /// </summary>
        private readonly PrinterCfg printerCfg = null;
        private Batch batch = null;
        /// <summary>
        /// Header, item lists and footer are derived by ApplyConfig and derived again after each
        /// accepted config change.
        /// </summary>
        private string header = string.Empty;
        private IList<WMeterRsltItemSpec> commonItems = null;
        private IList<WMeterRsltItemSpec> testItems = null;
        private string footer = string.Empty;

        /// <summary>
        /// Reads the live config, so a value copied in by the change handler shows up here at once.
        /// </summary>
        public bool SupressPrinting { get { return printerCfg.SupressPrinting; } }
        #endregion instance properties

        #region builder
        public Printer() : base() { }

        /// <summary>
        /// If cfg is not a PrinterCfg, the "as" cast leaves printerCfg null.
        /// </summary>
        public Printer(MELSAVIA.Rig.Generic.IComponentCfg cfg)
            : base(cfg)
        {
            printerCfg = cfg as PrinterCfg;
        }

        #endregion builder

        #region methods

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// ApplyConfig runs first so the derived fields exist in both modes; any debug level other
        /// than None skips the printer check and only logs the component as simulated.
        /// </summary>
        public override void Initialize()
        {
            ApplyConfig();

            if (printerCfg.DebugLevel != DebugMode.None)
            {
                log.FatalFormat("{0} simulated: {1}", Name, this);
            }
            else
            {
                string msg;
                // An offline printer aborts initialization with the message that
                // PrinterStatus.IsOnline returned.
                if (!PrinterStatus.IsOnline(printerCfg.PrinterName, out msg))
                {
                    throw new ApplicationException(msg);
                }

                log.FatalFormat("{0} initialized: {1}", Name, this);
            }
        }

        /// <summary>
        /// For example, a header of "Line A~Line B" becomes two lines; only CommonItems1 and
        /// SelectedItems are parsed into item lists.
        /// </summary>
        private void ApplyConfig()
        {
            // convert header and footer from delimited single line to multiline
            header = string.IsNullOrEmpty(printerCfg.Header) ? string.Empty : printerCfg.Header.Replace("~", Environment.NewLine);

            commonItems = WMeterRsltItemSpec.FromStrArray(printerCfg.CommonItems1);

            testItems = WMeterRsltItemSpec.FromStrArray(printerCfg.SelectedItems);

            footer = string.IsNullOrEmpty(printerCfg.Footer) ? string.Empty : printerCfg.Footer.Replace("~", Environment.NewLine);
        }

        #region config change handler

        /// <summary>
        /// Shared by every Printer instance; each instance appends its own handler in
        /// StartChangeHandler.
        /// </summary>
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler = default;

        // because we forward events, we do not register our instance methods as event handlers for static events; instead we forward events to our instance methods
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            // A multicast delegate stops at the first handler that throws, so one failing instance
            // skips the handlers after it; the exception is logged here and does not reach the
            // sender.
            if (CfgChangeHandler != null)
            {
                try { CfgChangeHandler(sender, args); }
                catch (Exception e) { log.Error("CfgChangeHandler(...) failed", e); }
            }
        }

        /// <summary>
        /// Each call adds another handler, and the static event keeps a reference to this instance
        /// through the lambda's capture of this.
        /// </summary>
        public override void StartChangeHandler()
        {
            // we register an instance lambda event handler that deals with our derived config type
            CfgChangeHandler += (sender, args) =>
            {
                PrinterCfg cfg = args.Cfg as PrinterCfg;
                // Only a CfgChange command for a PrinterCfg whose Name matches this component is
                // applied; configs for other printers and other commands are ignored.
                if (cfg != null && cfg.Name.Equals(Name) && args.Command == CfgChangeCmd.CfgChange)
                {
                    // PrinterName and MetersKind are not among the copied fields, so a change
                    // keeps the printer checked at Initialize.
                    this.printerCfg.AutoTestParam = cfg.AutoTestParam;
                    this.printerCfg.PageOrientation = cfg.PageOrientation;
                    this.printerCfg.Template = cfg.Template;
                    this.printerCfg.TopMargin = cfg.TopMargin;
                    this.printerCfg.BottomMargin = cfg.BottomMargin;
                    this.printerCfg.LeftMargin = cfg.LeftMargin;
                    this.printerCfg.TitFntFml = cfg.TitFntFml;
                    this.printerCfg.TitFntSz = cfg.TitFntSz;
                    this.printerCfg.TitFntSty = cfg.TitFntSty;
                    this.printerCfg.HdrFntFml = cfg.HdrFntFml;
                    this.printerCfg.HdrFntSz = cfg.HdrFntSz;
                    this.printerCfg.HdrFntSty = cfg.HdrFntSty;
                    this.printerCfg.BodyFntFml = cfg.BodyFntFml;
                    this.printerCfg.BodyFntSz = cfg.BodyFntSz;
                    this.printerCfg.BodyFntSty = cfg.BodyFntSty;
                    this.printerCfg.FooterFntFml = cfg.FooterFntFml;
                    this.printerCfg.FooterFntSz = cfg.FooterFntSz;
                    this.printerCfg.FooterFntSty = cfg.FooterFntSty;
                    this.printerCfg.GoodOnly = cfg.GoodOnly;
                    this.printerCfg.SupressPrinting = cfg.SupressPrinting;
                    this.printerCfg.Culture = cfg.Culture;
                    this.printerCfg.Header = cfg.Header;
                    this.printerCfg.ColW0Pct = cfg.ColW0Pct;
                    this.printerCfg.ColW1Pct = cfg.ColW1Pct;
                    this.printerCfg.ColW2Pct = cfg.ColW2Pct;
                    this.printerCfg.CommonItems1 = cfg.CommonItems1;
                    this.printerCfg.CommonItems2 = cfg.CommonItems2;
                    this.printerCfg.CommonItems3 = cfg.CommonItems3;
                    this.printerCfg.Form = cfg.Form;
                    this.printerCfg.SelectedItems = cfg.SelectedItems;
                    this.printerCfg.SelectedItems2 = cfg.SelectedItems2;
                    this.printerCfg.BelowW0Pct = cfg.BelowW0Pct;
                    this.printerCfg.BelowW1Pct = cfg.BelowW1Pct;
                    this.printerCfg.BelowW2Pct = cfg.BelowW2Pct;
                    this.printerCfg.BelowItems1 = cfg.BelowItems1;
                    this.printerCfg.BelowItems2 = cfg.BelowItems2;
                    this.printerCfg.BelowItems3 = cfg.BelowItems3;
                    this.printerCfg.Footer = cfg.Footer;
                    this.printerCfg.TestsAreRows = cfg.TestsAreRows;
                    this.printerCfg.GraphLeft = cfg.GraphLeft;
                    this.printerCfg.GraphTop = cfg.GraphTop;
                    this.printerCfg.GraphWid = cfg.GraphWid;
                    this.printerCfg.GraphHgh = cfg.GraphHgh;
                    this.printerCfg.ImgLeft = cfg.ImgLeft;
                    this.printerCfg.ImgTop = cfg.ImgTop;
                    this.printerCfg.ImgWid = cfg.ImgWid;
                    this.printerCfg.ImgHgh = cfg.ImgHgh;
                    this.printerCfg.ImgName = cfg.ImgName;
                    this.printerCfg.DocName = cfg.DocName;

                    // Derives the header, footer and item lists again so they match the values
                    // just copied.
                    ApplyConfig();
                }
            };
        }

        #endregion configuration

        #region IOperation Members

        /// <summary>
        /// Stores the batch for Start and returns this instance as the operation to run.
        /// </summary>
        public IOperation ProcessResultsOp(Batch batch)
        {
            this.batch = batch;
            return this;
        }

        public void Start()
        {
            // In any debug mode Start does nothing, so no document is printed.
            if (printerCfg.DebugLevel == DebugMode.None)
            {
                // The thread culture is saved here and restored after the loop, because a fixed
                // culture below changes how string.Format renders the dates in the document name.
                var savedCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
                // The enum member's name is passed to CultureInfo as the culture name;
                // Culture.system keeps the thread's own culture.
                if (printerCfg.Culture != Culture.system)
                {
                    // the file is to be created using a fixed culture
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(printerCfg.Culture.ToString());
                }

                // Null and disabled meters are skipped; with GoodOnly set, only meters with Passed
                // true go on.
                foreach (WaterMeter wm in batch.WaterMeters)
                {
                    if (wm != null)
                    {
                        if (!wm.Disabled)
                        {
                            if (!printerCfg.GoodOnly || wm.Passed)
                            {
                                // calculate the document name
                                string documentName;
                                // DocName is a composite format string: {0} start time, {1} end
                                // time, {2} batch number, {3} position, {4} serial number; for
                                // example, "Batch {2} pos {3}" gives "Batch 17 pos 4".
                                try
                                {
                                    if (string.IsNullOrEmpty(printerCfg.DocName)) throw new Exception();

                                    documentName = string.Format(printerCfg.DocName, wm.StartTime(), wm.EndTime(), wm.BatchNr(), wm.WMPosition, wm.SerialNr);
                                }
                                catch
                                {
                                    // Reached for an empty DocName or any format failure; the
                                    // result is the batch number alone, e.g. "17", since the
                                    // position has no placeholder.
                                    documentName = string.Format("{0}", batch.BatchNr, wm.WMPosition);
                                }

                                // An empty AutoTestParam lets every remaining meter qualify;
                                // otherwise the meter needs at least one automatic test result for
                                // that parameter.
                                if ((string.IsNullOrEmpty(printerCfg.AutoTestParam)) || (wm.AutoMeterTestRslts(printerCfg.AutoTestParam).Count > 0))
                                {
                                    // PrintResults copies the current config into a new
                                    // OnePerBatchPrinterCfg, renaming SelectedItems to TestItems,
                                    // so the document works from a snapshot taken at this moment.
                                    PrintResults(batch, wm, documentName);

                                    break;      // we only print for the first qualifying meter of the batch
                                }
                            }
                        }
                    }
                }

                System.Threading.Thread.CurrentThread.CurrentCulture = savedCultureInfo;
            }
        }

        /// <summary>
        /// Returns ResultsPrinted whether or not Start found a qualifying meter.
        /// </summary>
        public Event Run()
        {
            return Event.ResultsPrinted;
        }

        /// <summary>
        /// Nothing is held between batches, so there is nothing to release.
        /// </summary>
        public void Stop()
        {

        }
        #endregion IOperationits Members

        #region helpers

        /// <summary>Format and print the results of a single wm pass.</summary>
        /// <param name="batch">All the meters associated with the wm's batch</param>
        /// <param name="wm">The wm whose results are to be printed</param>
        private void PrintResults(Batch batch, WaterMeter wm, string documentName)
        {
            // create the document cfg
            OnePerBatchPrinterCfg cfg = new OnePerBatchPrinterCfg()
            {
                AutoTestParam = printerCfg.AutoTestParam
                ,
                PageOrientation = printerCfg.PageOrientation
                ,
                Template = printerCfg.Template
                ,
                TopMargin = printerCfg.TopMargin
                ,
                BottomMargin = printerCfg.BottomMargin
                ,
                LeftMargin = printerCfg.LeftMargin
                ,
                TitFntFml = printerCfg.TitFntFml
                ,
                TitFntSz = printerCfg.TitFntSz
                ,
                TitFntSty = printerCfg.TitFntSty
                ,
                HdrFntFml = printerCfg.HdrFntFml
                ,
                HdrFntSz = printerCfg.HdrFntSz
                ,
                HdrFntSty = printerCfg.HdrFntSty
                ,
                BodyFntFml = printerCfg.BodyFntFml
                ,
                BodyFntSz = printerCfg.BodyFntSz
                ,
                BodyFntSty = printerCfg.BodyFntSty
                ,
                FooterFntFml = printerCfg.FooterFntFml
                ,
                FooterFntSz = printerCfg.FooterFntSz
                ,
                FooterFntSty = printerCfg.FooterFntSty
                ,
                GoodOnly = printerCfg.GoodOnly
                ,
                SupressPrinting = printerCfg.SupressPrinting
                ,
                CultureInfo = (printerCfg.Culture == Culture.system) ? System.Threading.Thread.CurrentThread.CurrentCulture : new System.Globalization.CultureInfo(printerCfg.Culture.ToString())
                ,
                Header = printerCfg.Header
                ,
                ColW0Pct = printerCfg.ColW0Pct
                ,
                ColW1Pct = printerCfg.ColW1Pct
                ,
                ColW2Pct = printerCfg.ColW2Pct
                ,
                CommonItems1 = printerCfg.CommonItems1
                ,
                CommonItems2 = printerCfg.CommonItems2
                ,
                CommonItems3 = printerCfg.CommonItems3
                ,
                Form = printerCfg.Form
                ,
                TestItems = printerCfg.SelectedItems
                ,
                TestItems2 = printerCfg.SelectedItems2
                ,
                BelowW0Pct = printerCfg.BelowW0Pct
                ,
                BelowW1Pct = printerCfg.BelowW1Pct
                ,
                BelowW2Pct = printerCfg.BelowW2Pct
                ,
                BelowItems1 = printerCfg.BelowItems1
                ,
                BelowItems2 = printerCfg.BelowItems2
                ,
                BelowItems3 = printerCfg.BelowItems3
                ,
                Footer = printerCfg.Footer
                ,
                TestsAreRows = printerCfg.TestsAreRows
                ,
                GraphLeft = printerCfg.GraphLeft
                ,
                GraphTop = printerCfg.GraphTop
                ,
                GraphWid = printerCfg.GraphWid
                ,
                GraphHgh = printerCfg.GraphHgh
                ,
                ImgLeft = printerCfg.ImgLeft
                ,
                ImgTop = printerCfg.ImgTop
                ,
                ImgWid = printerCfg.ImgWid
                ,
                ImgHgh = printerCfg.ImgHgh
                ,
                ImgFullPathName = (wm.ArchivePath != null) ? Path.Combine(wm.ArchivePath, printerCfg.ImgName) : null
            };

            // create the document
            OnePerBatchPrintDocument wmRsltPrinter = new OnePerBatchPrintDocument(batch, cfg, wm, documentName);
            // An empty PrinterName leaves the document's default printer settings; the image path
            // in the snapshot is ArchivePath joined with ImgName, e.g. "C:\arch\17" and
            // "graph.png" give "C:\arch\17\graph.png", and null when the meter has no archive
            // path.
            if (!string.IsNullOrEmpty(printerCfg.PrinterName))
            {
                wmRsltPrinter.PrinterSettings.PrinterName = printerCfg.PrinterName;
            }

            // send the document to the printer
            wmRsltPrinter.Print();
        }
        #endregion helpers
        #endregion methods
    }
    /// <summary>
    /// Public fields are what the XmlSerializer persists; fields the constructor leaves unset, such
    /// as PrinterName, the column widths and the item arrays, stay null or zero.
    /// </summary>
    public class PrinterCfg : ComponentCfgBase, IComponentCfg
    {
        #region instance properties
        /// <summary>
        /// Checked for being online at Initialize and set on the document; empty means the
        /// document's default printer.
        /// </summary>
        public string PrinterName;
        /// <summary>
        /// Empty means every meter qualifies; otherwise it names the automatic test whose results a
        /// meter must have.
        /// </summary>
        public string AutoTestParam;
        // our template content - note that the outer dimensions must already match the printer paper size
        public PageOrientation PageOrientation;
        public string Template;
        // fields used to fix the text area of the page
        public int TopMargin;
        public int BottomMargin;
        public int LeftMargin;
        // section title font and print attributes
        public string TitFntFml;
        public string HdrFntFml;
        public string BodyFntFml;
        public string FooterFntFml;
        public int TitFntSz;
        public int HdrFntSz;
        public int BodyFntSz;
        public int FooterFntSz;
        // print attributes
        public int TitFntSty;
        public int HdrFntSty;
        public int BodyFntSty;
        public int FooterFntSty;
        /// <summary>
        /// When true, meters whose Passed is false are skipped.
        /// </summary>
        public bool GoodOnly;
        /// <summary>
        /// Exposed through Printer.SupressPrinting and copied into each document config.
        /// </summary>
        public bool SupressPrinting;
        /// <summary>
        /// Culture.system keeps the thread culture; any other member is used by its name as a
        /// CultureInfo name.
        /// </summary>
        public Culture Culture;
        // top section: typically header and commonItems1
        public string Header;
        public int ColW0Pct;
        public string[] CommonItems1;
        public int ColW1Pct;
        public string[] CommonItems2;
        public int ColW2Pct;
        public string[] CommonItems3;
        // selected/middle section parameters
        public TableForm Form;
        /// <summary>
        /// Parsed into Printer.testItems and passed to the document as TestItems.
        /// </summary>
        public string[] SelectedItems;
        public string[] SelectedItems2;
        // below section parameters
        public int BelowW0Pct;
        public string[] BelowItems1;
        public int BelowW1Pct;
        public string[] BelowItems2;
        public int BelowW2Pct;
        public string[] BelowItems3;
        // bottom section
        public string Footer;
        // graph image presentation parameters
        public bool TestsAreRows;
        public int GraphLeft;
        public int GraphTop;
        public int GraphWid;
        public int GraphHgh;
        public int ImgLeft;
        public int ImgTop;
        public int ImgWid;
        public int ImgHgh;
        // sundries
        public string ImgName;
        /// <summary>
        /// Composite format string for the document name; see Printer.Start for its five arguments.
        /// </summary>
        public string DocName;

        /// <summary>
        /// Excluded from XML, so it is set only by the public constructor and not restored from a
        /// stored entity.
        /// </summary>
        [XmlIgnore]
        public MetersKind MetersKind;

        #endregion instance properties

        #region serializer
        /// <summary>
        /// Kept static so the generated serializer is built once; XmlSerializer.FromTypes returns
        /// one serializer per type given, and [0] is the one for PrinterCfg.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(PrinterCfg) })[0];
        public override XmlSerializer GetSerializer()
        {
            return PrinterCfg.Serializer;
        }
        #endregion serializer

        #region Gui
        /// <summary>
        /// The component list is not used, and each call returns a fresh control.
        /// </summary>
        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new PrinterCfgCtrl();
        }
        #endregion Gui

        #region builders
        /// <summary>
        /// Leaves every field at its default; the public constructor chains to it before setting
        /// its own defaults.
        /// </summary>
        private PrinterCfg() : base() { }
        /// <summary>
        /// The name, factory and MetersKind come from the caller, e.g. "Printers.OnePerBatch" from
        /// Factory.DefaultConfig.
        /// </summary>
        public PrinterCfg(string name, IComponentFactory factory, MetersKind metersKind)
            : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.MetersKind = metersKind;
            ParentName = string.Empty;

            // here is where the defaults go
            AutoTestParam = string.Empty;
            Template = string.Empty;

            PageOrientation = PageOrientation.Portrait;
            // Margins start at 100 each.
            TopMargin = 100;
            BottomMargin = 100;
            LeftMargin = 100;

            TitFntFml = "Arial";
            TitFntSz = 18;
            TitFntSty = 1;  // FontStyle.Bold

            HdrFntFml = "Arial";
            HdrFntSz = 10;
            HdrFntSty = 0;  // FontStyle.Regular;

            BodyFntFml = "Arial";
            BodyFntSz = 10;
            BodyFntSty = 0; // FontStyle.Regular;

            FooterFntFml = "Arial";
            FooterFntSz = 10;
            FooterFntSty = 0;   // FontStyle.Regular;

            GoodOnly = false;
            SupressPrinting = false;

            Header = string.Empty;
            Footer = string.Empty;
            DocName = string.Empty;
            ImgName = string.Empty;
        }
        #endregion properties

        #region two from string forms
        /// <summary>
        /// Short description of the configuration
        /// </summary>
        /// <returns>Our description of présent state.</returns>
        public string ToString(int i)
        {
            // The argument is ignored; for the default config this yields
            // "Name=Printers.OnePerBatch, Orientation=Portrait, Margins T=100 B=100 L=100,
            // SupressPrinting=no".
            return string.Format("Name={0}, Orientation={1}, Margins T={2} B={3} L={4}, SupressPrinting={5}",
                Name, PageOrientation, TopMargin, BottomMargin, LeftMargin, SupressPrinting ? "yes" : "no"
            );
        }
        #endregion two from string forms
  
    }
}
