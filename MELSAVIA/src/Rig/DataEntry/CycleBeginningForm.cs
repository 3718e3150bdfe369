using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Results.Entities;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry
{
    /// <summary>
    /// Start-of-cycle dialog of the single-meter entry forms (Single, Standard6/12/24/48 and the
    /// camera variants): one purchase order for the batch and one serial number per meter. A row
    /// whose check box is cleared is reported as disabled. Results are read from the public
    /// arrays after Completed turns true; a forced close leaves Completed false and sets
    /// DialogResult to Cancel.
    /// </summary>
    public partial class CycleBeginningForm : Form, IHasCompleted
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CycleBeginningForm));

        /// <summary>
        /// The purchase order is stored in a plain string column of the results database
        /// (255 characters); a longer one is refused by OK.
        /// </summary>
        public const int MaxPurchaseOrderLength = 255;

        public readonly int WaterMetersCount;
        public readonly bool HideOrder;
        public readonly bool RemarksEnabled;
        public readonly bool AlrenoExtensions;
        public readonly bool PlusKeyIsOK;

        /// <summary>
        /// Null when the order is hidden, so the callers keep each meter's order as it is.
        /// </summary>
        public string PurchaseOrder;
        public string[] SNText;
        public bool[] Disabled;
        public string[] Remark;

        private bool completed;
        public bool Completed { get { return completed; } }

        private Label[] labels;
        private CheckBox[] checkBoxes;
        private ComboBox[] snComboBoxes;
        private ComboBox[] remarkComboBoxes;
        private readonly IList<WaterMeter> waterMeters;
        private EventHandler<EventArgs> forceCloseHandler;

        public CycleBeginningForm()
            : this(Data.WMsCount)
        {
        }

        public CycleBeginningForm(int waterMetersCount)
            : this(waterMetersCount, false)
        {
        }

        public CycleBeginningForm(int waterMetersCount, bool hideOrder)
            : this(waterMetersCount, null, hideOrder, false, false, true)
        {
        }

        /// <summary>
        /// The rows start from the meters' serial numbers and disabled flags. When the serial
        /// numbers are entered at the end of the cycle the meters already hold them, so they are
        /// shown for correction.
        /// </summary>
        public CycleBeginningForm(IList<WaterMeter> waterMeters, bool enterSerialNrsAtTheEnd, bool alrenoExtensions, bool plusKeyIsOK)
            : this(waterMeters == null ? Data.WMsCount : waterMeters.Count, waterMeters, false, false, alrenoExtensions, plusKeyIsOK)
        {
        }

        public CycleBeginningForm(IList<WaterMeter> waterMeters, bool enterSerialNrsAtTheEnd, bool alrenoExtensions, bool plusKeyIsOK, bool remarksEnabled)
            : this(waterMeters == null ? Data.WMsCount : waterMeters.Count, waterMeters, false, remarksEnabled, alrenoExtensions, plusKeyIsOK)
        {
        }

        private CycleBeginningForm(int waterMetersCount, IList<WaterMeter> waterMeters, bool hideOrder, bool remarksEnabled, bool alrenoExtensions, bool plusKeyIsOK)
        {
            InitializeComponent();
            ControlBox = false;
            WaterMetersCount = Math.Max(0, waterMetersCount);
            this.waterMeters = waterMeters;
            HideOrder = hideOrder;
            RemarksEnabled = remarksEnabled;
            AlrenoExtensions = alrenoExtensions;
            PlusKeyIsOK = plusKeyIsOK;

            SNText = new string[WaterMetersCount];
            Disabled = new bool[WaterMetersCount];
            Remark = new string[WaterMetersCount];

            CreateRows();
            completed = false;
            StartForceCloseHandler();
        }

        /// <summary>
        /// One row per meter: caption, check box (ticked = meter in the test), serial number and,
        /// with remarks on, a remark. The rows are laid out in columns of RowsPerColumn.
        /// </summary>
        private void CreateRows()
        {
            const int RowsPerColumn = 12;
            const int RowHeight = 34;
            int columnWidth = RemarksEnabled ? 540 : 360;

            labels = new Label[WaterMetersCount];
            checkBoxes = new CheckBox[WaterMetersCount];
            snComboBoxes = new ComboBox[WaterMetersCount];
            remarkComboBoxes = new ComboBox[WaterMetersCount];

            metersPanel.SuspendLayout();
            for (int i = 0; i < WaterMetersCount; i++)
            {
                int x = 8 + (i / RowsPerColumn) * columnWidth;
                int y = 8 + (i % RowsPerColumn) * RowHeight;

                labels[i] = new Label();
                labels[i].AutoSize = false;
                labels[i].Location = new System.Drawing.Point(x, y + 4);
                labels[i].Name = "wmLabel" + (i + 1);
                labels[i].Size = new System.Drawing.Size(150, 24);
                labels[i].Text = "Water Meter " + (i + 1);

                checkBoxes[i] = new CheckBox();
                checkBoxes[i].Location = new System.Drawing.Point(x + 154, y + 6);
                checkBoxes[i].Name = "checkBox" + (i + 1);
                checkBoxes[i].Size = new System.Drawing.Size(18, 18);
                checkBoxes[i].TabStop = false;
                checkBoxes[i].UseVisualStyleBackColor = true;

                snComboBoxes[i] = new ComboBox();
                snComboBoxes[i].FormattingEnabled = true;
                snComboBoxes[i].Location = new System.Drawing.Point(x + 178, y);
                snComboBoxes[i].Name = "snComboBox" + (i + 1);
                snComboBoxes[i].Size = new System.Drawing.Size(170, 31);
                snComboBoxes[i].TabIndex = i;
                snComboBoxes[i].TextChanged += snComboBox_TextChanged;
                snComboBoxes[i].KeyPress += comboBox_KeyPress;

                metersPanel.Controls.Add(labels[i]);
                metersPanel.Controls.Add(checkBoxes[i]);
                metersPanel.Controls.Add(snComboBoxes[i]);

                if (RemarksEnabled)
                {
                    remarkComboBoxes[i] = new ComboBox();
                    remarkComboBoxes[i].FormattingEnabled = true;
                    remarkComboBoxes[i].Location = new System.Drawing.Point(x + 356, y);
                    remarkComboBoxes[i].Name = "remarkComboBox" + (i + 1);
                    remarkComboBoxes[i].Size = new System.Drawing.Size(170, 31);
                    remarkComboBoxes[i].TabIndex = WaterMetersCount + i;
                    remarkComboBoxes[i].KeyPress += comboBox_KeyPress;
                    metersPanel.Controls.Add(remarkComboBoxes[i]);
                }
            }
            metersPanel.ResumeLayout(false);

            int columns = Math.Max(1, (WaterMetersCount + RowsPerColumn - 1) / RowsPerColumn);
            int rows = Math.Max(1, Math.Min(WaterMetersCount, RowsPerColumn));
            metersPanel.Size = new System.Drawing.Size(columns * columnWidth + 16, rows * RowHeight + 16);
        }

        private void CycleBeginningForm_Load(object sender, EventArgs e)
        {
            Localize();

            orderGroupBox.Visible = !HideOrder;
            if (!HideOrder)
            {
                DEUtils.PrepareCombo(orderComboBox, Program.LocalSettings.PurchaseOrderHistory, false);
            }
            loadButton.Visible = AlrenoExtensions;

            // The previous cycle's serial numbers are offered as item 0 only when they were saved
            // for the same number of meters.
            bool lastSNsMatch = Program.LocalSettings.LastMainSNTexts != null
                && Program.LocalSettings.LastMainSNTextsCount == WaterMetersCount;

            for (int i = 0; i < WaterMetersCount; i++)
            {
                if (lastSNsMatch)
                {
                    snComboBoxes[i].Items.Add(Program.LocalSettings.LastMainSNTexts[i] ?? string.Empty);
                }
                if (RemarksEnabled)
                {
                    DEUtils.PrepareCombo(remarkComboBoxes[i], Program.LocalSettings.RemarkHistory, true);
                }

                // With a meter list the rows start from the meters: their serial numbers and
                // their disabled flags. Without it every row starts enabled and empty.
                if (waterMeters != null && i < waterMeters.Count && waterMeters[i] != null)
                {
                    snComboBoxes[i].Text = waterMeters[i].SerialNr ?? string.Empty;
                    checkBoxes[i].Checked = !waterMeters[i].Disabled;
                    if (RemarksEnabled && !string.IsNullOrEmpty(waterMeters[i].Remark))
                    {
                        remarkComboBoxes[i].Text = waterMeters[i].Remark;
                    }
                }
                else
                {
                    checkBoxes[i].Checked = true;
                }
            }

            ClientSize = new System.Drawing.Size(
                Math.Max(metersPanel.Right, okButton.Right) + 16,
                metersPanel.Bottom + 16);

            if (!HideOrder)
            {
                orderComboBox.Focus();
            }
            else if (WaterMetersCount > 0)
            {
                snComboBoxes[0].Focus();
            }
        }

        private void Localize()
        {
            Text = Strings.Production_order_and_serial_numbers;
            orderGroupBox.Text = Strings.Purchase_order;
            okButton.Text = Strings.OkBtnText;
            clearButton.Text = Strings.ClearBtnText;
            loadButton.Text = Strings.Serial_numbers + "...";
            for (int i = 0; i < WaterMetersCount; i++)
            {
                labels[i].Text = string.Format("{0} {1}", Strings.Water_Meter, i + 1);
            }
        }

        /// <summary>
        /// Checks what OK is about to accept. Returns null when the entries are valid, otherwise
        /// the message shown to the operator.
        /// </summary>
        public static string CheckEntries(string purchaseOrder)
        {
            if (purchaseOrder != null && purchaseOrder.Length > MaxPurchaseOrderLength)
            {
                return string.Format(Strings.Purchase_order_may_have_max_N_characters, MaxPurchaseOrderLength);
            }
            return null;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string purchaseOrder = HideOrder ? null : orderComboBox.Text.Trim();
            string message = CheckEntries(purchaseOrder);
            if (message != null)
            {
                MessageBox.Show(this, message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (!HideOrder)
                {
                    orderComboBox.Focus();
                }
                return;
            }

            PurchaseOrder = purchaseOrder;
            if (!HideOrder)
            {
                Program.LocalSettings.UpdateHistory(purchaseOrder, ref Program.LocalSettings.PurchaseOrderHistory, 10);
            }

            for (int i = 0; i < WaterMetersCount; i++)
            {
                SNText[i] = snComboBoxes[i].Text.Trim();
                Disabled[i] = !checkBoxes[i].Checked;
                if (RemarksEnabled)
                {
                    Remark[i] = remarkComboBoxes[i].Text;
                    Program.LocalSettings.UpdateHistory(remarkComboBoxes[i].Text, ref Program.LocalSettings.RemarkHistory, 20);
                }
            }
            // The next cycle offers these serial numbers again.
            Program.LocalSettings.LastMainSNTexts = (string[])SNText.Clone();

            log.DebugFormat("PO={0}, SNs={1}", PurchaseOrder, string.Join(";", SNText));
            completed = true;
            Close();
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            // Clearing the text ticks the row through TextChanged, so every row stays enabled.
            for (int i = 0; i < WaterMetersCount; i++)
            {
                snComboBoxes[i].Text = string.Empty;
                checkBoxes[i].Checked = true;
            }
        }

        /// <summary>
        /// Reads serial numbers from an Alreno file (*.txt, *.kem): one serial number per line,
        /// empty lines skipped, filled into the rows from the first one on.
        /// </summary>
        private void loadButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = string.Format("{0}|*.txt;*.kem|{1}|*.*", Strings.Alreno_extensions, Strings.All_files);
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    LoadSerialNumbers(File.ReadAllLines(dlg.FileName));
                }
                catch (Exception exc)
                {
                    log.ErrorFormat("Reading {0} failed: {1}", dlg.FileName, exc.Message);
                    MessageBox.Show(this, exc.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void LoadSerialNumbers(string[] lines)
        {
            var serialNrs = lines.Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            for (int i = 0; i < WaterMetersCount && i < serialNrs.Count; i++)
            {
                snComboBoxes[i].Text = serialNrs[i];
            }
        }

        private void snComboBox_TextChanged(object sender, EventArgs e)
        {
            // Typing a serial number puts the meter back into the test.
            int i = Array.IndexOf(snComboBoxes, sender as ComboBox);
            if (i >= 0 && snComboBoxes[i].Text.Length > 0)
            {
                checkBoxes[i].Checked = true;
            }
        }

        private void comboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '+' && PlusKeyIsOK)
            {
                e.Handled = true;
                okButton_Click(sender, e);
                return;
            }
            if (e.KeyChar == '\r')
            {
                // Enter moves to the next serial number box and wraps round to the first.
                int i = Array.IndexOf(snComboBoxes, sender as ComboBox);
                if (i < 0)
                {
                    i = Array.IndexOf(remarkComboBoxes, sender as ComboBox);
                }
                if (i >= 0 && WaterMetersCount > 1)
                {
                    snComboBoxes[(i + 1) % WaterMetersCount].Focus();
                }
                e.Handled = true;
            }
        }

        #region Forced close

        public void StartForceCloseHandler()
        {
            // The close request can come from the sequence thread, so it is moved onto the form's
            // thread.
            forceCloseHandler = (object sender, EventArgs args) =>
            {
                if (IsDisposed)
                {
                    return;
                }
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
