/*
 * Editor for a network adapter config. It lists the host's adapters in a combo box as "IPv4 -
 * description" and stores only the description part of the chosen item in the config. Config's
 * setter redraws at once, and Load redraws again only when hosted in a form with a config set.
 * Inputs stay disabled, as the designer sets them, until Unlock.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using System.Net;
using System.Net.Sockets;
using Common;

namespace MELSAVIA.Rig.Network.Adapter
{
	public partial class NetadapterCfgCtrl : UserControl, IComponentCfgCtrl
	{
		private NetadapterCfg config;
		public bool ShowMore { get => false; }

		public IComponentCfg Config
		{
			get
			{
				return config;
			}

			set
			{
				config = value as NetadapterCfg;
				Redraw();       /* set the control according the new config */
			}
		}

		public NetadapterCfgCtrl()
		{
			InitializeComponent();
		}

		private void NetadapterCfgCtrl_Load(object sender, System.EventArgs e)
		{
			if (ParentForm == null) return;        

			/* set the control according the new config */
			if (config == null) return; 
			Localize();
			Redraw();

		}

		private void Redraw()
		{
			classNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
			// The adapter list is refreshed on every redraw, so the items match the adapters
			// present at that moment.
			AdapterInfo.RefreshNetAdaptersInfo();
			List<AdapterInfo> adapters = AdapterInfo.NetAdapters;
			string itemStr = string.Empty;
			adapterComboBox.Items.Clear();
			foreach (AdapterInfo adapter in adapters)
			{
				// An adapter without an address is still listed, under the placeholder text.
				if(adapter.IPAddress == null)
				{
					itemStr = "???.???.???.???";
				}
				else
				{
					// IPv6 addresses, and the wildcard, broadcast, loopback and none addresses,
					// are left out of the list.
					if (adapter.IPAddress.AddressFamily == AddressFamily.InterNetworkV6) continue;
					if (adapter.IPAddress.Equals(IPAddress.Any) || 
						adapter.IPAddress.Equals(IPAddress.Broadcast) || 
						adapter.IPAddress.Equals(IPAddress.IPv6Any) || 
						adapter.IPAddress.Equals(IPAddress.IPv6Loopback) || 
						adapter.IPAddress.Equals(IPAddress.IPv6None) || 
						adapter.IPAddress.Equals(IPAddress.Loopback) || 
						adapter.IPAddress.Equals(IPAddress.None)) continue;
					itemStr = adapter.IPAddress.ToString();
				}
				itemStr += " - " + adapter.Description;
				int index = adapterComboBox.Items.Add(itemStr);
				// The match is made on the description alone. If several adapters match, the last
				// one wins.
				if (adapter.Description == config.Description) adapterComboBox.SelectedIndex = index;
			}
			// When no item matches the saved description, the first adapter is chosen, if there is
			// any.
			if (adapterComboBox.SelectedIndex < 0 && adapterComboBox.Items.Count > 0) adapterComboBox.SelectedIndex = 0;
		}

		private void Localize()
		{
		}

		public void Closing()
		{
		}

		public void Unlock()
		{
			nameTextBox.Enabled = true;
			adapterComboBox.Enabled = true;
		}

		public CfgUpdateFlags VerifyCfg(ref string message)
		{
			CfgUpdateFlags retFlags = CfgUpdateFlags.None;
			// Text typed into the combo passes only if it equals a listed item exactly.
			if (!adapterComboBox.Items.Contains(adapterComboBox.Text))
			{
				retFlags = CfgUpdateFlags.Invalid;
				message += System.Environment.NewLine + "Invalid 'Parent Name'";
			}
			return retFlags;
		}

		/// <summary> 
		/// Update the parent config from the configuration control.
		/// </summary>
		public CfgUpdateFlags UpdateCfg()
		{
			CfgUpdateFlags retFlags = CfgUpdateFlags.ConfigChanged;

			if (config == null) return CfgUpdateFlags.Invalid;      /* this should never happen */

			config.Name = nameTextBox.Text;
			string desc = adapterComboBox.Text;
			int index = desc.IndexOf(" - ");
			// The text is split at the first " - ". "???.???.???.??? - Ethernet 2" stores
			// "Ethernet 2", and text without the separator stores "".
			config.Description = (index < 0) ? "" : desc.Substring(index + 3);
			return retFlags;  /* OK. no matter if the values are changed or not */
		}
	}
}
