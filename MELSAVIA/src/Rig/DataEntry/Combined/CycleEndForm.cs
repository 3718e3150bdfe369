/*
 * Collects end-of-cycle readings for up to three compound water meters, plus a choice among three
 * protocol names. The constructor sizes the output arrays by Data.CompoundWMsCount and hooks a
 * force-close event. On load, the caller-supplied protocol names fill the radio buttons, Qrise and
 * Qfall are prefilled from SequenceBase, and unused meter groups are hidden. OK copies the fields
 * into the public arrays and closes only when every Qrise/Qfall value parses.
 */
using System;
using System.Windows.Forms;
using MELSAVIA;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using log4net;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.DataEntry.Combined {
	public partial class CycleEndForm :Form, IHasCompleted {
		private static readonly ILog log = LogManager.GetLogger(typeof(CycleEndForm));

		/// <summary>
		/// Callers must set these before the form loads, because CycleEndForm_Load copies them into
		/// the radio buttons and okButton_Click copies the checked one into ProtocolTitle.
		/// </summary>
		public string ProtocolName1;
		public string ProtocolName2;
		public string ProtocolName3;

		/// <summary>
		/// One slot per compound meter. okButton_Click writes at most indices 0 to 2, and the
		/// values are meaningful only once Completed is true.
		/// </summary>
		public string[] MainStateText;
		public string[] AuxStateText;
		public float[] QRise;
		public float[] QFall;
		public string ProtocolTitle;

		/// <summary>
		/// Set only by a fully valid OK. A forced close leaves it false, so callers can tell
		/// accepted data from a cancel.
		/// </summary>
		private bool completed;
		public bool Completed {
			get { return completed; }
		}

		public CycleEndForm() {
			InitializeComponent();
			ControlBox = false;

			MainStateText = new string[Data.CompoundWMsCount];
			AuxStateText = new string[Data.CompoundWMsCount];
			QRise = new float[Data.CompoundWMsCount];
			QFall = new float[Data.CompoundWMsCount];

			completed = false;
			// Subscribing here lets a forced close reach the form even before it is shown.
			StartForceCloseHandler();
			Localize();
		}

		private void Localize() {
			Text = Strings.Data;

			protocolGroupBox.Text = Strings.Protocol;

			groupBox1.Text = Strings.Water_Meter + " 1";
			mainState1Label.Text = Strings.Main_Water_Meter_State;
			auxState1Label.Text = Strings.Aux_Water_Meter_State;
			qRise1Label.Text = Strings.Qrise;
			qFall1Label.Text = Strings.Qfall;

			groupBox2.Text = Strings.Water_Meter + " 2";
			mainState2Label.Text = Strings.Main_Water_Meter_State;
			auxState2Label.Text = Strings.Aux_Water_Meter_State;
			qRise2Label.Text = Strings.Qrise;
			qFall2Label.Text = Strings.Qfall;

			groupBox3.Text = Strings.Water_Meter + " 3";
			mainState3Label.Text = Strings.Main_Water_Meter_State;
			auxState3Label.Text = Strings.Aux_Water_Meter_State;
			qRise3Label.Text = Strings.Qrise;
			qFall3Label.Text = Strings.Qfall;
		}

		private void CycleEndForm_Load(object sender, EventArgs e) {
			radioButton1.Text = ProtocolName1;
			radioButton2.Text = ProtocolName2; 
			radioButton3.Text = ProtocolName3;

			qRise1TextBox.Text = Utils.DoubleToStr(SequenceBase.Qrise, 3);
			qFall1TextBox.Text = Utils.DoubleToStr(SequenceBase.Qfall, 3);

			// Meter 1 is always filled. With one meter, the height of 305 keeps only the top row,
			// since group 1 and the protocol box end at y = 260.
			if (Data.CompoundWMsCount >= 2) {
				qRise2TextBox.Text = Utils.DoubleToStr(SequenceBase.Qrise, 3);
				qFall2TextBox.Text = Utils.DoubleToStr(SequenceBase.Qfall, 3);
			} else {
				groupBox2.Visible = false;
				Height = 305;
			}

			if (Data.CompoundWMsCount >= 3) {
				qRise3TextBox.Text = Utils.DoubleToStr(SequenceBase.Qrise, 3);
				qFall3TextBox.Text = Utils.DoubleToStr(SequenceBase.Qfall, 3);
			} else {
				groupBox3.Visible = false;
			}
		}

		/// <summary>
		/// Every field is parsed even after an earlier failure. For example, if Qrise 1 fails and
		/// Qfall 1 reads "2.5", QFall[0] becomes 2.5 but the form stays open with the arrays partly
		/// updated.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e) {
			float value;
			bool valid = true;

			MainStateText[0] = mainState1TextBox.Text;
			AuxStateText[0] = auxState1TextBox.Text;
			if (Utils.TryParseUFloat(qRise1TextBox.Text, out value)) {
				QRise[0] = value;
			} else {
				valid= false;
			}
			if (Utils.TryParseUFloat(qFall1TextBox.Text, out value)) {
				QFall[0] = value;
			} else {
				valid= false;
			}
			if (Data.CompoundWMsCount >= 2) {
				MainStateText[1] = mainState2TextBox.Text;
				AuxStateText[1] = auxState2TextBox.Text;
				if (Utils.TryParseUFloat(qRise2TextBox.Text, out value)) {
					QRise[1] = value;
				} else {
					valid= false;
				}
				if (Utils.TryParseUFloat(qFall2TextBox.Text, out value)) {
					QFall[1] = value;
				} else {
					valid= false;
				}
			}
			if (Data.CompoundWMsCount >= 3) {
				MainStateText[2] = mainState3TextBox.Text;
				AuxStateText[2] = auxState3TextBox.Text;
				if (Utils.TryParseUFloat(qRise3TextBox.Text, out value)) {
					QRise[2] = value;
				} else {
					valid= false;
				}
				if (Utils.TryParseUFloat(qFall3TextBox.Text, out value)) {
					QFall[2] = value;
				} else {
					valid= false;
				}
			}

			// radioButton1 starts checked, so one of these branches normally sets ProtocolTitle.
			if (radioButton1.Checked) {
				ProtocolTitle = ProtocolName1;
			} else if (radioButton2.Checked) {
				ProtocolTitle = ProtocolName2;
			} else if (radioButton3.Checked) {
				ProtocolTitle = ProtocolName3;
			}

			if (valid) {
				completed = true;
				Close();
			}
		}

		#region Forced close
		public void StartForceCloseHandler() {
			// The subscription stays on the Bridge event until the form is disposed.
			EventHandler<EventArgs> forceCloseHandler = delegate (object sender, EventArgs args) {
				// The bridge event may be raised off the UI thread, so the close is marshalled
				// with Invoke.
				if (this.InvokeRequired) {
					this.Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
				} else {
					OnForceClose(sender, args);
				}
			};
			Bridge.CloseModelessFormHandler += forceCloseHandler;
			// Unsubscribing on dispose stops the static bridge event from calling into a disposed
			// form.
			Disposed += (s, e) => Bridge.CloseModelessFormHandler -= forceCloseHandler;
		}

		private void OnForceClose(object sender, EventArgs args) {
			DialogResult = DialogResult.Cancel;
			this.Close();
		}
		#endregion
	}
}
