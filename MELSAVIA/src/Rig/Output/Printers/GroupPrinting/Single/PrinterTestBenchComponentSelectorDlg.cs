/*
 * Lets the user pick one stored component whose class name starts with
 * Output.Printers.OnePerMeter, read from the shared database and listed with its number, name,
 * class, parent and configuration summary. On load the dialog restores its saved bounds, builds
 * the columns, loads and filters the entities, and draws one row per entity in the same order.
 * That order lets Select map the selected row index straight back to the entity. The result is
 * returned through SelectedComponent and DialogResult, and Cancel also saves the dialog bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Common;
using Config.Entities;
using NHibernate;
using NHibernate.Linq;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

using Common.Forms;

namespace MELSAVIA.Rig.Output.Printers.GroupPrinting.Single
{
  using DB = MELSAVIA.DB;

  public partial class PrinterTestBenchComponentSelectorDlg : Form
  {
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(PrinterTestBenchComponentSelectorDlg));

    /// <summary>
    /// Holds the filtered entities in the same order as the list rows.
    /// </summary>
    IList<Component> cmpntEntities;
    MySortOrder sortOrder = MySortOrder.ASC;
    int sortColumn = -1;
    public Component SelectedComponent { get; set; }
    ISession session;

    public PrinterTestBenchComponentSelectorDlg()
    {
      InitializeComponent();

    }

    /// <summary>
    /// Load the components dialog box dimensions.
    /// </summary>
    private void LoadFormPosition()
    {
      LocalSettings ls = Program.LocalSettings;
      // Sizes of zero or less fall back to 850 by 500. Only a position of exactly zero falls back
      // to 200,100, so negative coordinates are kept.
      this.Width = ls.ComponentsDlgWidth > 0 ? ls.ComponentsDlgWidth : 850;
      this.Height = ls.ComponentsDlgHeight > 0 ? ls.ComponentsDlgHeight : 500;
      this.Left = ls.ComponentsDlgLeft != 0 ? ls.ComponentsDlgLeft : 200;
      this.Top = ls.ComponentsDlgTop != 0 ? ls.ComponentsDlgTop : 100;
    }

    /// <summary>
    /// Save the components dialog box dimensions.
    /// </summary>
    private void SaveUISettings()
    {
      bool maximized = this.WindowState == FormWindowState.Maximized;
      // When the form is maximized or minimized, RestoreBounds gives the normal-state bounds, so
      // those are stored instead of the current ones.
      int left = this.WindowState == FormWindowState.Normal ? Location.X : RestoreBounds.Left;
      int top = this.WindowState == FormWindowState.Normal ? Location.Y : RestoreBounds.Top;
      int width = this.WindowState == FormWindowState.Normal ? Size.Width : RestoreBounds.Width;
      int height = this.WindowState == FormWindowState.Normal ? Size.Height : RestoreBounds.Height;

      LocalSettings localSettings = Program.LocalSettings;
      if (localSettings != null)
      {
        bool changed = false;
        // Settings are written only when a value differs, so unchanged bounds cause no save.
        if ((localSettings.ComponentsDlgMaximized != maximized)
             || (localSettings.ComponentsDlgLeft != left)
             || (localSettings.ComponentsDlgTop != top)
             || (localSettings.ComponentsDlgWidth != width)
             || (localSettings.ComponentsDlgHeight != height)
             || changed
           )
        {

          localSettings.ComponentsDlgMaximized = maximized;
          localSettings.ComponentsDlgLeft = left;
          localSettings.ComponentsDlgTop = top;
          localSettings.ComponentsDlgWidth = width;
          localSettings.ComponentsDlgHeight = height;

          localSettings.Save();
        }
      }
    }

    private void btSelect_Click(object sender, EventArgs e)
    {
      if (listViewEx.SelectedItems.Count > 0)
      {
        // The row index equals the list index because RedrawAll adds rows in cmpntEntities order;
        // with several rows selected, the first is used.
        this.SelectedComponent = cmpntEntities[listViewEx.SelectedIndices[0]];
        this.DialogResult = DialogResult.OK;
        this.Close();
        return;
      }
      else
      {
        // The dialog stays open so the user can pick again.
        MessageBox.Show("No Selection", "Selection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }

    }

    private void PrinterTestBenchComponentSelectorDlg_Load(object sender, EventArgs e)
    {
      this.LoadFormPosition();
      LocalSettings ls = Program.LocalSettings;

      // Each width comes from the saved column widths when enough are stored, otherwise from a
      // fixed default; the fifth column reads saved index 6.
      listViewEx.Columns.Add(Strings.Nr, ls.ComponentsColumnCount > 0 ? ls.ComponentsColumnWidths[0] : 40);
      listViewEx.Columns.Add(Strings.Name, ls.ComponentsColumnCount > 1 ? ls.ComponentsColumnWidths[1] : 80);
      listViewEx.Columns.Add(Strings.Type, ls.ComponentsColumnCount > 2 ? ls.ComponentsColumnWidths[2] : 120);
      listViewEx.Columns.Add(Strings.Parent, ls.ComponentsColumnCount > 3 ? ls.ComponentsColumnWidths[3] : 55);
      listViewEx.Columns.Add(Strings.Parameters, ls.ComponentsColumnCount > 6 ? ls.ComponentsColumnWidths[6] : 600);

      listViewEx.HeaderStyle = ColumnHeaderStyle.Clickable;

      // Entities must be loaded before drawing, since RedrawAll lists cmpntEntities.
      GetEntities();
      RedrawAll();
    }

    private void GetEntities()
    {
      session = DB.CreateSession(DBKind.Shared);
      // Sorted by item number, so rows appear in ascending item number.
      IList<Component> templst = session.QueryOver<Config.Entities.Component>().OrderBy(x => x.ItemNr).Asc.List<Config.Entities.Component>();

      // Reusing the list keeps the same instance when the entities are reloaded.
      if (cmpntEntities == null)
      {
        cmpntEntities = new List<Config.Entities.Component>();
      }
      else
      {
        cmpntEntities.Clear();
      }


      foreach (Config.Entities.Component entity in templst)
      {
        // Only entities whose class name has this prefix are kept; string.StartsWith(string)
        // compares case-sensitively and by the current culture.
        if (entity.ClassName.StartsWith("Output.Printers.OnePerMeter"))
        {
          cmpntEntities.Add(entity);
        }
      }
    }

    private void RedrawAll()
    {
      listViewEx.Items.Clear();
      foreach (Component cmpnt in cmpntEntities)
      {
        DrawOne(cmpnt);
      }
    }

    private void DrawOne(Component cmpnt)
    {
      //note that the  subitems cannot be null but can be empty.
      ListViewItem item = new ListViewItem(cmpnt.ItemNr.ToString());
      // The entity is kept on the row as well as in cmpntEntities.
      item.Tag = cmpnt;
      item.SubItems.Add(cmpnt.Name);
      item.SubItems.Add(string.IsNullOrEmpty(cmpnt.ClassName) ? string.Empty : cmpnt.ClassName);
      item.SubItems.Add(string.IsNullOrEmpty(cmpnt.Parent) ? string.Empty : cmpnt.Parent);
      // When MelsaviaComponents returns no config for the entity, the row shows "Not a component"
      // in the parameters column.
      IComponentCfg cfg = MelsaviaComponents.CmpntCfgFromCmpntEntity(cmpnt);
      if (cfg != null)
      {
        // The summary is the config's ToString(-1) text.
        item.SubItems.Add(cfg.ToString(-1));
      }
      else
      {
        item.SubItems.Add("Not a component");
      }
      listViewEx.Items.Add(item);
    }

    private void btCancel_Click(object sender, EventArgs e)
    {
      // Cancel saves the bounds before closing; Select does not.
      SaveUISettings();
      this.SelectedComponent = null;
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }
  }
}
