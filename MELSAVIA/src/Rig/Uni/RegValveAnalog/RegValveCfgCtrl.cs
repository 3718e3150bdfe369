/*
 * Edits a RegValveCfg inside the component parameters dialog. Setting Config copies the values
 * into the controls, and Load fills the choice lists from the dialog's component entities and the
 * unit table. The controls start disabled until Unlock is called. VerifyCfg checks the control
 * text, and UpdateCfg then writes it back into the same config object, returning flags that say
 * whether anything changed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Common;

using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Bench.Components;


namespace MELSAVIA.Rig.Uni.RegValveAnalog
{
	public partial class RegValveCfgCtrl : UserControl, IComponentCfgCtrl
	{
    #region MEMBERS
    private ComponentParametersDlg parent;
    private RegValveCfg config;
    #endregion MEMBERS

    #region properties
    public bool ShowMore { get { return true; } }

    public IComponentCfg Config
    {
      get { return config; }
      // A config of any other type becomes null, and Redraw then leaves the controls untouched.
      set
      {
        config = value as RegValveCfg;
        Redraw();
      }
    }
    #endregion properties

    #region INTERFACE

    public RegValveCfgCtrl()
    {
      InitializeComponent();
    }

    private void RegulationValveCfgCtrl_Load( object sender, EventArgs e)
    {
      // Outside a ComponentParametersDlg the lists stay empty, and Load does no redraw.
      parent = ParentForm as ComponentParametersDlg;
      if( parent == null) {return;}

      if( parent.CmpntEntities != null)
      {
        foreach( global::Config.Entities.Component cE in parent.CmpntEntities)
        { if( MelsaviaComponents.CmpntFactoryFromClassName( cE.ClassName) is MELSAVIA.Rig.ControlBoard.Uni.Factory) parentNameComboBox.Items.Add( cE.Name); }
      }

      categoryComboBox.Items.Add( ValveCategory.Feeding.ToString());
      categoryComboBox.Items.Add( ValveCategory.Output.ToString());
      
      // Scans the first 73 Unit values and keeps the voltage units; UpdateCfg scans the same
      // range.
      for( Unit qt = 0; ( int)qt < 73; ++qt)
      { if( Units.IsQuantity( qt, Quantity.Voltage)) { unitsComboBox.Items.Add( qt.ToString()); } }

      Redraw();
    }

    public void Closing() { }
    #endregion INTERFACE

    #region IMPLEMENTATION
    private void Redraw()
    {
      if( config == null) { return; }
      classNameLabel.Text = config.Factory.ClassName;
      nameTextBox.Text = config.Name;
      // An empty parent name is shown as "---".
      parentNameComboBox.Text = string.IsNullOrEmpty( config.ParentName) ? "---" : config.ParentName;
      categoryComboBox.Text = config.Category.ToString();
      stableTimeTextBox.Text = config.StableTimeMs.ToString();
      flowStableSecTextBox.Text = config.FlowStableSec.ToString();
      storedPosReuseCheckBox.Checked = config.StoredPositionReuse;
      formatTextBox.Text = config.SetpFormat;
      unitsComboBox.Text = config.SetpUnit.ToString();
    }

    public void Unlock()
    {
      nameTextBox.Enabled = true;
      parentNameComboBox.Enabled = true;
      categoryComboBox.Enabled = true;
      stableTimeTextBox.Enabled = true;
      flowStableSecTextBox.Enabled = true;
      storedPosReuseCheckBox.Enabled = true;
      formatTextBox.Enabled = true;
      unitsComboBox.Enabled = true;
    }

    /// <summary>
    /// Checks every field rather than stopping at the first error, appending one line per fault to
    /// message. Because "---" is never added to the parent list, an empty parent fails here.
    /// </summary>
    public CfgUpdateFlags VerifyCfg( ref string message)
    {
      CfgUpdateFlags flags = 0;
      if( !parentNameComboBox.Items.Contains( parentNameComboBox.Text))
      { flags |= CfgUpdateFlags.Invalid; message += Environment.NewLine + "Invalid 'Parent Name'"; }
      
      if( !categoryComboBox.Text.Equals( ValveCategory.Feeding.ToString()) &&
        !categoryComboBox.Text.Equals( ValveCategory.Output.ToString()) )
      { flags |= CfgUpdateFlags.Invalid; message += Environment.NewLine + "Invalid 'Category'"; }

      int tempInt;
      // Accepts 200–1500 in steps of 50, which keeps StableTime between 0 and 26; 550 passes,
      // while 525 and 1550 fail.
      if( !int.TryParse( stableTimeTextBox.Text, out tempInt) || tempInt % 50 != 0 ||
          ( tempInt < 200 || tempInt > 1500))
      { flags |= CfgUpdateFlags.Invalid; message += Environment.NewLine + "'Stable time' should be between 200 and 1500 ms in 50 ms steps"; }

      if( !int.TryParse( flowStableSecTextBox.Text, out tempInt) || !( 0 <= tempInt && tempInt <= 60))
      { flags |= CfgUpdateFlags.Invalid; message += Environment.NewLine + "'Flow stable' should be between 0 and 60 sec"; }

      if( !unitsComboBox.Items.Contains( unitsComboBox.Text)) { flags |= CfgUpdateFlags.Invalid; message += Environment.NewLine + "Invalid 'Units'"; }

      return flags;
    }

    /// <summary>
    /// Expects VerifyCfg to have passed first, because int.Parse throws on text that is not a
    /// number.
    /// </summary>
    public CfgUpdateFlags UpdateCfg()
    {
      CfgUpdateFlags flags = 0;
      if( config == null) { return CfgUpdateFlags.Invalid; }

      if( !config.Name.Equals( nameTextBox.Text)) { config.Name = nameTextBox.Text; flags |= CfgUpdateFlags.UpdateFirst; }
      // Turns the "---" placeholder back into an empty parent name.
      string parentName = parentNameComboBox.Text.Equals( "---") ? string.Empty : parentNameComboBox.Text;
      if( !config.ParentName.Equals( parentName)) { config.ParentName = parentName; flags |= CfgUpdateFlags.UpdateFirst; }

      ValveCategory valveCategory;
      if( categoryComboBox.Text.Equals( ValveCategory.Feeding.ToString()))
      { valveCategory = ValveCategory.Feeding; }
      else if( categoryComboBox.Text.Equals( ValveCategory.Output.ToString()))
      { valveCategory = ValveCategory.Output; }
      else
      { valveCategory = ValveCategory.None; }
      if( valveCategory != config.Category) { config.Category = valveCategory; flags |= CfgUpdateFlags.UpdateFirst; }
      
      // Each changed field sets UpdateFirst, so an unchanged form returns 0.
      int tmpI = int.Parse( stableTimeTextBox.Text);
      if( config.StableTimeMs != tmpI) { config.StableTimeMs = tmpI; flags |= CfgUpdateFlags.UpdateFirst; }

      tmpI = int.Parse( flowStableSecTextBox.Text);
      if( config.FlowStableSec != tmpI) { config.FlowStableSec = tmpI; flags |= CfgUpdateFlags.UpdateFirst; }

      bool checkedF = storedPosReuseCheckBox.Checked;
      if( config.StoredPositionReuse != checkedF) { config.StoredPositionReuse = checkedF; flags |= CfgUpdateFlags.UpdateFirst; }

      if( config.SetpFormat != formatTextBox.Text) { config.SetpFormat = formatTextBox.Text; flags |= CfgUpdateFlags.UpdateFirst; }

      // Falls back to Unit value 0 when the text matches none of the first 73 units. Unlike the
      // other fields, the unit never sets an update flag.
      config.SetpUnit = 0;
      for( Unit qty = 0; ( int)qty < 73; qty++ )
      {
        if( unitsComboBox.Text == qty.ToString())
        { config.SetpUnit = qty; break; }
      }
      return flags;
    }

    private void openButton_Click(object sender, EventArgs e)
    {
    }

    private void closeButton_Click(object sender, EventArgs e)
    {
    }

    #endregion IMPLEMENTATION
  }
}
