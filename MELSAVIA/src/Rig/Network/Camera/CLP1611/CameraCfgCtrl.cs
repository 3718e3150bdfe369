/*
 * A WinForms panel that edits a camera component's CameraCfg in place. Setting Config stores the
 * object and fills the controls from it. Load lists the adapter components and the test image
 * modes, then fills the controls again. VerifyCfg and UpdateCfg both read the same controls: the
 * first only reports problems, and the second writes the parsed values into the shared config and
 * returns flags that tell the caller what to persist or restart.
 */
using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using Common;
using Config.Entities;
using MELSAVIA.UI.Bench.Components;
using MELSAVIA.Rig.Network.Adapter;

namespace MELSAVIA.Rig.Network.Camera.CLP1611
{
	/// <summary>
	/// Settings editor for one camera component. Fields stay disabled until Unlock is called, and
	/// VerifyCfg must pass before UpdateCfg, which parses the text boxes without checking them.
	/// </summary>
	public class CameraCfgCtrl : UserControl, IComponentCfgCtrl
	{
		/// <summary>
		/// Only the first four TestImagesMode values, counted from None, are offered and accepted.
		/// This relies on those members being consecutive from None.
		/// </summary>
		private const int TestImagesModesCount = 4;

		public bool ShowMore { get { return false; } }

		public IComponentCfg Config
		{
			get { return config; }
			set
			{
				// Any config that is not a CameraCfg becomes null. Redraw then changes nothing,
				// and UpdateCfg returns Invalid.
				config = value as CameraCfg;
				Redraw();
			}
		}

		private ComponentParametersDlg parent;
		private CameraCfg config;

		private System.ComponentModel.IContainer components;
		private TextBox hwAddressTextBox;
		private Label hwAddressLabel;
		private Label parentNameLabel;
		private TextBox nameTextBox;
		private Label nameLabel;
		private Label classNameLabel;
		private ComboBox parentNameComboBox;
		private CheckBox displayTerminalCheckBox;
		private TextBox testImagesCountTextBox;
		private Label testImagesCountLabel;
		private ComboBox testImagesModeComboBox;
		private Label testImagesModeLabel;

		public CameraCfgCtrl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only components whose factory is the network adapter factory become parent choices, so a
		/// camera can only hang under an adapter.
		/// </summary>
		private void CameraCfgCtrl_Load(object sender, EventArgs e)
		{
			Localize();

			// Without a ComponentParametersDlg the method returns before the mode list is filled,
			// so both combo boxes stay empty. VerifyCfg then always flags the parent and the mode
			// as invalid.
			parent = ParentForm as ComponentParametersDlg;
			if (parent == null)
			{
				return;
			}

			if (parent.CmpntEntities != null)
			{
				foreach (Component component in parent.CmpntEntities)
				{
					if (MelsaviaComponents.CmpntFactoryFromClassName(component.ClassName) is Network.Adapter.Factory)
					{
						parentNameComboBox.Items.Add(component.Name);
					}
				}
			}

			// Items are added on every Load, so loading the control twice would list each mode
			// twice.
			for (TestImagesMode m = TestImagesMode.None; (int)m < TestImagesModesCount; m++)
			{
				testImagesModeComboBox.Items.Add(m.ToString());
			}

			Redraw();
		}


		/// <summary>
		/// Only these three labels come from resources. The test image labels and the checkbox keep
		/// the English text set in InitializeComponent.
		/// </summary>
		private void Localize()
		{
			nameLabel.Text = Resources.Strings.Name;
			parentNameLabel.Text = Resources.Strings.Parent_name;
			hwAddressLabel.Text = Resources.Strings.Serial_number;
		}


		public void Closing() { }


