/*
 * Edits a ValveCfg: name, bit position, output inversion, an AND/OR operation and two to five
 * named inputs chosen from the valve-type components in the dialog. Load fills the operation and
 * input lists and then calls Redraw. When Redraw sets the inputs count text, the TextChanged
 * handler shows or hides inputs 3 to 5. VerifyCfg checks only as many inputs as the count asks
 * for. UpdateCfg writes only those inputs back and leaves the config's other inputs as they were.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Config.Entities;

using Common;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.BuiltIn.ValveEx
{
  public partial class ValveCfgCtrl :
    UserControl,
    IComponentCfgCtrl
  {
    // Attributes
    private UI.Bench.Components.ComponentParametersDlg parent;
    private ValveCfg config;


    // Properties
    #region Properties

    public bool ShowMore
    {
      get
      {
        return false;
      }
    }

    public IComponentCfg Config
    {
      get
      {
        return this.config;
      }

      set
      {
        this.config = value as ValveCfg;
        this.Redraw();
      }
    }

    #endregion


    // Constructors
    #region Constructors

    public ValveCfgCtrl()
    {
      InitializeComponent();
    }

    #endregion


    // Methods

    #region Redraw

    private void ValveCfgCtrl_Load(
      object    sender,
      EventArgs e
      )
    {
      // Without a ComponentParametersDlg host no items are added, so VerifyCfg rejects the
      // operation and every input.
      if ((this.parent = this.ParentForm as UI.Bench.Components.ComponentParametersDlg) == null)
        return;

      // Redraw and UpdateCfg translate these two strings to and from ValveExOperation.
      this.logicalOpComboBox.Items.Add("AND");
      this.logicalOpComboBox.Items.Add("OR");

      if (this.parent.CmpntEntities != null)
      {
        this.AddValvePumpItemsToCombo(this.input1ComboBox, this.parent.CmpntEntities);
        this.AddValvePumpItemsToCombo(this.input2ComboBox, this.parent.CmpntEntities);
        this.AddValvePumpItemsToCombo(this.input3ComboBox, this.parent.CmpntEntities);
        this.AddValvePumpItemsToCombo(this.input4ComboBox, this.parent.CmpntEntities);
        this.AddValvePumpItemsToCombo(this.input5ComboBox, this.parent.CmpntEntities);
      }

      this.Redraw();
    }


    /// <summary>
    /// A component is offered when the dummy built by its class's factory implements IValve. The
    /// choice depends on the type built, not on the class name text.
    /// </summary>
    private void AddValvePumpItemsToCombo(
      ComboBox              combo,
      IList<Component>      components
      )
    {
      foreach (Component cmp in components)
      {
        IComponentFactory    factory = MelsaviaComponents.CmpntFactoryFromClassName(cmp.ClassName);
        IComponent           cmpnt = factory.DummyComponent();

        if (cmpnt is MELSAVIA.Rig.GenericDevices.IValve)
          combo.Items.Add(cmp.Name);
      }
    }


    public void Closing()
    {
    }


    private void Redraw()
    {
      if (this.config == null)
        return;

      this.classNameLabel.Text = this.config.Factory.ClassName;
      this.nameTextBox.Text = this.config.Name;
      this.bitPositionTextBox.Text = this.config.BitPosition.ToString();
      this.invertedOutpCheckBox.Checked = this.config.InvertOutput;
      // Any operation other than And or Or shows as "---", which VerifyCfg then rejects because it
      // is not an item.
      this.logicalOpComboBox.Text = this.config.LogicalOp == ValveExOperation.And ? "AND" :
                                    this.config.LogicalOp == ValveExOperation.Or  ? "OR" : "---" ;
      // Setting this text raises TextChanged when the value differs, which shows or hides inputs 3
      // to 5 to match.
      this.inputsCountTextBox.Text = this.config.InputValvesCount.ToString();
      // Inputs are shown as stored even when the name is not among the combo items; VerifyCfg
      // catches that.
      this.input1ComboBox.Text = this.config.Input1;
      this.input2ComboBox.Text = this.config.Input2;
      this.input3ComboBox.Text = this.config.Input3;
      this.input4ComboBox.Text = this.config.Input4;
      this.input5ComboBox.Text = this.config.Input5;
    }


    /// <summary>
    /// Enables every input field, including inputs 3 to 5 whether or not they are currently
    /// visible.
    /// </summary>
    public void Unlock()
    {
      this.nameTextBox.Enabled = true;

      this.bitPositionTextBox.Enabled = true;
      this.invertedOutpCheckBox.Enabled = true;
      this.logicalOpComboBox.Enabled = true;
      this.inputsCountTextBox.Enabled = true;
      this.input1ComboBox.Enabled = true;
      this.input2ComboBox.Enabled = true;
      this.input3ComboBox.Enabled = true;
      this.input4ComboBox.Enabled = true;
      this.input5ComboBox.Enabled = true;
    }


    #endregion


    #region UpdateCfg

    public CfgUpdateFlags UpdateCfg()
    {
      CfgUpdateFlags     flags = CfgUpdateFlags.ContentChanged;

      if (this.config == null)
        return CfgUpdateFlags.Error;

      this.config.Name            = this.nameTextBox.Text;
      // int.Parse throws on non-numeric text, so this field and the inputs count need values
      // VerifyCfg accepts.
      this.config.BitPosition     = int.Parse(this.bitPositionTextBox.Text);
      this.config.InvertOutput    = this.invertedOutpCheckBox.Checked;
      // Anything but "AND" becomes Or, including "---".
      this.config.LogicalOp       = this.logicalOpComboBox.Text == "AND" ? ValveExOperation.And : ValveExOperation.Or;
      this.config.InputValvesCount = int.Parse(this.inputsCountTextBox.Text);
      this.config.Input1          = this.input1ComboBox.Text.Equals("---") ? string.Empty : this.input1ComboBox.Text;
      this.config.Input2          = this.input2ComboBox.Text.Equals("---") ? string.Empty : this.input2ComboBox.Text;

      // Inputs beyond the count are not cleared: with a count of 3, Input4 and Input5 keep their
      // previous values.
      if (this.config.InputValvesCount >= 3)
      {
        this.config.Input3 = this.input3ComboBox.Text.Equals("---") ? string.Empty : this.input3ComboBox.Text;
      }
      if (this.config.InputValvesCount >= 4)
      {
        this.config.Input4 = this.input4ComboBox.Text.Equals("---") ? string.Empty : this.input4ComboBox.Text;
      }
      if (this.config.InputValvesCount >= 5)
      {
        this.config.Input5 = this.input5ComboBox.Text.Equals("---") ? string.Empty : this.input5ComboBox.Text;
      }

      return flags;
    }

    # endregion


    #region VerifyCfg

    public CfgUpdateFlags VerifyCfg(
      ref string message
      )
    {
      // All checks run, each failure appending its own line to message.
      CfgUpdateFlags     flags = CfgUpdateFlags.ContentUnchanged;
      int                val;


      // Same 0..127 bit range as the pump editor.
      if (!int.TryParse(this.bitPositionTextBox.Text, out val) || val < 0 || val >= 128)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Bit Position' should be between 0 and 127";
      }

      if (!this.logicalOpComboBox.Items.Contains(this.logicalOpComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "Invalid 'Category'";
      }

      if (!int.TryParse(this.inputsCountTextBox.Text, out val) || val < 2 || val > 5)
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "'Inputs count' out of range (2..5)";
      }

      // Inputs 1 and 2 are always required, and "---" is not an item, so it fails.
      if (!this.input1ComboBox.Items.Contains(this.input1ComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "Invalid 'Input 1'";
      }
      if (!this.input2ComboBox.Items.Contains(this.input2ComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "Invalid 'Input 2'";
      }
      // At this point val holds the parsed inputs count, or 0 if parsing failed, in which case
      // inputs 3 to 5 are not checked. A count of 4, for example, checks inputs 3 and 4 only.
      if (val >= 3 && !this.input3ComboBox.Items.Contains(this.input3ComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "Invalid 'Input 3'";
      }
      if (val >= 4 && !this.input4ComboBox.Items.Contains(this.input4ComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "Invalid 'Input 4'";
      }
      if (val >= 5 && !this.input5ComboBox.Items.Contains(this.input5ComboBox.Text))
      {
        flags |= CfgUpdateFlags.Error;
        message += Environment.NewLine + "Invalid 'Input 5'";
      }

      return flags;
    }


    #endregion


    #region Event Handlers

    private void inputsCountTextBox_TextChanged(object sender, EventArgs e)
    {
      int count;
      // Invalid or out-of-range text leaves the current visibility unchanged. A count of 4, for
      // example, shows inputs 3 and 4 and hides input 5.
      if (int.TryParse(this.inputsCountTextBox.Text, out count) && count >= 2 && count <= 5)
      {
        this.input3Label.Visible = count >= 3;
        this.input4Label.Visible = count >= 4;
        this.input5Label.Visible = count >= 5;

        this.input3ComboBox.Visible = count >= 3;
        this.input4ComboBox.Visible = count >= 4;
        this.input5ComboBox.Visible = count >= 5;
      }
    }

    #endregion
  }
}
