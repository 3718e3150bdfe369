/*
 * Shows one saved test batch as a single row and passes its actions to the owning dialog. The
 * constructor copies the batch data into public fields, writes them to the labels once, and uses
 * the mode to pick the caption and action of the second button. Each button click wraps the batch
 * number and serial numbers in a PreviousResultIdEventArgs and calls one handler on the parent
 * PreviousResultsDlg, which does the actual work. The mode is fixed for the life of the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Resources;

namespace MELSAVIA.UI.ResultsMI {
   /// <summary>
   /// The public fields can be changed from outside, but the labels are written only in the
   /// constructor, so later changes to the fields do not show on screen.
   /// </summary>
   public class PreviousResultCtrl : UserControl {
      private readonly PreviousResultsDlg parent;
      private readonly PreviousResultsMode mode;
      private readonly bool sendBtnIsPrint;
      public int BatchNr;
      public DateTime StartTime;
      public DateTime EndTime;
      public string Ver;
      public string ProcedureName;
      public string PurchaseOrder;
      public int PassedCount;
      public int FailedCount;
      public bool Sent;
      public IList<string> SerialNrs;

      private IContainer components;
      private Button sendReloadButton;
      private CheckBox sentCheckBox;
      private Label failedCountLabel;
      private Label passedCountLabel;
      private Label purchaseOrderLabel;
      private Label procedureLabel;
      private Label endTimeLabel;
      private Label startTimeLabel;
      private Label batchNrLabel;
      private Button showButton;
      private Label swVerLabel;

      /// <summary>
      /// Parameterless for the designer only; parent stays null, so button clicks would throw.
      /// </summary>
      private PreviousResultCtrl() {
         InitializeComponent();
      }

      public PreviousResultCtrl(PreviousResultsDlg parent, int bnr, DateTime s, DateTime e, string ver, string proc, string pOrd,
                                int passCnt, int failCnt, bool sent, PreviousResultsMode mode, IList<string> serialNrs = null)
                                  : this() {
         this.parent = parent;
         this.BatchNr = bnr;
         this.StartTime = s;
         this.EndTime = e;
         this.Ver = ver;
         this.ProcedureName = proc;
         this.PurchaseOrder = pOrd;
         this.PassedCount = passCnt;
         this.FailedCount = failCnt;
         this.Sent = sent;
         this.mode = mode;
         // May be null when the caller omits it; it is passed on as is with every event.
         this.SerialNrs = serialNrs;
          
         this.batchNrLabel.Text =  BatchNr.ToString();
         // Fixed day-first pattern, independent of the current culture; for example 5 March 2024
         // 14:07 shows as "05.03.2024 14:07".
         this.startTimeLabel.Text = StartTime.ToString("dd.MM.yyyy HH:mm");
         this.endTimeLabel.Text = EndTime.ToString("dd.MM.yyyy HH:mm");
         this.swVerLabel.Text = this.Ver;
         this.procedureLabel.Text = this.ProcedureName;
         this.purchaseOrderLabel.Text = this.PurchaseOrder;
         // With PassedCount 12, the label shows the localized passed text, a colon and 12.
         this.passedCountLabel.Text = $"{Strings.Passed}: {PassedCount}";
         this.failedCountLabel.Text = $"{Strings.Failed}: {FailedCount}";
         // Readonly field, so it can only be set in a constructor; it stays false for every mode
         // except Show.
         sendBtnIsPrint = false;
         // Modes without a case keep the designer text "Again" and the designer's enabled state.
         switch (mode) {
            case PreviousResultsMode.Show:
               sendReloadButton.Enabled = true;
               sendReloadButton.Text = Strings.Print;
               sendBtnIsPrint = true;
               break;
            case PreviousResultsMode.Reload:
               this.sendReloadButton.Enabled = true;
               sendReloadButton.Text = Strings.Restore;
               break;
            case PreviousResultsMode.Fix:
               this.sendReloadButton.Enabled = true;
               sendReloadButton.Text = Strings.Fix;
               break;
         }
         showButton.Text = Strings.Show;
      }

      /// <summary>
      /// Only the field changes; sentCheckBox is hidden and is never updated here.
      /// </summary>
      public void UpdateSentState(bool sent) {
         this.Sent = sent;
      }

      private void showButton_Click(object sender, EventArgs e) {
         // The parent dialog handles every action; this row only reports its batch and serial
         // numbers.
         parent.OnShowResults(this, new PreviousResultIdEventArgs(BatchNr, SerialNrs));
      }

      /// <summary>
      /// Wired to MouseClick rather than Click, so it runs only for mouse clicks and not when the
      /// button is pressed from the keyboard.
      /// </summary>
      private void sendReloadButton_MouseClick(object sender, MouseEventArgs e) {
         // Checked before the mode tests so that Show always prints.
         if (sendBtnIsPrint) {
            parent.OnPrint(this, new PreviousResultIdEventArgs(BatchNr, SerialNrs));
            return;
         }
         // mode==0 compares against the enum's zero member, which is none of Show, Reload or Fix,
         // so in that mode the button resends the batch.
         if (mode==0) {
            this.parent.OnSendAgain(this, new PreviousResultIdEventArgs(BatchNr, SerialNrs));
            return;
         }
         if (mode == PreviousResultsMode.Reload) {
            this.parent.OnReload(this, new PreviousResultIdEventArgs(BatchNr, SerialNrs));
         }
         // A mode other than the zero member, Show, Reload or Fix passes both tests, so the click
         // does nothing.
         if (mode == PreviousResultsMode.Fix) {
            this.parent.OnReloadAndFix(this, new PreviousResultIdEventArgs(BatchNr, SerialNrs));
         }
      }

      /// <summary>
      /// InitializeComponent never assigns components, so it stays null; the child controls in
      /// Controls are disposed by base.Dispose.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing && components != null) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Lays the controls out left to right in one row of 1048 by 26 pixels, with the batch number
      /// at X 3 and the two buttons at 832 and 939. SuspendLayout, then ResumeLayout with
      /// PerformLayout, make the layout run once after all properties are set.
      /// </summary>
      private void InitializeComponent() {
         this.sendReloadButton = new Button();
         this.sentCheckBox = new CheckBox();
         this.failedCountLabel = new Label();
         this.passedCountLabel = new Label();
         this.purchaseOrderLabel = new Label();
         this.procedureLabel = new Label();
         this.endTimeLabel = new Label();
         this.startTimeLabel = new Label();
         this.batchNrLabel = new Label();
         this.showButton = new Button();
         this.swVerLabel = new Label();
         this.SuspendLayout();
         // 
         // sendReloadButton
         // 
         this.sendReloadButton.Location = new Point(832, 2);
         this.sendReloadButton.Name = "sendReloadButton";
         this.sendReloadButton.Size = new Size(104, 23);
         this.sendReloadButton.TabIndex = 15;
         this.sendReloadButton.Text = "Again";
         this.sendReloadButton.UseVisualStyleBackColor = true;
         this.sendReloadButton.MouseClick += new MouseEventHandler(this.sendReloadButton_MouseClick);
         // 
         // sentCheckBox
         // 
         this.sentCheckBox.AutoSize = true;
         this.sentCheckBox.Location = new Point(748, 6);
         this.sentCheckBox.Name = "sentCheckBox";
         this.sentCheckBox.Size = new Size(48, 17);
         this.sentCheckBox.TabIndex = 14;
         this.sentCheckBox.Text = "Sent";
         this.sentCheckBox.UseVisualStyleBackColor = true;
         this.sentCheckBox.Visible = false;
         // 
         // failedCountLabel
         // 
         this.failedCountLabel.AutoSize = true;
         this.failedCountLabel.Location = new Point(690, 7);
         this.failedCountLabel.Name = "failedCountLabel";
         this.failedCountLabel.Size = new Size(36, 13);
         this.failedCountLabel.TabIndex = 13;
         this.failedCountLabel.Text = "failCnt";
         // 
         // passedCountLabel
         // 
         this.passedCountLabel.AutoSize = true;
         this.passedCountLabel.Location = new Point(641, 7);
         this.passedCountLabel.Name = "passedCountLabel";
         this.passedCountLabel.Size = new Size(45, 13);
         this.passedCountLabel.TabIndex = 12;
         this.passedCountLabel.Text = "passCnt";
         // 
         // purchaseOrderLabel
         // 
         this.purchaseOrderLabel.AutoSize = true;
         this.purchaseOrderLabel.Location = new Point(559, 7);
         this.purchaseOrderLabel.Name = "purchaseOrderLabel";
         this.purchaseOrderLabel.Size = new Size(77, 13);
         this.purchaseOrderLabel.TabIndex = 11;
         this.purchaseOrderLabel.Text = "purchaseOrder";
         // 
         // procedureLabel
         // 
         this.procedureLabel.AutoSize = true;
         this.procedureLabel.Location = new Point(345, 7);
         this.procedureLabel.Name = "procedureLabel";
         this.procedureLabel.Size = new Size(55, 13);
         this.procedureLabel.TabIndex = 10;
         this.procedureLabel.Text = "procedure";
         // 
         // endTimeLabel
         // 
         this.endTimeLabel.AutoSize = true;
         this.endTimeLabel.Location = new Point(160, 7);
         this.endTimeLabel.Name = "endTimeLabel";
         this.endTimeLabel.Size = new Size(48, 13);
         this.endTimeLabel.TabIndex = 9;
         this.endTimeLabel.Text = "endTime";
         // 
         // startTimeLabel
         // 
         this.startTimeLabel.AutoSize = true;
         this.startTimeLabel.Location = new Point(50, 7);
         this.startTimeLabel.Name = "startTimeLabel";
         this.startTimeLabel.Size = new Size(50, 13);
         this.startTimeLabel.TabIndex = 8;
         this.startTimeLabel.Text = "startTime";
         // 
         // batchNrLabel
         // 
         this.batchNrLabel.AutoSize = true;
         this.batchNrLabel.Location = new Point(3, 7);
         this.batchNrLabel.Name = "batchNrLabel";
         this.batchNrLabel.Size = new Size(24, 13);
         this.batchNrLabel.TabIndex = 16;
         this.batchNrLabel.Text = "bNr";
         // 
         // showButton
         // 
         this.showButton.Location = new Point(939, 2);
         this.showButton.Name = "showButton";
         this.showButton.Size = new Size(104, 23);
         this.showButton.TabIndex = 17;
         this.showButton.Text = "Show";
         this.showButton.UseVisualStyleBackColor = true;
         this.showButton.Click += new EventHandler(this.showButton_Click);
         // 
         // swVerLabel
         // 
         this.swVerLabel.AutoSize = true;
         this.swVerLabel.Location = new Point(270, 7);
         this.swVerLabel.Name = "swVerLabel";
         this.swVerLabel.Size = new Size(47, 13);
         this.swVerLabel.TabIndex = 18;
         this.swVerLabel.Text = "SW Ver.";
         // 
         // PreviousResultCtrl
         // 
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Controls.Add(this.swVerLabel);
         this.Controls.Add(this.showButton);
         this.Controls.Add(this.batchNrLabel);
         this.Controls.Add(this.sendReloadButton);
         this.Controls.Add(this.sentCheckBox);
         this.Controls.Add(this.failedCountLabel);
         this.Controls.Add(this.passedCountLabel);
         this.Controls.Add(this.purchaseOrderLabel);
         this.Controls.Add(this.procedureLabel);
         this.Controls.Add(this.endTimeLabel);
         this.Controls.Add(this.startTimeLabel);
         this.Name = "PreviousResultCtrl";
         this.Size = new Size(1048, 26);
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }

   /// <summary>
   /// SerialNrs holds the same list reference as the row that created it, so handlers see the row's
   /// list, not a copy.
   /// </summary>
   public class PreviousResultIdEventArgs : EventArgs {
      public int BatchNr;
      public IList<string> SerialNrs;
      public PreviousResultIdEventArgs(int batchNr, IList<string> serialNrs) {
         BatchNr = batchNr;
         SerialNrs = serialNrs;
      }

      /// <summary>
      /// Serial numbers are null when only the batch number is known.
      /// </summary>
      public PreviousResultIdEventArgs(int batchNr) : this(batchNr, null) {        
      }
   }
}
