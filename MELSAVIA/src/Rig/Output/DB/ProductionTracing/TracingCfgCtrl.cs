/*
 * Settings panel for the production-tracing component's MonitoringCfg. Setting Config stores the
 * object and fills the controls through Redraw. The controls start disabled until Unlock enables
 * them. UpdateCfg copies the edits back into the same config object and returns the combined
 * flags, and every changed value adds ChangeRequiresRestart.
 */
using Common;
using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Configs;

namespace MELSAVIA.Rig.Output.DB.ProductionTracing {
	public partial class TracingCfgCtrl : ConfigCtrlUtils, MELSAVIA.Rig.Generic.IComponentCfgCtrl {
		MonitoringCfg config;


		public bool ShowMore { get { return false; } }

		public Generic.IComponentCfg Config {
			get { return config; }
			set {
				// A value that is not a MonitoringCfg becomes null. Redraw then leaves the
				// controls untouched and UpdateCfg returns ProgrammingError.
				config = value as MonitoringCfg;
				Redraw();
			}
		}


		public TracingCfgCtrl() {
			InitializeComponent();
		}


		private void TracingCfgCtrl_Load(object sender, EventArgs e) {
			// When a config is already set, Load repeats the redraw, which also refreshes the
			// adapter list.
			if(config == null) return;
			Redraw();
		}
		public void Closing() { }

		void Redraw() {
			if(config == null) return;

			classNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
			connStrTextBox.Text = config.ConnStr;
			connStr2TextBox.Text = config.ConnStr2;
			checkPreviousRecordsCheckBox.Checked = config.CheckPreviousRecords;
			saveTracingRecordsCheckBox.Checked = config.SaveTracingRecords;

			// The adapter list is rebuilt on every redraw. An adapter with no address gets a
			// placeholder, while IPv6, any, broadcast, loopback and none addresses are skipped.
			// Each item reads "<address> - <description>". The item whose description equals
			// config.NetAdapter is selected, and with no match the first item is chosen.
			Network.AdapterInfo.RefreshNetAdaptersInfo();
			netAdapterComboBox.Items.Clear();
			foreach(Network.AdapterInfo adapterInfo in Network.AdapterInfo.NetAdapters) {
				string item;
				if(adapterInfo.IPAddress == null)
					item = "???.???.???.???";
				else {
					if(adapterInfo.IPAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6
						|| System.Net.IPAddress.Any.Equals(adapterInfo.IPAddress)
						|| System.Net.IPAddress.Broadcast.Equals(adapterInfo.IPAddress)
						|| System.Net.IPAddress.IPv6Any.Equals(adapterInfo.IPAddress)
						|| System.Net.IPAddress.IPv6Loopback.Equals(adapterInfo.IPAddress)
						|| System.Net.IPAddress.IPv6None.Equals(adapterInfo.IPAddress)
						|| System.Net.IPAddress.Loopback.Equals(adapterInfo.IPAddress)
						|| System.Net.IPAddress.None.Equals(adapterInfo.IPAddress)
					) continue;
					item = adapterInfo.IPAddress.ToString();
				}
				item += " - " + adapterInfo.Description;
				int index = netAdapterComboBox.Items.Add(item);
				if(adapterInfo.Description == config.NetAdapter) netAdapterComboBox.SelectedIndex = index;
			}
			if(netAdapterComboBox.SelectedIndex < 0 && netAdapterComboBox.Items.Count > 0)
				netAdapterComboBox.SelectedIndex = 0;
		}

		public void Unlock() {
			nameTextBox.Enabled = true;
			connStrTextBox.Enabled = true;

			connStr2TextBox.Enabled = true;
			netAdapterComboBox.Enabled = true;

			checkPreviousRecordsCheckBox.Enabled = true;
			saveTracingRecordsCheckBox.Enabled = true;
		}

		/// <summary>
		/// No checks are made, so every input is accepted.
		/// </summary>
		public CfgUpdateFlags VerifyCfg(ref string message) {
			return CfgUpdateFlags.UpdateOk;
		}

		public CfgUpdateFlags UpdateCfg() {
			CfgUpdateFlags flags = CfgUpdateFlags.UpdateOk;
			if(config == null) return CfgUpdateFlags.ProgrammingError;

			if(config.Name != nameTextBox.Text) {
				config.Name = nameTextBox.Text;
				flags |= CfgUpdateFlags.ChangeRequiresRestart;
			}

			// The fields are passed by ref so UpdateDifferent can write them into the config.
			flags |= UpdateDifferent(ref config.ConnStr, connStrTextBox.Text, CfgUpdateFlags.ChangeRequiresRestart);
			flags |= UpdateDifferent(ref config.ConnStr2, connStr2TextBox.Text, CfgUpdateFlags.ChangeRequiresRestart);


			flags |= UpdateDifferent(ref config.CheckPreviousRecords, checkPreviousRecordsCheckBox.Checked, CfgUpdateFlags.ChangeRequiresRestart);
			flags |= UpdateDifferent(ref config.SaveTracingRecords, saveTracingRecordsCheckBox.Checked, CfgUpdateFlags.ChangeRequiresRestart);

			// The description is everything after the first " - ", which drops the address part
			// written by Redraw. Example: "<address> - LAN 1" gives "LAN 1". Text without the
			// separator, including empty text, stores an empty string.
			string cmbText = netAdapterComboBox.Text;
			int pos = cmbText.IndexOf(" - ");
			string descrSubStr = pos < 0 ? "" : cmbText.Substring(pos + 3);
			if(config.NetAdapter != descrSubStr) {
				config.NetAdapter = descrSubStr;
				flags |= CfgUpdateFlags.ChangeRequiresRestart;
			}

			return flags;
		}

	}
}
