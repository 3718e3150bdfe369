/*
 * Builds one label and one end-state text box per meter in code, in columns of LineSize rows, and
 * on Load localizes the captions, fits the window to the panel and focuses the first box. OK or
 * the '+' key trims every entry into EndStateText, marks the form completed and closes it, and a
 * caller polls Completed to learn when the entries can be read. The constructor subscribes a
 * handler to the bridge's close request, and OnFormClosed removes it again.
 */
using System;
using System.Windows.Forms;
using log4net;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry
{
    /// <summary>
    /// End-of-cycle dialog of the single-meter entry forms: one end state (register reading as
    /// text) per meter. The meters are grouped by bench line: each line of lineSize meters gets a
    /// column. EndStateText is read after Completed turns true; a forced close leaves Completed
    /// false and sets DialogResult to Cancel.
    /// </summary>
    public partial class CycleEndForm : Form, IHasCompleted
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CycleEndForm));

        public readonly int WaterMetersCount;
        /// <summary>
        /// The number of meters, the same as WaterMetersCount.
        /// </summary>
        public int WMsCount { get { return WaterMetersCount; } }
        public readonly int LineSize;
        public string[] EndStateText;

        private bool completed;
        public bool Completed { get { return completed; } }

        private Label[] labels;
        private TextBox[] endStateTextBoxes;
        private EventHandler<EventArgs> forceCloseHandler;

        public CycleEndForm()
            : this(Data.WMsCount)
        {
        }

        public CycleEndForm(int waterMetersCount)
            : this(waterMetersCount, 12)
        {
        }

        public CycleEndForm(int waterMetersCount, int lineSize)
        {
            InitializeComponent();
            ControlBox = false;
            WaterMetersCount = Math.Max(0, waterMetersCount);
            // A line size of 0 (not configured) or one above the meter count puts all meters in
            // one column.
            LineSize = (lineSize <= 0 || lineSize > WaterMetersCount) ? Math.Max(1, WaterMetersCount) : lineSize;
            // Entries stay null until OK copies the boxes into them.
            EndStateText = new string[WaterMetersCount];
            // LineSize must be set before this call because CreateRows divides by it; it is at
            // least 1, so even zero meters cause no division by zero.
            CreateRows();
            completed = false;
            StartForceCloseHandler();
        }

        private void CreateRows()
        {
            const int RowHeight = 34;
            const int ColumnWidth = 330;

            labels = new Label[WaterMetersCount];
            endStateTextBoxes = new TextBox[WaterMetersCount];

            metersPanel.SuspendLayout();
            for (int i = 0; i < WaterMetersCount; i++)
            {
                // Index divided by LineSize picks the column and the remainder picks the row: with
                // LineSize 12, index 13 goes to column 1, row 1, so x = 8 + 330 = 338 and y = 8 +
                // 34 = 42.
                int x = 8 + (i / LineSize) * ColumnWidth;
                int y = 8 + (i % LineSize) * RowHeight;

                labels[i] = new Label();
                labels[i].Location = new System.Drawing.Point(x, y + 4);
                labels[i].Name = "wmLabel" + (i + 1);
                labels[i].Size = new System.Drawing.Size(150, 24);
                labels[i].Text = "Water Meter " + (i + 1);

                endStateTextBoxes[i] = new TextBox();
                endStateTextBoxes[i].Location = new System.Drawing.Point(x + 154, y);
                endStateTextBoxes[i].Name = "endStateTextBox" + (i + 1);
                endStateTextBoxes[i].Size = new System.Drawing.Size(160, 30);
                endStateTextBoxes[i].TabIndex = i;
                endStateTextBoxes[i].KeyPress += endStateTextBox_KeyPress;

                metersPanel.Controls.Add(labels[i]);
                metersPanel.Controls.Add(endStateTextBoxes[i]);
            }
            metersPanel.ResumeLayout(false);

            // Columns by ceiling division: 30 meters with LineSize 12 give (30 + 11) / 12 = 3
            // columns, a width of 3 * 330 + 16 = 1006. The height always allows LineSize rows.
            int columns = Math.Max(1, (WaterMetersCount + LineSize - 1) / LineSize);
            metersPanel.Size = new System.Drawing.Size(columns * ColumnWidth + 16, Math.Max(1, LineSize) * RowHeight + 16);
        }

        private void CycleEndForm_Load(object sender, EventArgs e)
        {
            Localize();
            // Relies on CreateRows having sized metersPanel already, so its Right and Bottom
            // include every column.
            ClientSize = new System.Drawing.Size(
                Math.Max(metersPanel.Right, okButton.Right) + 16,
                metersPanel.Bottom + 16);
            if (WaterMetersCount > 0)
            {
                endStateTextBoxes[0].Focus();
            }
        }

        private void Localize()
        {
            Text = Strings.Water_meter_data;
            endStateLabel.Text = Strings.End_State;
            okButton.Text = Strings.OkBtnText;
            for (int i = 0; i < WaterMetersCount; i++)
            {
                labels[i].Text = string.Format("{0} {1}", Strings.Water_Meter, i + 1);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < WaterMetersCount; i++)
            {
                // An empty box gives an empty string, not null.
                EndStateText[i] = endStateTextBoxes[i].Text.Trim();
            }
            log.DebugFormat("End states: {0}", string.Join(";", EndStateText));
            // Set before Close so that a caller polling Completed sees true; a forced close never
            // passes here and leaves it false.
            completed = true;
            Close();
        }

        private void endStateTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '+' confirms the form like OK; Enter moves to the next meter and wraps round.
            if (e.KeyChar == '+')
            {
                e.Handled = true;
                okButton_Click(sender, e);
                return;
            }
            if (e.KeyChar == '\r')
            {
                int i = Array.IndexOf(endStateTextBoxes, sender as TextBox);
                if (i >= 0 && WaterMetersCount > 1)
                {
                    // Wraps to the first box: with 4 meters, index 3 gives (3 + 1) % 4 = 0. With
                    // one meter the focus stays where it is.
                    endStateTextBoxes[(i + 1) % WaterMetersCount].Focus();
                }
                e.Handled = true;
            }
        }

        #region Forced close

        public void StartForceCloseHandler()
        {
            // The delegate is kept in a field so OnFormClosed removes the same instance it added.
            // A request from another thread is marshalled with Invoke, which waits until
            // OnForceClose has run on the form's thread.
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
            // completed stays false here, so a poller sees the form closed without finished
            // entries.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Without this removal a later close request would still reach this closed form and
            // keep it referenced from the bridge's event.
            Bridge.CloseModelessFormHandler -= forceCloseHandler;
            base.OnFormClosed(e);
        }

        #endregion
    }
}
