/*
 * Settings control for the HeatMeters configuration. It shows the component class and name and
 * writes an edited name back on UpdateCfg. Both assigning Config and the Load event call Redraw to
 * fill the fields.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using Common;
using Config.Entities;
using Config;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.HeatMeters
{
	public class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
	{
		public bool ShowMore { get { return false; } }
		private TestMethodCfg config;
		private IContainer components;
		private TextBox nameTextBox;
		private Label nameLabel;
		private Label classNameLabel;
        


		public IComponentCfg Config
		{
			set
			{
                // Any other config type leaves config null, and Redraw then leaves the fields as
                // they are.
                config = value as TestMethodCfg;
				Redraw();
			}
			get { return config; }
		}

		public TestMethodCfgCtrl()
		{
			InitializeComponent();
		}

		void EntryFormCfgCtrl_Load(object sender, EventArgs e)
		{
			Redraw();
		}

		public void Closing()
		{ }

		void Redraw()
		{
			if (config == null)
				return;

			// Requires config.Factory to be set, as the public TestMethodCfg constructor does.
			classNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
		}

		public void Unlock()
		{
			// The designer creates the box disabled, so the name stays read-only until Unlock is
			// called.
			nameTextBox.Enabled = true;
		}
        
        public CfgUpdateFlags VerifyCfg (ref string message)
        {
			// No checks are made; every entry passes.
			return (CfgUpdateFlags.NoFlags);
		}

		public CfgUpdateFlags UpdateCfg()
		{
            CfgUpdateFlags uf = CfgUpdateFlags.ToResave;

			// With no config there is nothing to write, so NameChanged is returned instead of
			// ToResave.
			if (config == null)
				return CfgUpdateFlags.NameChanged;

			// The text is copied as is, including an empty string.
			config.Name = nameTextBox.Text;

			return uf;
		}
  
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}



		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.classNameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// nameTextBox
			// 
			this.nameTextBox.Enabled = false;
			this.nameTextBox.Location = new System.Drawing.Point(137, 57);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(130, 20);
			this.nameTextBox.TabIndex = 5;
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(27, 60);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(35, 13);
			this.nameLabel.TabIndex = 4;
			this.nameLabel.Text = "Name";
			// 
			// classNameLabel
			// 
			this.classNameLabel.AutoSize = true;
			this.classNameLabel.Location = new System.Drawing.Point(134, 33);
			this.classNameLabel.Name = "classNameLabel";
			this.classNameLabel.Size = new System.Drawing.Size(83, 13);
			this.classNameLabel.TabIndex = 3;
			this.classNameLabel.Text = "ComonentName";
			// 
			// BasicPrinterCfgCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.classNameLabel);
			this.Name = "BasicPrinterCfgCtrl";
			this.Size = new System.Drawing.Size(300, 200);
			this.Load += new System.EventHandler(this.EntryFormCfgCtrl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
