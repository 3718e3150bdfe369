/*
 * Runs a twelve-row dialog in which the operator enters water-meter register readings, either as
 * start readings or as end readings with a per-row deviation warning. The constructor builds
 * row-ordered arrays over the fixed designer controls, and ShuffleTextBoxes then compacts them
 * down to the meters in use. The Load handler shows those rows, enables the active column and
 * records the enabled boxes in order for Enter-key cycling. OK parses the active column into the
 * public state arrays and sets Completed, while an external close event shuts the dialog without
 * setting it. After the dialog closes, the caller reads WMStartState and WMStartStateStr, or
 * WMEndState, and checks Completed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Resources;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.DataEntry.Standard12
{
	/// <summary>
	/// Completed, exposed through IHasCompleted, is the only signal telling the caller whether the
	/// public state arrays were filled by a successful OK.
	/// </summary>
	public class TestStartEndForm : Form, IHasCompleted
	{
		/// <summary>
		/// Starts false and is set to true only at the end of okButton_Click, after every enabled
		/// box in the active column has parsed.
		/// </summary>
		private bool completed;
		/// <summary>
		/// Set by either parameterized constructor, and zero when only the parameterless
		/// constructor runs; it sets the number of rows and the length of the state arrays.
		/// </summary>
		public readonly int WaterMetersCount;

		/// <summary>
		/// Indexed by compacted row. A null entry disables that row's box in the active column, and
		/// an index past the end of the array counts as having a reader.
		/// </summary>
		private readonly IRegReader[] regReaders;

		/// <summary>
		/// Indexed by compacted row; true disables that row's box. Like regReaders, it is read only
		/// in the Load handler.
		/// </summary>
		private readonly bool[] disabled;

		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TestStartEndForm));

		/// <summary>
		/// Begins as the designer row count and shrinks to WaterMetersCount once ShuffleTextBoxes
		/// compacts the arrays, so later loops see only rows in use. It is not reduced when there
		/// are more meters than rows.
		/// </summary>
		private int TextBoxesCount;

		/// <summary>
		/// The three arrays run in parallel: entry i of each belongs to the same row. The
		/// exclamation labels are not part of them, so each warning mark stays tied to its designer
		/// row through its own TextChanged handler.
		/// </summary>
		private Label[] labels;
		private TextBox[] startTextBoxes, endTextBoxes;
		/// <summary>
		/// Filled once in the Load handler with the active column's enabled boxes, in row order;
		/// ProcKeyPress walks this list to move focus.
		/// </summary>
		private System.Collections.Generic.IList<TextBox> enabledTextBoxes;

		/// <summary>
		/// Start mode allocates WMStartState and WMStartStateStr, and end mode allocates only
		/// WMEndState, so the array for the other mode stays null.
		/// </summary>
		public double[] WMStartState;
		public readonly string[] WMStartStateStr;
		public double[] WMEndState;

		/// <summary>
		/// Selects the editable column, the array that OK fills, and whether the start column is
		/// pre-filled from WMStartStateStr.
		/// </summary>
		private bool endStates;

		/// <summary>
		/// These three fields are set only by the end-mode constructor and are read only by the
		/// end-box TextChanged handlers.
		/// </summary>
		private double refVolume;
		private double warningLimLo, warningLimHi;
		private bool fixedErrorLimits;

		private System.ComponentModel.IContainer components = null;
		private TextBox endTextBox1;
		private Label label1;
		private Button okButton;
		private TextBox endTextBox3;
		private Label label3;
		private TextBox endTextBox4;
		private Label label4;
		private TextBox endTextBox5;
		private Label label5;
		private TextBox endTextBox6;
		private Label label6;
		private TextBox startTextBox1;
		private TextBox startTextBox3;
		private TextBox startTextBox4;
		private TextBox startTextBox5;
		private TextBox startTextBox6;
		private Label startLabel;
		private Label endLabel;
		private Label exclamation1;
		private Label exclamation3;
		private Label exclamation4;
		private Label exclamation5;
		private Label exclamation6;
		private Label label2;
		private TextBox endTextBox2;
		private TextBox startTextBox2;
		private Label exclamation2;
		private Label exclamation7;
		private TextBox startTextBox7;
		private TextBox endTextBox7;
		private Label label7;
		private Label exclamation8;
		private TextBox startTextBox8;
		private TextBox endTextBox8;
		private Label label8;
		private Label exclamation9;
		private TextBox startTextBox9;
		private TextBox endTextBox9;
		private Label label9;
		private Label exclamation10;
		private TextBox startTextBox10;
		private TextBox endTextBox10;
		private Label label10;
		private Label exclamation11;
		private TextBox startTextBox11;
		private TextBox endTextBox11;
		private Label label11;
		private Label exclamation12;
		private TextBox startTextBox12;
		private TextBox endTextBox12;
		private Label label12;

		public bool Completed => completed;

		public TestStartEndForm()
		{
			InitializeComponent();
			// Without the control box the dialog closes only through OK, the '+' key or the
			// external close request.
			ControlBox = false;
			// Matches the twelve label, start-box and end-box triples that InitializeComponent
			// creates.
			TextBoxesCount = 12;
			labels = new[] {
				label1, label2, label3, label4, label5, label6, label7, label8, label9, label10, label11, label12
			};
			startTextBoxes = new[] {
				startTextBox1, startTextBox2, startTextBox3, startTextBox4, startTextBox5, startTextBox6, 
				startTextBox7, startTextBox8, startTextBox9, startTextBox10, startTextBox11, startTextBox12
			};
			endTextBoxes = new[] {
				endTextBox1, endTextBox2, endTextBox3, endTextBox4, endTextBox5, endTextBox6, 
				endTextBox7, endTextBox8, endTextBox9, endTextBox10, endTextBox11, endTextBox12
			};
			// Stays empty until the Load handler runs, so Enter cycling does nothing before the
			// form is shown.
			enabledTextBoxes = new System.Collections.Generic.List<TextBox>();
			
			completed = false;
			
			// Every instance subscribes, including one built through the parameterless constructor
			// alone; the subscription is removed when the form is disposed.
			StartForceCloseHandler();
		}

		/// <summary>
		/// Start-state mode: the operator types start readings, which are returned in WMStartState
		/// and WMStartStateStr.
		/// </summary>
		public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, bool[] disabled)
			: this()
		{
			endStates = false;

			WaterMetersCount = waterMetersCount;
			this.regReaders = regReaders;
			this.disabled = disabled;
			
			// This must run after WaterMetersCount is set, because the compaction depends on it.
			ShuffleTextBoxes();
			
			// Rows that stay disabled never receive a value, so their entries keep the default 0
			// or null.
			WMStartState = new double[waterMetersCount];
			WMStartStateStr = new string[waterMetersCount];
		}

		/// <summary>
		/// End-state mode: start readings are shown from wmStartStateStr, end readings are returned
		/// in WMEndState, and the warning marks use refVolume and the limits.
		/// </summary>
		public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, string[] wmStartStateStr, bool[] disabled, double refVolume, double errLimLo, double errLimHi)
			: this()
		{
			// In this mode the start column is display-only: its boxes keep the designer's Enabled
			// false and are filled from wmStartStateStr in the Load handler.
			endStates = true;

			WaterMetersCount = waterMetersCount;
			this.regReaders = regReaders;

			// The start strings must match the meter count one to one, or construction fails.
			if (wmStartStateStr == null || wmStartStateStr.Length != waterMetersCount)
			{
				throw new Exception("Invalid 'wmStartStateStr' argument");
			}

			WMStartStateStr = wmStartStateStr;
			this.disabled = disabled;
			this.refVolume = refVolume;
			// Warning thresholds are twice the error limits, e.g. -2 and +2 become -4 % and +4 %.
			warningLimLo = 2.0 * errLimLo;
			warningLimHi = 2.0 * errLimHi;
			// Limits count as usable only when the upper one exceeds the lower; equal or reversed
			// limits fall back to the fixed ±6 % band.
			fixedErrorLimits = errLimHi > errLimLo;
			
			// Runs after WaterMetersCount is set, for the same reason as in the start-mode
			// constructor.
			ShuffleTextBoxes();
			
			// Disabled rows keep 0 here, because okButton_Click skips them.
			WMEndState = new double[waterMetersCount];
		}

		/// <summary>
		/// Compacts labels, startTextBoxes and endTextBoxes so their first WaterMetersCount entries
		/// are the rows in use, taking the first Data.LineSize rows of each line block and skipping
		/// the spare rows after it. Copying in place works because the source index is never below
		/// cnt.
		/// </summary>
		private void ShuffleTextBoxes()
		{
			// When there are exactly twelve meters or more, the arrays are used as they are, in
			// designer order.
			if (TextBoxesCount > WaterMetersCount)
			{
				// Worked example, if Data.LineSize were 3 with 6 meters: linesNumber = 2 and
				// minControlsNumber = (12 - 6) / 2 = 3, so line 0 takes rows 0..2 and line 1 takes
				// rows 6..8.
				var linesNumber = WaterMetersCount / Data.LineSize;
				// Integer division, so any remainder of spare rows is dropped. For example, 7
				// meters with a LineSize of 3 give linesNumber 2 and (12 - 7) / 2 = 2.
				var minControlsNumber = (TextBoxesCount - WaterMetersCount) / linesNumber;
				
				var cnt = 0;
				
				for (var wmIndx = 0; wmIndx <= linesNumber; ++wmIndx)
				{
					for (var wmCol = 0; wmCol < Data.LineSize && cnt < WaterMetersCount; ++wmCol)
					{
						// Line wmIndx starts at wmIndx * (Data.LineSize + minControlsNumber), and
						// wmCol steps along that line.
						labels[cnt] = labels[wmIndx * Data.LineSize + wmIndx * minControlsNumber + wmCol];
						startTextBoxes[cnt] = startTextBoxes[wmIndx * Data.LineSize + wmIndx * minControlsNumber + wmCol];
						endTextBoxes[cnt] = endTextBoxes[wmIndx * Data.LineSize + wmIndx * minControlsNumber + wmCol];

						++cnt;
					}
				}

				// From here on, loops over TextBoxesCount only touch the compacted rows.
				TextBoxesCount = WaterMetersCount;
			}
		}

		/// <summary>
		/// Shows one row per meter. In the active column, a box is enabled unless its meter is
		/// marked disabled or has no reader. The first enabled box takes focus.
		/// </summary>
		private void CycleEndForm_Load(object sender, EventArgs e)
		{
			Localize();

			// Rows not copied during compaction keep the designer's Visible false, so the spare
			// rows stay hidden.
			for (var index = 0; index < TextBoxesCount; ++index)
			{
				if (index < WaterMetersCount)
				{
					var label = labels[index];
					// Both columns are shown in either mode, but only the active column is enabled
					// below; the other keeps the designer's Enabled false.
					startTextBoxes[index].Visible = endTextBoxes[index].Visible = label.Visible = true;
				}
			}

			var focused = false;

			if (endStates)
			{
				for (var index = 0; index < TextBoxesCount; ++index)
				{
					// The end-mode constructor already ensures the length equals WaterMetersCount,
					// so this check matters only if TextBoxesCount is larger.
					if (WMStartStateStr != null && index < WMStartStateStr.Length)
					{
						// Only the end boxes have TextChanged handlers, so filling the start box
						// does not update the warning mark; it first updates when an end reading
						// is typed.
						startTextBoxes[index].Text = WMStartStateStr[index];
					}

					// Indexes beyond the disabled or regReaders arrays count as enabled.
					if ((index < disabled.Length && disabled[index]) ||
					    (index < regReaders.Length && regReaders[index] == null))
					{
						endTextBoxes[index].Enabled = false;
					}
					else
					{
						endTextBoxes[index].Enabled = true;
						// The order of enabledTextBoxes sets the Enter key cycle, so it follows
						// row order.
						enabledTextBoxes.Add(endTextBoxes[index]);

						// Only the first enabled row, by compacted index, receives focus.
						if (!focused)
						{
							endTextBoxes[index].Focus();
							focused = true;
						}
					}
				}
			}
			else
			{
				// Same enabling rule as in end mode, applied to the start column.
				for (var index = 0; index < TextBoxesCount; ++index)
				{
					if ((index < disabled.Length && disabled[index]) ||
					    (index < regReaders.Length && regReaders[index] == null))
					{
						startTextBoxes[index].Enabled = false;
					}
					else
					{
						startTextBoxes[index].Enabled = true;
						enabledTextBoxes.Add(startTextBoxes[index]);

						if (!focused)
						{
							startTextBoxes[index].Focus();
							focused = true;
						}
					}
				}
			}
		}

		private void Localize()
		{
			// Called from the Load handler after the constructor has compacted the arrays, so the
			// renumbering covers only the rows in use.
			Text = Strings.Water_Meter_States;

			for (var index = 0; index < TextBoxesCount; ++index)
			{
				// Row labels are numbered by their compacted index, so the numbering stays
				// continuous after ShuffleTextBoxes.
				labels[index].Text = Strings.Water_Meter + " " + (index + 1);
			}

			// The column headers and button text replace the designer's fixed texts.
			startLabel.Text = Strings.Start;
			endLabel.Text = Strings.End;
			okButton.Text = Strings.OkBtnText;
		}

		/// <summary>
		/// Reads only the visible, enabled boxes of the current mode. If any reading fails to
		/// parse, the error is logged and the dialog stays open with Completed false. Entries
		/// parsed before the failure are already stored.
		/// </summary>
		private void okButton_Click(object sender, EventArgs eArgs)
		{
			log.Debug("okButton_Click(..)");
			try
			{
				if (endStates)
				{
					// The Math.Min keeps the index inside both WMEndState, of length
					// WaterMetersCount, and the box arrays, of length TextBoxesCount.
					for (var index = 0; index < Math.Min(WaterMetersCount, TextBoxesCount); ++index)
					{
						if (endTextBoxes[index].Visible && endTextBoxes[index].Enabled)
						{
							// Visible is checked as well as Enabled, so a box is read only if the
							// Load handler both showed and enabled it.
							WMEndState[index] = Utils.ParseUDouble(endTextBoxes[index].Text);
						}
					}
				}
				else
				{
					// Start mode keeps the same bound and the same visible-and-enabled test as end
					// mode.
					for (var index = 0; index < Math.Min(WaterMetersCount, TextBoxesCount); ++index)
					{
						if (startTextBoxes[index].Visible && startTextBoxes[index].Enabled)
						{
							// The raw text is kept next to the parsed value so the end-state
							// dialog can show the start reading exactly as typed.
							WMStartStateStr[index] = startTextBoxes[index].Text;
							// The string is stored before parsing, so a failed parse still leaves
							// the raw text of that row in WMStartStateStr.
							WMStartState[index] = Utils.ParseUDouble(startTextBoxes[index].Text);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Only the message is logged, and the operator gets no visible feedback. The
				// dialog stays open so the entry can be corrected and OK pressed again.
				log.ErrorFormat("Exception: {0}", ex.Message);
				return;
			}

			// Completed is set only after every enabled box has parsed.
			completed = true;
			// The caller learns the outcome from Completed, which is set just before this call.
			Close();
		}

		/// <summary>
		/// The external close request can arrive on a non-UI thread, so it is marshalled with
		/// Invoke before the form is touched.
		/// </summary>
		public void StartForceCloseHandler()
		{
			// The handler is created as a local so the same delegate instance can be removed in
			// the Disposed handler.
			var forceCloseHandler = new EventHandler<EventArgs>((object sender, EventArgs args) => {
				if (InvokeRequired)
				{
					// Invoke blocks the raising thread until OnForceClose has finished on the UI
					// thread.
					Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
				}
				else
				{
					OnForceClose(sender, args);
				}
			}
			);
			Bridge.CloseModelessFormHandler += forceCloseHandler;
			// Removes this form's handler when the form is disposed, so the subscription lasts
			// only as long as the form.
			Disposed += (s, e) => Bridge.CloseModelessFormHandler -= forceCloseHandler;
		}

        /// <summary>
        /// A forced close leaves Completed false and reports Cancel, so callers can tell it apart
        /// from OK.
        /// </summary>
        private void OnForceClose(object sender, EventArgs args)
        {
            // Completed is left unchanged, so a forced close after a failed OK still reports
            // false.
            DialogResult = DialogResult.Cancel;
            Close();
        }

		private void endTextBox1_TextChanged(object sender, EventArgs e)
		{
			// End-mode only in practice: in start mode the end boxes stay disabled, so the
			// operator cannot type into them.
			double diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox1.Text);
				var v0 = Utils.ParseUDouble(startTextBox1.Text);
				// Deviation of the measured volume from the reference, in percent. Example: start
				// 100.0, end 110.3, refVolume 10 gives 100 * (10.3 - 10) / 10 = 3 %.
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				// An unparsable start or end reading, including an empty box, is pushed far out of
				// range so the warning mark shows until both readings parse.
				diffVolumePercent = 1000.0;
			}
			// With usable limits the mark shows outside twice the error limits; otherwise a fixed
			// band of -6 % to +6 % is used.
			exclamation1.Visible = fixedErrorLimits
										? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
										: diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Same computation and threshold as row 1, applied to designer row 2 and its own start box
		/// and warning mark.
		/// </summary>
		private void endTextBox2_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox2.Text);
				var v0 = Utils.ParseUDouble(startTextBox2.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}

			exclamation2.Visible = fixedErrorLimits
										? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
										: diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Designer row 3. The mark follows the designer row, even when compaction gives the row a
		/// different displayed number.
		/// </summary>
		private void endTextBox3_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox3.Text);
				var v0 = Utils.ParseUDouble(startTextBox3.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}

			exclamation3.Visible = fixedErrorLimits
									   ? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
									   : diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Designer row 4; same deviation formula and thresholds as row 1.
		/// </summary>
		private void endTextBox4_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox4.Text);
				var v0 = Utils.ParseUDouble(startTextBox4.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}			

			exclamation4.Visible = fixedErrorLimits
									   ? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
									   : diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Designer row 5; an unparsable reading forces 1000 % and shows the mark.
		/// </summary>
		private void endTextBox5_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox5.Text);
				var v0 = Utils.ParseUDouble(startTextBox5.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}

			exclamation5.Visible = fixedErrorLimits
									   ? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
									   : diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Designer row 6; same logic as row 1.
		/// </summary>
		private void endTextBox6_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox6.Text);
				var v0 = Utils.ParseUDouble(startTextBox6.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}

			exclamation6.Visible = fixedErrorLimits
									   ? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
									   : diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Designer row 7; same logic as row 1.
		/// </summary>
		private void endTextBox7_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox7.Text);
				var v0 = Utils.ParseUDouble(startTextBox7.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}

			exclamation7.Visible = fixedErrorLimits
									   ? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
									   : diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Designer row 8; same logic as row 1.
		/// </summary>
		private void endTextBox8_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox8.Text);
				var v0 = Utils.ParseUDouble(startTextBox8.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}

			exclamation8.Visible = fixedErrorLimits
									   ? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
									   : diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Designer row 9; same logic as row 1.
		/// </summary>
		private void endTextBox9_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox9.Text);
				var v0 = Utils.ParseUDouble(startTextBox9.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}

			exclamation9.Visible = fixedErrorLimits
									   ? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
									   : diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Designer row 10; same logic as row 1.
		/// </summary>
		private void endTextBox10_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox10.Text);
				var v0 = Utils.ParseUDouble(startTextBox10.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}

			exclamation10.Visible = fixedErrorLimits
										? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
										: diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Designer row 11; same logic as row 1.
		/// </summary>
		private void endTextBox11_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox11.Text);
				var v0 = Utils.ParseUDouble(startTextBox11.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}

			exclamation11.Visible = fixedErrorLimits
										? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
										: diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// Designer row 12; same logic as row 1.
		/// </summary>
		private void endTextBox12_TextChanged(object sender, EventArgs e)
		{
			var diffVolumePercent = 0.0;
			try
			{
				var v1 = Utils.ParseUDouble(endTextBox12.Text);
				var v0 = Utils.ParseUDouble(startTextBox12.Text);
				diffVolumePercent = 100.0 * ((v1 - v0) - refVolume) / refVolume;
			}
			catch
			{
				diffVolumePercent = 1000.0;
			}

			exclamation12.Visible = fixedErrorLimits
										? diffVolumePercent < warningLimLo || warningLimHi < diffVolumePercent
										: diffVolumePercent < -6.0 || 6.0 < diffVolumePercent;
		}

		/// <summary>
		/// '+' acts as the OK button. Enter moves focus to the next enabled box and wraps from the
		/// last one to the first. With fewer than two enabled boxes, Enter does nothing.
		/// </summary>
		private void ProcKeyPress(object sender, KeyPressEventArgs e, TextBox currentFocusOwner)
		{
			if (e.KeyChar == '+')
			{
				// e.Handled is not set, so the key press continues to the text box. If parsing
				// fails, the dialog stays open with the character typed into the box.
				okButton_Click(sender, e);
			}
			
			// Runs even after a '+' key press, but '+' never equals '\r', so at most one branch
			// acts per key.
			if (e.KeyChar == '\r') // 'Enter'
			{
				// With zero or one enabled box there is nowhere else to move focus.
				if (enabledTextBoxes.Count < 2)
				{
					return;
				}
				
				for (var index = 0; index < enabledTextBoxes.Count; ++index)
				{
					// Matched by reference, because the handler passes the box itself. A box that
					// is not in the list leaves focus unchanged.
					if (ReferenceEquals(enabledTextBoxes[index], currentFocusOwner))
					{
						// The modulo wraps to the start: with three enabled boxes, Enter in the
						// one at index 2 focuses index (2 + 1) % 3 = 0.
						enabledTextBoxes[(index + 1) % enabledTextBoxes.Count].Focus();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Each KeyPress handler passes its own designer box, which ProcKeyPress then looks up by
		/// reference in enabledTextBoxes.
		/// </summary>
		private void startTextBox1_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox1); }

		private void startTextBox2_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox2); }

		private void startTextBox3_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox3); }

		private void startTextBox4_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox4); }

		private void startTextBox5_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox5); }

		private void startTextBox6_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox6); }

		private void startTextBox7_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox7); }

		private void startTextBox8_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox8); }

		private void startTextBox9_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox9); }

		private void startTextBox10_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox10); }

		private void startTextBox11_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox11); }

		private void startTextBox12_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, startTextBox12); }

		/// <summary>
		/// The end-column handlers behave the same way; the Load handler adds only one column to
		/// enabledTextBoxes, so only that column's boxes can move focus.
		/// </summary>
		private void endTextBox1_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox1); }

		private void endTextBox2_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox2); }

		private void endTextBox3_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox3); }

		private void endTextBox4_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox4); }

		private void endTextBox5_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox5); }

		private void endTextBox6_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox6); }

		private void endTextBox7_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox7); }

		private void endTextBox8_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox8); }

		private void endTextBox9_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox9); }

		private void endTextBox10_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox10); }

		private void endTextBox11_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox11); }

		private void endTextBox12_KeyPress(object sndr, KeyPressEventArgs e) { ProcKeyPress(sndr, e, endTextBox12); }

		/// <summary>
		/// base.Dispose raises the Disposed event, which runs the handler that removes the Bridge
		/// close subscription.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates all twelve rows hidden and disabled, with each warning mark hidden; only the
		/// Load handler, wired at the end here, makes rows visible and editable. The OK button's
		/// tab index of 100 places it after every row control in tab order.
		/// </summary>
		private void InitializeComponent()
		{
			this.exclamation1 = new Label();
			this.startTextBox1 = new TextBox();
			this.endTextBox1 = new TextBox();
			this.label1 = new Label();
			this.okButton = new Button();
			this.exclamation3 = new Label();
			this.startTextBox3 = new TextBox();
			this.endTextBox3 = new TextBox();
			this.label3 = new Label();
			this.exclamation4 = new Label();
			this.startTextBox4 = new TextBox();
			this.endTextBox4 = new TextBox();
			this.label4 = new Label();
			this.exclamation5 = new Label();
			this.startTextBox5 = new TextBox();
			this.endTextBox5 = new TextBox();
			this.label5 = new Label();
			this.exclamation6 = new Label();
			this.startTextBox6 = new TextBox();
			this.endTextBox6 = new TextBox();
			this.label6 = new Label();
			this.startLabel = new Label();
			this.endLabel = new Label();
			this.label2 = new Label();
			this.endTextBox2 = new TextBox();
			this.startTextBox2 = new TextBox();
			this.exclamation2 = new Label();
			this.exclamation7 = new Label();
			this.startTextBox7 = new TextBox();
			this.endTextBox7 = new TextBox();
			this.label7 = new Label();
			this.exclamation8 = new Label();
			this.startTextBox8 = new TextBox();
			this.endTextBox8 = new TextBox();
			this.label8 = new Label();
			this.exclamation9 = new Label();
			this.startTextBox9 = new TextBox();
			this.endTextBox9 = new TextBox();
			this.label9 = new Label();
			this.exclamation10 = new Label();
			this.startTextBox10 = new TextBox();
			this.endTextBox10 = new TextBox();
			this.label10 = new Label();
			this.exclamation11 = new Label();
			this.startTextBox11 = new TextBox();
			this.endTextBox11 = new TextBox();
			this.label11 = new Label();
			this.exclamation12 = new Label();
			this.startTextBox12 = new TextBox();
			this.endTextBox12 = new TextBox();
			this.label12 = new Label();
			this.SuspendLayout();
			// 
			// exclamation1
			// 
			this.exclamation1.AutoSize = true;
			this.exclamation1.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation1.ForeColor = Color.Red;
			this.exclamation1.Location = new Point(532, 56);
			this.exclamation1.Name = "exclamation1";
			this.exclamation1.Size = new Size(30, 38);
			this.exclamation1.TabIndex = 5;
			this.exclamation1.Text = "!";
			this.exclamation1.Visible = false;
			// 
			// startTextBox1
			// 
			this.startTextBox1.Enabled = false;
			this.startTextBox1.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox1.Location = new Point(185, 60);
			this.startTextBox1.Name = "startTextBox1";
			this.startTextBox1.Size = new Size(163, 31);
			this.startTextBox1.TabIndex = 3;
			this.startTextBox1.Visible = false;
			this.startTextBox1.KeyPress += new KeyPressEventHandler(this.startTextBox1_KeyPress);
			// 
			// endTextBox1
			// 
			this.endTextBox1.Enabled = false;
			this.endTextBox1.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox1.Location = new Point(367, 60);
			this.endTextBox1.Name = "endTextBox1";
			this.endTextBox1.Size = new Size(163, 31);
			this.endTextBox1.TabIndex = 4;
			this.endTextBox1.Visible = false;
			this.endTextBox1.TextChanged += new EventHandler(this.endTextBox1_TextChanged);
			this.endTextBox1.KeyPress += new KeyPressEventHandler(this.endTextBox1_KeyPress);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label1.Location = new Point(23, 63);
			this.label1.Name = "label1";
			this.label1.Size = new Size(144, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Water Meter 1";
			this.label1.Visible = false;
			// 
			// okButton
			// 
			this.okButton.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.okButton.ForeColor = Color.Black;
			this.okButton.Location = new Point(603, 60);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(98, 63);
			this.okButton.TabIndex = 100;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// exclamation3
			// 
			this.exclamation3.AutoSize = true;
			this.exclamation3.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation3.ForeColor = Color.Red;
			this.exclamation3.Location = new Point(532, 144);
			this.exclamation3.Name = "exclamation3";
			this.exclamation3.Size = new Size(30, 38);
			this.exclamation3.TabIndex = 13;
			this.exclamation3.Text = "!";
			this.exclamation3.Visible = false;
			// 
			// startTextBox3
			// 
			this.startTextBox3.Enabled = false;
			this.startTextBox3.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox3.Location = new Point(185, 148);
			this.startTextBox3.Name = "startTextBox3";
			this.startTextBox3.Size = new Size(163, 31);
			this.startTextBox3.TabIndex = 11;
			this.startTextBox3.Visible = false;
			this.startTextBox3.KeyPress += new KeyPressEventHandler(this.startTextBox3_KeyPress);
			// 
			// endTextBox3
			// 
			this.endTextBox3.Enabled = false;
			this.endTextBox3.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox3.Location = new Point(367, 148);
			this.endTextBox3.Name = "endTextBox3";
			this.endTextBox3.Size = new Size(163, 31);
			this.endTextBox3.TabIndex = 12;
			this.endTextBox3.Visible = false;
			this.endTextBox3.TextChanged += new EventHandler(this.endTextBox3_TextChanged);
			this.endTextBox3.KeyPress += new KeyPressEventHandler(this.endTextBox3_KeyPress);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label3.Location = new Point(23, 151);
			this.label3.Name = "label3";
			this.label3.Size = new Size(144, 23);
			this.label3.TabIndex = 10;
			this.label3.Text = "Water Meter 3";
			this.label3.Visible = false;
			// 
			// exclamation4
			// 
			this.exclamation4.AutoSize = true;
			this.exclamation4.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation4.ForeColor = Color.Red;
			this.exclamation4.Location = new Point(532, 188);
			this.exclamation4.Name = "exclamation4";
			this.exclamation4.Size = new Size(30, 38);
			this.exclamation4.TabIndex = 17;
			this.exclamation4.Text = "!";
			this.exclamation4.Visible = false;
			// 
			// startTextBox4
			// 
			this.startTextBox4.Enabled = false;
			this.startTextBox4.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox4.Location = new Point(185, 192);
			this.startTextBox4.Name = "startTextBox4";
			this.startTextBox4.Size = new Size(163, 31);
			this.startTextBox4.TabIndex = 15;
			this.startTextBox4.Visible = false;
			this.startTextBox4.KeyPress += new KeyPressEventHandler(this.startTextBox4_KeyPress);
			// 
			// endTextBox4
			// 
			this.endTextBox4.Enabled = false;
			this.endTextBox4.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox4.Location = new Point(367, 192);
			this.endTextBox4.Name = "endTextBox4";
			this.endTextBox4.Size = new Size(163, 31);
			this.endTextBox4.TabIndex = 16;
			this.endTextBox4.Visible = false;
			this.endTextBox4.TextChanged += new EventHandler(this.endTextBox4_TextChanged);
			this.endTextBox4.KeyPress += new KeyPressEventHandler(this.endTextBox4_KeyPress);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label4.Location = new Point(23, 195);
			this.label4.Name = "label4";
			this.label4.Size = new Size(144, 23);
			this.label4.TabIndex = 14;
			this.label4.Text = "Water Meter 4";
			this.label4.Visible = false;
			// 
			// exclamation5
			// 
			this.exclamation5.AutoSize = true;
			this.exclamation5.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation5.ForeColor = Color.Red;
			this.exclamation5.Location = new Point(532, 232);
			this.exclamation5.Name = "exclamation5";
			this.exclamation5.Size = new Size(30, 38);
			this.exclamation5.TabIndex = 21;
			this.exclamation5.Text = "!";
			this.exclamation5.Visible = false;
			// 
			// startTextBox5
			// 
			this.startTextBox5.Enabled = false;
			this.startTextBox5.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox5.Location = new Point(185, 236);
			this.startTextBox5.Name = "startTextBox5";
			this.startTextBox5.Size = new Size(163, 31);
			this.startTextBox5.TabIndex = 19;
			this.startTextBox5.Visible = false;
			this.startTextBox5.KeyPress += new KeyPressEventHandler(this.startTextBox5_KeyPress);
			// 
			// endTextBox5
			// 
			this.endTextBox5.Enabled = false;
			this.endTextBox5.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox5.Location = new Point(367, 236);
			this.endTextBox5.Name = "endTextBox5";
			this.endTextBox5.Size = new Size(163, 31);
			this.endTextBox5.TabIndex = 20;
			this.endTextBox5.Visible = false;
			this.endTextBox5.TextChanged += new EventHandler(this.endTextBox5_TextChanged);
			this.endTextBox5.KeyPress += new KeyPressEventHandler(this.endTextBox5_KeyPress);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label5.Location = new Point(23, 239);
			this.label5.Name = "label5";
			this.label5.Size = new Size(144, 23);
			this.label5.TabIndex = 18;
			this.label5.Text = "Water Meter 5";
			this.label5.Visible = false;
			// 
			// exclamation6
			// 
			this.exclamation6.AutoSize = true;
			this.exclamation6.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation6.ForeColor = Color.Red;
			this.exclamation6.Location = new Point(532, 276);
			this.exclamation6.Name = "exclamation6";
			this.exclamation6.Size = new Size(30, 38);
			this.exclamation6.TabIndex = 25;
			this.exclamation6.Text = "!";
			this.exclamation6.Visible = false;
			// 
			// startTextBox6
			// 
			this.startTextBox6.Enabled = false;
			this.startTextBox6.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox6.Location = new Point(185, 280);
			this.startTextBox6.Name = "startTextBox6";
			this.startTextBox6.Size = new Size(163, 31);
			this.startTextBox6.TabIndex = 23;
			this.startTextBox6.Visible = false;
			this.startTextBox6.KeyPress += new KeyPressEventHandler(this.startTextBox6_KeyPress);
			// 
			// endTextBox6
			// 
			this.endTextBox6.Enabled = false;
			this.endTextBox6.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox6.Location = new Point(367, 280);
			this.endTextBox6.Name = "endTextBox6";
			this.endTextBox6.Size = new Size(163, 31);
			this.endTextBox6.TabIndex = 24;
			this.endTextBox6.Visible = false;
			this.endTextBox6.TextChanged += new EventHandler(this.endTextBox6_TextChanged);
			this.endTextBox6.KeyPress += new KeyPressEventHandler(this.endTextBox6_KeyPress);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label6.Location = new Point(23, 283);
			this.label6.Name = "label6";
			this.label6.Size = new Size(144, 23);
			this.label6.TabIndex = 22;
			this.label6.Text = "Water Meter 6";
			this.label6.Visible = false;
			// 
			// startLabel
			// 
			this.startLabel.AutoSize = true;
			this.startLabel.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startLabel.Location = new Point(237, 21);
			this.startLabel.Name = "startLabel";
			this.startLabel.Size = new Size(56, 23);
			this.startLabel.TabIndex = 0;
			this.startLabel.Text = "Start";
			// 
			// endLabel
			// 
			this.endLabel.AutoSize = true;
			this.endLabel.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endLabel.Location = new Point(423, 21);
			this.endLabel.Name = "endLabel";
			this.endLabel.Size = new Size(46, 23);
			this.endLabel.TabIndex = 1;
			this.endLabel.Text = "End";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label2.Location = new Point(23, 107);
			this.label2.Name = "label2";
			this.label2.Size = new Size(144, 23);
			this.label2.TabIndex = 6;
			this.label2.Text = "Water Meter 2";
			this.label2.Visible = false;
			// 
			// endTextBox2
			// 
			this.endTextBox2.Enabled = false;
			this.endTextBox2.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox2.Location = new Point(367, 104);
			this.endTextBox2.Name = "endTextBox2";
			this.endTextBox2.Size = new Size(163, 31);
			this.endTextBox2.TabIndex = 8;
			this.endTextBox2.Visible = false;
			this.endTextBox2.TextChanged += new EventHandler(this.endTextBox2_TextChanged);
			this.endTextBox2.KeyPress += new KeyPressEventHandler(this.endTextBox2_KeyPress);
			// 
			// startTextBox2
			// 
			this.startTextBox2.Enabled = false;
			this.startTextBox2.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox2.Location = new Point(185, 104);
			this.startTextBox2.Name = "startTextBox2";
			this.startTextBox2.Size = new Size(163, 31);
			this.startTextBox2.TabIndex = 7;
			this.startTextBox2.Visible = false;
			this.startTextBox2.KeyPress += new KeyPressEventHandler(this.startTextBox2_KeyPress);
			// 
			// exclamation2
			// 
			this.exclamation2.AutoSize = true;
			this.exclamation2.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation2.ForeColor = Color.Red;
			this.exclamation2.Location = new Point(532, 100);
			this.exclamation2.Name = "exclamation2";
			this.exclamation2.Size = new Size(30, 38);
			this.exclamation2.TabIndex = 9;
			this.exclamation2.Text = "!";
			this.exclamation2.Visible = false;
			// 
			// exclamation7
			// 
			this.exclamation7.AutoSize = true;
			this.exclamation7.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation7.ForeColor = Color.Red;
			this.exclamation7.Location = new Point(532, 320);
			this.exclamation7.Name = "exclamation7";
			this.exclamation7.Size = new Size(30, 38);
			this.exclamation7.TabIndex = 29;
			this.exclamation7.Text = "!";
			this.exclamation7.Visible = false;
			// 
			// startTextBox7
			// 
			this.startTextBox7.Enabled = false;
			this.startTextBox7.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox7.Location = new Point(185, 324);
			this.startTextBox7.Name = "startTextBox7";
			this.startTextBox7.Size = new Size(163, 31);
			this.startTextBox7.TabIndex = 27;
			this.startTextBox7.Visible = false;
			this.startTextBox7.KeyPress += new KeyPressEventHandler(this.startTextBox7_KeyPress);
			// 
			// endTextBox7
			// 
			this.endTextBox7.Enabled = false;
			this.endTextBox7.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox7.Location = new Point(367, 324);
			this.endTextBox7.Name = "endTextBox7";
			this.endTextBox7.Size = new Size(163, 31);
			this.endTextBox7.TabIndex = 28;
			this.endTextBox7.Visible = false;
			this.endTextBox7.TextChanged += new EventHandler(this.endTextBox7_TextChanged);
			this.endTextBox7.KeyPress += new KeyPressEventHandler(this.endTextBox7_KeyPress);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label7.Location = new Point(23, 327);
			this.label7.Name = "label7";
			this.label7.Size = new Size(144, 23);
			this.label7.TabIndex = 26;
			this.label7.Text = "Water Meter 7";
			this.label7.Visible = false;
			// 
			// exclamation8
			// 
			this.exclamation8.AutoSize = true;
			this.exclamation8.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation8.ForeColor = Color.Red;
			this.exclamation8.Location = new Point(532, 364);
			this.exclamation8.Name = "exclamation8";
			this.exclamation8.Size = new Size(30, 38);
			this.exclamation8.TabIndex = 33;
			this.exclamation8.Text = "!";
			this.exclamation8.Visible = false;
			// 
			// startTextBox8
			// 
			this.startTextBox8.Enabled = false;
			this.startTextBox8.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox8.Location = new Point(185, 368);
			this.startTextBox8.Name = "startTextBox8";
			this.startTextBox8.Size = new Size(163, 31);
			this.startTextBox8.TabIndex = 31;
			this.startTextBox8.Visible = false;
			this.startTextBox8.KeyPress += new KeyPressEventHandler(this.startTextBox8_KeyPress);
			// 
			// endTextBox8
			// 
			this.endTextBox8.Enabled = false;
			this.endTextBox8.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox8.Location = new Point(367, 368);
			this.endTextBox8.Name = "endTextBox8";
			this.endTextBox8.Size = new Size(163, 31);
			this.endTextBox8.TabIndex = 32;
			this.endTextBox8.Visible = false;
			this.endTextBox8.TextChanged += new EventHandler(this.endTextBox8_TextChanged);
			this.endTextBox8.KeyPress += new KeyPressEventHandler(this.endTextBox8_KeyPress);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label8.Location = new Point(23, 371);
			this.label8.Name = "label8";
			this.label8.Size = new Size(144, 23);
			this.label8.TabIndex = 30;
			this.label8.Text = "Water Meter 8";
			this.label8.Visible = false;
			// 
			// exclamation9
			// 
			this.exclamation9.AutoSize = true;
			this.exclamation9.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation9.ForeColor = Color.Red;
			this.exclamation9.Location = new Point(532, 408);
			this.exclamation9.Name = "exclamation9";
			this.exclamation9.Size = new Size(30, 38);
			this.exclamation9.TabIndex = 37;
			this.exclamation9.Text = "!";
			this.exclamation9.Visible = false;
			// 
			// startTextBox9
			// 
			this.startTextBox9.Enabled = false;
			this.startTextBox9.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox9.Location = new Point(185, 412);
			this.startTextBox9.Name = "startTextBox9";
			this.startTextBox9.Size = new Size(163, 31);
			this.startTextBox9.TabIndex = 35;
			this.startTextBox9.Visible = false;
			this.startTextBox9.KeyPress += new KeyPressEventHandler(this.startTextBox9_KeyPress);
			// 
			// endTextBox9
			// 
			this.endTextBox9.Enabled = false;
			this.endTextBox9.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox9.Location = new Point(367, 412);
			this.endTextBox9.Name = "endTextBox9";
			this.endTextBox9.Size = new Size(163, 31);
			this.endTextBox9.TabIndex = 36;
			this.endTextBox9.Visible = false;
			this.endTextBox9.TextChanged += new EventHandler(this.endTextBox9_TextChanged);
			this.endTextBox9.KeyPress += new KeyPressEventHandler(this.endTextBox9_KeyPress);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label9.Location = new Point(23, 415);
			this.label9.Name = "label9";
			this.label9.Size = new Size(144, 23);
			this.label9.TabIndex = 34;
			this.label9.Text = "Water Meter 9";
			this.label9.Visible = false;
			// 
			// exclamation10
			// 
			this.exclamation10.AutoSize = true;
			this.exclamation10.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation10.ForeColor = Color.Red;
			this.exclamation10.Location = new Point(532, 452);
			this.exclamation10.Name = "exclamation10";
			this.exclamation10.Size = new Size(30, 38);
			this.exclamation10.TabIndex = 41;
			this.exclamation10.Text = "!";
			this.exclamation10.Visible = false;
			// 
			// startTextBox10
			// 
			this.startTextBox10.Enabled = false;
			this.startTextBox10.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox10.Location = new Point(185, 456);
			this.startTextBox10.Name = "startTextBox10";
			this.startTextBox10.Size = new Size(163, 31);
			this.startTextBox10.TabIndex = 39;
			this.startTextBox10.Visible = false;
			this.startTextBox10.KeyPress += new KeyPressEventHandler(this.startTextBox10_KeyPress);
			// 
			// endTextBox10
			// 
			this.endTextBox10.Enabled = false;
			this.endTextBox10.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox10.Location = new Point(367, 456);
			this.endTextBox10.Name = "endTextBox10";
			this.endTextBox10.Size = new Size(163, 31);
			this.endTextBox10.TabIndex = 40;
			this.endTextBox10.Visible = false;
			this.endTextBox10.TextChanged += new EventHandler(this.endTextBox10_TextChanged);
			this.endTextBox10.KeyPress += new KeyPressEventHandler(this.endTextBox10_KeyPress);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label10.Location = new Point(23, 459);
			this.label10.Name = "label10";
			this.label10.Size = new Size(156, 23);
			this.label10.TabIndex = 38;
			this.label10.Text = "Water Meter 10";
			this.label10.Visible = false;
			// 
			// exclamation11
			// 
			this.exclamation11.AutoSize = true;
			this.exclamation11.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation11.ForeColor = Color.Red;
			this.exclamation11.Location = new Point(532, 496);
			this.exclamation11.Name = "exclamation11";
			this.exclamation11.Size = new Size(30, 38);
			this.exclamation11.TabIndex = 45;
			this.exclamation11.Text = "!";
			this.exclamation11.Visible = false;
			// 
			// startTextBox11
			// 
			this.startTextBox11.Enabled = false;
			this.startTextBox11.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox11.Location = new Point(185, 500);
			this.startTextBox11.Name = "startTextBox11";
			this.startTextBox11.Size = new Size(163, 31);
			this.startTextBox11.TabIndex = 43;
			this.startTextBox11.Visible = false;
			this.startTextBox11.KeyPress += new KeyPressEventHandler(this.startTextBox11_KeyPress);
			// 
			// endTextBox11
			// 
			this.endTextBox11.Enabled = false;
			this.endTextBox11.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox11.Location = new Point(367, 500);
			this.endTextBox11.Name = "endTextBox11";
			this.endTextBox11.Size = new Size(163, 31);
			this.endTextBox11.TabIndex = 44;
			this.endTextBox11.Visible = false;
			this.endTextBox11.TextChanged += new EventHandler(this.endTextBox11_TextChanged);
			this.endTextBox11.KeyPress += new KeyPressEventHandler(this.endTextBox11_KeyPress);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label11.Location = new Point(23, 503);
			this.label11.Name = "label11";
			this.label11.Size = new Size(156, 23);
			this.label11.TabIndex = 42;
			this.label11.Text = "Water Meter 11";
			this.label11.Visible = false;
			// 
			// exclamation12
			// 
			this.exclamation12.AutoSize = true;
			this.exclamation12.Font = new Font("Verdana", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.exclamation12.ForeColor = Color.Red;
			this.exclamation12.Location = new Point(532, 540);
			this.exclamation12.Name = "exclamation12";
			this.exclamation12.Size = new Size(30, 38);
			this.exclamation12.TabIndex = 49;
			this.exclamation12.Text = "!";
			this.exclamation12.Visible = false;
			// 
			// startTextBox12
			// 
			this.startTextBox12.Enabled = false;
			this.startTextBox12.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.startTextBox12.Location = new Point(185, 544);
			this.startTextBox12.Name = "startTextBox12";
			this.startTextBox12.Size = new Size(163, 31);
			this.startTextBox12.TabIndex = 47;
			this.startTextBox12.Visible = false;
			this.startTextBox12.KeyPress += new KeyPressEventHandler(this.startTextBox12_KeyPress);
			// 
			// endTextBox12
			// 
			this.endTextBox12.Enabled = false;
			this.endTextBox12.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.endTextBox12.Location = new Point(367, 544);
			this.endTextBox12.Name = "endTextBox12";
			this.endTextBox12.Size = new Size(163, 31);
			this.endTextBox12.TabIndex = 48;
			this.endTextBox12.Visible = false;
			this.endTextBox12.TextChanged += new EventHandler(this.endTextBox12_TextChanged);
			this.endTextBox12.KeyPress += new KeyPressEventHandler(this.endTextBox12_KeyPress);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.label12.Location = new Point(23, 547);
			this.label12.Name = "label12";
			this.label12.Size = new Size(156, 23);
			this.label12.TabIndex = 46;
			this.label12.Text = "Water Meter 12";
			this.label12.Visible = false;
			// 
			// TestStartEndForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.DarkGray;
			this.ClientSize = new Size(753, 613);
			this.Controls.Add(this.exclamation12);
			this.Controls.Add(this.startTextBox12);
			this.Controls.Add(this.endTextBox12);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.exclamation11);
			this.Controls.Add(this.startTextBox11);
			this.Controls.Add(this.endTextBox11);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.exclamation10);
			this.Controls.Add(this.startTextBox10);
			this.Controls.Add(this.endTextBox10);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.exclamation9);
			this.Controls.Add(this.startTextBox9);
			this.Controls.Add(this.endTextBox9);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.exclamation8);
			this.Controls.Add(this.startTextBox8);
			this.Controls.Add(this.endTextBox8);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.exclamation7);
			this.Controls.Add(this.startTextBox7);
			this.Controls.Add(this.endTextBox7);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.exclamation6);
			this.Controls.Add(this.exclamation5);
			this.Controls.Add(this.startTextBox6);
			this.Controls.Add(this.exclamation4);
			this.Controls.Add(this.endTextBox6);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.startTextBox5);
			this.Controls.Add(this.exclamation3);
			this.Controls.Add(this.endTextBox5);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.startTextBox4);
			this.Controls.Add(this.exclamation2);
			this.Controls.Add(this.endTextBox4);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.startTextBox3);
			this.Controls.Add(this.exclamation1);
			this.Controls.Add(this.endTextBox3);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.startTextBox2);
			this.Controls.Add(this.endLabel);
			this.Controls.Add(this.endTextBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.startTextBox1);
			this.Controls.Add(this.startLabel);
			this.Controls.Add(this.endTextBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "TestStartEndForm";
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "End States";
			this.TopMost = true;
			this.Load += new EventHandler(this.CycleEndForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
