/*
 * Prints one results document per water meter of a batch, using a shared printer configuration.
 * After construction, Initialize checks the printer, and StartChangeHandler subscribes the
 * instance to a static event, through which edited configs are copied into the live PrinterCfg.
 * ProcessResultsOp stores the batch and must come before Start. Start then loops over the meters,
 * picks a document name and hands each one to PrintResults, which copies the settings into a fresh
 * OnePerMeterPrinterCfg and prints it. Run and Stop do no work.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Threading;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using GenericDevices = MELSAVIA.Rig.GenericDevices;
using Common;
using Config = Config.Entities;
using log4net;
using OnePerMeterPrinterCfg = Results.Output.Printers.OnePerMeter.OnePerMeterPrinterCfg;
using OnePerMeterPrintDocument = Results.Output.Printers.OnePerMeter.OnePerMeterPrintDocument;
using WMeterRsltItemSpec = Results.WMeterRsltItemSpec;


namespace MELSAVIA.Rig.Output.Printers.OnePerMeter
{
  using Results = global::Results.Entities;

  public class Printer : ComponentBase, IOperation, GenericDevices.IResultsPrinter
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(Printer));
    /// <summary>
    /// The event is static, so every subscribed Printer sees every change and must filter by its
    /// own name.
    /// </summary>
    public static event EventHandler<CfgChangeArgs> CfgChangeHandler = null;

    /// <summary>
    /// This field is null for the parameterless instance, or when the cfg passed in is not a
    /// PrinterCfg.
    /// </summary>
    private readonly PrinterCfg printerCfg;
    private Results.Batch batch;
    private string header;
    private IList<WMeterRsltItemSpec> commonItems;
    private IList<WMeterRsltItemSpec> testItems;
    private string footer;

    public override string ToString() { return string.Format("{0}({1})", ClassName, Cfg.ToString(-1)); }
    public bool SupressPrinting { get { return printerCfg.SupressPrinting; } }

    public Printer() { }

    public Printer(IComponentCfg cfg) :
      base(cfg)
    {
      // The "as" cast yields null rather than throwing for other config types.
      printerCfg = cfg as PrinterCfg;
    }

    /// <summary>
    /// In Normal mode, an offline printer aborts initialization with an ApplicationException
    /// carrying the status text. Any other debug level skips the check and only logs that the
    /// printer is simulated.
    /// </summary>
    public override void Initialize()
    {
      ApplyConfig();
      if (printerCfg.DebugLevel == DebugMode.Normal)
      {
        string error;
        if (!PrinterStatus.IsOnline(printerCfg.PrinterName, out error))
          throw new System.ApplicationException(error);
        log.FatalFormat("{0} initialized: {1}", Name, this);
      }
      else
        log.FatalFormat("{0} simulated: {1}", Name, this);
    }

    private void ApplyConfig()
    {
      // "~" marks a line break, so "Rig~Station 2" becomes two lines. A null or empty Header gives
      // an empty string.
      header = string.IsNullOrEmpty(printerCfg.Header) ? string.Empty : printerCfg.Header.Replace("~", Environment.NewLine);
      commonItems = WMeterRsltItemSpec.FromStrArray(printerCfg.CommonItems1);
      testItems = WMeterRsltItemSpec.FromStrArray(printerCfg.SelectedItems);
      footer = string.IsNullOrEmpty(printerCfg.Footer) ? string.Empty : printerCfg.Footer.Replace("~", Environment.NewLine);
    }

    /// <summary>
    /// Raises the shared change event. If a subscriber throws, the exception is logged, not
    /// propagated. Later subscribers in the multicast list are then not invoked.
    /// </summary>
    public static void OnCfgChange(object sender, CfgChangeArgs args)
    {
      if (CfgChangeHandler == null) return;
      try
      {
        CfgChangeHandler(sender, args);
      }
      catch (Exception ex)
      {
        log.Error("CfgChangeHandler(...) failed", ex);
      }
    }

    public override void StartChangeHandler()
    {
      EventHandler<CfgChangeArgs> handler = null;
      // The closure captures this instance. It acts only on CfgChange commands whose config is a
      // PrinterCfg with exactly this component's Name. It copies the layout, content, image and
      // barcode fields into the existing printerCfg object. PrinterName, DebugLevel and MetersKind
      // are not copied.
      handler = (sender, args) =>
      { PrinterCfg argCfg = args.Cfg as PrinterCfg;
        if(argCfg != null &&
          argCfg.Name.Equals(Name) &&
          args.Command == CfgChangeCmd.CfgChange)
        {
          printerCfg.PageOrientation = argCfg.PageOrientation;
          printerCfg.Template = argCfg.Template;
          printerCfg.TopMargin = argCfg.TopMargin;
          printerCfg.BottomMargin = argCfg.BottomMargin;
          printerCfg.LeftMargin = argCfg.LeftMargin;
          printerCfg.TitFntFml = argCfg.TitFntFml;
          printerCfg.TitFntSz = argCfg.TitFntSz;
          printerCfg.TitFntSty = argCfg.TitFntSty;
          printerCfg.HdrFntFml = argCfg.HdrFntFml;
          printerCfg.HdrFntSz = argCfg.HdrFntSz;
          printerCfg.HdrFntSty = argCfg.HdrFntSty;
          printerCfg.BodyFntFml = argCfg.BodyFntFml;
          printerCfg.BodyFntSz = argCfg.BodyFntSz;
          printerCfg.BodyFntSty = argCfg.BodyFntSty;
          printerCfg.FooterFntFml = argCfg.FooterFntFml;
          printerCfg.FooterFntSz = argCfg.FooterFntSz;
          printerCfg.FooterFntSty = argCfg.FooterFntSty;

          printerCfg.GoodOnly = argCfg.GoodOnly;
          printerCfg.SupressPrinting = argCfg.SupressPrinting;
          printerCfg.Culture = argCfg.Culture;

          // new settings are assumed to be valid and must be applied if reconfiguring
          printerCfg.Header = argCfg.Header;
          printerCfg.ColW0Pct = argCfg.ColW0Pct;
          printerCfg.ColW1Pct = argCfg.ColW1Pct;
          printerCfg.ColW2Pct = argCfg.ColW2Pct;
          printerCfg.CommonItems1 = argCfg.CommonItems1;
          printerCfg.CommonItems2 = argCfg.CommonItems2;
          printerCfg.CommonItems3 = argCfg.CommonItems3;
          printerCfg.Form = argCfg.Form;
          printerCfg.Alignment = argCfg.Alignment;
          printerCfg.SelectedItems = argCfg.SelectedItems;
          printerCfg.SelectedItems2 = argCfg.SelectedItems2;
          printerCfg.BelowW0Pct = argCfg.BelowW0Pct;
          printerCfg.BelowW1Pct = argCfg.BelowW1Pct;
          printerCfg.BelowW2Pct = argCfg.BelowW2Pct;
          printerCfg.BelowItems1 = argCfg.BelowItems1;
          printerCfg.BelowItems2 = argCfg.BelowItems2;
          printerCfg.BelowItems3 = argCfg.BelowItems3;
          printerCfg.Footer = argCfg.Footer;
          printerCfg.TestsAreRows = argCfg.TestsAreRows;

          printerCfg.GraphLeft = argCfg.GraphLeft;
          printerCfg.GraphTop = argCfg.GraphTop;
          printerCfg.GraphWid = argCfg.GraphWid;
          printerCfg.GraphHgh = argCfg.GraphHgh;
          printerCfg.ImgLeft = argCfg.ImgLeft;
          printerCfg.ImgTop = argCfg.ImgTop;
          printerCfg.ImgWid = argCfg.ImgWid;
          printerCfg.ImgHgh = argCfg.ImgHgh;
          printerCfg.ImgName = argCfg.ImgName;

          printerCfg.DocName = argCfg.DocName;

          printerCfg.BarcodeType = argCfg.BarcodeType;
          printerCfg.BarcodeLeft = argCfg.BarcodeLeft;
          printerCfg.BarcodeTop = argCfg.BarcodeTop;
          printerCfg.BarcodeWidth = argCfg.BarcodeWidth;
          printerCfg.BarcodeHeight = argCfg.BarcodeHeight;

          // The derived header, footer and item lists are rebuilt, so they match the copied
          // strings.
          ApplyConfig();
        }
      };
      // Each call adds one more subscription to the static event. The event then holds a reference
      // to this instance.
      CfgChangeHandler += handler;
    }

    /// <summary>
    /// Start reads the batch saved here, so this must be called first.
    /// </summary>
    public IOperation ProcessResultsOp(Results.Batch batch)
    {
      this.batch = batch;
      return this;
    }

    public void Start()
    {
      // In any mode other than Normal, nothing is printed.
      if (printerCfg.DebugLevel == DebugMode.Normal)
      {
        // The thread culture is switched so that dates and numbers in document names follow the
        // configured culture. The Culture enum member's name is used as the culture name, and
        // Culture.system keeps the current one.
        CultureInfo savedCultureInfo = Thread.CurrentThread.CurrentCulture;
        if(printerCfg.Culture != Culture.system)
          Thread.CurrentThread.CurrentCulture = new CultureInfo(printerCfg.Culture.ToString());

        foreach (Results.WaterMeter wm in batch.WaterMeters)
        {
          // Null and disabled meters are skipped. With GoodOnly set, only meters that passed are
          // printed.
          if (wm != null && !wm.Disabled)
          {
            if (!printerCfg.GoodOnly || wm.Passed)
            {
              string documentName;
              try
              {
                // An empty DocName throws on purpose to reach the fallback. A bad format string
                // also throws and falls back. The format arguments are {0} start time, {1} end
                // time, {2} batch number, {3} position and {4} serial number. For example,
                // "{2}_{3}" for batch 17, position 4 gives "17_4".
                if (string.IsNullOrEmpty(printerCfg.DocName)) throw new Exception();
                documentName = string.Format(printerCfg.DocName, wm.StartTime(), wm.EndTime(), wm.BatchNr(), wm.WMPosition, wm.SerialNr);
              }
              catch
              {
                // The fallback name for batch 17, position 4 is "17-4".
                documentName = string.Format("{0}-{1}", batch.BatchNr, wm.WMPosition);
              }
              PrintResults(batch, wm, documentName);
            }
          }
        }
        // The thread culture saved before the loop is restored.
        Thread.CurrentThread.CurrentCulture = savedCultureInfo;
      }
    }

    /// <summary>
    /// Printing already happened in Start, so this only reports the completion event.
    /// </summary>
    public Event Run()
    {
      return Event.ResultsPrinted;
    }

    /// <summary>
    /// Start has finished its loop by the time it returns, so there is nothing to stop.
    /// </summary>
    public void Stop()
    {

    }

    private void PrintResults(Results.Batch batch, Results.WaterMeter wm, string documentName)
    {
      // A fresh settings object is built for each meter, so a config change applied between meters
      // affects later documents. SelectedItems becomes TestItems. The Culture enum is resolved to
      // a CultureInfo. ImgName is joined to the meter's ArchivePath, for example "arch\17" plus
      // "curve.png" gives "arch\17\curve.png". A null ArchivePath leaves ImgFullPathName null.
      OnePerMeterPrinterCfg printerCfgBis = new OnePerMeterPrinterCfg()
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

        GoodOnly = printerCfg.GoodOnly,
        SupressPrinting = printerCfg.SupressPrinting,
        CultureInfo = printerCfg.Culture == Culture.system ? Thread.CurrentThread.CurrentCulture : new CultureInfo(printerCfg.Culture.ToString()),

        // new settings are assumed to be valid and must be applied if reconfiguring
        Header = printerCfg.Header,
        ColW0Pct = printerCfg.ColW0Pct,
        ColW1Pct = printerCfg.ColW1Pct,
        ColW2Pct = printerCfg.ColW2Pct,
        CommonItems1 = printerCfg.CommonItems1,
        CommonItems2 = printerCfg.CommonItems2,
        CommonItems3 = printerCfg.CommonItems3,
        Form = printerCfg.Form,
        Alignment = printerCfg.Alignment,
        TestItems = printerCfg.SelectedItems,
        TestItems2 = printerCfg.SelectedItems2,
        BelowW0Pct = printerCfg.BelowW0Pct,
        BelowW1Pct = printerCfg.BelowW1Pct,
        BelowW2Pct = printerCfg.BelowW2Pct,
        BelowItems1 = printerCfg.BelowItems1,
        BelowItems2 = printerCfg.BelowItems2,
        BelowItems3 = printerCfg.BelowItems3,
        Footer = printerCfg.Footer,
        TestsAreRows = printerCfg.TestsAreRows,

        GraphLeft = printerCfg.GraphLeft,
        GraphTop = printerCfg.GraphTop,
        GraphWid = printerCfg.GraphWid,
        GraphHgh = printerCfg.GraphHgh,
        ImgLeft = printerCfg.ImgLeft,
        ImgTop = printerCfg.ImgTop,
        ImgWid = printerCfg.ImgWid,
        ImgHgh = printerCfg.ImgHgh,
        ImgFullPathName = wm.ArchivePath != null ? System.IO.Path.Combine(wm.ArchivePath, printerCfg.ImgName) : null,

        BarcodeType = printerCfg.BarcodeType,
        BarcodeLeft = printerCfg.BarcodeLeft,
        BarcodeTop = printerCfg.BarcodeTop,
        BarcodeWidth = printerCfg.BarcodeWidth,
        BarcodeHeight = printerCfg.BarcodeHeight
      };

      OnePerMeterPrintDocument printDoc = new OnePerMeterPrintDocument(batch, printerCfgBis, wm, documentName);
      // An empty PrinterName leaves the PrintDocument's default printer in place.
      if (!string.IsNullOrEmpty(printerCfg.PrinterName))
        printDoc.PrinterSettings.PrinterName = printerCfg.PrinterName;
      printDoc.Print();
    }
  }
}