		private void Redraw()
		{
			// A Redraw before Config is set, or with a non-camera config, leaves the controls as
			// they are.
			if (config == null) { return; }

			classNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
			// "---" stands for "no parent". UpdateCfg maps it back to an empty string.
			parentNameComboBox.Text =
				String.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;
			// The address is shown in decimal, the same form Int32.TryParse reads back in
			// VerifyCfg.
			hwAddressTextBox.Text = config.HardwareAddress.ToString();
			displayTerminalCheckBox.Checked = config.DisplayTerminal;
			testImagesModeComboBox.Text = config.TestImagesMode.ToString();
			testImagesCountTextBox.Text = config.TestImagesCount.ToString();
		}

		public void Unlock()
		{
			nameTextBox.Enabled = true;
			parentNameComboBox.Enabled = true;
			hwAddressTextBox.Enabled = true;
			displayTerminalCheckBox.Enabled = true;
			testImagesModeComboBox.Enabled = true;
			testImagesCountTextBox.Enabled = true;
		}


		public CfgUpdateFlags VerifyCfg(ref string message)
		{
			// The checks do not stop at the first failure. Each failing field adds one line to the
			// caller's message, so several errors are reported together. Text already in the
			// message is kept.
			CfgUpdateFlags flags = CfgUpdateFlags.None;

			// The parent must be one of the listed adapters. "---" is never added to the list, so
			// it fails here too.
			if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
			{
				flags |= CfgUpdateFlags.Invalid;
				message += Environment.NewLine +
					String.Format(Resources.Strings.Invalid_0, parentNameLabel.Text);
			}

			int hardwareAddress;
			// The last two decimal digits must be 0..63, so 1263 passes and 1264 fails. Negative
			// values pass, because C# % keeps the sign.
			if (!Int32.TryParse(hwAddressTextBox.Text, out hardwareAddress) || hardwareAddress % 100 > 63)
			{
				flags |= CfgUpdateFlags.Invalid;
				message += Environment.NewLine +
					String.Format(Resources.Strings.Invalid_0, hwAddressLabel.Text);
			}

			// Invalid serves only as a "not found" marker here and is never stored in the config.
			TestImagesMode testImagesMode = TestImagesMode.Invalid;
			// Invalid stays only if the text matches none of the four mode names.
			for (TestImagesMode m = TestImagesMode.None; (int)m < TestImagesModesCount; m++)
			{
				if (testImagesModeComboBox.Text == m.ToString())
				{
					testImagesMode = m;
				}
			}
			if (testImagesMode == TestImagesMode.Invalid)
			{
				flags |= CfgUpdateFlags.Invalid;
				message += Environment.NewLine +
					String.Format(Resources.Strings.Invalid_0, testImagesModeLabel.Text);
			}

			int testImagesCount;
			// The count must be between 0 and 3000. Zero is only allowed with mode None.
			if (!Int32.TryParse(testImagesCountTextBox.Text, out testImagesCount) || testImagesCount < 0 || testImagesCount > 3000 ||
					(testImagesCount == 0 && testImagesMode != TestImagesMode.None))
			{
				flags |= CfgUpdateFlags.Invalid;
				message += Environment.NewLine +
					String.Format(Resources.Strings.Invalid_0, testImagesCountLabel.Text);
			}

			return flags;
		}


