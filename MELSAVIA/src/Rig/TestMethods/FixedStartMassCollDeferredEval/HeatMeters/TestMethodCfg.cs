/*
 * Configuration for the heat-meter test method, plus the control that edits it. The config holds a
 * name, a factory and a TestParams object that is left out of its XML. The control shows the
 * factory's class name and the config name, and it copies the edited name back on UpdateCfg. The
 * name box stays disabled until Unlock is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.HeatMeters
{
  public class TestMethodCfg : ComponentCfgBase, IComponentCfg
  {
    /// <summary>
    /// XmlIgnore keeps these params out of the config XML. The private constructor always gives a
    /// fresh TestParams(true) instead.
    /// </summary>
    [XmlIgnore]
    public TestParams TestParams;

    public override XmlSerializer GetSerializer()
    {
      return Serializer;
    }

    public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
    {
      return new TestMethodCfgCtrl();
    }

    public override Common.IParamsProvider GetRuntimeTestParamsProvider()
    {
      return TestParams;
    }

    public override Common.IParamsProvider CreateTestParamsProvider()
    {
      return new TestParams(true);
    }

    public override Common.IParamsProvider GetUITestParamsProvider(Config.Entities.Test test)
    {
      // Returns null for any test whose method is not this config's name, so only tests of this
      // method get a params provider.
      if (test.Method != Name)
        return null;
      return base.GetUITestParamsProvider(test);
    }

    private TestMethodCfg()
    {
      // TestParams(true) runs InitializeAll, which sets FlowMeasuredAtHiTempPipe to false.
      TestParams = new TestParams(true);
    }

    public TestMethodCfg(string name, IComponentFactory factory) : this()
    {
      Name = name;
      Factory = factory;
      ParentName = string.Empty;
    }

    public string ToString(int i)
    {
      return String.Format("Name={0}", Name);
    }

    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestMethodCfg) })[0];
  }

  public class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
  {
    private TestMethodCfg config;

    public bool ShowMore { get { return false; } }
    /// <summary>
    /// The setter casts with as and redraws. A value of another type leaves config null, so Redraw
    /// does nothing.
    /// </summary>
    public IComponentCfg Config { get { return config; } set { config = value as TestMethodCfg; Redraw(); } }

    public TestMethodCfgCtrl()
    {
      InitializeComponent();
    }

    private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
    {
      Redraw();
    }

    public void Closing()
    {
    }

    private void Redraw()
    {
      // Skips drawing until a config has been set, because Load can fire before that.
      if (config == null)
        return;
      classNameLabel.Text = config.Factory.ClassName;
      nameTextBox.Text = config.Name;
    }

    public void Unlock()
    {
      // This is the only place that enables the name box, which InitializeComponent creates
      // disabled.
      nameTextBox.Enabled = true;
    }

    public Common.CfgUpdateFlags VerifyCfg(ref string message)
    {
      // Always returns none and checks nothing.
      return Common.CfgUpdateFlags.none;
    }

    public Common.CfgUpdateFlags UpdateCfg()
    {
      Common.CfgUpdateFlags ret = Common.CfgUpdateFlags.configVerified;
      // Without a config, nothing is written and the error flag is returned instead of
      // configVerified.
      if (config == null)
        return Common.CfgUpdateFlags.tempteringWithWrongObject;
      config.Name = nameTextBox.Text;
      return ret;
    }

    private IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.nameTextBox = new System.Windows.Forms.TextBox();
      this.nameLabel = new System.Windows.Forms.Label();
      this.classNameLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // nameTextBox
      // 
      this.nameTextBox.Enabled = false;
      this.nameTextBox.Location = new System.Drawing.Point(137, 57);
      this.nameTextBox.Name = "nameTextBox";
      this.nameTextBox.Size = new System.Drawing.Size(130, 20);
      this.nameTextBox.TabIndex = 5;
      // 
      // nameLabel
      // 
      this.nameLabel.AutoSize = true;
      this.nameLabel.Location = new System.Drawing.Point(27, 60);
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.Size = new System.Drawing.Size(35, 13);
      this.nameLabel.TabIndex = 4;
      this.nameLabel.Text = "Name";
      // 
      // classNameLabel
      // 
      this.classNameLabel.AutoSize = true;
      this.classNameLabel.Location = new System.Drawing.Point(134, 33);
      this.classNameLabel.Name = "classNameLabel";
      this.classNameLabel.Size = new System.Drawing.Size(83, 13);
      this.classNameLabel.TabIndex = 3;
      this.classNameLabel.Text = "ComonentName";
      // 
      // TestMethodCfgCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.nameTextBox);
      this.Controls.Add(this.nameLabel);
      this.Controls.Add(this.classNameLabel);
      this.Name = "BasicPrinterCfgCtrl";
      this.Size = new System.Drawing.Size(300, 200);
      this.Load += new System.EventHandler(this.EntryFormCfgCtrl_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.TextBox nameTextBox;
    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.Label classNameLabel;
  }
}
