/*
 * Editor control for the heat-meter method config. Setting Config or loading the control fills the
 * labels from the config, and the name box stays disabled until Unlock. UpdateCfg writes the
 * edited name back.
 */
using System;
using System.Windows.Forms;

using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.StandingStart.HeatMeters
{
  public partial class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
  {
    TestMethodCfg config;

    public bool ShowMore { get { return false; } }

    public IComponentCfg Config
    {
      get { return config; }
      set 
      {
        config = value as TestMethodCfg;
        Redraw();
      }
    }

    public TestMethodCfgCtrl()
    {
      InitializeComponent();
    }

    private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
    { Redraw(); }

    public void Closing()
    {}

    private void Redraw()
    {
      if (config == null) return;
      this.classNameLabel.Text = config.Factory.ClassName;
      this.nameTextBox.Text = config.Name;
    }

    public void Unlock()
    {
      this.nameTextBox.Enabled = true;
    }

    #region IComponentCfgCtrl members


    public CfgUpdateFlags VerifyCfg(ref string message)
    {
      return CfgUpdateFlags.None;
    }

    public CfgUpdateFlags UpdateCfg()
    {
      CfgUpdateFlags flags = CfgUpdateFlags.Runtime;

      // With no config (never set, or set to something other than this TestMethodCfg), nothing is
      // written and a restart is requested. Otherwise the name is saved and the change counts as
      // runtime.
      if (config == null)
        return CfgUpdateFlags.AppRestartRequired;
      config.Name = this.nameTextBox.Text;

      return flags;
    }

    #endregion
  }
}
