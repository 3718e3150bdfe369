namespace MELSAVIA.UI.Shared
{
	using log4net;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Common;
	using Config;
	using Config.Entities;
	using NHibernate;
	using NHibernate.Linq;
	using Resources;
	using Rig;
	using UiBridge;

	public partial class BenchControlPanel : UserControl
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(BenchControlPanel));
		public string TestName;

		private Color colorStopEn;
		private Color colorTestsEn;
		private Color colorCycleEn;
		private Color colorPurgeEn;
		private Color colorAcceptEn;
		private Color colorDrainEn;
		private Color colorOtherEn;
		private Color colorBenchEmpty;

		private Color colorStopDis;
		private Color colorTestsDis;
		private Color colorCycleDis;
		private Color colorPurgeDis;
		private Color colorAcceptDis;
		private Color colorDrainDis;
		private Color colorOtherDis;

		private Color colorDrainHi;
		private Boolean drain1Highlighted;
		private Boolean drain2Highlighted;
		private Boolean drain3Highlighted;

		private Boolean isRestoreSessionEnabled;

		public int BalancesCount
		{
			set
			{
				// Only two balances or fewer change the layout: tank 1 and 2 buttons are widened
				// to fill the group and tank 3 is hidden. A later larger value does not restore
				// the three-button layout.
				if(value <= 2)
				{
					emptyTank1Btn.Size = new Size(92, 35);
					emptyTank2Btn.Size = new Size(92, 35);
					emptyTank2Btn.Location = new Point(106, 26);
					emptyTank3Btn.Visible = false;
				}
			}
		}

		public BenchControlPanel()
		{
			InitializeComponent();
			
			drain1Highlighted = false;
			drain2Highlighted = false;
			drain3Highlighted = false;

			// All three bench events are subscribed here, so they can arrive before Load has
			// captured the button colours. Invoke marshals to the UI thread and needs the
			// control's handle to exist.
			Bridge.ButtonsEtcHandler += (sender, args) =>
			{
				if(InvokeRequired)
				{
					// If InvokeRequired, we're in another thread ;
					// we use the Invoke() method on the UTV Object ; UTV
					// will process this event in the foreground thread,
					// so we are thread safe.
					Invoke(new EventHandler<ButtonsEtcEventArgs>(OnButtonsEtc), new Object[] {sender, args});
				}
				else
				{
					// We are not in an event, we are in the foreground thread,
					// so we can process the event
					OnButtonsEtc(sender, args);
				}
			};

			Bridge.ProcedureSelectedHandler += (sender, args) =>
			{
				if(InvokeRequired)
				{
					// If InvokeRequired, we're in another thread ;
					// we use the Invoke() method on the UTV Object ; UTV
					// will process this event in the foreground thread,
					// so we are thread safe.
					Invoke(new EventHandler<ProcedureSelectedEventArgs>(OnProcedureSelected), new Object[] {sender, args});
				}
				else
				{
					// We are not in an event, we are in the foreground thread,
					// so we can process the event
					OnProcedureSelected(sender, args);
				}
			};

			Bridge.TestSelectedHandler += (sender, args) =>
			{
				if(InvokeRequired)
				{
					// If InvokeRequired, we're in another thread ;
					// we use the Invoke() method on the UTV Object ; UTV
					// will process this event in the foreground thread,
					// so we are thread safe.
					Invoke(new EventHandler<TestSelectedEventArgs>(OnTestSelected), new Object[] {sender, args});
				}
				else
				{
					// We are not in an event, we are in the foreground thread,
					// so we can process the event
					OnTestSelected(sender, args);
				}
			};
		}

		private int Lghtr(int component)
		{
			return 255 - (255 - component)/2;
		}

		private int Drkr(int component)
		{
			return component/2;
		}

		private void BenchControlPanel_Load(Object sender, EventArgs e)
		{
			/*
			 *  Fonctionne pour l'anglais seulement
			 *  Le texte trop long pour être écrit sur le bouton est Abordé
			 *  (avec les 3 points), ce qui nuis à la traduction des bouttons
			 *  comportent des texte trop longs pour le designer de visual studio
			 *  Le designer enleve corrrectement tous les caractères non désirés
			 *  mais la traduction supprime cet enlèvement. La valeur de la
			 *  propriete Text est modifiee dans le designe.cs en consequence.
			 */
			Localize();
			// The designer colours are captured as the "enabled" palette before any button is
			// disabled. Until this runs, the colour fields hold their default value, and
			// OnButtonsEtc would paint with it.
			colorStopEn = stopBtn.BackColor;
			colorTestsEn = startTestBtn.BackColor;
			colorCycleEn = startCycleBtn.BackColor;
			colorPurgeEn = purgeBeginBtn.BackColor;
			colorAcceptEn = acceptResultsBtn.BackColor;
			colorDrainEn = emptyTank1Btn.BackColor;
			colorOtherEn = breakBtn.BackColor;
			colorBenchEmpty = emptyGroupBox.BackColor;

			colorStopDis = SystemColors.Control;
			colorTestsDis = SystemColors.Control;
			colorCycleDis = SystemColors.Control;
			colorPurgeDis = SystemColors.Control;
			colorAcceptDis = SystemColors.Control;
			colorDrainDis = SystemColors.Control;
			colorOtherDis = SystemColors.Control;

			// Start, cycle, end and abort stay disabled until the first ButtonsEtc event reports
			// what the bench allows.
			startTestBtn.Enabled = false;
			startTestBtn.BackColor = colorTestsDis;
			startCycleBtn.Enabled = false;
			startCycleBtn.BackColor = colorCycleDis;
			acceptResultsBtn.Enabled = false;
			acceptResultsBtn.BackColor = colorAcceptDis;
			breakBtn.Enabled = false;
			breakBtn.BackColor = SystemColors.Control;

			// The highlight colour is the drain colour with each channel halved. For example,
			// LightSteelBlue (176,196,222) becomes (88,98,111). A highlighted drain button sends
			// the full-drain command instead of the normal one.
			colorDrainHi = Color.FromArgb(Drkr(colorDrainEn.R), Drkr(colorDrainEn.G), Drkr(colorDrainEn.B));
		}

		private void Localize()
		{
			testGroupBox.Text = Strings.Session;
			startTestBtn.Text = Strings.Start_the_test;
			startCycleBtn.Text = Strings.Start_cycle;
			acceptResultsBtn.Text = Strings.End_session;
			breakBtn.Text = Strings.Abort_session;
			stopBtn.Text = Strings.Stop;
			purgeGroupBox.Text = Strings.Pipeline;
			purgeBeginBtn.Text = Strings.Fill;
			purgeEndBtn.Text = Strings.Empty;
			emptyGroupBox.Text = Strings.Empty_the_tank;
		}

		public void ReloadTests()
		{
			/*
			 * Combobox tests
			 */
			// Are procedure selected?
			if(Program.MainWnd.SelectedProcedure == null ||
			   Program.MainWnd.SelectedProcedure.ResolvedSource == ProcedureSelection.NotSelected ||
			   String.IsNullOrEmpty(Program.MainWnd.SelectedProcedure.ResolvedName))
			{
				return;
			}

			// The current text is kept so the same test can be reselected after the list is
			// rebuilt.
			String textCmd = testComboBox.Text;

			// A procedure selected from the qualification source is read from the parallel
			// database; every other source is read from the main one. Only active procedures with
			// the selected name are matched.
			IList<Procedure> procedures = DB.CreateSession(Program.MainWnd.SelectedProcedure.Source == ProcedureSelection.FromDBQual ? DBKind.ParallelDB : DBKind.MainDB)
											.QueryOver<Procedure>()
											.Where(x1 => x1.ProcedureState == ProcedureState.Active)
											.And(x2 => x2.Name == Program.MainWnd.SelectedProcedure.Name)
											.List<Procedure>();
			// Exactly one match is required. Zero or several matches clear the test selection and
			// the current procedure.
			if(procedures.Count == 1)
			{
				Program.MainWnd.CurrentProcedure = procedures[0];
				// Tout nouveau procédé créé n'a pas d'instance de Test du Rig
				if(procedures[0].GetTestInstances() == null)
				{
					// Test instances are generated from the rig's loop start and end names when
					// the procedure has none yet.
					procedures[0].UpdateTestInstances(StateMachine.LoopStartNames, StateMachine.LoopEndNames, null); // il faut les valeurs par default pour le rig.
				}


				
				// Reload comboBox
				testComboBox.Items.Clear();
				foreach(TestInstance testInstance in procedures[0].GetTestInstances())
				{
					testComboBox.Items.Add(testInstance);
				}

				if(testComboBox.FindStringExact(textCmd) >= 0)
				{
					testComboBox.Text = textCmd;
					TestName = textCmd;
				}
				else if(testComboBox.Items.Count > 0)
				{
					testComboBox.Text = testComboBox.Items[0].ToString();
					TestName = testComboBox.Items[0].ToString();
				}
				else
				{
					testComboBox.Text = String.Empty;
					TestName = null;
				}
			}
			else
			{
				testComboBox.Text = String.Empty;
				TestName = null;
				Program.MainWnd.CurrentProcedure = null;
			}
		}

		private void testComboBox_SelectedIndexChanged(Object sender, EventArgs e)
		{
			// TestName follows the combo box only through this event. Focus moves to the start
			// button so Enter starts the chosen test.
			TestName = testComboBox.Text;
			startTestBtn.Select();
		}

		private void startTestBtn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.StartTest);
		}

		private void startQ1Btn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.StartQ1);
		}

		private void startQ2Btn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.StartQ2);
		}

		private void startQ3Btn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.StartQ3);
		}

		private void startCycleBtn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.StartCycle);
		}

		private void stopBtn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.Stop);
		}

		private void purgeBeginBtn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.PurgeBegin);
		}

		private void purgeEndBtn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.PurgeEnd);
		}

		private void resetResultsBtn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.ResetResults);
		}

		private void acceptResultsBtn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.AcceptResults);
		}

		private void cameraTestBtn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.CameraTest);
		}
		

		private void sensitivityTestBtn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.SensitivityTest);
		}

		private void button1_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.B1);
		}

		private void button2_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.B2);
		}

		private void nextButton_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.Next);
		}

		private void customButton_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(UI2BenchCmd.Custom);
		}

		private void breakBtn_Click(Object sender, EventArgs e)
		{
			// The same button aborts or restores, depending on the last ButtonsEtc flags. Both
			// actions need a Yes confirmation.
			if(isRestoreSessionEnabled)
			{
				if(MessageBox.Show(Strings.Do_you_really_want_to_restore_uncompleted_session, Strings.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					Bridge.Ui2Bench(UI2BenchCmd.RestoreSession);
				}
			}
			else
			{
				if(MessageBox.Show(Strings.Do_you_really_want_to_abort_this_session + Environment.NewLine + Strings.Test_results_will_be_lost, Strings.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					Bridge.Ui2Bench(UI2BenchCmd.Break);
				}
			}
		}

		/**
		 * ACTION: Evacuer le réservoir..1.
		 */
		private void emptyTank1Btn_Click(Object sender, EventArgs e)
		{
			// A highlighted button means a full drain; otherwise the tank is drained normally.
			Bridge.Ui2Bench(drain1Highlighted ? UI2BenchCmd.FullyDrainTank1 : UI2BenchCmd.DrainTank1);
		}

		/**
		 * ACTION: Evacuer le réservoir..2.
		 */
		private void emptyTank2Btn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(drain2Highlighted ? UI2BenchCmd.FullyDrainTank2 : UI2BenchCmd.DrainTank2);
		}

		private void emptyTank3Btn_Click(Object sender, EventArgs e)
		{
			Bridge.Ui2Bench(drain3Highlighted ? UI2BenchCmd.FullyDrainTank3 : UI2BenchCmd.DrainTank3);
		}

		/// <summary>
		/// Digits 0 to 9 are always reported as handled, even when the matching button is disabled,
		/// so they never reach other controls. Any other key returns false. Tank 3 has no key.
		/// </summary>
		public Boolean ProcessKey(Char key)
		{
			switch(key)
			{
				case '0':
					if(stopBtn.Enabled)
					{
						Bridge.Ui2Bench(UI2BenchCmd.Stop);
					}
					return true;
				case '1':
					if(startQ1Btn.Enabled)
					{
						Bridge.Ui2Bench(UI2BenchCmd.StartQ1);
					}
					return true;
				case '2':
					if(startQ2Btn.Enabled)
					{
						Bridge.Ui2Bench(UI2BenchCmd.StartQ2);
					}
					return true;
				case '3':
					if(startQ3Btn.Enabled)
					{
						Bridge.Ui2Bench(UI2BenchCmd.StartQ3);
					}
					return true;
				case '4':
					if(startTestBtn.Enabled)
					{
						Bridge.Ui2Bench(UI2BenchCmd.StartTest);
					}
					return true;
				case '5':
					if(startCycleBtn.Enabled)
					{
						Bridge.Ui2Bench(UI2BenchCmd.StartCycle);
					}
					return true;
				case '6':
					if(purgeBeginBtn.Enabled)
					{
						Bridge.Ui2Bench(UI2BenchCmd.PurgeBegin);
					}
					return true;
				case '7':
					if(purgeEndBtn.Enabled)
					{
						Bridge.Ui2Bench(UI2BenchCmd.PurgeEnd);
					}
					return true;
				case '8':
					if(emptyTank1Btn.Enabled)
					{
						Bridge.Ui2Bench(drain1Highlighted ? UI2BenchCmd.FullyDrainTank1 : UI2BenchCmd.DrainTank1);
					}
					return true;
				case '9':
					if(emptyTank2Btn.Enabled)
					{
						Bridge.Ui2Bench(drain2Highlighted ? UI2BenchCmd.FullyDrainTank2 : UI2BenchCmd.DrainTank2);
					}
					return true;
				default:
					return false;
			}
		}

		public void OnProcedureSelected(Object sender, ProcedureSelectedEventArgs args)
		{
			ReloadTests();
		}

		public void OnTestSelected(Object sender, TestSelectedEventArgs args)
		{
			// Setting Text does not update TestName unless the combo box raises
			// SelectedIndexChanged.
			testComboBox.Text = args.Test.Name;
		}

		public void OnButtonsEtc(Object sender, ButtonsEtcEventArgs args)
		{
			// The empty and filled flags only recolour the pipeline group and return at once. Any
			// button flags sent in the same event are ignored.
			if((args.Flags & ButtonsEtc.ShowBenchEmpty) != 0)
			{
				purgeGroupBox.BackColor = colorBenchEmpty;
				return;
			}

			if((args.Flags & ButtonsEtc.ShowBenchFilled) != 0)
			{
				purgeGroupBox.BackColor = Color.RoyalBlue;
				return;
			}

			// Each button's colour is chosen after its Enabled state is set, so these pairs must
			// keep this order.
			testComboBox.Enabled = (args.Flags & ButtonsEtc.TestCmbBoxEn) != 0;

			stopBtn.Enabled = (args.Flags & ButtonsEtc.StopBtnEn) != 0;
			stopBtn.BackColor = stopBtn.Enabled ? colorStopEn : colorStopDis;

			startTestBtn.Enabled = (args.Flags & ButtonsEtc.StartTestBtnsEn) != 0;
			startTestBtn.BackColor = startTestBtn.Enabled ? colorTestsEn : colorTestsDis;
			// The Q1 to Q3 buttons share the start-test flag and are enabled or disabled together
			// with it.
			startQ1Btn.Enabled = (args.Flags & ButtonsEtc.StartTestBtnsEn) != 0;
			startQ1Btn.BackColor = startQ1Btn.Enabled ? colorTestsEn : colorTestsDis;
			startQ2Btn.Enabled = (args.Flags & ButtonsEtc.StartTestBtnsEn) != 0;
			startQ2Btn.BackColor = startQ2Btn.Enabled ? colorTestsEn : colorTestsDis;
			startQ3Btn.Enabled = (args.Flags & ButtonsEtc.StartTestBtnsEn) != 0;
			startQ3Btn.BackColor = startQ3Btn.Enabled ? colorTestsEn : colorTestsDis;

			startCycleBtn.Enabled = (args.Flags & ButtonsEtc.StartCycleBtnEn) != 0;
			startCycleBtn.BackColor = startCycleBtn.Enabled ? colorCycleEn : colorCycleDis;

			purgeBeginBtn.Enabled = (args.Flags & ButtonsEtc.PurgeBeginBtnEn) != 0;
			purgeBeginBtn.BackColor = purgeBeginBtn.Enabled ? colorPurgeEn : colorPurgeDis;

			purgeEndBtn.Enabled = (args.Flags & ButtonsEtc.PurgeEndBtnEn) != 0;
			purgeEndBtn.BackColor = purgeEndBtn.Enabled ? colorPurgeEn : colorPurgeDis;

			// We look at at-least one drain button enabled
			emptyTank1Btn.Enabled = (args.Flags & ButtonsEtc.DrainTankBtn1Any) != 0; // See ButtonsEtc for explanation
			// The highlight state must be stored here because the click handlers and ProcessKey
			// read it to pick the drain command.
			drain1Highlighted = (args.Flags & ButtonsEtc.DrainTankBtn1Hi) != 0;
			emptyTank1Btn.BackColor = emptyTank1Btn.Enabled ? (drain1Highlighted ? colorDrainHi : colorDrainEn) : colorDrainDis;

			emptyTank2Btn.Enabled = (args.Flags & ButtonsEtc.DrainTankBtn2Any) != 0; // See ButtonsEtc for explanation
			drain2Highlighted = (args.Flags & ButtonsEtc.DrainTankBtn2Hi) != 0;
			emptyTank2Btn.BackColor = emptyTank2Btn.Enabled ? (drain2Highlighted ? colorDrainHi : colorDrainEn) : colorDrainDis;

			// We look at at-least one drain button enabled
			emptyTank3Btn.Enabled = (args.Flags & ButtonsEtc.DrainTankBtn3Any) != 0; // See ButtonsEtc for explanation
			drain3Highlighted = (args.Flags & ButtonsEtc.DrainTankBtn3Hi) != 0;
			emptyTank3Btn.BackColor = emptyTank3Btn.Enabled ? (drain3Highlighted ? colorDrainHi : colorDrainEn) : colorDrainDis;

			// On the UI thread, change the colour/enabled state of the reset results
			// button
			resetResultsBtn.Enabled = (args.Flags & ButtonsEtc.ResetResultsBtnEn) != 0;
			// The reset button uses the stop button's colours.
			resetResultsBtn.BackColor = resetResultsBtn.Enabled ? colorStopEn : colorStopDis;

			// Button accept result have yellow color when enable (more readable).
			acceptResultsBtn.Enabled = (args.Flags & ButtonsEtc.AcceptResultsBtnEn) != 0;
			acceptResultsBtn.BackColor = acceptResultsBtn.Enabled ? colorAcceptEn : colorAcceptDis;

			// This flag must be set before breakBtn is updated, and breakBtn_Click reads it to
			// decide between restore and abort.
			isRestoreSessionEnabled = (args.Flags & ButtonsEtc.RestoreSession) != 0;

			// Restore takes precedence over abort; either flag enables the button.
			breakBtn.Enabled = isRestoreSessionEnabled || (args.Flags & ButtonsEtc.Break) != 0;
			breakBtn.Text = isRestoreSessionEnabled ? Strings.Restore_session : Strings.Abort_session;
			breakBtn.BackColor = breakBtn.Enabled ? colorOtherEn : colorOtherDis;

			cameraTestBtn.Enabled = (args.Flags & ButtonsEtc.CalibrationBtnEn) != 0;
			cameraTestBtn.BackColor = cameraTestBtn.Enabled ? colorOtherEn : colorOtherDis;

			sensitivityTestBtn.Enabled = (args.Flags & ButtonsEtc.SensitivityTestBtnEn) != 0;
			sensitivityTestBtn.BackColor = sensitivityTestBtn.Enabled ? colorOtherEn : colorOtherDis;
		}
	}
}
