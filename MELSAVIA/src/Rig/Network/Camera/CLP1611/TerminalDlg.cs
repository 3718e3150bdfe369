/*
 * Shows a telnet client's terminal text in a multiline text box, replacing the whole text whenever
 * the client raises its VT-text-changed event. The handler is attached when the form loads.
 */
using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Network.Telnet;

namespace MELSAVIA.Rig.Network.Camera.CLP1611
{
	public class TerminalDlg : Form
	{
		private TelnetClient telnet;

		private System.ComponentModel.IContainer components;
		private TextBox vtTextBox;

		public TerminalDlg()
		{
			InitializeComponent();
		}

		public TerminalDlg(string name, TelnetClient telnet)
		{
			InitializeComponent();
			this.Text = name;
			this.telnet = telnet;
		}
		private void Terminal_Load(object sender, EventArgs e)
		{
			telnet.vtTextChangedHandler += (sndr, args) =>
			{
				// The event may arrive on another thread, so when needed the update is marshalled
				// to the UI thread with Invoke.
				if (this.InvokeRequired)
				{
					this.Invoke(new EventHandler<VtTextChangedEventArgs>(OnTextChanged), sndr, args);
				}
				else
				{
					OnTextChanged(sndr, args);
				}
			};
		}

		private void OnTextChanged(object sndr, VtTextChangedEventArgs args)
		{
			vtTextBox.Text = args.VtText;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.vtTextBox = new TextBox();
			this.SuspendLayout();
			// 
			// vtTextBox
			// 
			this.vtTextBox.Dock = DockStyle.Fill;
			this.vtTextBox.Location = new System.Drawing.Point(0, 0);
			this.vtTextBox.Multiline = true;
			this.vtTextBox.Name = "vtTextBox";
			this.vtTextBox.ScrollBars = ScrollBars.Both;
			this.vtTextBox.Size = new System.Drawing.Size(737, 437);
			this.vtTextBox.TabIndex = 0;
			// 
			// TerminalDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(737, 437);
			this.Controls.Add(this.vtTextBox);
			this.Name = "TerminalDlg";
			this.Text = "Terminal";
			this.Load += new EventHandler(this.Terminal_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
