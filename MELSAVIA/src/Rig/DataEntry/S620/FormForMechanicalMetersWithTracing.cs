using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using NHibernate;
using Results.Entities;
using SharedDatabase.Entities;
using MELSAVIA.Resources;
using MELSAVIA.Rig.DataEntry.S620.CheckItems;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.DataEntry.S620
{
    /// <summary>
    /// The S620 dialog with production tracing: besides the body numbers it shows the order and
    /// workflow from the tracing database and one check item per part of the workstep (the parts
    /// of the workflow summary). For each meter in the test, in turn, the operator scans the
    /// parts' codes; the check items check each code against its part and report it here. The
    /// first part's code is the meter's body number. A code that fails its check is refused with
    /// a red flash and the reason in the status line; the same part is asked again.
    /// </summary>
    public class FormForMechanicalMetersWithTracing : FormForMechanicalMeters
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FormForMechanicalMetersWithTracing));

        private readonly bool ordersFromProdTracing;
        private readonly string order;
        private readonly string workflow;

        private readonly List<ICheckItem> checkItems = new List<ICheckItem>();
        private int currentMeter = -1;
        private int currentItem = -1;

        private Label orderLabel;
        private Label statusLabel;
        private FlowLayoutPanel partsPanel;
        private Timer flashTimer;

        public FormForMechanicalMetersWithTracing(IList<WaterMeter> waterMeters, int maxWMsCount, char closeButton, bool isEnd, bool withTracing,
            bool ordersFromProdTracing, string order, string workflow)
            : base(waterMeters, maxWMsCount, closeButton, isEnd, withTracing)
        {
            this.ordersFromProdTracing = ordersFromProdTracing;
            this.order = order ?? string.Empty;
            this.workflow = workflow ?? string.Empty;
            CreateTracingControls();
        }

        private void CreateTracingControls()
        {
            SuspendLayout();

            orderLabel = new Label();
            orderLabel.AutoSize = true;
            orderLabel.Font = new Font("Verdana", 12F);
            orderLabel.Name = "orderLabel";

            partsPanel = new FlowLayoutPanel();
            partsPanel.FlowDirection = FlowDirection.TopDown;
            partsPanel.WrapContents = false;
            partsPanel.AutoSize = true;
            partsPanel.Name = "partsPanel";

            statusLabel = new Label();
            statusLabel.AutoSize = true;
            statusLabel.Font = new Font("Verdana", 12F, FontStyle.Bold);
            statusLabel.ForeColor = Color.DarkRed;
            statusLabel.Name = "statusLabel";

            flashTimer = new Timer();
            flashTimer.Tick += flashTimer_Tick;

            Controls.Add(orderLabel);
            Controls.Add(partsPanel);
            Controls.Add(statusLabel);
            ResumeLayout(false);
        }

        /// <summary>
        /// The parts of the workstep: those the workflow summary names, as stored in the tracing
        /// database. None without a tracing database or a workflow summary.
        /// </summary>
        private IList<Part> ReadParts()
        {
            var parts = new List<Part>();
            if (ProcessData.TracingDB == null || ProcessData.WorkflowSummary == null)
                return parts;
            try
            {
                using (ISession session = ProcessData.TracingDB.SessionFactory.OpenSession())
                {
                    foreach (string name in new[] { ProcessData.WorkflowSummary.Part1Name, ProcessData.WorkflowSummary.Part2Name })
                    {
                        if (string.IsNullOrEmpty(name))
                            continue;
                        Part part = session.QueryOver<Part>().Where(x => x.Name == name).List().FirstOrDefault();
                        if (part != null)
                            parts.Add(part);
                    }
                    session.Close();
                }
            }
            catch (Exception exc)
            {
                log.ErrorFormat("Reading the parts of workflow {0} failed: {1}", workflow, exc.Message);
            }
            return parts;
        }

        protected override void FormForMechanicalMeters_Load(object sender, EventArgs e)
        {
            base.FormForMechanicalMeters_Load(sender, e);

            // The order comes from the tracing database: it is shown, and entered only when the
            // orders are not taken from there.
            orderLabel.Text = string.Format("{0}: {1}   {2}", Strings.PO, order, workflow);
            if (isEnd && ordersFromProdTracing)
            {
                orderComboBox.Text = order;
                orderComboBox.Enabled = false;
            }

            int k = 0;
            foreach (Part part in ReadParts())
            {
                var item = new Barcode(this, part);
                item.IxPolozky = k++;
                checkItems.Add(item);
                partsPanel.Controls.Add(item);
            }

            // Tracing rows go above the meters.
            orderLabel.Location = new Point(12, metersPanel.Top);
            partsPanel.Location = new Point(12, orderLabel.Bottom + 8);
            partsPanel.PerformLayout();
            statusLabel.Location = new Point(12, partsPanel.Bottom + 8);
            int shift = statusLabel.Bottom + 8 - metersPanel.Top;
            metersPanel.Top += shift;
            bodyNrLabel.Top += shift;
            ClientSize = new Size(Math.Max(ClientSize.Width, partsPanel.Right + 16), metersPanel.Bottom + 16);

            NextMeter(-1);
        }

        /// <summary>
        /// Makes the next meter in the test after the given one current and asks for its first
        /// part; after the last one the OK button gets the focus.
        /// </summary>
        private void NextMeter(int after)
        {
            if (currentMeter >= 0 && currentMeter < rowsCount)
                labels[currentMeter].ForeColor = Color.Black;

            currentMeter = -1;
            for (int i = after + 1; i < rowsCount; i++)
            {
                if (checkBoxes[i].Checked)
                {
                    currentMeter = i;
                    break;
                }
            }
            if (currentMeter < 0 || checkItems.Count == 0)
            {
                currentItem = -1;
                okButton.Focus();
                return;
            }
            labels[currentMeter].ForeColor = Color.Blue;
            foreach (ICheckItem item in checkItems)
                item.ClearCode();
            FocusItem(0);
        }

        private void FocusItem(int ix)
        {
            foreach (ICheckItem item in checkItems)
                item.ResetFocus();
            currentItem = ix;
            checkItems[ix].SetFocus();
        }

        /// <summary>
        /// A check item's focus button was pressed: that part is asked next.
        /// </summary>
        public void OnFocusPressed(object sender, FocusPressedEventArgs e)
        {
            if (e.IxPolozky < 0 || e.IxPolozky >= checkItems.Count)
                return;
            foreach (ICheckItem item in checkItems)
                if (item.IxPolozky != e.IxPolozky)
                    item.ResetFocus();
            currentItem = e.IxPolozky;
        }

        /// <summary>
        /// A check item reports a code. A code with an error is refused; a good code is kept (the
        /// first part's code is the current meter's body number) and the next part, or the next
        /// meter, is asked.
        /// </summary>
        public void OnBarcodeReceived(object sender, BarcodeReceivedEventArgs e)
        {
            if (currentMeter < 0 || e.IxPolozky < 0 || e.IxPolozky >= checkItems.Count)
                return;

            string message = PartErrorMessage(e.Error, checkItems[e.IxPolozky].Part);
            if (message != null)
            {
                log.InfoFormat("Meter {0}, part {1}: code {2} refused ({3})", currentMeter + 1, e.IxPolozky, e.Barcode, e.Error);
                statusLabel.Text = message;
                OnColorFlash(this, new ColorFlashEventArgs(500, Color.Red, 300, 800));
                FocusItem(e.IxPolozky);
                return;
            }

            statusLabel.Text = string.Empty;
            if (e.IxPolozky == 0)
                bodyNrTextBoxes[currentMeter].Text = e.Barcode;

            if (e.IxPolozky + 1 < checkItems.Count)
                FocusItem(e.IxPolozky + 1);
            else
                NextMeter(currentMeter);
        }

        /// <summary>
        /// The text shown for a refused code; null for a good one.
        /// </summary>
        public static string PartErrorMessage(PartError error, Part part)
        {
            switch (error)
            {
                case PartError.None:
                    return null;
                case PartError.PrviousRecordMissing:
                    return Strings.Previous_step_is_missing_or_NOK;
                case PartError.FieldEmpty:
                    return string.Format(Strings.Invalid_0, part != null ? part.Name : string.Empty) + " (" + Strings.Empty + ")";
                default:
                    return string.Format(Strings.Invalid_0, part != null ? part.Name : string.Empty);
            }
        }

        /// <summary>
        /// Flashes the parts in the given colour and beeps.
        /// </summary>
        public void OnColorFlash(object sender, ColorFlashEventArgs e)
        {
            partsPanel.BackColor = e.FlashColor;
            flashTimer.Interval = Math.Max(1, e.FlashTime);
            flashTimer.Start();
            if (e.BeepTime > 0)
            {
                try { Console.Beep(e.BeepFrequency, e.BeepTime); }
                catch (Exception) { /* no speaker */ }
            }
        }

        private void flashTimer_Tick(object sender, EventArgs e)
        {
            flashTimer.Stop();
            partsPanel.BackColor = BackColor;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            flashTimer.Stop();
            flashTimer.Dispose();
            base.OnFormClosed(e);
        }
    }
}
