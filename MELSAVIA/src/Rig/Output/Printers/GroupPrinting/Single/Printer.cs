/*
 * Prints labels for the enabled water meters of a batch as a polled operation. ProcessResultsOp
 * stores the batch and Start clears both flags; after that the caller keeps calling Run. While the
 * printer is offline, Run shows a status window once and returns Busy. When the printer is online,
 * it closes that window, prints the qualifying meters under the configured culture, and returns
 * ResultsPrinted on that call and on later ones. Config edits arrive through the static
 * CfgChangeHandler event and are copied into printerCfg.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Common;
using Common.Forms;
using log4net;
using Results;
using Results.Entities;
using Results.Output.Printers;
using Results.Output.Printers.Label;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Configs;

using System.Threading;
using System.Drawing;

namespace MELSAVIA.Rig.Output.Printers.GroupPrinting.Single
{
	public class Printer : ComponentBase, IOperation, IResultsPrinter
	{
        /// <summary>
        /// Shared by every instance; each instance's handler filters events by its own Name.
        /// </summary>
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

        private static readonly ILog log = LogManager.GetLogger(typeof(Printer));
		private readonly PrinterCfg printerCfg;

        private Batch batch;
        private IList<WMeterRsltItemSpec> commonItems;
		private Boolean printingCompleted;
		private Boolean statusDlgShown;
		private ModelessForm modelessForm;

		public override String ToString()
		{
			return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}
		
		/// <summary>
		/// A value of 0 also makes PrintResults print nothing, because its copy loop never runs.
		/// </summary>
		public Boolean SupressPrinting { get { return printerCfg.NrOfCopies == 0; } }

		/// <summary>
		/// Leaves printerCfg null; Factory.DummyComponent uses this form.
		/// </summary>
		public Printer()
		{ }

		public Printer(IComponentCfg cfg)
			: base(cfg)
		{
			printerCfg = cfg as PrinterCfg;
		}

		/// <summary>
		/// Builds commonItems first. With DebugMode.No, an offline printer aborts with the status
		/// message; any other debug level skips the check.
		/// </summary>
		public override void Initialize()
		{
			ApplyConfig();

			if (printerCfg.DebugLevel == DebugMode.No)
			{
				String errorMessage;
				if (!PrinterStatus.IsOnline(printerCfg.PrinterName, out errorMessage))
				{
					throw new ApplicationException(errorMessage);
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
            commonItems = WMeterRsltItemSpec.FromStrArray(printerCfg.ItemsToPrint);
		}

		/// <summary>
		/// Subscriber exceptions are logged here instead of reaching the sender.
		/// </summary>
		public static void OnCfgChange(object sender, CfgChangeArgs args)
		{
			if (CfgChangeHandler == null) { return; }
			try
			{
				CfgChangeHandler(sender, args);
			}
			catch (Exception e)
			{
				log.Error("CfgChangeHandler(...) failed", e);
			}
		}
		
		public override void StartChangeHandler()
		{
			// Copies every layout and print field except PrinterName, then rebuilds commonItems
			// through ApplyConfig.
			CfgChangeHandler += delegate(object sender, CfgChangeArgs args)
			{
				var cfg = args.Cfg as PrinterCfg;
				if (cfg != null && cfg.Name.Equals(Name) && args.Command == CfgChangeCmd.CfgChange)
				{
					printerCfg.Template = cfg.Template;
					printerCfg.PageOrientation  = cfg.PageOrientation;
					printerCfg.PaperWidth = cfg.PaperWidth;
					printerCfg.PaperHeight = cfg.PaperHeight;
					printerCfg.ItemsToPrint = cfg.ItemsToPrint;
					printerCfg.FontFamily = cfg.FontFamily;
					printerCfg.FontSize = cfg.FontSize;
					printerCfg.FontStyle = cfg.FontStyle;
					printerCfg.Culture = cfg.Culture;
					printerCfg.NrOfCopies = cfg.NrOfCopies;
					printerCfg.GoodOnly = cfg.GoodOnly;
					printerCfg.BarcodeType = cfg.BarcodeType;
					printerCfg.BarcodeLeft = cfg.BarcodeLeft;
					printerCfg.BarcodeTop = cfg.BarcodeTop;
					printerCfg.BarcodeWidth = cfg.BarcodeWidth;
					printerCfg.BarcodeHeight = cfg.BarcodeHeight;
					ApplyConfig();
				}
			};
		}

		public IOperation ProcessResultsOp(Batch batch)
		{
			this.batch = batch;
			return this;
		}

		public void Start()
		{
			printingCompleted = false;
			statusDlgShown = false;			
		}

        public Event Run() {
			// Debug levels other than No never print. printingCompleted turns later calls into
			// no-ops until Start runs again.
			if(printingCompleted || (printerCfg.DebugLevel != DebugMode.No)) { return Event.ResultsPrinted; }

			String errorMessage;
			if (PrinterStatus.IsOnline(printerCfg.PrinterName, out errorMessage))
			{
				if (statusDlgShown)
				{
					statusDlgShown = false;
					var form = modelessForm;
					if (form != null)
					{
						// The form runs its own message loop on the thread started below, so a
						// close from another thread goes through BeginInvoke.
						if (form.InvokeRequired)
						{
							form.BeginInvoke(new MethodInvoker(form.Close));
						}
						else
						{
							form.Close();
						}
					}
				}

                // The culture applies to the whole print loop and is put back afterwards;
                // Culture.system keeps the thread's current culture.
                CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
                if (printerCfg.Culture != Culture.system)
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(printerCfg.Culture.ToString());
                }

                foreach (var wm in batch.WaterMeters)
                {
                    if(wm != null) {
                        if (!wm.Disabled && wm.PrintLabel)
                        {
                            if (!printerCfg.GoodOnly || wm.Passed)
                            {
                                // The document name is the batch number and the position: for
                                // example, BatchNr 17 and WMPosition 3 give "17-3".
                                PrintResults(wm, String.Format("{0}-{1}", batch.BatchNr, wm.WMPosition));
                            }
                        }
                    }
                }
				Thread.CurrentThread.CurrentCulture = oldCulture;

				printingCompleted = true;

				return Event.ResultsPrinted;
			}
			else
			{
				// statusDlgShown keeps repeated Busy polls from opening new windows; it is cleared
				// once the printer is online again.
				if (!statusDlgShown)
				{
					statusDlgShown = true;

					modelessForm = new ModelessForm(errorMessage);
					new Thread(() => { Application.Run(modelessForm); }).Start();
				}
				return Event.Busy;

			}	
        }

        public void Stop()
        { }

		public void PrintResults(WaterMeter wm, String documentName)
		{
			// A new LabelPrinterCfg is built for each meter from the current printerCfg, so config
			// changes apply from the next label on.
			var prnCfg = new LabelPrinterCfg()
			{
				Template = printerCfg.Template,
				PageOrientation = printerCfg.PageOrientation,
				PaperWidth = printerCfg.PaperWidth,
				PaperHeight = printerCfg.PaperHeight,

				ItemsToPrint = printerCfg.ItemsToPrint,
				FontFamily = printerCfg.FontFamily,
				FontSize = printerCfg.FontSize,
				FontStyle = printerCfg.FontStyle,
				CultureInfo = printerCfg.Culture == Culture.system ? Thread.CurrentThread.CurrentCulture : new CultureInfo(printerCfg.Culture.ToString()),
				GoodOnly = printerCfg.GoodOnly,
				BarcodeType = printerCfg.BarcodeType,
				BarcodeLeft = printerCfg.BarcodeLeft,
				BarcodeTop = printerCfg.BarcodeTop,
				BarcodeWidth = printerCfg.BarcodeWidth,
				BarcodeHeight = printerCfg.BarcodeHeight,
			};

			for (int i = 1; i <= printerCfg.NrOfCopies; i++)
			{
				// The suffix appears only with more than one copy: one copy gives "17-3", two
				// copies give "17-3_1" and "17-3_2".
				String copyMarking = String.Format(printerCfg.NrOfCopies == 1 ? "{0}" : "{0}_{1}", 
					documentName, i);
					
				var docu = new LabelPrintDocument(prnCfg, wm, copyMarking);
				// An empty PrinterName leaves the document on its default printer.
				if(!string.IsNullOrEmpty(printerCfg.PrinterName)) {
					docu.PrinterSettings.PrinterName = printerCfg.PrinterName;
				}			

				docu.Print();
			}
		}
	}
}
