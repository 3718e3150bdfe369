/*
 * Lists stored batches from the results database, filtered by a date range, an exact procedure
 * name and a meter serial number, and shows them in pages of up to LinesCount rows as
 * PreviousResultCtrl controls. On load it opens an NHibernate session, runs the query, points
 * lastDisplayedIx at the last batch so the page with the highest batch numbers shows first, then
 * sets the buttons and redraws. Previous, Next and the reload button move or rebuild that index
 * and redraw. The public On* methods take a batch number, find the batch in the loaded list and
 * act on it. The print, send-again and show-results actions go through events that switch to the
 * UI thread first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Resources;

namespace MELSAVIA.UI.ResultsMI
{
    public partial class PreviousResultsDlg : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(PreviousResultsDlg));

        /// <summary>
        /// Null if opening failed; the query then throws, is caught, and yields an empty list.
        /// Closed by the Close button.
        /// </summary>
        private NHibernate.ISession session;
        private int currentBatchNr;

        /// <summary>
        /// Ordered ascending by BatchNr; paging indexes straight into this list.
        /// </summary>
        private IList<Results.Entities.Batch> batches;
        /// <summary>
        /// A one-element list holding the serial-number filter text, or null when that filter is
        /// empty; each row control receives it.
        /// </summary>
        private IList<string> serialNrs;
        /// <summary>
        /// Index of the bottom row of the current page; the page spans up to LinesCount entries
        /// ending here. It is -1 when no batches were found.
        /// </summary>
        private int lastDisplayedIx;
        private const int LinesCount = 25;

        private PreviousResultsMode mode;

        /// <summary>
        /// Each handler checks InvokeRequired and marshals onto the dialog's thread, because the
        /// Do* methods open dialogs and forms.
        /// </summary>
        public PreviousResultsDlg(PreviousResultsMode mode) {
            InitializeComponent();
            this.mode = mode;
            currentBatchNr = Program.LocalSettings.BatchNr;

            PrintHandler += (sndr, args) =>
            {
                if (this.InvokeRequired) Invoke(new EventHandler<PreviousResultIdEventArgs>(DoPrint), new object[] { sndr, args });
                else DoPrint(sndr, args);
            };


            SendAgainHandler += (sndr, args) =>
            {
                if (this.InvokeRequired) Invoke(new EventHandler<PreviousResultIdEventArgs>(DoSendAgain), new object[] { sndr, args });
                else DoSendAgain(sndr, args);
            };

            ShowResultsHandler += (sndr, args) =>
            {
                if (this.InvokeRequired) Invoke(new EventHandler<PreviousResultIdEventArgs>(DoShowResults), new object[] { sndr, args });
                else DoShowResults(sndr, args);
            };
        }


        /// <summary>
        /// The parameterless form opens the dialog in Show mode.
        /// </summary>
        public PreviousResultsDlg() : this(PreviousResultsMode.Show) {
        }

        /// <summary>
        /// Both pickers are limited to Constants.MinDate through today. The defaults (earliest date
        /// to today) make the first query cover every stored batch up to the end of today.
        /// </summary>
        private void PreviousResultsDlg_Load(object sender, EventArgs e) {
            Localize();
            fromDateTimePicker.MinDate = Constants.MinDate;
            fromDateTimePicker.MaxDate = DateTime.Today;
            fromDateTimePicker.Value = Constants.MinDate;
            fromDateTimePicker.CustomFormat = "dd.MM.yyyy";
            fromDateTimePicker.ShowUpDown = true;
            toDateTimePicker.MinDate = Constants.MinDate;
            toDateTimePicker.MaxDate = DateTime.Today;
            toDateTimePicker.Value = DateTime.Today;
            toDateTimePicker.CustomFormat = "dd.MM.yyyy";
            toDateTimePicker.ShowUpDown = true;

            try {
                session = Results.DB.CreateSession();
            }
            catch(Exception ex) {
                session = null;
                log.ErrorFormat("Opening Results DB failed: {0}", ex.Message);
            }

            // Must run before UpdateButtons and Redraw, which both read batches and
            // lastDisplayedIx.
            batches = GetFilteredBatches(out lastDisplayedIx, out serialNrs);
            UpdateButtons();
            Redraw();
        }

        private void Localize() {
            Text = Strings.Previous_results;
            
            closeButton.Text = Strings.CloseBtnText;
            previousButton.Text = Strings.Previous;
            nextButton.Text = Strings.Next;

            fromLabel.Text = Strings.from;
            toLabel.Text = Strings.to;
            procedureLabel.Text = Strings.Procedure;
        }

        /// <summary>
        /// Picks one of four queries depending on which text boxes are empty; an empty box means no
        /// filter on that field. The upper bound adds a day, so a to-date of day D keeps batches
        /// that started before midnight ending D. The serial filter joins to the batch's water
        /// meters and matches SerialNr exactly, while the procedure filter matches ProcedureName
        /// exactly. Any failure, including a null session, is logged and gives an empty list.
        /// </summary>
        private IList<Results.Entities.Batch> GetFilteredBatches(out int lastIx, out IList<string> serialNrs) {
            IList<Results.Entities.Batch> res;

            try {
                if (string.IsNullOrEmpty(procedureTextBox.Text) && string.IsNullOrEmpty(snTextBox.Text)) {
                    res = session.QueryOver<Results.Entities.Batch>()
                                                .Where(x => x.StartTime >= fromDateTimePicker.Value)
                                                .And(x => x.StartTime < toDateTimePicker.Value.AddDays(1)) // toDateTimePicker is min-date
                                                .OrderBy(x => x.BatchNr).Asc
                                                .List();
                }
                else if (string.IsNullOrEmpty(snTextBox.Text)) {
                    res = session.QueryOver<Results.Entities.Batch>()
                                                .Where(x => x.StartTime >= fromDateTimePicker.Value)
                                                .And(x => x.StartTime < toDateTimePicker.Value.AddDays(1)) // toDateTimePicker is min-date
                                                .And(x => x.ProcedureName == procedureTextBox.Text)
                                                .OrderBy(x => x.BatchNr).Asc
                                                .List();
                }
                else if (string.IsNullOrEmpty(procedureTextBox.Text)) {
                    res = session.QueryOver<Results.Entities.Batch>()
                                                .Where(x => x.StartTime >= fromDateTimePicker.Value)
                                                .And(x => x.StartTime < toDateTimePicker.Value.AddDays(1)) // toDateTimePicker is min-date
                                                .OrderBy(x => x.BatchNr).Asc
                                                .JoinQueryOver<Results.Entities.WaterMeter>(b => b.WaterMeters)
                                                .Where(wm => wm.SerialNr == snTextBox.Text)
                                                .List<Results.Entities.Batch>();
                }
                else {
                    res = session.QueryOver<Results.Entities.Batch>()
                                                .Where(x => x.StartTime >= fromDateTimePicker.Value)
                                                .And(x => x.StartTime < toDateTimePicker.Value.AddDays(1)) // toDateTimePicker is min-date
                                                .And(x => x.ProcedureName == procedureTextBox.Text)
                                                .OrderBy(x => x.BatchNr).Asc
                                                .JoinQueryOver<Results.Entities.WaterMeter>(b => b.WaterMeters)
                                                .Where(wm => wm.SerialNr == snTextBox.Text)
                                                .List<Results.Entities.Batch>();
                }
            }
            catch(Exception ex) {
                res = new List<Results.Entities.Batch>();
                log.ErrorFormat("Reading batches from Results DB failed: {0}", ex.Message);
            }

            serialNrs = !string.IsNullOrEmpty(snTextBox.Text) ? new List<string> {snTextBox.Text} : null;
            
            // Count - 1 makes the first page end at the last, highest-numbered batch; an empty
            // result gives -1.
            lastIx = res.Count - 1;

            return res;
        }

        /// <summary>
        /// Only a batch in the loaded list is acted on. Its number and procedure are set on the
        /// bridge and main window before ReloadBatch is sent. The dialog closes with Cancel whether
        /// or not a match was found.
        /// </summary>
        public void OnReload(object sender, PreviousResultIdEventArgs data) {
            foreach(Results.Entities.Batch b in batches) {
                if(b.BatchNr == data.BatchNr) {
                    MELSAVIA.UiBridge.Bridge.BatchNr = b.BatchNr;
                    Program.MainWnd.ReloadProcedureComboBoxItems(b.ProcedureName);
                    MELSAVIA.UiBridge.Bridge.Ui2Bench(MELSAVIA.UiBridge.UI2BenchCmd.ReloadBatch);
                    break;
                }
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Same sequence as OnReload, but sends ReloadAndFixBatch.
        /// </summary>
        public void OnReloadAndFix(object sender, PreviousResultIdEventArgs data) {
            foreach(Results.Entities.Batch b in batches) {
                if(b.BatchNr == data.BatchNr) {
                    MELSAVIA.UiBridge.Bridge.BatchNr = b.BatchNr;
                    Program.MainWnd.ReloadProcedureComboBoxItems(b.ProcedureName);
                    MELSAVIA.UiBridge.Bridge.Ui2Bench(MELSAVIA.UiBridge.UI2BenchCmd.ReloadAndFixBatch);
                    break;
                }
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public event EventHandler<PreviousResultIdEventArgs> PrintHandler;
        /// <summary>
        /// Exceptions from the handlers are logged and not passed back to the caller.
        /// </summary>
        public void OnPrint(object sender, PreviousResultIdEventArgs data) {
            if (PrintHandler == null) return;
            try {
                PrintHandler.Invoke(sender, data);
            }
            catch(Exception ex) {
                log.Error("PrintHandler(...) failed", ex);
            }
        }
        /// <summary>
        /// Offers every state-machine component that implements IResultsPrinter. It returns if the
        /// selection dialog ends with anything but OK. The chosen operation then runs
        /// synchronously: Start, then Run repeated until it reports ResultsPrinted or
        /// ErrorProcessingResults, then Stop. Because it is invoked on the UI thread, the dialog
        /// does not respond while it prints.
        /// </summary>
        public void DoPrint(object sender, PreviousResultIdEventArgs data) {
            foreach(Results.Entities.Batch b in batches) {
                if(b.BatchNr == data.BatchNr) {
                    IList<MELSAVIA.Rig.GenericDevices.IResultsPrinter> printers = new List<MELSAVIA.Rig.GenericDevices.IResultsPrinter>();

                    foreach(MELSAVIA.Rig.Generic.IComponent c in MELSAVIA.Rig.StateMachine.Components) {
                        if(c is MELSAVIA.Rig.GenericDevices.IResultsPrinter)
                            printers.Add(c as MELSAVIA.Rig.GenericDevices.IResultsPrinter);
                    }
                    PrintResultsSelectionDlg dlg = new PrintResultsSelectionDlg(printers);
                    if(dlg.ShowDialog() != DialogResult.OK) return;

                    MELSAVIA.Rig.IOperation op = dlg.SelectedPrinter.ProcessResultsOp(b);
                    op.Start();
                    MELSAVIA.Rig.Event e;
                    do {
                        e = op.Run();
                    } while(e != MELSAVIA.Rig.Event.ResultsPrinted && e != MELSAVIA.Rig.Event.ErrorProcessingResults);
                    op.Stop();
                }
            }
        }

        public event EventHandler<PreviousResultIdEventArgs> SendAgainHandler;
        /// <summary>
        /// Exceptions from the handlers are logged and not passed back to the caller.
        /// </summary>
        public void OnSendAgain(object sender, PreviousResultIdEventArgs data) {
            if (SendAgainHandler == null) return;
            try {
                SendAgainHandler.Invoke(sender, data);
            }
            catch(Exception ex) {
                log.Error("SendAgainHandler(...) failed", ex);
            }
        }
        public void DoSendAgain(object sender, PreviousResultIdEventArgs data) {
            foreach(Results.Entities.Batch b in batches) {
                if(b.BatchNr == data.BatchNr) {
                }
            }
        }

        public event EventHandler<PreviousResultIdEventArgs> ShowResultsHandler;
        /// <summary>
        /// Exceptions from the handlers are logged and not passed back to the caller.
        /// </summary>
        public void OnShowResults(object sender, PreviousResultIdEventArgs data) {
            if (ShowResultsHandler == null) return;
            try {
                ShowResultsHandler.Invoke(sender, data);
            }
            catch(Exception ex) {
                log.Error("ShowResultsHandler(...) failed", ex);
            }
        }
        /// <summary>
        /// Returns without showing anything if the batch has no meters.
        /// </summary>
        public void DoShowResults(object sender, PreviousResultIdEventArgs data) {
            foreach(Results.Entities.Batch b in batches) {
                if(b.BatchNr == data.BatchNr) {
                    if(b.WaterMeters == null || b.WaterMeters.Count == 0) return;

                    IList<Results.WMeterRsltItemSpec> items = null;
                    // The first enabled meter with data decides which screen layout applies:
                    // compound, then heat meter, otherwise single. No such meter leaves an empty
                    // item list.
                    foreach(Results.Entities.WaterMeter wm in b.WaterMeters) {
                        if(!wm.Disabled && wm.WaterMeterData != null) {
                            if(wm.WaterMeterData.Compound) {
                                items = Results.WMeterRsltItemSpec.FromStrArray(Program.LocalSettings.RsltItems_Screen_CombinedWM);
                            }
                            else if(wm.WaterMeterData.HeatMeter) {
                                items = Results.WMeterRsltItemSpec.FromStrArray(Program.LocalSettings.RsltItems_Screen_HeatM);
                            }
                            else {
                                items = Results.WMeterRsltItemSpec.FromStrArray(Program.LocalSettings.RsltItems_Screen_SingleWM);
                            }
                            break;
                        }
                    }
                    if(items == null) items = new List<Results.WMeterRsltItemSpec>();

                    // Opened with Show, not ShowDialog, so several result windows can stay open.
                    // The group size is clamped to at least 1 (a setting of 0 becomes 1).
                    new Results.Forms.BatchResultsDlg {
                        Text = string.Format(Strings.Results_of_batch_0, b.BatchNr),
                        Results = Results.BatchResults.FromBatch(b),
                        Items = items,
                        PopupResultsLeft = Program.LocalSettings.PopupResultsLeft,
                        PopupResultsTop = Program.LocalSettings.PopupResultsTop,
                        PopupResultsWidth = Program.LocalSettings.PopupResultsWidth,
                        PopupResultsHeight = Program.LocalSettings.PopupResultsHeight,
                        MetersArrangement = Program.LocalSettings.ResultsConfigMeters,
                        TestsArrangement = Program.LocalSettings.ResultsConfigTests,
                        NrMetersInOneGroup = Math.Max(1, Program.LocalSettings.ResultsConfigMetersInOneGroup),
                        ShowDisabledPositions = Program.LocalSettings.ShowDisabledPositions,
                        MinWidth = Program.LocalSettings.ResultsConfigMinWidth,
                        MinHeight = Program.LocalSettings.ResultsConfigMinHeight,
                        RsltsClmnWidths = Program.LocalSettings.RsltsClmnWidths,
                        SerialNrs = data.SerialNrs,
                    }.Show();
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the visible rows from scratch. With 60 batches and lastDisplayedIx 59, rows 35
        /// to 59 are shown; with 10 batches and index 9, rows 0 to 9.
        /// </summary>
        private void Redraw() {
            this.SuspendLayout();
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.Controls.Clear();
            if(batches == null || batches.Count == 0) {
                this.ResumeLayout();
                return;
            }
            for(int v = Math.Max(0, lastDisplayedIx - LinesCount + 1); v <= lastDisplayedIx; v++) {
                Results.Entities.Batch b = batches[v];
                int p = 0;
                int f = 0;

                // A null meter entry counts as failed.
                foreach(Results.Entities.WaterMeter wm in b.WaterMeters) {
                    if(wm != null && wm.Passed) p++;
                    else f++;
                }

                // A batch with no meter entries gets no row, so a page can show fewer than
                // LinesCount rows.
                if(p + f != 0) {
                    flowLayoutPanel1.Controls.Add(new PreviousResultCtrl(
                        this,
                        b.BatchNr, 
                        b.StartTime, b.EndTime, b.ProgramVersion, b.ProcedureName, 
                        b.WaterMeters[0].PurchaseOrder, p, f,
                        b.RsltsSent,
                        mode,
                        serialNrs)
                    );
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// The session is closed before the dialog closes.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e) {
            if(session != null) session.Close();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void previousButton_Click(object sender, EventArgs e) {
            // Floored at LinesCount-1 so the first page stays full when there are enough batches.
            // For 60 batches: 59, then 34, then 24 (not 9), showing rows 0 to 24.
            lastDisplayedIx = Math.Max(lastDisplayedIx - LinesCount, LinesCount-1);
            Redraw();
            UpdateButtons();
        }

        private void nextButton_Click(object sender, EventArgs e) {
            // Capped at the last index. For 60 batches: 24, then 49, then 59 (not 74).
            lastDisplayedIx = Math.Min(lastDisplayedIx + LinesCount, batches.Count -1);
            Redraw();
            UpdateButtons();
        }

        private void UpdateButtons() {
            // Next stays on while batches remain past the current page. Previous stays on while
            // the page does not start at index 0. An empty list (index -1) disables both.
            nextButton.Enabled = lastDisplayedIx < batches.Count - 1 ;
            previousButton.Enabled = lastDisplayedIx > LinesCount-1;
        }

        /// <summary>
        /// Re-reads with the current filter values and jumps back to the last page, in the same
        /// order as on load.
        /// </summary>
        private void reloadButton_Click(object sender, EventArgs e) {
            batches = GetFilteredBatches(out lastDisplayedIx, out serialNrs);
            UpdateButtons();
            Redraw();
        }

        private void PreviousResultsDlg_FormClosing(object sender, FormClosingEventArgs e) {
            // The main window's user display is refreshed only when Restore returns true.
            if(Users.CurrentUser.Restore(this))
                Program.MainWnd.UpdateUser();
        }
    }
}
