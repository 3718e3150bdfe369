/*
 * Shows an AmbientCfg in text boxes and writes edits back to it. Setting Config and loading the
 * control both redraw it. Unlock enables editing, and VerifyCfg checks the address and port text.
 * UpdateCfg then copies all four fields back, so VerifyCfg must accept the port first.
 */
using System;
using System.Windows.Forms;
using System.Net;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;
using Common;

namespace MELSAVIA.Rig.Network.Comet.Ambient
{
  public partial class AmbientCfgCtrl : UserControl, IComponentCfgCtrl
  {
    public bool ShowMore
    {
      get
      {
        return false;
      }
    }

    private AmbientCfg config;
    public IComponentCfg Config
    {
      get
      {
        return config;
      }
      set
      {
        config = value as AmbientCfg;
        Redraw();
      }
    }

    public AmbientCfgCtrl()
    {
      InitializeComponent();
    }

    private void AmbientCfgCtrl_Load(object sender, EventArgs e)
    {
      Localize();

      Redraw();
    }

    private void Localize()
    {
      nameLabel.Text = Strings.Name;
      serialNrLabel.Text = Strings.Serial_number;
    }


    public void Closing()
    {
    }

    private void Redraw()
    {
      // A value that is not an AmbientCfg becomes null through the setter's cast, and the boxes
      // are left unchanged.
      if (config == null)
      {
        return;
      }
      classNameLabel.Text = config.Factory.ClassName;
      nameTextBox.Text = config.Name;
      ipAddressTextBox.Text = config.IPAddress != null ? config.IPAddress.ToString() : "192.168.0.123";
      tcpPortTextBox.Text = config.TcpPort.ToString();
      serialNrTextBox.Text = config.SerialNr.ToString();
    }

    public void Unlock()
    {
      nameTextBox.Enabled = true;
      ipAddressTextBox.Enabled = true;
      tcpPortTextBox.Enabled = true;
      serialNrTextBox.Enabled = true;
    }

    public CfgUpdateFlags VerifyCfg(ref string message)
    {
      CfgUpdateFlags cfgUpdateFlags = CfgUpdateFlags.NoMatch;

      IPAddress tmpIPAddress;
      if (!IPAddress.TryParse(ipAddressTextBox.Text, out tmpIPAddress))
      {
        cfgUpdateFlags |= CfgUpdateFlags.UpdateRejected;
        message += Environment.NewLine + string.Format(Strings.Invalid_0, ipAddressLabel.Text);
      }

      int iValue;
      // Non-numeric text or a port outside 0 to 65535, such as 70000, is rejected. Each rejected
      // field adds its own line to message.
      if (!int.TryParse(tcpPortTextBox.Text, out iValue) || iValue < 0 || iValue > 65535)
      {
        cfgUpdateFlags |= CfgUpdateFlags.UpdateRejected;
        message += Environment.NewLine + string.Format(Strings.Invalid_0, tcpPortLabel.Text);
      }

      return cfgUpdateFlags;
    }

    public CfgUpdateFlags UpdateCfg()
    {
      CfgUpdateFlags cfgUpdateFlags = CfgUpdateFlags.NoMatch;

      if (config == null)
      { 
        return CfgUpdateFlags.UpdateRejected;
      }
      
      // Fields are compared as text, so a port typed as 0502 counts as a change and is stored as
      // 502. Both success flags are returned only on a change; otherwise the result is NoMatch.
      if ((config.Name != nameTextBox.Text) || (config.IPAddress != ipAddressTextBox.Text) || (config.TcpPort.ToString() != tcpPortTextBox.Text) || (config.SerialNr != serialNrTextBox.Text))
      {
        config.Name = nameTextBox.Text;
        config.IPAddress = ipAddressTextBox.Text;
        // int.Parse throws on non-numeric text, which VerifyCfg rejects beforehand.
        config.TcpPort = int.Parse(tcpPortTextBox.Text);
        config.SerialNr = serialNrTextBox.Text;

        cfgUpdateFlags |= CfgUpdateFlags.UpdateSuccesfullL1 | CfgUpdateFlags.UpdateSuccesfullL2;
      }
    
      return cfgUpdateFlags;
    }
  }
}
