/*
 * Prints the results of a finished batch on a configured Windows printer as one or more Enhanced
 * print documents, acting as a polled operation. ProcessResultsOp stores the batch and returns
 * this object. Start resets the state flags, and Run is then called repeatedly: it returns Busy
 * while the printer is offline and ResultsPrinted once printing is done or a debug mode simulates
 * it. Config edits reach running printers through a static event that each instance joins in
 * StartChangeHandler and that OnCfgChange raises.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using log4net;
using NHibernate;
using NHibernate.Linq;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;
using Common;
using Results.Output.Printers.Enhanced;
using Common.Forms;
namespace MELSAVIA.Rig.Output.Printers.Enhanced
{
  public class Printer : ComponentBase, IOperation, IResultsPrinter, IResultsProcessor, IComponent
  {
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Printer));
    private readonly PrinterCfg printerCfg;
    private Results.Entities.Batch batch;
    private string header;
    private IList<Results.WMeterRsltItemSpec> commonItems;
    private IList<Results.WMeterRsltItemSpec> testItems;
    private string footer;
    /// <summary>
    /// Set once Run has printed, so later Run calls return ResultsPrinted without printing again;
    /// Start clears it.
    /// </summary>
    private bool printingCompleted;
    /// <summary>
    /// True while the offline status dialog is open, so Run opens at most one dialog per outage and
    /// closes it when the printer comes back.
    /// </summary>
    private bool statusDlgShown;
    /// <summary>
    /// Written by Run on the calling thread, but the form runs on its own UI thread, so closing it
    /// has to go through BeginInvoke.
    /// </summary>
    private ModelessForm modelessForm;

    public override string ToString()
    {
      return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
    }

    /// <summary>
    /// Static, so one raise reaches every Printer that subscribed, and each one filters by its own
    /// name.
    /// </summary>
    public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

    /// <summary>
    /// Reads the live config, so it reflects edits applied by the change handler.
    /// </summary>
    public bool SupressPrinting
    {
      get
      {
        return printerCfg.SupressPrinting;
      }
    }

    /// <summary>
    /// Leaves printerCfg null; the factories use this for dummy components.
    /// </summary>
    public Printer()
    {
    }

    public Printer(IComponentCfg cfg)
      : base(cfg)
    {
      printerCfg = cfg as PrinterCfg;
    }

    /// <summary>
    /// In Off debug mode an offline printer aborts initialization with the status message. In any
    /// other mode the printer is not checked and only the simulated state is logged.
    /// </summary>
    public override void Initialize()
    {
      ApplyConfig();

      if (printerCfg.DebugLevel == DebugMode.Off)
      {
        string errMsg;
        if (!PrinterStatus.IsOnline(printerCfg.PrinterName, out errMsg))
        {
          throw new ApplicationException(errMsg);
        }
        log.FatalFormat("{0} initialized: {1}", Name, this);
      }
      else
      {
        log.FatalFormat("{0} simulated: {1}", Name, this);
      }

    }

    private void ApplyConfig()
    {
      // A tilde marks a line break, so a header "Lab A~Room 3" becomes two lines; a null or empty
      // value gives an empty string.
      header = string.IsNullOrEmpty(printerCfg.Header) ? string.Empty : printerCfg.Header.Replace("~", Environment.NewLine);
      commonItems = Results.WMeterRsltItemSpec.FromStrArray(printerCfg.CommonItems);
      testItems = Results.WMeterRsltItemSpec.FromStrArray(printerCfg.SelectedItems);
      footer = string.IsNullOrEmpty(printerCfg.Footer) ? string.Empty : printerCfg.Footer.Replace("~", Environment.NewLine);
    }

    /// <summary>
    /// An exception from a subscriber is logged here and does not propagate. Under multicast
    /// delegate rules, it also stops the subscribers after it from running.
    /// </summary>
    public static void OnCfgChange(object sender, CfgChangeArgs args)
    {
      if (CfgChangeHandler != null)
      {
        try
        {
          CfgChangeHandler(sender, args);
        }
        catch (Exception ex)
        {
          log.Error("CfgChangeHandler(...) failed", ex);
        }
      }
    }



    /// <summary>
    /// Each call adds another subscription, so calling it twice applies each change twice.
    /// </summary>
    public override void StartChangeHandler()
    {
      CfgChangeHandler += (sender, args) =>
      {
        PrinterCfg cfg = args.Cfg as PrinterCfg;
        // Only full config changes for the printer with the same name are applied; other commands
        // and other component configs are ignored.
        if ((cfg != null) && (cfg.Name.Equals(this.Name) == true) && (args.Command == CfgChangeCmd.CfgChange))
        {
          // Fields are copied into the existing object instead of replacing it. PrinterName and
          // the debug level are not among them, so the target printer and the simulation mode stay
          // as loaded.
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
          printerCfg.GoodOnly = cfg.GoodOnly;
          printerCfg.SupressPrinting = cfg.SupressPrinting;
          printerCfg.Culture = cfg.Culture;
          printerCfg.CommonItems = cfg.CommonItems;
          printerCfg.SelectedItems = cfg.SelectedItems;
          printerCfg.Header = cfg.Header;
          printerCfg.Footer = cfg.Footer;
          printerCfg.DocName = cfg.DocName;
          printerCfg.NrOfCopies = cfg.NrOfCopies;
          printerCfg.BarcodeType = cfg.BarcodeType;
          printerCfg.BarcodeWidth = cfg.BarcodeWidth;
          printerCfg.BarcodeHeight = cfg.BarcodeHeight;

          // Recomputes the derived header, footer and item lists from the new values.
          ApplyConfig();
        }
      };
    }


    /// <summary>
    /// Run reads the batch stored here, so this must come before Start and Run.
    /// </summary>
    public IOperation ProcessResultsOp(Results.Entities.Batch batch)
    {
      this.batch = batch;
      return this;
    }


    public void Start()
    {
      printingCompleted = false;
      statusDlgShown = false;
    }

    public Event Run()
    {
      // With any debug mode other than Off, printing is simulated and reported as done at once.
      if (printingCompleted || (printerCfg.DebugLevel != DebugMode.Off))
      {
        return Event.ResultsPrinted;
      }

      string errorMsg;
      if (PrinterStatus.IsOnline(printerCfg.PrinterName, out errorMsg))
      {
        if (statusDlgShown)
        {
          statusDlgShown = false;
          // Copying to a local keeps the null check and the calls on the same form reference.
          ModelessForm shownForm = modelessForm;
          if (shownForm != null && shownForm.IsHandleCreated)
          {
            // The form runs its own message loop on another thread, so Close is marshalled to that
            // thread.
            shownForm.BeginInvoke(new MethodInvoker(shownForm.Close));
          }
        }

        // The thread culture is switched only for the printing below and restored afterwards,
        // because it affects date and number formatting on this thread.
        CultureInfo currCult = System.Threading.Thread.CurrentThread.CurrentCulture;
        //if a culture is selected for printers the assign it
        if (printerCfg.Culture != Culture.system)
        {
          // The Culture enum name is used as the culture name.
          System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(printerCfg.Culture.ToString());
        }

        string docName;
        try
        {
          // An empty template jumps to the catch, which also handles a template that string.Format
          // rejects, so both cases fall back to the end-time name.
          if (string.IsNullOrEmpty(printerCfg.DocName))
          {
            throw new Exception();
          }
          // Placeholders 0, 1 and 2 are start time, end time and batch number; for example,
          // "Batch{2}" with batch number 42 gives "Batch42".
          docName = string.Format(printerCfg.DocName, batch.StartTime, batch.EndTime, batch.BatchNr);
        }
        catch
        {
          // The fallback formats the end time as eight date digits, a dash and four digits of
          // hours and minutes.
          docName = string.Format("{0:yyyyMMdd-HHmm}", batch.EndTime);
        }


        PrintResults(batch, docName);

        //restore culture
        System.Threading.Thread.CurrentThread.CurrentCulture = currCult;

        printingCompleted = true;
        return Event.ResultsPrinted;
      }
      else
      { // printer not ready: use status dlg to inform user about what printer define issue
        // The dialog gets its own thread and message loop, so Run can return Busy and be polled
        // again without blocking on it.
        if (!statusDlgShown)
        {
          statusDlgShown = true;
          modelessForm = new ModelessForm(errorMsg, 0, 0, null, null);
          Thread thread = new Thread(new ThreadStart(() => {
            Application.Run(modelessForm);
          })
          );
          thread.Start();
        }
      }

      // Busy tells the caller to poll again later.
      return Event.Busy;
    }

    public void Stop()
    {
    }

    private void PrintResults(Results.Entities.Batch batch, string documentName)
    {
      // A batch with no water meters prints nothing but still counts as printed in Run.
      if (batch.WaterMeters.Count > 0)
      {
        // The Enhanced document takes its own config type, so every layout field is copied and
        // Header and Footer are passed as stored. With Culture.system the thread culture is used,
        // which Run has left unchanged in that case.
        EnhancedPrinterCfg cfg = new EnhancedPrinterCfg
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
          CultureInfo = printerCfg.Culture == Culture.system ? System.Threading.Thread.CurrentThread.CurrentCulture : new CultureInfo(printerCfg.Culture.ToString()),
          Header = printerCfg.Header,
          CommonItems = printerCfg.CommonItems,
          TestItems = printerCfg.SelectedItems,
          Footer = printerCfg.Footer,
          BarcodeType = printerCfg.BarcodeType,
          BarcodeWidth = printerCfg.BarcodeWidth,
          BarcodeHeight = printerCfg.BarcodeHeight
        };

        // NrOfCopies 1 prints one document named as given, and 3 prints "name-1", "name-2" and
        // "name-3"; zero or less prints none.
        for (int ix = 1; ix <= printerCfg.NrOfCopies; ix++)
        {
          string docNameCpy = string.Format(printerCfg.NrOfCopies == 1 ? "{0}" : "{0}-{1}", documentName, ix);
          // Each copy is a separate print job with its own document.
          EnhancedPrintDocument report = new EnhancedPrintDocument(batch, cfg, docNameCpy);

          //if the defined printer name is not found then printer settings remain intact i.e. default printer.
          if (!string.IsNullOrEmpty(printerCfg.PrinterName))
          {
            report.PrinterSettings.PrinterName = printerCfg.PrinterName;
          }

          report.Print();
        }
      }
    }
  }
}
