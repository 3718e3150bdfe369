/*
 * Shows one check row for a part: its name and description beside a text box that takes a scanned
 * or typed code. On Enter, or through SubmitCode, the text is tested against the part name
 * according to the part's CodeType. It is then passed, with any PartError, to the parent form's
 * OnBarcodeReceived. The parent moves the active row with SetFocus and ResetFocus, and the row's
 * button asks for focus through OnFocusPressed. Only the public constructor sets the parent and
 * part that every handler reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Linq;
using SharedDatabase.Entities;
using SharedDatabase;

namespace MELSAVIA.Rig.DataEntry.S620.CheckItems
{
	public class Barcode : UserControl, ICheckItem
	{
		// ***************************************** KONSTRUKTOR

		private Barcode() {
			InitializeComponent();
		}

		/// <summary>
		/// Receives every focus request and code report from this row.
		/// </summary>
		private FormForMechanicalMetersWithTracing parent;
		private Part part;
		/// <summary>
		/// Row index sent with each event; the constructor leaves it 0, so it is assigned from
		/// outside.
		/// </summary>
		private int ixPolozky;

		public override String ToString() {
			return String.Format("Barcode: {0} {1}", IxPolozky, Part.Name);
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

		public Barcode(FormForMechanicalMetersWithTracing parent, Part part) : this() {
			this.parent = parent;
			this.part = part;

			// A null DefaultCode becomes an empty box, which Enter then reports as FieldEmpty.
			scannedCodeTextBox.Text = (part.DefaultCode != null) ? part.DefaultCode : String.Empty;
			kodMaterialuLabel.Text = part.Name;
			descriptionMaterialuLabel.Text = part.Description;

			#region Pokusím se načíst obrázek
			// Only parts with an unspecified CodeForm get the embedded image; any failure to load
			// it is caught and the designer image stays.
			if (part.CodeForm == CodeForm.Unspecified) 
			{
				try
				{
					Stream kod = Assembly.GetExecutingAssembly().GetManifestResourceStream("Pracovisko.Barcode.png");
					pictureBox1.Image = new Bitmap(kod);
				}
				catch { /* to nevadí */}
			}
			#endregion
		}

		public void ClearCode() {
			// SessionPart codes survive clearing; every other type goes back to its default.
			if (part.CodeType != CodeType.SessionPart)
				scannedCodeTextBox.Text = (part.DefaultCode != null) ? part.DefaultCode : String.Empty;
		}

		public void SubmitCode(String code) {
			scannedCodeTextBox.Text = code;
			// Reuses the Enter handler, which ignores the sender, so injected codes are checked
			// and reported like typed ones.
			scannedCodeTextBox_KeyPress(null, new KeyPressEventArgs((char)Keys.Enter));
		}

		public void ResetFocus() {
			setFocusButton.Text = "";
		}

		public void SetFocus() {
			ClearCode();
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
			if (String.IsNullOrEmpty(scannedCodeTextBox.Text)) {
				partError = PartError.FieldEmpty;
			} else {
				switch (part.CodeType) {
					case CodeType.GemCardID:
					case CodeType.Exact: break;
					case CodeType.LastThreeDigits: 
						// Compares the first three typed characters with the last three of the
						// name: name AB-123 accepts 123456 and rejects 12 as too short.
						if (scannedCodeTextBox.Text.Length >= 3 && scannedCodeTextBox.Text.Substring(0, 3).Equals(part.Name.Substring(part.Name.Length - 3)))
							break;
						else
							partError = PartError.WrongPart; break;
					case CodeType.StartsWithPartName:
						// Case-sensitive prefix test: name K7 accepts K7-0001 but not k7-0001.
						if (scannedCodeTextBox.Text.Length >= part.Name.Length && scannedCodeTextBox.Text.Substring(0, part.Name.Length).Equals(part.Name))
							break;
						else
							partError = PartError.WrongPart; break;
					case CodeType.ContainsPartName:
						if (scannedCodeTextBox.Text.Contains(part.Name))
							break;
						else
							partError = PartError.WrongPart; break;
				}
			}

			// Reports even on error; CodeType values not listed in the switch keep PartError.None.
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
			this.scannedCodeTextBox.Size = new Size(240, 29);
			this.scannedCodeTextBox.TabIndex = 3;
			this.scannedCodeTextBox.KeyPress += new KeyPressEventHandler(this.scannedCodeTextBox_KeyPress);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::MELSAVIA.Properties.Resources.Barcode;
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new Point(499, 1);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(32, 32);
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
			this.blackListLabel.Location = new Point(480, 5);
			this.blackListLabel.Name = "blackListLabel";
			this.blackListLabel.Size = new Size(19, 25);
			this.blackListLabel.TabIndex = 4;
			this.blackListLabel.Text = "!";
			this.blackListLabel.Visible = false;
			// 
			// Barcode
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
			this.Name = "Polozka";
			this.Size = new Size(547, 36);
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