		public CfgUpdateFlags UpdateCfg()
		{
			CfgUpdateFlags flags = CfgUpdateFlags.None;

			// With no config the controls are not read and nothing changes.
			if (config == null) { return CfgUpdateFlags.Invalid; }

			string parentName = parentNameComboBox.Text.Equals("---") ? String.Empty : parentNameComboBox.Text;
			// Int32.Parse throws on text that VerifyCfg would reject, so VerifyCfg must have
			// returned None first.
			int hardwareAddress = Int32.Parse(hwAddressTextBox.Text);

			// Unlike VerifyCfg, an unmatched mode name silently falls back to None here.
			TestImagesMode testImagesMode = TestImagesMode.None;
			for (TestImagesMode m = TestImagesMode.None; (int)m < TestImagesModesCount; m++)
			{
				if (testImagesModeComboBox.Text == m.ToString())
				{
					testImagesMode = m;
				}
			}
			int testImagesCount = Int32.Parse(testImagesCountTextBox.Text);

			// Identity and addressing changes only need a database write.
			if ((config.Name != nameTextBox.Text) ||
				(config.ParentName != parentName) ||
				(config.HardwareAddress != hardwareAddress) ||
				(config.DisplayTerminal != displayTerminalCheckBox.Checked))
			{
				config.Name = nameTextBox.Text;
				config.ParentName = parentName;
				config.HardwareAddress = hardwareAddress;
				config.DisplayTerminal = displayTerminalCheckBox.Checked;
				// The config object is changed in place. The flags only tell the caller to save
				// it.
				flags |= (CfgUpdateFlags.Updated | CfgUpdateFlags.DatabaseUpdateRequired);
			}

			// Test image changes must be pushed to the running component and make it restart.
			if ((config.TestImagesMode != testImagesMode) ||
				(config.TestImagesCount != testImagesCount))
			{
				config.TestImagesMode = testImagesMode;
				config.TestImagesCount = testImagesCount;
				flags |= (CfgUpdateFlags.ComponentUpdateRequired | CfgUpdateFlags.ComponentRestartRequired);
			}

			// The running camera is told about the new config whenever a restart is flagged.
			if ((flags & CfgUpdateFlags.ComponentRestartRequired) != 0)
			{
				// A change to the name, parent, address or terminal alone flags no restart, so the
				// running camera is not told about it.
				Camera.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
			}

			return flags;
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Every editable control is created disabled, which is why Unlock is needed. The Load
		/// handler, which fills the combo boxes, is also attached here.
		/// </summary>
		private void InitializeComponent()
		{
			this.hwAddressTextBox = new TextBox();
			this.hwAddressLabel = new Label();
			this.parentNameLabel = new Label();
			this.nameTextBox = new TextBox();
			this.nameLabel = new Label();
			this.classNameLabel = new Label();
			this.parentNameComboBox = new ComboBox();
			this.displayTerminalCheckBox = new CheckBox();
			this.testImagesCountTextBox = new TextBox();
			this.testImagesCountLabel = new Label();
			this.testImagesModeComboBox = new ComboBox();
			this.testImagesModeLabel = new Label();
			this.SuspendLayout();
			// 
			// hwAddressTextBox
			// 
			this.hwAddressTextBox.Enabled = false;
			this.hwAddressTextBox.Location = new System.Drawing.Point(132, 92);
			this.hwAddressTextBox.Name = "hwAddressTextBox";
			this.hwAddressTextBox.Size = new System.Drawing.Size(130, 20);
			this.hwAddressTextBox.TabIndex = 6;
			// 
			// hwAddressLabel
			// 
			this.hwAddressLabel.AutoSize = true;
			this.hwAddressLabel.Location = new System.Drawing.Point(28, 95);
			this.hwAddressLabel.Name = "hwAddressLabel";
			this.hwAddressLabel.Size = new System.Drawing.Size(71, 13);
			this.hwAddressLabel.TabIndex = 5;
			this.hwAddressLabel.Text = "Serial number";
			// 
			// parentNameLabel
			// 
			this.parentNameLabel.AutoSize = true;
			this.parentNameLabel.Location = new System.Drawing.Point(28, 69);
			this.parentNameLabel.Name = "parentNameLabel";
			this.parentNameLabel.Size = new System.Drawing.Size(67, 13);
			this.parentNameLabel.TabIndex = 3;
			this.parentNameLabel.Text = "Parent name";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Enabled = false;
			this.nameTextBox.Location = new System.Drawing.Point(132, 41);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(130, 20);
			this.nameTextBox.TabIndex = 2;
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(28, 44);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(35, 13);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "Name";
			// 
			// classNameLabel
			// 
			this.classNameLabel.AutoSize = true;
			this.classNameLabel.Location = new System.Drawing.Point(129, 17);
			this.classNameLabel.Name = "classNameLabel";
			this.classNameLabel.Size = new System.Drawing.Size(83, 13);
			this.classNameLabel.TabIndex = 0;
			this.classNameLabel.Text = "ComonentName";
			// 
			// parentNameComboBox
			// 
			this.parentNameComboBox.Enabled = false;
			this.parentNameComboBox.FormattingEnabled = true;
			this.parentNameComboBox.Location = new System.Drawing.Point(132, 66);
			this.parentNameComboBox.Name = "parentNameComboBox";
			this.parentNameComboBox.Size = new System.Drawing.Size(130, 21);
			this.parentNameComboBox.TabIndex = 4;
			// 
			// displayTerminalCheckBox
			// 
			this.displayTerminalCheckBox.AutoSize = true;
			this.displayTerminalCheckBox.Enabled = false;
			this.displayTerminalCheckBox.Location = new System.Drawing.Point(133, 122);
			this.displayTerminalCheckBox.Name = "displayTerminalCheckBox";
			this.displayTerminalCheckBox.Size = new System.Drawing.Size(99, 17);
			this.displayTerminalCheckBox.TabIndex = 7;
			this.displayTerminalCheckBox.Text = "Display terminal";
			this.displayTerminalCheckBox.UseVisualStyleBackColor = true;
			// 
			// testImagesCountTextBox
			// 
			this.testImagesCountTextBox.Enabled = false;
			this.testImagesCountTextBox.Location = new System.Drawing.Point(132, 174);
			this.testImagesCountTextBox.Name = "testImagesCountTextBox";
			this.testImagesCountTextBox.Size = new System.Drawing.Size(46, 20);
			this.testImagesCountTextBox.TabIndex = 12;
			// 
			// testImagesCountLabel
			// 
			this.testImagesCountLabel.AutoSize = true;
			this.testImagesCountLabel.Location = new System.Drawing.Point(28, 177);
			this.testImagesCountLabel.Name = "testImagesCountLabel";
			this.testImagesCountLabel.Size = new System.Drawing.Size(94, 13);
			this.testImagesCountLabel.TabIndex = 11;
			this.testImagesCountLabel.Text = "Test images count";
			// 
			// testImagesModeComboBox
			// 
			this.testImagesModeComboBox.Enabled = false;
			this.testImagesModeComboBox.FormattingEnabled = true;
			this.testImagesModeComboBox.Location = new System.Drawing.Point(132, 148);
			this.testImagesModeComboBox.Name = "testImagesModeComboBox";
			this.testImagesModeComboBox.Size = new System.Drawing.Size(130, 21);
			this.testImagesModeComboBox.TabIndex = 14;
			// 
			// testImagesModeLabel
			// 
			this.testImagesModeLabel.AutoSize = true;
			this.testImagesModeLabel.Location = new System.Drawing.Point(28, 151);
			this.testImagesModeLabel.Name = "testImagesModeLabel";
			this.testImagesModeLabel.Size = new System.Drawing.Size(93, 13);
			this.testImagesModeLabel.TabIndex = 13;
			this.testImagesModeLabel.Text = "Test images mode";
			// 
			// CameraCfgCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.testImagesModeComboBox);
			this.Controls.Add(this.testImagesModeLabel);
			this.Controls.Add(this.hwAddressTextBox);
			this.Controls.Add(this.hwAddressLabel);
			this.Controls.Add(this.testImagesCountTextBox);
			this.Controls.Add(this.testImagesCountLabel);
			this.Controls.Add(this.displayTerminalCheckBox);
			this.Controls.Add(this.parentNameComboBox);
			this.Controls.Add(this.parentNameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.classNameLabel);
			this.Name = "CameraCfgCtrl";
			this.Size = new System.Drawing.Size(402, 254);
			this.Load += new EventHandler(this.CameraCfgCtrl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
