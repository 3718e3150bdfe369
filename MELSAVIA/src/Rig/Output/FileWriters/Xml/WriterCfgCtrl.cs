/*
 * Shows an XML file writer's settings in a WinForms user control and writes the edited values back
 * into that configuration. Assigning Config stores the object and redraws the controls. Load fills
 * the combo boxes with enum names, copies the header and item lists into private fields, and
 * redraws again. VerifyCfg checks the form without touching the configuration. UpdateCfg copies
 * only the values that differ into it, returns change flags, and calls Writer.OnCfgChange when a
 * writer setting changed. The header and item dialogs edit only the private copies, which reach
 * the configuration only through UpdateCfg.
 */
using System;
using System.Windows.Forms;
using Common;
using MELSAVIA.Rig.Generic;
using Results;
using Results.Forms;

namespace MELSAVIA.Rig.Output.FileWriters.Xml {
  /// <summary>
  /// Xml file writer component configuration control.
  /// </summary>
  public partial class WriterCfgCtrl : UserControl, IComponentCfgCtrl {
    /// <summary>
    /// True for compound meters.
    /// </summary>
    public bool Compound;

    /// <summary>
    /// Edited writer configuration.
    /// </summary>
    private WriterCfg config;

    /// <summary>
    /// Edited header text.
    /// </summary>
    private string header;

    /// <summary>
    /// Edited common result items.
    /// </summary>
    private string[] commonItems;

    /// <summary>
    /// Edited test result items.
    /// </summary>
    private string[] testItems;

    /// <summary>
    /// Used only by OnCmdResponse to record exceptions thrown by subscribers.
    /// </summary>
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(WriterCfgCtrl));

    /// <summary>
    /// Command response event handler to register in order to 
    /// receive responses to commands send from this control.
    /// </summary>
    public static event EventHandler<CmdResponseArgs> CmdResponseHandler;

    /// <summary>
    /// true if configuration control has multi-tab cfg setter.
    /// </summary>
    public bool ShowMore { get { return false; } }

    /// <summary>
    /// Xml file writer configuration.
    /// </summary>
    public IComponentCfg Config {
      get { return config; }
      set {
        // The as cast gives null for any object that is not a WriterCfg; Redraw then leaves the
        // controls as they are and UpdateCfg returns Failure.
        config = value as WriterCfg;
        Redraw();
      }
    }

    /// <summary>
    /// Xml file writer component configuration control.
    /// </summary>
    public WriterCfgCtrl() {
      InitializeComponent();
      // Runs after InitializeComponent so these texts replace the ones set in the designer.
      Localize();
    }

    private void WriterCfgCtrl_Load(object sender, EventArgs e) {
      // The loop relies on the enum values running without gaps from None to FourDigit; the items
      // are enum names, which VerifyCfg and UpdateCfg later compare against the combo text.
      for(YearFolders label = YearFolders.None; label <= YearFolders.FourDigit; ++label)
        yearFoldersComboBox.Items.Add(label.ToString());
      for(MonthFolders label = MonthFolders.None; label <= MonthFolders.Name; ++label)
        monthFoldersComboBox.Items.Add(label.ToString());
      for(DayFolders label = DayFolders.None; label <= DayFolders.TwoDigit; ++label)
        dayFoldersComboBox.Items.Add(label.ToString());
      for(Culture culture = Culture.system; culture <= Culture.SK; ++culture)
        cultureComboBox.Items.Add(culture.ToString());

      // Config must already be set when Load fires, because these lines dereference it.
      header = config.Header;
      commonItems = config.CommonItems;
      testItems = config.TestItems;
      // Redraw runs again once the items exist, so each combo's Text lands on a listed name.
      Redraw();
    }

    private void Localize() {
      nameLabel.Text = Resources.Strings.Name;
      destinationLabel.Text = "Destination";
      destination2Label.Text = "Destination 2";
      yearFoldersLabel.Text = "Year folders";
      monthFoldersLabel.Text = "Month folders";
      dayFoldersLabel.Text = "Day folders";
      fileNameFmtLabel.Text = "File name format";
      cultureLabel.Text = "Culture";
      headerButton.Text = Resources.Strings.Header;
      rootTagLabel.Text = "Root tag";
      commonItemsButton.Text = "Common items";
      testTagLabel.Text = "Test tag";
      testItemsButton.Text = "Test items";
    } //Localize

    /// <summary>
    /// Do whatever must be done while closing configuration tab.
    /// </summary>
    public void Closing() { }

