using System;
using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace MELSAVIA.Rig.Operations
{
	/// <summary>
	/// MessageBoxForm
	/// </summary>
	public class MessageBoxForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label messageLabel;
		private bool completed = false;

		/// <summary>
		/// Get's the completed variable
		/// </summary>
		public bool Completed { get { return this.completed; } }

		/// <summary>
		/// Constructor for Form.
		/// </summary>
		/// <param name="message">Message that should be displayed in the dialog.</param>
		/// <param name="backgroundColor">Background color</param>
		public MessageBoxForm(string message, Color backgroundColor)
		{
			InitializeComponent();
			Localize();

			this.messageLabel.Text = message;
			this.BackColor = backgroundColor;

			// The text is measured with a throwaway 1x1 bitmap's Graphics, so no window handle is
			// needed; both are disposed right after.
			using (var bmp = new Bitmap(1, 1))
			using (var g = Graphics.FromImage(bmp))
			{
				// Text width plus an 80 px margin. Example: text 500 px wide gives 580, so a form
				// 470 wide grows to 580 and the button shifts right by 55 to stay centred.
				int recomendedLengt = (int)g.MeasureString(this.messageLabel.Text, this.messageLabel.Font).Width + 80;
				// The form only ever grows; short messages keep the designer width.
				if (recomendedLengt > this.Width)
				{
					//Adjust position of okButton
					int position = (recomendedLengt - this.Width) / 2;
					this.Width = recomendedLengt;
					this.okButton.Left += position;
				}
			}

			this.completed = false;
			// Subscribed here so OnCloseThisForm can close the form from any thread.
			StartForceCloseHandler();
		}

		private void Localize()
		{
			this.okButton.Text = MELSAVIA.Resources.Strings.OkBtnText;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			this.completed = true;
			this.Close();
		}

		private void MessageBoxForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any close, including the forced one, counts as completed so the polling operation
			// can move on.
			this.completed = true;
		}


		#region Force a close with running form
		/// <summary>
		/// Method which is called to close form
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public void OnCloseThisForm(object sender, EventArgs args)
		{
			// With no subscribers there is nothing to close.
			if (CloseThisFormHandler == null) { return; }

			try
			{
				CloseThisFormHandler(sender, null);
			}
			catch (Exception ex)
			{
				// Errors are logged and swallowed so the calling sequence thread keeps running.
				log.Error("CloseThisFormHandler(...) failed", ex);
			}
		}

		/// <summary>
		/// Event handler to close form
		/// </summary>
		public event EventHandler<EventArgs> CloseThisFormHandler;

		/// <summary>
		/// Method to start event handler
		/// </summary>
		public void StartForceCloseHandler()
		{
			this.CloseThisFormHandler += new EventHandler<EventArgs>(
				(sender, args) =>
				{
					// Closing must happen on the UI thread; Invoke blocks the caller until the
					// form has closed.
					if (this.InvokeRequired)
					{
						this.Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
						return;
					}

					OnForceClose(sender, args);
				});
		}

		/// <summary>
		/// Method to close form
		/// </summary>
		/// <param name="sender">Object which triggers this method. Can be null</param>
		/// <param name="args">EventArgs</param>
		private void OnForceClose(object sender, EventArgs args)
		{
			// Cancel sets the forced close apart from the OK button, which sets no result.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}


		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components.IsNotNull())
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.okButton = new System.Windows.Forms.Button();
			this.messageLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.okButton.ForeColor = System.Drawing.Color.Black;
			this.okButton.Location = new System.Drawing.Point(177, 99);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(98, 63);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// messageLabel
			// 
			this.messageLabel.AutoSize = true;
			this.messageLabel.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.messageLabel.Location = new System.Drawing.Point(34, 39);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(91, 23);
			this.messageLabel.TabIndex = 4;
			this.messageLabel.Text = "Message";
			// 
			// MessageBoxForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ClientSize = new System.Drawing.Size(454, 201);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageBoxForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MessageBoxForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private static readonly ILog log = LogManager.GetLogger(typeof(MessageBoxForm));
	}
}
