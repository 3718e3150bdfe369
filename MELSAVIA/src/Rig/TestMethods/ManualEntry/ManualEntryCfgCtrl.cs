/*
 * A WinForms editor for one ManualEntryCfg. Assigning Config stores the settings and copies them
 * into the fields, which stay disabled until Unlock is called. On Load the culture list is filled
 * and config.Items is copied into testItems, which the Items button dialog then replaces.
 * VerifyCfg checks the field texts and adds to a message, and UpdateCfg writes changed values back
 * into config and returns flags saying what changed. Load reads config.Items, so Config must be
 * assigned before the control loads.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output;
using Results;
using Results.Forms;

namespace MELSAVIA.Rig.TestMethods.ManualEntry
{
  public partial class ManualEntryCfgCtrl : UserControl, IComponentCfgCtrl
  {
    #region Member variables
    public bool Compound = false;

    private ManualEntryCfg config;
    private string[] testItems;

    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ManualEntryCfgCtrl));

    #endregion

    #region IComponentCfgCtrl Members

    public bool ShowMore { get { return false; } }

    public IComponentCfg Config
    {
      get { return config; }
      // The as-cast gives null for any other settings type, and Redraw then leaves the fields
      // unchanged.
      set { config = value as ManualEntryCfg; Redraw(); }
    }

    #endregion

    #region Constructors

    public ManualEntryCfgCtrl()
    {
      InitializeComponent();
      Localize();
    }

    private void ManualEntryCfgCtrl_Load(object sender, EventArgs e)
    {
      // Walks every enum value from system up to but not including Count, so the list holds
      // exactly the names that UpdateCfg can match later.
      for (Culture culture = Culture.system; culture < Culture.Count; ++culture)
      {
        cultureComboBox.Items.Add(culture.ToString());
      }

      // Copies the array reference and not its contents, so UpdateCfg sees a change only after the
      // dialog assigns a new array.
      testItems = config.Items;

      Redraw();
    }

    private void Localize()
    {
      nameLabel.Text = Resources.Strings.Name;
      cultureLabel.Text = "Culture";
      promptLabel.Text = "Prompt";
      itemsButton.Text = "Items";
    }

    #endregion

    #region IComponentCfgCtrl Members

    public void Closing()
    {
    }

    private void Redraw()
    {
      // Without settings there is nothing to show, for example while Load runs before Config is
      // assigned.
      if (config == null) return;

      classNameLabel.Text = config.Factory.ClassName;
      nameTextBox.Text = config.Name;
      cultureComboBox.Text = config.Culture.ToString();
      promptTextBox.Text = config.Prompt;

    }

    public void Unlock()
    {
      nameTextBox.Enabled = true;
      cultureComboBox.Enabled = true;
      promptTextBox.Enabled = true;
      itemsButton.Enabled = true;
    }

    /// <summary>
    /// Until Load has filled the list, every culture text counts as invalid. Each failure adds a
    /// line to the message, and both failures still yield one IsInvalid flag.
    /// </summary>
    public CfgUpdateFlags VerifyCfg(ref string message)
    {
      // perform verification as in UpdateCfg()
      CfgUpdateFlags cfgUpdateFlags = 0;

      if (!cultureComboBox.Items.Contains(cultureComboBox.Text))
      {
        cfgUpdateFlags |= CfgUpdateFlags.IsInvalid;
        message += Environment.NewLine + "Invalid culture";
      }

      if (string.IsNullOrEmpty(promptTextBox.Text))
      {
        cfgUpdateFlags |= CfgUpdateFlags.IsInvalid;
        message += Environment.NewLine + "Prompt field is empty";
      }

      return cfgUpdateFlags;
    }

    public CfgUpdateFlags UpdateCfg()
    {
      CfgUpdateFlags cfgUpdateFlags = 0;

      if (config == null) return CfgUpdateFlags.IsInvalid;

      // A renamed component also needs its tab caption refreshed, hence the extra flag.
      if (config.Name != nameTextBox.Text)
      {
        config.Name = nameTextBox.Text;
        cfgUpdateFlags |= (CfgUpdateFlags.Dirty | CfgUpdateFlags.CfgTabsCaptionChange);
      }

      // Matches the combo text to an enum name. It stops at the first name that both matches and
      // differs from the stored culture, and an unknown text leaves the culture unchanged.
      for (Culture culture = Culture.system; culture < Culture.Count; ++culture)
      {
        if (culture.ToString().Equals(cultureComboBox.Text) && config.Culture != culture)
        {
          config.Culture = culture;
          cfgUpdateFlags |= CfgUpdateFlags.DirtyAndTestFlowChange;
          break;
        }
      }

      if (config.Prompt != promptTextBox.Text)
      {
        config.Prompt = promptTextBox.Text;
        cfgUpdateFlags |= CfgUpdateFlags.DirtyAndTestFlowChange;
      }

      // A reference comparison, so it is true only once the Items dialog has produced a new array.
      if (config.Items != testItems)
      {
        config.Items = testItems;
        cfgUpdateFlags |= CfgUpdateFlags.DirtyAndTestFlowChange;
      }

      // Keeps only the bits of DirtyAndTestFlowChange that are not in Dirty, so a change that sets
      // only Dirty raises no change event.
      if ((cfgUpdateFlags & (CfgUpdateFlags.DirtyAndTestFlowChange & ~CfgUpdateFlags.Dirty)) != 0)
      {
        Component.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
      }

      return cfgUpdateFlags;
    }

    #endregion

    /// <summary>
    /// The dialog starts from the current items, and testItems is replaced only on OK. Cancel keeps
    /// the previous array.
    /// </summary>
    private void itemsButton_Click(object sender, EventArgs e)
    {
      ManualEntryConfigDlg manualEntryConfigDlg = new ManualEntryConfigDlg();
      manualEntryConfigDlg.SelectedItems = ManualEntryItemSpec.FromStrArray(testItems);

      if (manualEntryConfigDlg.ShowDialog() == DialogResult.OK)
      {
        testItems = ManualEntryItemSpec.ToStrArray(manualEntryConfigDlg.SelectedItems);
      }
    }

    #region IComChannelClient Members

    public static event EventHandler<CmdResponseArgs> CmdResponseHandler;

    /// <summary>
    /// With no subscribers it returns at once. An exception from a handler is logged and not passed
    /// to the caller, and the handlers after it in the list are not run.
    /// </summary>
    public static void OnCmdResponse(object sender, CmdResponseArgs args)
    {
      if (CmdResponseHandler == null) return;
      try
      {
        CmdResponseHandler(sender, args);
      }
      catch (Exception e)
      {
        log.Error("CmdResponseHandler(...) failed", e);
      }
    }

    public void StartResponseHandler()
    {
    }

    public void StopResponseHandler()
    {
    }
    #endregion
  } // end of class ManualEntryCfgCtrl : UserControl, IComponentCfgCtrl
}