    /// <summary>
    /// With no configuration the controls keep whatever they showed before.
    /// </summary>
    private void Redraw() {
      if(config == null) {
        return;
      }
      classNameLabel.Text = config.Factory.ClassName;
      nameTextBox.Text = config.Name;
      destinationTextBox.Text = config.DestinationPath;
      destination2TextBox.Text = config.DestinationPath2;
      // ToString gives the same enum name that Load added as an item, so the text matches an
      // entry.
      yearFoldersComboBox.Text = config.YearFolders.ToString();
      monthFoldersComboBox.Text = config.MonthFolders.ToString();
      dayFoldersComboBox.Text = config.DayFolders.ToString();
      fileNameFmtTextBox.Text = config.FileNameFormat;
      cultureComboBox.Text = config.Culture.ToString();
      rootTagTextBox.Text = config.RootTag;
      testTagTextBox.Text = config.TestTag;
    } //Redraw

    /// <summary>
    /// Enable cfg controls in order to allow for changes.
    /// </summary>
    public void Unlock() {
      // The designer creates every editing control disabled; these assignments enable them for
      // editing.
      nameTextBox.Enabled = true;
      destinationTextBox.Enabled = true;
      destinationButton.Enabled = true;
      destination2TextBox.Enabled = true;
      destination2Button.Enabled = true;
      yearFoldersComboBox.Enabled = true;
      monthFoldersComboBox.Enabled = true;
      dayFoldersComboBox.Enabled = true;
      fileNameFmtTextBox.Enabled = true;
      cultureComboBox.Enabled = true;
      headerButton.Enabled = true;
      rootTagTextBox.Enabled = true;
      commonItemsButton.Enabled = true;
      testTagTextBox.Enabled = true;
      testItemsButton.Enabled = true;
    } //Unlock

    /// <summary>
    /// Verify WriterCfg settings.
    /// </summary>
    /// <returns>flags denoting success or type of failure</returns>
    public CfgUpdateFlags VerifyCfg(ref string message) {
      // Every failed check ORs in Failure and appends its own line, so the caller gets all
      // problems at once; for example, empty root and test tags add two lines.
      var result = CfgUpdateFlags.Success;
      // Text typed into the combo that is not exactly an enum name fails this test.
      if(!yearFoldersComboBox.Items.Contains(yearFoldersComboBox.Text)) {
        result |= CfgUpdateFlags.Failure;
        message += Environment.NewLine + "Invalid year folders selection";
      }
      if(!monthFoldersComboBox.Items.Contains(monthFoldersComboBox.Text)) {
        result |= CfgUpdateFlags.Failure;
        message += Environment.NewLine + "Invalid month folders selection";
      }
      if(!dayFoldersComboBox.Items.Contains(dayFoldersComboBox.Text)) {
        result |= CfgUpdateFlags.Failure;
        message += Environment.NewLine + "Invalid day folder selection";
      }
      if(!cultureComboBox.Items.Contains(cultureComboBox.Text)) {
        result |= CfgUpdateFlags.Failure;
        message += Environment.NewLine + "Invalid culture";
      }
      if(String.IsNullOrEmpty(rootTagTextBox.Text)) {
        result |= CfgUpdateFlags.Failure;
        message += Environment.NewLine + "Root tag field is empty";
      }
      if(String.IsNullOrEmpty(testTagTextBox.Text)) {
        result |= CfgUpdateFlags.Failure;
        message += Environment.NewLine + "Test tag field is empty";
      }
      return result;
    } //VerifyCfg

