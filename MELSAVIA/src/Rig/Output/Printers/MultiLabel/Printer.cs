/*
 * Prints a batch's results as labels on a Windows printer. Initialize parses the items to print
 * and, outside debug mode, throws if the configured printer is not online. ProcessResultsOp must
 * run before Start, because it stores the batch that Start prints. Start prints NrOfCopies
 * documents from a snapshot of the settings, under the configured thread culture, and Run then
 * reports ResultsPrinted. A static event shared by all instances carries configuration changes,
 * and the handler of the instance whose Name matches copies the new values into its own
 * printerCfg.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using log4net;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using Results.Entities;
using Results;

using Common;

namespace MELSAVIA.Rig.Output.Printers.MultiLabel
{
  /// <summary>
  /// Component MELSAVIA.Rig.Output.Printers.MultiLabel.
  /// </summary>
  public class Printer : ComponentBase, IOperation, IResultsPrinter, IResultsProcessor
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(Printer));

    /// <summary>
    /// This is null after the parameterless constructor, or when the cfg given is not a PrinterCfg,
    /// so every member that reads it needs the cfg constructor.
    /// </summary>
    private readonly PrinterCfg printerCfg;
    /// <summary>
    /// Set by ProcessResultsOp and read by the next Start.
    /// </summary>
    private Results.Entities.Batch batch;

    /// <summary>
    /// Rebuilt from ItemsToPrint on Initialize and after every matching config change.
    /// </summary>
    private IList<WMeterRsltItemSpec> commonItems;

    /// <summary>
    /// ToString override.
    /// </summary>
    /// <returns>String representation of the instance.</returns>
    public override string ToString()
    {
      return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
    }

    /// <summary>
    /// Supress printing.
    /// </summary>
    public bool SupressPrinting { get { return printerCfg.NrOfCopies == 0; } }

    /// <summary>
    /// Constructor.
    /// </summary>
    public Printer()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="cfg">Configuration to be used to create the component.</param>
    public Printer(IComponentCfg cfg) : base(cfg)
    {
      printerCfg = cfg as PrinterCfg;
    }

    /// <summary>
    /// Starts this component.
    /// </summary>
    public override void Initialize()
    {
      ApplyConfig();

      // In debug mode the hardware check is skipped and the component is logged as simulated.
      if (printerCfg.DebugLevel == DebugMode.Off)
      {
        // The status message from the check becomes the exception text, so Initialize fails when
        // the printer is offline.
        if (!PrinterStatus.IsOnline(printerCfg.PrinterName, out string message))
          throw new ApplicationException(message);
        log.FatalFormat("{0} initialized: {1}", Name, this);
      }
      else log.FatalFormat("{0} simulated: {1}", Name, this);
    }

    private void ApplyConfig()
    {
      commonItems = WMeterRsltItemSpec.FromStrArray(printerCfg.ItemsToPrint);
    }

    /// <summary>
    /// Static, so a single invocation list serves every Printer instance. Each handler filters
    /// events by config Name.
    /// </summary>
    static public event EventHandler<CfgChangeArgs> CfgChangeHandler = null;
    static public void OnCfgChange(object sender, CfgChangeArgs args)
    {
      // With no subscribers the change is simply dropped.
      if (CfgChangeHandler == null) return;

      // An exception is logged and swallowed. A multicast delegate stops at the first handler that
      // throws, so later subscribers miss that change.
      try
      {
        CfgChangeHandler(sender, args);
      }
      catch (Exception e)
      {
        log.Error("CfgChangeHandler(...) failed", e);
      }
    }

    /// <summary>
    /// Registers cfg change handler.
    /// </summary>
    public override void StartChangeHandler()
    {
      // The lambda captures this instance, so the static event keeps it referenced.
      CfgChangeHandler += (object sender, CfgChangeArgs args)=>
      {
        if (args.Cfg is PrinterCfg cfg && cfg.Name.Equals(Name) && args.Command==CfgChangeCmd.CfgChange)
        {
          // Fields are copied into the existing object in place. PrinterName and DebugLevel are
          // not copied, so they keep their startup values.
          printerCfg.PageOrientation = cfg.PageOrientation;
          printerCfg.LabelColumnsCount = cfg.LabelColumnsCount;
          printerCfg.LeftTopLabelLeft = cfg.LeftTopLabelLeft;
          printerCfg.LeftTopLabelTop = cfg.LeftTopLabelTop;
          printerCfg.NrOfCopies = cfg.NrOfCopies;
          printerCfg.GoodOnly = cfg.GoodOnly;
          printerCfg.ItemsToPrint = cfg.ItemsToPrint;

          printerCfg.LabelWidth = cfg.LabelWidth;
          printerCfg.LabelHeight = cfg.LabelHeight;
          printerCfg.Template = cfg.Template;

          printerCfg.FontFamily = cfg.FontFamily;
          printerCfg.FontSize = cfg.FontSize;
          printerCfg.FontStyle = cfg.FontStyle;

          printerCfg.Culture = cfg.Culture;

          printerCfg.BarcodeType = cfg.BarcodeType;
          printerCfg.BarcodeLeft = cfg.BarcodeLeft;
          printerCfg.BarcodeTop = cfg.BarcodeTop;
          printerCfg.BarcodeWidth = cfg.BarcodeWidth;
          printerCfg.BarcodeHeight = cfg.BarcodeHeight;

          // ItemsToPrint may have changed, so commonItems is parsed again.
          ApplyConfig();
        }
      };
    }

    /// <summary>
    /// Event methods to implement.
    /// Save the created results entity and return itself.
    /// </summary>
    /// <param name="batch">Results.</param>
    /// <returns>Itself.</returns>
    public IOperation ProcessResultsOp(Batch batch)
    {
      // Returning itself lets the caller run Start and Run on this instance with the stored batch.
      this.batch = batch;
      return this;
    }

    /// <summary>
    /// OPERATION implementation.
    /// Starts an async code block of activities within the derived component.
    /// </summary>
    public void Start()
    {
      if (printerCfg.DebugLevel == DebugMode.Off)
      {
        // The thread culture is saved and restored so the override only affects printing.
        // Culture.system keeps the current one, and any other value is passed by its enum name to
        // CultureInfo.
        var originalCulture = Thread.CurrentThread.CurrentCulture;
        if(printerCfg.Culture!=Culture.system) Thread.CurrentThread.CurrentCulture = new CultureInfo(printerCfg.Culture.ToString());
        PrintResults(batch, string.Format("{0}", batch.BatchNr));
        Thread.CurrentThread.CurrentCulture = originalCulture;
      }
    }

    /// <summary>
    /// OPERATION implementation.
    /// Returns an async notification.
    /// </summary>
    /// <returns>Async notification.</returns>
    public Event Run()
    {
      // Printing already finished synchronously inside Start, so the notification is returned
      // right away.
      return Event.ResultsPrinted;
    }

    /// <summary>
    /// OPERATION implementation.
    /// Stops all threads or does anything necessary.
    /// </summary>
    public void Stop() {}

    private void PrintResults(Results.Entities.Batch batch, string documentName)
    {
      // This local snapshot shadows the field. NrOfCopies and PrinterName stay out of it because
      // this method handles them itself.
      Results.Output.Printers.MultiLabel.MultiLabelPrinterCfg printerCfg = new
        Results.Output.Printers.MultiLabel.MultiLabelPrinterCfg()
        {
          PageOrientation = this.printerCfg.PageOrientation,
          LabelColumnsCount = this.printerCfg.LabelColumnsCount,
          LeftTopLabelLeft = this.printerCfg.LeftTopLabelLeft,
          LeftTopLabelTop = this.printerCfg.LeftTopLabelTop,
          GoodOnly = this.printerCfg.GoodOnly,
          ItemsToPrint = this.printerCfg.ItemsToPrint,

          LabelWidth = this.printerCfg.LabelWidth,
          LabelHeight = this.printerCfg.LabelHeight,
          Template = this.printerCfg.Template,

          FontFamily = this.printerCfg.FontFamily,
          FontSize = this.printerCfg.FontSize,
          FontStyle = this.printerCfg.FontStyle,
          CultureInfo = this.printerCfg.Culture == Culture.system ? Thread.CurrentThread.CurrentCulture : new CultureInfo(this.printerCfg.Culture.ToString()),

          BarcodeType = this.printerCfg.BarcodeType,
          BarcodeLeft = this.printerCfg.BarcodeLeft,
          BarcodeTop = this.printerCfg.BarcodeTop,
          BarcodeWidth = this.printerCfg.BarcodeWidth,
          BarcodeHeight = this.printerCfg.BarcodeHeight
        };

      // When NrOfCopies is 0 the loop body never runs, which matches SupressPrinting.
      for (int i = 1; i <= this.printerCfg.NrOfCopies; i++)
      {
        // For batch 42, one copy is named "42", while three copies are named "42_1", "42_2" and
        // "42_3".
        string name = string.Format(this.printerCfg.NrOfCopies==1?"{0}":"{0}_{1}", documentName, i);
        Results.Output.Printers.MultiLabel.MultiLabelPrintDocument printDoc = new Results.Output.Printers.MultiLabel.MultiLabelPrintDocument(batch, printerCfg, name);
        // An empty PrinterName leaves the PrintDocument on its default printer.
        if (!string.IsNullOrEmpty(this.printerCfg.PrinterName)) printDoc.PrinterSettings.PrinterName = this.printerCfg.PrinterName;
        printDoc.Print();
      }
    }
  }
}
