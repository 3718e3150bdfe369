/*
 * Modeless dialog for typing meter readings, built in one of two modes. The start mode fills
 * WMStartState and WMStartStateStr. The end mode shows the earlier start texts, fills WMEndState,
 * and shows an exclamation mark for a meter whose error falls outside the limits. Only boxes for
 * meters that are enabled and have a reader are editable. Enter cycles focus through those boxes,
 * and '+' or OK parses the input, sets Completed and closes the form. The caller polls Completed,
 * so a parse failure keeps the form open. An external close request can force the form shut from
 * any thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using Common;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;
using System.Drawing;

namespace MELSAVIA.Rig.DataEntry.Single
{
	public partial class TestStartEndForm : Form, IHasCompleted
	{
		static readonly ILog log = LogManager.GetLogger(typeof(TestStartEndForm));

		bool completed = false;
		public bool Completed { get { return completed; } }

		public readonly int WaterMetersCount;
		private readonly IRegReader[] regReaders;
		private readonly bool[] disabled;
		public double[] WMStartState;
		public readonly string[] WMStartStateStr;
		public double[] WMEndState;
		private bool endStates;
		private double refVolume;
		private double warningLimLo;
		private double warningLimHi;
		private bool fixedErrorLimits;

		// UI
		private Button okButton;
		private Label[] labels;
		private TextBox[] startTextBoxes;
		private TextBox[] endTextBoxes;
		private Label[] exclamations;

		// UI lists - shortlist for whole textboxes and integer for watermeters
		private IList<TextBox> enabledTextBoxes;	// enabled textboxes
		/// <summary>
		/// Meter indices parallel to enabledTextBoxes, in the same ascending order.
		/// </summary>
		private IList<int> enabledWmNrs;            // numbers of enabled wm's

		public TestStartEndForm()
		{
		}

		/// <summary>
		/// Builds one label, one start box, one end box and one exclamation label per meter. The
		/// mode constructors below chain to this one.
		/// </summary>
		public TestStartEndForm(int waterMetersCount, int lineSize)
		{
			InitializeComponent();
			ControlBox = false;
			WaterMetersCount = waterMetersCount;
			okButton = new Button();
			labels = new Label[waterMetersCount];
			startTextBoxes = new TextBox[waterMetersCount];
			endTextBoxes = new TextBox[waterMetersCount];
			exclamations = new Label[waterMetersCount];
			for (int i = 0; i < waterMetersCount; ++i)
			{
				labels[i] = new Label();
				startTextBoxes[i] = new TextBox();
				endTextBoxes[i] = new TextBox();
				exclamations[i] = new Label();
			}
			enabledTextBoxes = new List<TextBox>();
			enabledWmNrs = new List<int>();
			ArrangeControls(lineSize);
			completed = false;

			StartForceCloseHandler();
		}

		/// <summary>
		/// Start-state mode. It allocates fresh output arrays that the owner reads after Completed
		/// turns true.
		/// </summary>
		public TestStartEndForm(int waterMetersCount, int lineSize, IRegReader[] regReaders, bool[] disabled)
			: this(waterMetersCount, lineSize)
		{
			endStates = false;
			WaterMetersCount = waterMetersCount;
			this.regReaders = regReaders;
			this.disabled = disabled;
			WMStartState = new double[waterMetersCount];
			WMStartStateStr = new string[waterMetersCount];
		}

		/// <summary>
		/// End-state mode. The start texts must have one entry per meter, otherwise this throws
		/// before the form is set up.
		/// </summary>
		public TestStartEndForm(int waterMetersCount, int lineSize, IRegReader[] regReaders, string[] wmStartStateStr, bool[] disabled, double refVolume, double errLimLo, double errLimHi)
			: this(waterMetersCount, lineSize)
		{
			endStates = true;
			WaterMetersCount = waterMetersCount;
			this.regReaders = regReaders;
			if ((null == wmStartStateStr) || (wmStartStateStr.Length != waterMetersCount))
				throw new Exception("Invalid 'wmStartStateStr' argument");
			WMStartStateStr = wmStartStateStr;
			this.disabled = disabled;
			this.refVolume = refVolume;
			// The warning band is twice the given error limits; for example, limits of -2 and 2
			// warn outside -4 to 4. With limits that are not ordered (Hi not above Lo), the fixed
			// ±6 band is used instead.
			warningLimLo = 2.0 * errLimLo;
			warningLimHi = 2.0 * errLimHi;
			fixedErrorLimits = errLimHi > errLimLo;
			WMEndState = new double[waterMetersCount];
		}

		/// <summary>
		/// Enables only the boxes for the active mode and records them in ascending meter order.
		/// That order drives Enter-key navigation, and the first enabled box gets the focus.
		/// </summary>
		void CycleEndForm_Load(object sender, EventArgs e)
		{
			Localize();
			int idxStartTBox = -1;
			if (endStates)
			{
				for (int i = 0; i < WaterMetersCount; ++i)
				{
					// set start texts
					if (WMStartStateStr != null && i < WMStartStateStr.Length)
						startTextBoxes[i].Text = WMStartStateStr[i];
					// set enables
					if ((i < disabled.Length && disabled[i]) || (i < regReaders.Length && regReaders[i] == null))
						endTextBoxes[i].Enabled = false;
					else
					{
						endTextBoxes[i].Enabled = true;
						enabledTextBoxes.Add(endTextBoxes[i]);
						enabledWmNrs.Add(i);
						if (idxStartTBox == -1)
							idxStartTBox = i;
					}
				}
			}
			else
			{
				for (int i = 0; i < WaterMetersCount; ++i)
				{
					// set enables
					if ((i < disabled.Length && disabled[i]) || (i < regReaders.Length && regReaders[i] == null))
						startTextBoxes[i].Enabled = false;
					else
					{
						startTextBoxes[i].Enabled = true;
						enabledTextBoxes.Add(startTextBoxes[i]);
						enabledWmNrs.Add(i);
						if (idxStartTBox == -1)
							idxStartTBox = i;
					}
				}
			}
			if( enabledTextBoxes.Count > 0 )
			    enabledTextBoxes[0].Focus();
		}

		private void Localize()
		{
			Text = MELSAVIA.Resources.Strings.Water_Meter_States;
			for (int i = 0; i < WaterMetersCount; ++i)
				labels[i].Text = string.Format("{0} {1}", MELSAVIA.Resources.Strings.Water_Meter, i + 1);
			okButton.Text = MELSAVIA.Resources.Strings.OkBtnText;
		}

		/// <summary>
		/// Parses only the boxes that are both visible and enabled, so skipped meters keep 0. If
		/// any parse throws, the error is logged and the form stays open with Completed still
		/// false.
		/// </summary>
		private void okButton_Click(object sender, EventArgs eArgs)
		{
			try
			{
				if (endStates)
				{
					for (int i = 0; i < WaterMetersCount; ++i)
					{
						if (endTextBoxes[i].Visible && endTextBoxes[i].Enabled)
							WMEndState[i] = Utils.ParseUDouble(endTextBoxes[i].Text);
					}
				}
				else
				{
					for (int i = 0; i < WaterMetersCount; ++i)
					{
						if (startTextBoxes[i].Visible && startTextBoxes[i].Enabled)
						{
							WMStartStateStr[i] = startTextBoxes[i].Text;
							WMStartState[i] = Utils.ParseUDouble(startTextBoxes[i].Text);
						}
					}
				}
			}
			catch (Exception exc)
			{
				log.ErrorFormat("Exception: {0}", exc.Message);
				return;
			}
			completed = true;
			Close();
		}

		#region Coding helper functions

		/// <summary>
		/// Subscribes to the bridge's close hook and marshals the close onto the form's UI thread
		/// when called from elsewhere. It unsubscribes on Disposed so a closed form is not kept
		/// alive by the hook.
		/// </summary>
		public void StartForceCloseHandler()
		{
			EventHandler<EventArgs> forceCloseHandler = (object sender, EventArgs args) =>
			{
				if (this.InvokeRequired)
				{
					this.Invoke(new EventHandler<EventArgs>(this.OnForceClose), sender, args);
					return;
				}
				this.OnForceClose(sender, args);
				return;
			};
			Bridge.CloseModelessFormHandler += forceCloseHandler;
			this.Disposed += (s, e) => Bridge.CloseModelessFormHandler -= forceCloseHandler;
		}

		private void OnForceClose(object sender, EventArgs args)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// helper function for textbox "changed" events
		/// </summary>
		private void ProcEndTextChanged(object sender, EventArgs e, TextBox endTBox)
		{
			int ixWmNr = -1;
			for (int i = 0; i < startTextBoxes.Length; ++i)
				if (endTextBoxes[i] == endTBox)
				{ ixWmNr = i; break; }              // we look for watermeter number
			// Error in percent against the reference volume: a start of 100, an end of 110.5 and a
			// reference of 10 give 100 × 0.5 / 10 = 5%. That is outside a ±4 warning band but
			// inside the default ±6 band. Unparsable text yields 1000%, which always exceeds ±6.
			double errorPercent = 0.0;
			try {
				double endVolume = Utils.ParseUDouble(endTextBoxes[ixWmNr].Text);
				double startVolume = Utils.ParseUDouble(startTextBoxes[ixWmNr].Text);
				errorPercent = 100.0 * (endVolume - startVolume - refVolume) / refVolume;
			} catch {
				errorPercent = 1000.0;
			}
			bool outOfLimits = fixedErrorLimits ? (errorPercent < warningLimLo || warningLimHi < errorPercent)
				: (errorPercent < -6.0 || 6.0 < errorPercent);
			exclamations[ixWmNr].Visible = outOfLimits;
		}

		/// <summary>
		/// With three enabled boxes, Enter in the last one wraps focus to the first: (2 + 1) % 3 =
		/// 0. With fewer than two boxes, Enter does nothing.
		/// </summary>
		private void ProcKeyPress(object sender, KeyPressEventArgs e, TextBox currentFocusOwner)
		{
			if (e.KeyChar == '+')
				okButton_Click(sender, e);
			if (e.KeyChar == '\r')
			{   // Enter key, we have to select next text box
				if (enabledTextBoxes.Count < 2)
					return;
				for (int i = 0; i < enabledTextBoxes.Count; ++i)
					if (enabledTextBoxes[i] == currentFocusOwner)
					{
						int newIdx = (i + 1) % enabledTextBoxes.Count;
						enabledTextBoxes[newIdx].Focus();
						break;
					}
			}
		}

		private void ProcStartTextChanged(object sender, EventArgs e, TextBox startTBox)
		{
			int ixWmNr = -1;
			for (int i = 0; i < startTextBoxes.Length; ++i)
				if (startTextBoxes[i] == startTBox)
				{ ixWmNr = i; break; }      // we look for the correct watermeter number
		}
		#endregion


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

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.SplitContainer splitContainer1;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer1.Panel2.BackColor = System.Drawing.Color.DarkGray;
			this.splitContainer1.Size = new System.Drawing.Size(270, 237);
			this.splitContainer1.SplitterDistance = 90;
			this.splitContainer1.SplitterWidth = 1;
			this.splitContainer1.TabIndex = 0;
			// 
			// TestStartEndForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(270, 237);
			this.Controls.Add(this.splitContainer1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "TestStartEndForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "End States";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CycleEndForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
