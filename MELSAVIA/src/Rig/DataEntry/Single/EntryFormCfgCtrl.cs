/*
 * Edits an EntryFormCfg in the configuration UI. Assigning Config casts the value to EntryFormCfg
 * and copies the name and both flags into the controls, and Load does the same after localizing
 * the captions. The controls start disabled and stay read-only until Unlock enables them.
 * UpdateCfg then writes the control values back into the same config object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.Single
{
	public class EntryFormCfgCtrl : UserControl, IComponentCfgCtrl
	{
		EntryFormCfg config;
		public bool ShowMore { get { return false; } }
		/// <summary>
		/// The cast yields null for any other config type, and Redraw then leaves the controls
		/// untouched.
		/// </summary>
		public IComponentCfg Config { get { return config; } set { config = (value as EntryFormCfg); Redraw(); } }

		public EntryFormCfgCtrl()
		{
			InitializeComponent();
		}

		void EntryFormCfgCtrl_Load(object sender, EventArgs e)
		{
			Localize();
			Redraw();
		}

		void Localize()
		{
			enterSNsAtTheEndCheckBox.Text = MELSAVIA.Resources.Strings.Enter_SNs_at_the_end;
			showEndStateFormCheckBox.Text = MELSAVIA.Resources.Strings.Show_cycle_end_form;
		}

		public void Closing()
		{
		}

		void Redraw()
		{
			if (null == config)
				return;
			classNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
			enterSNsAtTheEndCheckBox.Checked = config.EnterSerialNrsAtTheEnd;
			showEndStateFormCheckBox.Checked = config.ShowCycleEndForm;
		}

		/// <summary>
		/// The class label is left disabled because the component class cannot be edited.
		/// </summary>
		public void Unlock()
		{
			nameTextBox.Enabled = true;
			enterSNsAtTheEndCheckBox.Enabled = true;
			showEndStateFormCheckBox.Enabled = true;
		}

		/// <summary>
		/// Always reports NoChange: there are no cross-field rules to check here.
		/// </summary>
		public CfgUpdateFlags VerifyCfg(ref string message)
		{
			return CfgUpdateFlags.NoChange;
		}

		/// <summary>
		/// Returns CfgNull without touching the controls when no config has been assigned.
		/// Otherwise it overwrites the name and both flags and reports Updated.
		/// </summary>
		public CfgUpdateFlags UpdateCfg()
		{
			CfgUpdateFlags flags = CfgUpdateFlags.Updated;
			if (null == config)
				return CfgUpdateFlags.CfgNull;
			config.Name = nameTextBox.Text;
			config.EnterSerialNrsAtTheEnd = enterSNsAtTheEndCheckBox.Checked;
			config.ShowCycleEndForm = showEndStateFormCheckBox.Checked;
			return flags;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label classNameLabel;
		private System.Windows.Forms.CheckBox showEndStateFormCheckBox;
		private System.Windows.Forms.CheckBox enterSNsAtTheEndCheckBox;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.classNameLabel = new System.Windows.Forms.Label();
			this.showEndStateFormCheckBox = new System.Windows.Forms.CheckBox();
			this.enterSNsAtTheEndCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// nameTextBox
			// 
			this.nameTextBox.Enabled = false;
			this.nameTextBox.Location = new System.Drawing.Point(99, 57);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(130, 20);
			this.nameTextBox.TabIndex = 2;
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(35, 60);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(35, 13);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "Name";
			// 
			// classNameLabel
			// 
			this.classNameLabel.AutoSize = true;
			this.classNameLabel.Location = new System.Drawing.Point(96, 33);
			this.classNameLabel.Name = "classNameLabel";
			this.classNameLabel.Size = new System.Drawing.Size(83, 13);
			this.classNameLabel.TabIndex = 0;
			this.classNameLabel.Text = "ComonentName";
			// 
			// showEndStateFormCheckBox
			// 
			this.showEndStateFormCheckBox.AutoSize = true;
			this.showEndStateFormCheckBox.Enabled = false;
			this.showEndStateFormCheckBox.Location = new System.Drawing.Point(99, 112);
			this.showEndStateFormCheckBox.Name = "showEndStateFormCheckBox";
			this.showEndStateFormCheckBox.Size = new System.Drawing.Size(151, 17);
			this.showEndStateFormCheckBox.TabIndex = 4;
			this.showEndStateFormCheckBox.Text = "Watermeter end state form";
			this.showEndStateFormCheckBox.UseVisualStyleBackColor = true;
			// 
			// enterSNsAtTheEndCheckBox
			// 
			this.enterSNsAtTheEndCheckBox.AutoSize = true;
			this.enterSNsAtTheEndCheckBox.Enabled = false;
			this.enterSNsAtTheEndCheckBox.Location = new System.Drawing.Point(99, 89);
			this.enterSNsAtTheEndCheckBox.Name = "enterSNsAtTheEndCheckBox";
			this.enterSNsAtTheEndCheckBox.Size = new System.Drawing.Size(167, 17);
			this.enterSNsAtTheEndCheckBox.TabIndex = 3;
			this.enterSNsAtTheEndCheckBox.Text = "Enter serial number at the end";
			this.enterSNsAtTheEndCheckBox.UseVisualStyleBackColor = true;
			// 
			// EntryFormCfgCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.enterSNsAtTheEndCheckBox);
			this.Controls.Add(this.showEndStateFormCheckBox);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.classNameLabel);
			this.Name = "EntryFormCfgCtrl";
			this.Size = new System.Drawing.Size(300, 200);
			this.Load += new System.EventHandler(this.EntryFormCfgCtrl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
