using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Results.Entities;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.S620
{
    /// <summary>
    /// Cycle beginning and end dialog of the S620 station for mechanical meters: one row per
    /// position with a check box (ticked = meter in the test) and the body number scanned or typed
    /// by the operator. At the cycle end the purchase order is entered too. The configured close
    /// key ('+' or Tab) confirms the form like OK. Results are read through ICycleBeginOrEndForm
    /// after Completed turns true; a forced close leaves Completed false.
    /// </summary>
    public partial class FormForMechanicalMeters : Form, IHasCompleted, ICycleBeginOrEndForm
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FormForMechanicalMeters));

        protected const int RowHeight = 34;
        protected const int RowsPerColumn = 10;
        protected const int ColumnWidth = 380;

        protected readonly IList<WaterMeter> waterMeters;
        /// <summary>
        /// Number of positions shown: the meters of the batch, at most maxWMsCount.
        /// </summary>
        protected readonly int rowsCount;
        protected readonly char closeButton;
        protected readonly bool isEnd;
        protected readonly bool withTracing;

        protected Label[] labels;
        protected CheckBox[] checkBoxes;
        protected TextBox[] bodyNrTextBoxes;

        private bool completed;
        private EventHandler<EventArgs> forceCloseHandler;

        #region ICycleBeginOrEndForm

        /// <summary>
        /// Null at the cycle beginning, where no order is entered.
        /// </summary>
        public string PurchaseOrder { get; set; }
        public string[] BodyNrText { get; set; }
        public int[] AssignedSerialNr { get; set; }
        public string[] CompleteSerialNr { get; set; }
        public bool[] Disabled { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }

        #endregion

        public bool Completed { get { return completed; } }

        public FormForMechanicalMeters()
            : this(new List<WaterMeter>(), 0, '+', false, false)
        {
        }

        /// <param name="waterMeters">Meters of the batch; one row per meter.</param>
        /// <param name="maxWMsCount">Most positions shown; 0 or less shows every meter.</param>
        /// <param name="closeButton">'+' or Tab confirms the form; any other character does not.</param>
        /// <param name="isEnd">True at the cycle end, where the purchase order is entered.</param>
        /// <param name="withTracing">True when the production tracing checks the scanned codes.</param>
        public FormForMechanicalMeters(IList<WaterMeter> waterMeters, int maxWMsCount, char closeButton, bool isEnd, bool withTracing)
        {
            InitializeComponent();
            ControlBox = false;

            this.waterMeters = waterMeters ?? new List<WaterMeter>();
            this.closeButton = closeButton;
            this.isEnd = isEnd;
            this.withTracing = withTracing;
            int count = this.waterMeters.Count;
            rowsCount = maxWMsCount > 0 ? Math.Min(count, maxWMsCount) : count;

            // The arrays hold every meter of the batch, so the caller may index them by meter;
            // meters past the shown rows stay disabled.
            BodyNrText = new string[count];
            AssignedSerialNr = new int[count];
            CompleteSerialNr = new string[count];
            Disabled = new bool[count];
            Prefix = string.Empty;
            Suffix = string.Empty;
            PurchaseOrder = null;
            for (int i = 0; i < count; i++)
            {
                WaterMeter wm = this.waterMeters[i];
                BodyNrText[i] = wm != null && wm.SerialNr != null ? wm.SerialNr : string.Empty;
                AssignedSerialNr[i] = wm != null ? wm.AssignedSerialNr : 0;
                CompleteSerialNr[i] = wm != null && wm.CompleteSerialNr != null ? wm.CompleteSerialNr : string.Empty;
                Disabled[i] = wm == null || wm.Disabled || i >= rowsCount;
            }

            CreateRows();
            completed = false;
            StartForceCloseHandler();
        }

        private void CreateRows()
        {
            labels = new Label[rowsCount];
            checkBoxes = new CheckBox[rowsCount];
            bodyNrTextBoxes = new TextBox[rowsCount];

            metersPanel.SuspendLayout();
            for (int i = 0; i < rowsCount; i++)
            {
                int x = 8 + (i / RowsPerColumn) * ColumnWidth;
                int y = 8 + (i % RowsPerColumn) * RowHeight;

                labels[i] = new Label();
                labels[i].Location = new Point(x, y + 4);
                labels[i].Name = "wmLabel" + (i + 1);
                labels[i].Size = new Size(150, 24);
                labels[i].Text = "Water Meter " + (i + 1);

                checkBoxes[i] = new CheckBox();
                checkBoxes[i].Location = new Point(x + 154, y + 6);
                checkBoxes[i].Name = "checkBox" + (i + 1);
                checkBoxes[i].Size = new Size(18, 18);
                checkBoxes[i].TabStop = false;
                checkBoxes[i].UseVisualStyleBackColor = true;
                checkBoxes[i].CheckedChanged += checkBox_CheckedChanged;

                bodyNrTextBoxes[i] = new TextBox();
                bodyNrTextBoxes[i].Location = new Point(x + 178, y);
                bodyNrTextBoxes[i].Name = "bodyNrTextBox" + (i + 1);
                bodyNrTextBoxes[i].Size = new Size(190, 30);
                bodyNrTextBoxes[i].TabIndex = i;
                bodyNrTextBoxes[i].KeyPress += bodyNrTextBox_KeyPress;

                metersPanel.Controls.Add(labels[i]);
                metersPanel.Controls.Add(checkBoxes[i]);
                metersPanel.Controls.Add(bodyNrTextBoxes[i]);
            }
            metersPanel.ResumeLayout(false);

            int columns = Math.Max(1, (rowsCount + RowsPerColumn - 1) / RowsPerColumn);
            int rows = Math.Max(1, Math.Min(rowsCount, RowsPerColumn));
            metersPanel.Size = new Size(columns * ColumnWidth + 16, rows * RowHeight + 16);
        }

        protected virtual void FormForMechanicalMeters_Load(object sender, EventArgs e)
        {
            Localize();

            orderGroupBox.Visible = isEnd;
            if (isEnd)
            {
                DEUtils.PrepareCombo(orderComboBox, Program.LocalSettings.PurchaseOrderHistory, false);
            }

            for (int i = 0; i < rowsCount; i++)
            {
                bodyNrTextBoxes[i].Text = BodyNrText[i];
                checkBoxes[i].Checked = !Disabled[i];
                bodyNrTextBoxes[i].Enabled = !Disabled[i];
            }

            ClientSize = new Size(Math.Max(metersPanel.Right, okButton.Right) + 16, metersPanel.Bottom + 16);

            TextBox first = bodyNrTextBoxes.FirstOrDefault(t => t.Enabled);
            if (isEnd)
                orderComboBox.Focus();
            else if (first != null)
                first.Focus();
        }

        protected virtual void Localize()
        {
            Text = Strings.Water_meter_data;
            orderGroupBox.Text = Strings.Purchase_order;
            bodyNrLabel.Text = Strings.Body_number;
            okButton.Text = Strings.OkBtnText;
            clearButton.Text = Strings.ClearBtnText;
            for (int i = 0; i < rowsCount; i++)
            {
                labels[i].Text = string.Format("{0} {1}", Strings.Water_Meter, i + 1);
            }
        }

        /// <summary>
        /// Checks the entries that OK is about to accept. Returns null when they are valid,
        /// otherwise the message shown to the operator: the same body number may not be given to
        /// two meters in the test.
        /// </summary>
        public static string CheckEntries(string[] bodyNrs, bool[] disabled)
        {
            var seen = new HashSet<string>();
            for (int i = 0; i < bodyNrs.Length; i++)
            {
                if ((i < disabled.Length && disabled[i]) || string.IsNullOrEmpty(bodyNrs[i]))
                    continue;
                if (!seen.Add(bodyNrs[i]))
                    return Strings.Two_identical_codes_were_found;
            }
            return null;
        }

        /// <summary>
        /// Whether OK may close the form; the form with tracing also asks for the checked parts.
        /// </summary>
        protected virtual string CheckBeforeClose()
        {
            string[] bodyNrs = bodyNrTextBoxes.Select(t => t.Text.Trim()).ToArray();
            bool[] disabled = checkBoxes.Select(c => !c.Checked).ToArray();
            return CheckEntries(bodyNrs, disabled);
        }

        protected void okButton_Click(object sender, EventArgs e)
        {
            string message = CheckBeforeClose();
            if (message != null)
            {
                MessageBox.Show(this, message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            for (int i = 0; i < rowsCount; i++)
            {
                Disabled[i] = !checkBoxes[i].Checked;
                BodyNrText[i] = bodyNrTextBoxes[i].Text.Trim();
            }
            if (isEnd)
            {
                PurchaseOrder = orderComboBox.Text.Trim();
                Program.LocalSettings.UpdateHistory(PurchaseOrder, ref Program.LocalSettings.PurchaseOrderHistory, 10);
            }
            log.DebugFormat("PO={0}, body nrs={1}", PurchaseOrder, string.Join(";", BodyNrText));

            completed = true;
            Close();
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < rowsCount; i++)
            {
                if (bodyNrTextBoxes[i].Enabled)
                    bodyNrTextBoxes[i].Text = string.Empty;
            }
            TextBox first = bodyNrTextBoxes.FirstOrDefault(t => t.Enabled);
            if (first != null)
                first.Focus();
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // A meter taken out of the test keeps its text, but the box cannot be edited.
            int i = Array.IndexOf(checkBoxes, sender as CheckBox);
            if (i >= 0)
                bodyNrTextBoxes[i].Enabled = checkBoxes[i].Checked;
        }

        private void bodyNrTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '+' && closeButton == '+')
            {
                e.Handled = true;
                okButton_Click(sender, e);
                return;
            }
            if (e.KeyChar == '\r')
            {
                // A scanner ends each code with Enter: the next meter in the test gets the focus.
                e.Handled = true;
                int i = Array.IndexOf(bodyNrTextBoxes, sender as TextBox);
                for (int k = 1; i >= 0 && k <= rowsCount; k++)
                {
                    TextBox next = bodyNrTextBoxes[(i + k) % rowsCount];
                    if (next.Enabled)
                    {
                        next.Focus();
                        next.SelectAll();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// With Tab as the close key, Tab confirms the form instead of moving the focus.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (closeButton == '\t' && keyData == Keys.Tab)
            {
                okButton_Click(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        #region Forced close

        public void StartForceCloseHandler()
        {
            forceCloseHandler = (object sender, EventArgs args) =>
            {
                if (IsDisposed)
                    return;
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<EventArgs>(OnForceClose), sender, args);
                    return;
                }
                OnForceClose(sender, args);
            };
            Bridge.CloseModelessFormHandler += forceCloseHandler;
        }

        private void OnForceClose(object sender, EventArgs args)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Bridge.CloseModelessFormHandler -= forceCloseHandler;
            base.OnFormClosed(e);
        }

        #endregion
    }
}
