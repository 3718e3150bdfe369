/*
 * Builds the rows from the item list in the constructor and reads them back by index on OK, so the
 * item list and the text box array stay parallel. Each typed number is converted into the results'
 * unit before the item is asked to store it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Common;
using Results;
using Results.Entities;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.ManualEntry
{
    /// <summary>
    /// Modeless form in which the operator enters the configured items for one meter's result: one
    /// row per item with its caption, a text box and its unit. OK stores every value into the
    /// meter's result through the item (ManualEntryItemSpec.Update); a value the item does not
    /// accept is marked and the form stays open. The form is completed once OK stored all values
    /// or once it is closed.
    /// </summary>
    public class ManualEntryForm : Form, IHasCompleted
    {
        private readonly MeterTestRslt meterTestRslt;
        private readonly IList<ManualEntryItemSpec> items;
        private readonly TextBox[] valueTextBoxes;
        private Label promptLabel;
        private TableLayoutPanel itemsPanel;
        private Button okButton;
        private ToolTip toolTip;
        private bool completed;

        public bool Completed
        {
            get { return completed; }
        }

        public ManualEntryForm(MeterTestRslt mtr, string prompt, IList<ManualEntryItemSpec> items)
        {
            meterTestRslt = mtr;
            // A null list gives a form with no rows, whose OK completes it at once because there
            // is nothing to store.
            this.items = items ?? new List<ManualEntryItemSpec>();
            valueTextBoxes = new TextBox[this.items.Count];
            // The panel and the tooltip exist only after InitializeComponent, so the rows are
            // added after it.
            InitializeComponent();
            promptLabel.Text = prompt;

            for (int i = 0; i < this.items.Count; i++)
            {
                ManualEntryItemSpec item = this.items[i];
                // An empty caption falls back to the item's name.
                Label captionLabel = new Label { Text = string.IsNullOrEmpty(item.Caption) ? item.Name : item.Caption, AutoSize = true, Anchor = AnchorStyles.Left };
                TextBox valueTextBox = new TextBox { Width = 150, Anchor = AnchorStyles.Left };
                // An item without a unit gets an empty unit label.
                Label unitsLabel = new Label { Text = item.Units != Unit.None ? item.Units.ToDescription() : string.Empty, AutoSize = true, Anchor = AnchorStyles.Left };
                toolTip.SetToolTip(valueTextBox, item.ToolTipText);
                valueTextBoxes[i] = valueTextBox;
                itemsPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                itemsPanel.Controls.Add(captionLabel, 0, i);
                itemsPanel.Controls.Add(valueTextBox, 1, i);
                itemsPanel.Controls.Add(unitsLabel, 2, i);
            }
            itemsPanel.RowCount = this.items.Count;
            completed = false;
        }

        /// <summary>
        /// The text to store for the item: a number entered in the item's unit is converted into
        /// the unit the results keep; any other text is stored as it was entered.
        /// </summary>
        private static string ValueInBaseUnit(ManualEntryItemSpec item, string text)
        {
            double value;
            if (item.Units == Unit.None || !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                return text;
            double converted = Units.ConvertFrom(item.Units, value);
            // When the conversion leaves the number unchanged, the operator's own text is kept.
            // Otherwise the result is written in round-trip format so that no digits are lost.
            return converted == value ? text : converted.ToString("R", CultureInfo.CurrentCulture);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            bool allStored = true;
            for (int i = 0; i < items.Count; i++)
            {
                // Every row is tried even after a failure, so all bad rows get marked at once.
                // With no meter result nothing is stored and the form stays open.
                bool stored = meterTestRslt != null && items[i].Update(ValueInBaseUnit(items[i], valueTextBoxes[i].Text.Trim()), meterTestRslt);
                // A stored row gets its normal background back, so a corrected value loses its
                // mark on the next OK.
                valueTextBoxes[i].BackColor = stored ? SystemColors.Window : Color.LightCoral;
                allStored &= stored;
            }
            // One failed row keeps the form open and not completed, and values already handed to
            // their items are not taken back.
            if (!allStored)
                return;
            completed = true;
            Close();
        }

        private void ManualEntryForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A form closed by the sequence (stop, error) is completed too: nothing waits for it.
            completed = true;
        }

        private void ManualEntryForm_Load(object sender, EventArgs e)
        {
            Text = MELSAVIA.Resources.Strings.Water_Meter_States;
            okButton.Text = MELSAVIA.Resources.Strings.OkBtnText;
            // The cursor starts in the first value box; with no items no box gets focus.
            if (valueTextBoxes.Length > 0)
                valueTextBoxes[0].Focus();
        }

        private void InitializeComponent()
        {
            promptLabel = new Label();
            itemsPanel = new TableLayoutPanel();
            okButton = new Button();
            toolTip = new ToolTip();
            SuspendLayout();
            // 
            // promptLabel
            // 
            promptLabel.AutoSize = true;
            promptLabel.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            promptLabel.Location = new Point(12, 12);
            promptLabel.Name = "promptLabel";
            promptLabel.TabIndex = 0;
            // 
            // itemsPanel
            // 
            itemsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            itemsPanel.AutoScroll = true;
            itemsPanel.ColumnCount = 3;
            itemsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            itemsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            itemsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            itemsPanel.Location = new Point(12, 48);
            itemsPanel.Name = "itemsPanel";
            itemsPanel.Size = new Size(460, 300);
            itemsPanel.TabIndex = 1;
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(372, 360);
            okButton.Name = "okButton";
            okButton.Size = new Size(100, 40);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);
            // 
            // ManualEntryForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(484, 412);
            ControlBox = false;
            Controls.Add(promptLabel);
            Controls.Add(itemsPanel);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "ManualEntryForm";
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Load += new EventHandler(ManualEntryForm_Load);
            FormClosed += new FormClosedEventHandler(ManualEntryForm_FormClosed);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
