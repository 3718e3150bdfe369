/*
 * Shows one check row for a part whose value is typed by hand: name and description beside a text
 * box. Enter, or SubmitCode, sends the text to the parent form's OnBarcodeReceived, flagging only
 * an empty field; no CodeType comparison is made. Focus is moved by the parent through SetFocus
 * and ResetFocus, and the row's button asks for focus through OnFocusPressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SharedDatabase.Entities;
using SharedDatabase;

namespace MELSAVIA.Rig.DataEntry.S620.CheckItems
{
	public class Keyboard : UserControl, ICheckItem
	{
		// ***************************************** KONSTRUKTOR

		private Keyboard() {
			InitializeComponent();
		}
		
		/// <summary>
		/// Target of this row's focus requests and value reports.
		/// </summary>
		private FormForMechanicalMetersWithTracing parent;
		private Part part; 
		private int ixPolozky;

		public override String ToString() {
			return String.Format("Kbd: {0} {1}", IxPolozky, Part.Name);
		}

		// ***************************************** PUBLIC

		public Part Part {
			get { return this.part; }
		}

		public int IxPolozky 
		{
			get { return ixPolozky; }
			set { ixPolozky = value; }
		}

		public String ScannedCode
		{
			get { return scannedCodeTextBox.Text; }
			set { scannedCodeTextBox.Text = value; }
		}

		public Keyboard(FormForMechanicalMetersWithTracing parent, Part part) : this() {
			this.parent = parent;
			this.part = part;


            // Starts with the part's default code, or empty when there is none.
            scannedCodeTextBox.Text = (part.DefaultCode != null) ? part.DefaultCode : String.Empty;
			kodMaterialuLabel.Text = part.Name;
			descriptionMaterialuLabel.Text = part.Description;
		}

		public void ClearCode() {
			// SessionPart values are kept; others return to the default.
			if (part.CodeType != CodeType.SessionPart)
				scannedCodeTextBox.Text = (part.DefaultCode != null) ? part.DefaultCode : String.Empty;
		}

		public void SubmitCode(String code)
		{
			scannedCodeTextBox.Text = code;
			// Same path as a real Enter press, since the handler ignores its sender.
			scannedCodeTextBox_KeyPress(null, new KeyPressEventArgs((char)Keys.Enter));
		}

		public void ResetFocus() {
			setFocusButton.Text = "";
		}

		public void SetFocus() {
			ClearCode();
			// The > mark flags the active row; ResetFocus blanks it.
			setFocusButton.Text = ">";
			scannedCodeTextBox.Focus();
		}

		// ******************************** KOMPONENTY **********************************

		private void setFocusButton_Click(Object sender, EventArgs e) {
			setFocusButton.Text = ">";
			parent.OnFocusPressed(this, new FocusPressedEventArgs(IxPolozky, Part.CodeLocation));
		}

		private void scannedCodeTextBox_KeyPress(Object sender, KeyPressEventArgs e) {
			if (e.KeyChar != (Char)Keys.Enter)
				return;

			var partError = PartError.None;
			// Any non-empty text is accepted with PartError.None.
			if (string.IsNullOrEmpty(this.scannedCodeTextBox.Text))
				partError = PartError.FieldEmpty;

			parent.OnBarcodeReceived(this, new BarcodeReceivedEventArgs(scannedCodeTextBox.Text, IxPolozky, Part.CodeLocation, partError));
		}

		// ******************************** DESIGNER **********************************

		private IContainer components = null;
		private Label kodMaterialuLabel;
		private TextBox scannedCodeTextBox;
		private PictureBox pictureBox1;
		private Button setFocusButton;
		private Label descriptionMaterialuLabel;
		private Label blackListLabel;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Keyboard));
			this.kodMaterialuLabel = new Label();
			this.scannedCodeTextBox = new TextBox();
			this.pictureBox1 = new PictureBox();
			this.setFocusButton = new Button();
			this.descriptionMaterialuLabel = new Label();
			this.blackListLabel = new Label();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// kodMaterialuLabel
			// 
			this.kodMaterialuLabel.AutoSize = true;
			this.kodMaterialuLabel.Location = new Point(42, -5);
			this.kodMaterialuLabel.Name = "kodMaterialuLabel";
			this.kodMaterialuLabel.Size = new Size(122, 24);
			this.kodMaterialuLabel.TabIndex = 1;
			this.kodMaterialuLabel.Text = "kod materialu";
			// 
			// scannedCodeTextBox
			// 
			this.scannedCodeTextBox.Location = new Point(239, 3);
			this.scannedCodeTextBox.Name = "scannedCodeTextBox";
			this.scannedCodeTextBox.Size = new Size(228, 29);
			this.scannedCodeTextBox.TabIndex = 3;
			this.scannedCodeTextBox.KeyPress += new KeyPressEventHandler(this.scannedCodeTextBox_KeyPress);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new Point(493, -9);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(48, 48);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// setFocusButton
			// 
			this.setFocusButton.Location = new Point(2, 1);
			this.setFocusButton.Name = "setFocusButton";
			this.setFocusButton.Size = new Size(32, 32);
			this.setFocusButton.TabIndex = 0;
			this.setFocusButton.UseVisualStyleBackColor = true;
			this.setFocusButton.Click += new EventHandler(this.setFocusButton_Click);
			// 
			// descriptionMaterialuLabel
			// 
			this.descriptionMaterialuLabel.AutoSize = true;
			this.descriptionMaterialuLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.descriptionMaterialuLabel.Location = new Point(43, 25);
			this.descriptionMaterialuLabel.Name = "descriptionMaterialuLabel";
			this.descriptionMaterialuLabel.Size = new Size(71, 13);
			this.descriptionMaterialuLabel.TabIndex = 2;
			this.descriptionMaterialuLabel.Text = "opis materialu";
			// 
			// blackListLabel
			// 
			this.blackListLabel.AutoSize = true;
			this.blackListLabel.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.blackListLabel.ForeColor = Color.Red;
			this.blackListLabel.Location = new Point(470, 5);
			this.blackListLabel.Name = "blackListLabel";
			this.blackListLabel.Size = new Size(19, 25);
			this.blackListLabel.TabIndex = 5;
			this.blackListLabel.Text = "!";
			this.blackListLabel.Visible = false;
			// 
			// Keyboard
			// 
			this.AutoScaleDimensions = new SizeF(11F, 24F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.blackListLabel);
			this.Controls.Add(this.descriptionMaterialuLabel);
			this.Controls.Add(this.setFocusButton);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.scannedCodeTextBox);
			this.Controls.Add(this.kodMaterialuLabel);
			this.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.Margin = new Padding(6);
			this.Name = "PolozkaKbd";
			this.Size = new Size(547, 36);
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
