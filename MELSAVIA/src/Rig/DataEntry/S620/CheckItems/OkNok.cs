/*
 * Shows one check row where the operator marks a part as passing or failing with two check boxes
 * that act as an exclusive pair. Checking either box reports OK or NOK to the parent form's
 * OnBarcodeReceived at once, without Enter. ScannedCode maps the boxes to and from text, which
 * SubmitCode uses to set a result from code. Focus handling matches the other rows: SetFocus and
 * ResetFocus from the parent, OnFocusPressed from the button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SharedDatabase.Entities;

namespace MELSAVIA.Rig.DataEntry.S620.CheckItems
{
	public class OkNok : UserControl, ICheckItem
	{

		// ***************************************** KONSTRUKTOR

		private OkNok() {
			InitializeComponent();
		}

		private FormForMechanicalMetersWithTracing parent;
		private Part part;
		private int ixPolozky;

		public override String ToString() {
			return String.Format("Ok/Nok: {0} {1}", IxPolozky, Part.Name);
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
			// Anything but checkBox1 checked reads as NOK, including neither box checked.
			get { 
				if (checkBox1.Checked)
					return "OK";
				else
					return "NOK";
			}

			set {
				// Case-insensitive: ok or OK checks the first box, nok the second, and anything
				// else or empty clears both.
				if (String.IsNullOrEmpty(value)) {
					checkBox1.Checked = false;
					checkBox2.Checked = false;
				} else if (value.ToLower().Equals("ok")) {
					checkBox1.Checked = true;
					checkBox2.Checked = false;
				} else if (value.ToLower().Equals("nok")) {
					checkBox1.Checked = false;
					checkBox2.Checked = true;
				} else {
					checkBox1.Checked = false;
					checkBox2.Checked = false;
				}
			}
		}


		public OkNok(FormForMechanicalMetersWithTracing parent, Part part) : this() {
			this.parent = parent;
			this.part = part;
			
			kodMaterialuLabel.Text = part.Name;
			descriptionMaterialuLabel.Text = part.Description;
		}

		public void ClearCode() {
			checkBox1.Checked = false;
			checkBox2.Checked = false;
		}

		public void SubmitCode(String code)
		{
			// If this checks a box that was clear, its CheckedChanged handler reports once and the
			// call below reports again; an unknown value such as xyz clears both and reports NOK.
			this.ScannedCode = code;
			scannedCodeTextBox_KeyPress(null, new KeyPressEventArgs((char)Keys.Enter));
		}

		public void ResetFocus() {
			setFocusButton.Text = "";
		}

		public void SetFocus() {
			setFocusButton.Text = ">";

			// Unchecking triggers no report, since the handlers act only on a box becoming
			// checked.
			checkBox1.Checked = false;
			checkBox2.Checked = false;

			checkBox1.Focus();
		}

		// ******************************** KOMPONENTY **********************************

		private void setFocusButton_Click(Object sender, EventArgs e) {
			setFocusButton.Text = ">";
			parent.OnFocusPressed(this, new FocusPressedEventArgs(IxPolozky, Part.CodeLocation));
		}

		/// <summary>
		/// Called only from SubmitCode; no control in this row is wired to it.
		/// </summary>
		private void scannedCodeTextBox_KeyPress(Object sender, KeyPressEventArgs e) {
			if (e.KeyChar != (Char)Keys.Enter)
				return;
			parent.OnBarcodeReceived(this, new BarcodeReceivedEventArgs(ScannedCode, IxPolozky, Part.CodeLocation));
		}


		private void checkBox1_CheckedChanged(Object sender, EventArgs e) {
			if (checkBox1.Checked) {
				// Unchecking the other box fires its handler, which returns at once because that
				// box is now clear.
				checkBox2.Checked = false;
				parent.OnBarcodeReceived(this, new BarcodeReceivedEventArgs(ScannedCode, IxPolozky, Part.CodeLocation));
			}
		}


		private void checkBox2_CheckedChanged(Object sender, EventArgs e) {
			if (checkBox2.Checked) {
				checkBox1.Checked = false;
				parent.OnBarcodeReceived(this, new BarcodeReceivedEventArgs(ScannedCode, IxPolozky, Part.CodeLocation));	
			}
		}

		// ******************************** DESIGNER **********************************

		private IContainer components = null;
		private Label kodMaterialuLabel;
		private PictureBox pictureBox1;
		private Button setFocusButton;
		private Label descriptionMaterialuLabel;
		private CheckBox checkBox1;
		private CheckBox checkBox2;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(OkNok));
			this.kodMaterialuLabel = new Label();
			this.pictureBox1 = new PictureBox();
			this.setFocusButton = new Button();
			this.descriptionMaterialuLabel = new Label();
			this.checkBox1 = new CheckBox();
			this.checkBox2 = new CheckBox();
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
			// pictureBox1
			// 
			this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new Point(493, -8);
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
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new Point(239, 3);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new Size(108, 28);
			this.checkBox1.TabIndex = 3;
			this.checkBox1.Text = "Vyhovuje";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new Point(353, 3);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new Size(129, 28);
			this.checkBox2.TabIndex = 4;
			this.checkBox2.Text = "Nevyhovuje";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
			// 
			// OkNok
			// 
			this.AutoScaleDimensions = new SizeF(11F, 24F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.descriptionMaterialuLabel);
			this.Controls.Add(this.setFocusButton);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.kodMaterialuLabel);
			this.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.Margin = new Padding(6);
			this.Name = "PolozkaOkNok";
			this.Size = new Size(547, 36);
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
