/*
 * Lets the operator pick the items a manual entry asks for. The caller sets SelectedItems, shows
 * the dialog and reads SelectedItems back when it returns OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Results;
using Results.Forms;

namespace MELSAVIA.Rig.TestMethods.ManualEntry
{
    /// <summary>
    /// Dialog to choose the items a manual entry asks for (with their captions and units), in the
    /// item selection control of the results part. OK keeps the choice in SelectedItems.
    /// </summary>
    public class ManualEntryConfigDlg : Form
    {
        private ManualEntryConfigCtrl manualEntryConfigCtrl;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// The selected items; set before the dialog is shown, read after OK.
        /// </summary>
        public IList<ManualEntryItemSpec> SelectedItems
        {
            get { return manualEntryConfigCtrl.SelectedItems; }
            // The given list is copied, so edits in the dialog do not change the caller's list;
            // null gives an empty list.
            set { manualEntryConfigCtrl.SelectedItems = value != null ? new List<ManualEntryItemSpec>(value) : new List<ManualEntryItemSpec>(); }
        }

        public ManualEntryConfigDlg()
        {
            InitializeComponent();
            // Starts with an empty selection until the caller sets one.
            SelectedItems = null;
        }

        private void ManualEntryConfigDlg_Load(object sender, EventArgs e)
        {
            Text = Resources.Strings.Configuration;
            okButton.Text = Resources.Strings.OkBtnText;
            cancelButton.Text = Resources.Strings.CancelBtnText;
            // The items are edited here, so the control is unlocked from the start.
            manualEntryConfigCtrl.Unlocked = true;
        }

        /// <summary>
        /// Setting DialogResult on both buttons makes a click close the dialog with that result,
        /// and AcceptButton and CancelButton tie Enter and Esc to the same buttons.
        /// </summary>
        private void InitializeComponent()
        {
            manualEntryConfigCtrl = new ManualEntryConfigCtrl();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            // 
            // manualEntryConfigCtrl
            // 
            manualEntryConfigCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            manualEntryConfigCtrl.Location = new Point(12, 12);
            manualEntryConfigCtrl.Name = "manualEntryConfigCtrl";
            manualEntryConfigCtrl.Size = new Size(660, 400);
            manualEntryConfigCtrl.TabIndex = 0;
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(516, 424);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 25);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(597, 424);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 25);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // ManualEntryConfigDlg
            // 
            AcceptButton = okButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(684, 461);
            Controls.Add(manualEntryConfigCtrl);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            MinimizeBox = false;
            Name = "ManualEntryConfigDlg";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Configuration";
            Load += new EventHandler(ManualEntryConfigDlg_Load);
            ResumeLayout(false);
        }
    }
}