    /// <summary>
    /// Update selected WriterCfg.
    /// </summary>
    /// <returns>flags denoting success or type of failure</returns>
    public CfgUpdateFlags UpdateCfg() {
      var result = CfgUpdateFlags.Success;
      // Without a configuration nothing can be written, so Failure is returned at once.
      if(config == null) {
        return CfgUpdateFlags.Failure;
      }
      // A name change sets NameChanged and ItemChg but not SettingsChg, so a change to the name
      // alone does not reach Writer.OnCfgChange.
      if(config.Name != nameTextBox.Text) {
        config.Name = nameTextBox.Text;
        result |= CfgUpdateFlags.NameChanged | CfgUpdateFlags.ItemChg;
      }
      if(config.DestinationPath != destinationTextBox.Text) {
        config.DestinationPath = destinationTextBox.Text;
        // A trailing backslash is appended so paths can be joined directly. For example, "C:\out"
        // is stored as "C:\out\", and an empty field becomes "\".
        if(!config.DestinationPath.EndsWith("\\"))
          config.DestinationPath += "\\";
        result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
      }
      if(config.DestinationPath2 != destination2TextBox.Text) {
        config.DestinationPath2 = destination2TextBox.Text;
        // Unlike the first path, an empty second path stays empty.
        if(config.DestinationPath2.Length > 0 && !config.DestinationPath2.EndsWith("\\"))
          config.DestinationPath2 += "\\";
        result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
      }
      // The loop searches for the enum whose name equals the combo text and stops after assigning
      // it. Text that matches no name, or matches the current value, leaves the setting unchanged.
      for(YearFolders label = YearFolders.None; label <= YearFolders.FourDigit; ++label)
        if(label.ToString().Equals(yearFoldersComboBox.Text) &&
            config.YearFolders != label) {
          config.YearFolders = label;
          result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
          break;
        }
      for(MonthFolders label = MonthFolders.None; label <= MonthFolders.Name; ++label)
        if(label.ToString().Equals(monthFoldersComboBox.Text) &&
            config.MonthFolders != label) {
          config.MonthFolders = label;
          result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
          break;
        }
      for(DayFolders label = DayFolders.None; label <= DayFolders.TwoDigit; ++label)
        if(label.ToString().Equals(dayFoldersComboBox.Text) &&
            config.DayFolders != label) {
          config.DayFolders = label;
          result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
          break;
        }
      if(config.FileNameFormat != fileNameFmtTextBox.Text) {
        config.FileNameFormat = fileNameFmtTextBox.Text;
        result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
      }
      for(Culture culture = Culture.system; culture <= Culture.SK; ++culture)
        if(culture.ToString().Equals(cultureComboBox.Text) &&
            config.Culture != culture) {
          config.Culture = culture;
          result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
          break;
        }
      // Header is compared as a string, so an edit that gives back the same text is not flagged.
      if(config.Header != header) {
        config.Header = header;
        result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
      }
      if(config.RootTag != rootTagTextBox.Text) {
        config.RootTag = rootTagTextBox.Text;
        result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
      }
      // The arrays are compared by reference, not by content. The field starts as config's own
      // array, so the setting is flagged only after the dialog has stored a different array.
      if(config.CommonItems != commonItems) {
        config.CommonItems = commonItems;
        result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
      }
      if(config.TestTag != testTagTextBox.Text) {
        config.TestTag = testTagTextBox.Text;
        result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
      }
      if(config.TestItems != testItems) {
        config.TestItems = testItems;
        result |= CfgUpdateFlags.SettingsChg | CfgUpdateFlags.ItemChg;
      }
      // Only writer settings trigger the change notice; a change to the name alone returns its
      // flags silently.
      if((result & CfgUpdateFlags.SettingsChg) != 0)
        Writer.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
      return result;
    } //UpdateCfg

    private void destinationButton_Click(object sender, EventArgs e) {
    } //destinationButton_Click

    private void headerButton_Click(object sender, EventArgs e) {
      // The header keeps its line breaks as "~". For example, "A~B" opens in the dialog as two
      // lines, and on OK the line breaks are turned back into "~".
      var dlg = new HeaderFooterDlg(true, string.IsNullOrEmpty(header) ? string.Empty : header.Replace("~", Environment.NewLine));
      if(dlg.ShowDialog() == DialogResult.OK)
        header = dlg.EditedText.Replace(Environment.NewLine, "~");
    } //headerButton_Click

    private void commonItemsButton_Click(object sender, EventArgs e) {
      // The dialog receives the configuration's MetersKind and the current common items converted
      // to specs; they are converted back to strings only when the user confirms with OK.
      var dlg = new ResultsConfigDlg {
        MetersKind = config.MetersKind,
        SelectedItems = WMeterRsltItemSpec.FromStrArray(commonItems)
      };
      if(dlg.ShowDialog() == DialogResult.OK)
        commonItems = WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
    } //commonItemsButton_Click

    private void testItemsButton_Click(object sender, EventArgs e) {
      // Works like the common items dialog, except that it is constructed with true and edits the
      // test items instead.
      var dlg = new ResultsConfigDlg(true) {
        MetersKind = config.MetersKind,
        SelectedItems = WMeterRsltItemSpec.FromStrArray(testItems)
      };
      if(dlg.ShowDialog() == DialogResult.OK)
        testItems = WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems);
    } //testItemsButton_Click

    /// <summary>
    /// Forwards a command response to every subscriber of the static event. An exception thrown by
    /// a subscriber is logged rather than passed back to the sender.
    /// </summary>
    public static void OnCmdResponse(object sender, CmdResponseArgs args) {
      if(CmdResponseHandler == null)
        return;
      try { CmdResponseHandler(sender, args); }
      catch(Exception exc) {
        log.Error("CmdResponseHandler(...) failed", exc);
      }
    } //OnCmdResponse

    /// <summary>
    /// Start cmd communication with other components.
    /// </summary>
    public void StartResponseHandler() { }

    /// <summary>
    /// Stop cmd communication with other components.
    /// </summary>
    public void StopResponseHandler() { }

    /// <summary>
    /// Disposes the designer's component container only on an explicit dispose, then lets the base
    /// class release the child controls.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    } //Dispose

  } //Xml.WriterCfgCtrl
} //Rig.Output.FileWriters.Xml
