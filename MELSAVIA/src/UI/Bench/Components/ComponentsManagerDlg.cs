/*
 * Lets a user view and edit the component entries stored in the configuration database. On load it
 * opens one NHibernate session, reads every Component ordered by ItemNr into cmpntEntities and
 * draws one list row per entity, with the entity kept in the row's Tag. Inline combo edits, add,
 * copy, import, edit, remove and up/down all change that in-memory list and set bits in flags.
 * SaveDBChanges is called only from OK or from a Yes when the form closes; it deletes the queued
 * removals and renumbers and saves the rest in one transaction. Window geometry and column widths
 * go to LocalSettings whenever the form closes.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

using Common;
using Common.Forms;
using Config;
using Config.Entities;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Modbus;
using MELSAVIA.Rig.Modbus.Cydaren;
using MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale;
using MELSAVIA.Rig.Modbus.PressureMeter.Cydaren;
using MELSAVIA.Rig.Modbus.TempMeter.Groch;
using MELSAVIA.Rig.Uni.FlowMeter;
using MELSAVIA.Rig.Uni.RegValve;
using MELSAVIA.Rig.BuiltIn.Valve;
using MELSAVIA.UI.Shared;
using NHibernate;
using log4net;
using CurrentUser = Users.CurrentUser;

namespace MELSAVIA.UI.Bench.Components
{
    public partial class ComponentsManagerDlg: Form, IParentOfListViewEx
    {

        #region  Private members

        /// <summary>
        /// Entities in display order; row Tags point at these same objects. On save, the order of
        /// this list decides the ItemNr values written, not the numbers the entities already hold.
        /// </summary>
        private IList<Component> cmpntEntities;
        /// <summary>
        /// Removed entities with a non-zero Id, waiting to be deleted in SaveDBChanges before the
        /// remaining entities are renumbered.
        /// </summary>
        private IList<Component> toBeDeletedEntities;
        /// <summary>
        /// Opened at load and kept for the dialog's whole lifetime; SaveDBChanges uses it both for
        /// the queued deletes and for saving the remaining entities.
        /// </summary>
        private ISession session;
        /// <summary>
        /// Created once in the constructor and reused; its SelectedScriptName after the last add
        /// also decides whether copy does anything.
        /// </summary>
        private SelectComponentClassDlg selectComponentTypeDlg;
        /// <summary>
        /// Accumulated change bits; a set TO_DB or COMP bit means there are unsaved changes, which
        /// makes OK save and makes cancel and closing ask first.
        /// </summary>
        private CfgUpdateFlags flags;
        /// <summary>
        /// Inline cell editors handed to listViewEx.StartEditing; the end-edit handler reads their
        /// Text back.
        /// </summary>
        private ComboBox debugCB, logCB;

        /// <summary>
        /// Set by the SharedButtons Unlocked event or after a successful edit; inline editing and
        /// the right-click copy-down only work while it is true.
        /// </summary>
        private bool unlocked;

        private static readonly ILog log = LogManager.GetLogger(typeof(ComponentsManagerDlg));

        /// <summary>
        /// Values match the order in which columns are added at load and in which DrawOne adds
        /// subitems; ColumnsCount (7) is the number of real columns and sizes the stored width
        /// array.
        /// </summary>
        private enum Column
        {
            Number = 0,
            Name,
            ClassName,
            ParentName,
            DebugMode,
            Logging,
            Parameters,
            ColumnsCount
        }


        // --- Sorting ---
        private MySortOrder sortOrder=MySortOrder.ASC;
        /// <summary>
        /// -1 means no column has been sorted yet, so the first header click on any column starts
        /// ascending.
        /// </summary>
        private int sortColumn=-1;
        #endregion

        #region  Constructors

        /// <summary>
        /// Only wiring happens here; columns, editors and data are created in the Load handler. The
        /// deletion list is created first so it exists before any handler can run.
        /// </summary>
        public ComponentsManagerDlg()
        {
            this.toBeDeletedEntities = new List<Component>();

            InitializeComponent();

            this.flags = CfgUpdateFlags.NOF;
            this.selectComponentTypeDlg = new SelectComponentClassDlg(null);

            this.sharedButtons.ParentForm = this;
            this.sharedButtons.RequiredGroupMembership = new GID[] { GID.UiServicingAdminList };
            this.sharedButtons.OptionalButtons = SharedButtons.Buttons.AddAll;
            this.sharedButtons.Unlocked += Unlocked;
            this.sharedButtons.OKClicked += okButton_Click;
            this.sharedButtons.CancelClicked += cancelButton_Click;
            this.sharedButtons.AddClicked += addButton_Click;
            this.sharedButtons.RemoveClicked += removeButton_Click;
            this.sharedButtons.UpClicked += upButton_Click;
            this.sharedButtons.DownClicked += downButton_Click;
            this.sharedButtons.EditClicked += editButton_Click;
            this.sharedButtons.CopyClicked += copyButton_Click;
            this.sharedButtons.ExportClicked += exportButton_Click;
            this.sharedButtons.ImportClicked += importButton_Click;
        }

        #endregion

        #region  Private methods

        // --- Eventhandlers ---
        private void ComponentsManagerDlg_Load(object sender, EventArgs e)
        {
            // Size and position are applied before the columns and rows are built.
            LoadFormPosition();

            this.Text = Resources.Strings.Test_Bench_Components_Configuration;

            LocalSettings lcs = Program.LocalSettings;
            // Each column takes its stored width only when the stored count reaches its index,
            // otherwise a default. Example: with ComponentsColumnCount 5, Logging (index 5) gets
            // 55 and Parameters (index 6) gets 600.
            this.listViewEx.Columns.Add(Resources.Strings.Nr, lcs.ComponentsColumnCount > (int)Column.Number ? lcs.ComponentsColumnWidths[(int)Column.Number] : 40);
            this.listViewEx.Columns.Add(Resources.Strings.Name, lcs.ComponentsColumnCount > (int)Column.Name ? lcs.ComponentsColumnWidths[(int)Column.Name] : 80);
            this.listViewEx.Columns.Add(Resources.Strings.Type, lcs.ComponentsColumnCount > (int)Column.ClassName ? lcs.ComponentsColumnWidths[(int)Column.ClassName] : 120);
            this.listViewEx.Columns.Add(Resources.Strings.Parent, lcs.ComponentsColumnCount > (int)Column.ParentName ? lcs.ComponentsColumnWidths[(int)Column.ParentName] : 55);
            this.listViewEx.Columns.Add(Resources.Strings.Mode, lcs.ComponentsColumnCount > (int)Column.DebugMode ? lcs.ComponentsColumnWidths[(int)Column.DebugMode] : 55);
            this.listViewEx.Columns.Add(Resources.Strings.Logging, lcs.ComponentsColumnCount > (int)Column.Logging ? lcs.ComponentsColumnWidths[(int)Column.Logging] : 55);
            this.listViewEx.Columns.Add(Resources.Strings.Parameters, lcs.ComponentsColumnCount > (int)Column.Parameters ? lcs.ComponentsColumnWidths[(int)Column.Parameters] : 600);
            // Overrides the designer's Nonclickable header so that ColumnClick sorting works.
            this.listViewEx.HeaderStyle = ColumnHeaderStyle.Clickable;


            this.debugCB = new ComboBox();
            // Items are enum descriptions from Off up to, but not including, NofItems; the
            // end-edit handler maps the chosen text back by matching the same descriptions.
            for (DebugMode dbm = DebugMode.Off; dbm < DebugMode.NofItems; dbm++)
            {
                this.debugCB.Items.Add(dbm.ToDescription());
            }
            // Parented to the same panel as the list view, which uses it as the editor for
            // debug-mode cells.
            this.splitContainer.Panel1.Controls.Add(this.debugCB);

            this.logCB = new ComboBox();
            // Log levels are listed starting at Debug2, and the end-edit and copy-down loops
            // search from the same starting value.
            for (LogLevel lgl = LogLevel.Debug2; lgl < LogLevel.NofItems; lgl++)
            {
                this.logCB.Items.Add(lgl.ToDescription());
            }
            this.splitContainer.Panel1.Controls.Add(this.logCB);

            // These two events are subscribed here, after the combo editors exist, rather than in
            // the designer.
            this.listViewEx.SubItemClicked += this.listViewEx_SubItemClicked;
            this.listViewEx.SubItemEndEditing += this.listViewEx_SubItemEndEditing;

            // Remove, edit and copy stay disabled until exactly one row is selected.
            this.sharedButtons.DisableButtons(SharedButtons.Buttons.RemEdCp);

            session = DB.CreateSession(DBKind.Config);

            // Reading in ItemNr order makes the row order match the stored order.
            this.cmpntEntities = session.QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List();
            RedrawAll();
        }

        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {

            // Only the debug-mode and logging cells are editable inline; clicks on other cells, or
            // any click before unlocking, do nothing.
            if (this.unlocked)
            {
                if (e.SubItem == (int)Column.DebugMode)
                {
                    this.listViewEx.StartEditing(this.debugCB, e.Item, e.SubItem);
                }
                else if (e.SubItem == (int)Column.Logging)
                {
                    this.listViewEx.StartEditing(this.logCB, e.Item, e.SubItem);
                }
            }
            
            
        }

        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            // Because && binds tighter than ||, this returns when the form is locked or when the
            // clicked column is neither debug mode nor logging.
            if (this.unlocked == false || e.SubItem != (int)Column.DebugMode &&  e.SubItem != (int)Column.Logging)
                return;

            if (DialogResult.Yes == MessageBox.Show(
                    Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                    Resources.Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                // copy over
                int iCol = e.SubItem;
                // Stays null until the loop reaches the clicked row, so rows above it are skipped,
                // the clicked row only supplies the value, and every later row gets it. Example:
                // clicking row 2 of rows 0 to 4 updates rows 3 and 4.
                string valToCopy = null;
                foreach (ListViewItem item in this.listViewEx.Items)
                {
                    if (valToCopy != null && item.SubItems.Count > iCol)
                    {
                        Component cmpnt = (Component)item.Tag;
                        if (e.SubItem == (int)Column.DebugMode)
                        {
                            // The text is mapped back to an enum value by its description; a row
                            // whose value finds no match is left unchanged and sets no flag.
                            for (DebugMode dbM = DebugMode.Off; dbM < DebugMode.NofItems; dbM++)
                            {
                                if (valToCopy.Equals(dbM.ToDescription()))
                                {
                                    cmpnt.DebugMode = dbM;
                                    item.SubItems[iCol].Text = valToCopy;
                                    this.flags |= CfgUpdateFlags.COMP;
                                    break;
                                }
                            }
                        }
                        else if (e.SubItem == (int)Column.Logging)
                        {
                            for (LogLevel lgl = LogLevel.Debug2; lgl < LogLevel.NofItems; lgl++)
                            {
                                if (valToCopy.Equals(lgl.ToDescription()))
                                {
                                    cmpnt.LogLevel = lgl;
                                    item.SubItems[iCol].Text = valToCopy;
                                    this.flags |= CfgUpdateFlags.COMP;
                                    break;
                                }
                            }
                        }
                    }
                    else if (item == e.Item)
                    {
                        // Captured from the clicked row's own cell; from here on the branch above
                        // applies to every following row.
                        valToCopy = item.SubItems[iCol].Text;
                    }
                }
            }
        }

        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            // The row's Tag holds the entity drawn by DrawOne.
            Component cmpnt = (Component)e.Item.Tag;

            if (e.SubItem == (int)Column.DebugMode)
            {
                for (DebugMode dbM = DebugMode.Off; dbM < DebugMode.NofItems; dbM++)
                {
                    // On a match the entity is updated and the method returns, so the cell keeps
                    // the chosen description.
                    if (debugCB.Text.Equals(dbM.ToDescription()))
                    {
                        cmpnt.DebugMode = dbM;
                        this.flags |= CfgUpdateFlags.COMP;
                        return;
                    }
                }
                // Reached only when no description matched: the cell then shows the current
                // value's enum name via ToString and the entity is left as it was.
                e.DisplayText = cmpnt.DebugMode.ToString();
            }
            else if (e.SubItem == (int)Column.Logging)
            {
                for (LogLevel lgl = LogLevel.Debug2; lgl < LogLevel.NofItems; lgl++)
                {
                    if (this.logCB.Text.Equals(lgl.ToDescription()))
                    {
                        cmpnt.LogLevel = lgl;
                        this.flags |= CfgUpdateFlags.COMP;
                        return;
                    }
                }
                e.DisplayText = cmpnt.LogLevel.ToString();
            }
        }

        /// <summary>
        /// After unlocking, focus returns to the form and the single selected row is selected again
        /// and scrolled into view.
        /// </summary>
        private void Unlocked(object sender, EventArgs e)
        {
            this.unlocked = true;
            if (this.listViewEx.SelectedItems.Count == 1)
            {
                int i = this.listViewEx.SelectedIndices[0];
                this.Focus();
                this.listViewEx.Items[i].Selected = true;
                this.listViewEx.Items[i].EnsureVisible();
            }
        }

        /// <summary>
        /// Rebuilds every row from cmpntEntities; used after any change to list order or content
        /// other than a plain append.
        /// </summary>
        private void RedrawAll()
        {
            this.listViewEx.Items.Clear();
            foreach (Component cmpnt in this.cmpntEntities)
            {
                DrawOne(cmpnt);
            }
        }

        private void DrawOne(Component cmpnt)
        {
            // Shows ItemNr as it is held in the entity, which is renumbered only on save. Example:
            // after removing item 2 of items 1 to 4, the rows read 1, 3, 4 until SaveDBChanges
            // writes 1, 2, 3.
            ListViewItem item = new ListViewItem(cmpnt.ItemNr.ToString());
            item.Tag = cmpnt;
            item.SubItems.Add(cmpnt.Name);
            item.SubItems.Add(String.IsNullOrEmpty(cmpnt.ClassName) ? String.Empty : cmpnt.ClassName);
            item.SubItems.Add(String.IsNullOrEmpty(cmpnt.Parent) ? String.Empty : cmpnt.Parent);

            // Debug mode, logging and parameters are shown from the config built from the entity,
            // not from the entity's fields; when no config can be built, placeholders still fill
            // all seven columns so the Column indices stay valid.
            IComponentCfg cmpntCfg = MelsaviaComponents.CmpntCfgFromCmpntEntity(cmpnt);
            if (cmpntCfg != null)
            {
                item.SubItems.Add(cmpntCfg.DebugLevel.ToDescription());
                item.SubItems.Add(cmpntCfg.LogLevel.ToDescription());
                item.SubItems.Add(cmpntCfg.ToString(-1));
            }
            else
            {
                item.SubItems.Add("---");
                item.SubItems.Add("---");
                item.SubItems.Add("Not a component");
            }

            this.listViewEx.Items.Add(item);
        }

        /// <summary>
        /// Deletes the queued removals first, then numbers the remaining entities from 1 in list
        /// order and saves each, then commits and flushes. Any exception rolls back, logs the
        /// message and returns false; OK keeps the dialog open in that case, while closing goes on
        /// regardless.
        /// </summary>
        private bool SaveDBChanges(ISession session)
        {
            using (ITransaction tn = session.BeginTransaction())
            {
                try
                {
                    // first delete if some were deleted
                    foreach (Component cmpnt in toBeDeletedEntities)
                    {
                        session.Delete(cmpnt);
                    }

                    // correct item numbers
                    int itemNr = 1;
                    foreach (Component cmpnt in this.cmpntEntities)
                    {
                        cmpnt.ItemNr = itemNr++;
                        session.SaveOrUpdate(cmpnt);
                    }

                    tn.Commit();
                    session.Flush();
                    return true;
                }
                catch (Exception e)
                {
                    tn.Rollback();
                    log.ErrorFormat("Exception when saving components : {0}", e.Message);
                    return false;
                }
            }
        }

        private void LoadFormPosition()
        {
            LocalSettings ls = Program.LocalSettings;
            // A zero or negative stored size counts as unset and falls back to 850 by 500.
            // Position falls back to 200, 100 only when the stored value is exactly 0, so negative
            // coordinates are kept.
            this.Width = ls.ComponentsDlgWidth > 0 ? ls.ComponentsDlgWidth : 850;
            this.Height = ls.ComponentsDlgHeight > 0 ? ls.ComponentsDlgHeight : 500;
            this.Left = ls.ComponentsDlgLeft != 0 ? ls.ComponentsDlgLeft : 200;
            this.Top = ls.ComponentsDlgTop != 0 ? ls.ComponentsDlgTop : 100;
        }

        private void SaveUISettings()
        {
            // When maximized or minimized, RestoreBounds gives the normal-state bounds, so the
            // stored geometry is that of the restored window.
            bool maximized = this.WindowState == FormWindowState.Maximized;
            int left = this.WindowState == FormWindowState.Normal ? this.Location.X : this.RestoreBounds.Left;
            int top = this.WindowState == FormWindowState.Normal ? this.Location.Y : this.RestoreBounds.Top;
            int width = this.WindowState == FormWindowState.Normal ? this.Size.Width : this.RestoreBounds.Width;
            int height = this.WindowState == FormWindowState.Normal ? this.Size.Height : this.RestoreBounds.Height;

            LocalSettings locSettings = Program.LocalSettings;

            bool columnsChanged = false;
            // Widths count as changed when the stored count differs from the current column count,
            // or otherwise when any single width differs.
            if ((int)Column.ColumnsCount != locSettings.ComponentsColumnCount)
            {
                columnsChanged = true;
            }
            else
            {
                for (int idx = 0; idx < (int)Column.ColumnsCount; idx++)
                {
                    if (this.listViewEx.Columns[idx].Width != locSettings.ComponentsColumnWidths[idx])
                    {
                        columnsChanged = true;
                        break;
                    }
                }
            }

            // Settings are written only when something differs; the width array is reallocated at
            // the current column count, so a stale count is replaced.
            if (locSettings != null && (locSettings.ComponentsDlgMaximized != maximized ||
                                        locSettings.ComponentsDlgLeft != left ||
                                        locSettings.ComponentsDlgTop != top ||
                                        locSettings.ComponentsDlgWidth != width ||
                                        locSettings.ComponentsDlgHeight != height ||
                                        columnsChanged))
            {
                locSettings.ComponentsDlgMaximized = maximized;
                locSettings.ComponentsDlgLeft = left;
                locSettings.ComponentsDlgTop = top;
                locSettings.ComponentsDlgWidth = width;
                locSettings.ComponentsDlgHeight = height;
                locSettings.ComponentsColumnWidths = new int[(int)Column.ColumnsCount];
                for (int idx = 0; idx < (int)Column.ColumnsCount; idx++)
                {
                    locSettings.ComponentsColumnWidths[idx] = this.listViewEx.Columns[idx].Width;
                }
                locSettings.Save();
            }
        }

        // --- Buttons handlers ---
        private void okButton_Click(object sender, EventArgs e)
        {
            // Saves only when a TO_DB or COMP bit is pending; on failure a warning is shown and
            // the dialog stays open with its flags kept.
            if ((this.flags & CfgUpdateFlags.TO_DB) != CfgUpdateFlags.NOF || (this.flags & CfgUpdateFlags.COMP) != CfgUpdateFlags.NOF)
            {
                if (!SaveDBChanges(session))
                {
                    MessageBox.Show(Resources.Strings.Cannot_save_changes, Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Clearing the flags before Close stops FormClosing from asking to save a second
                // time.
                this.flags = CfgUpdateFlags.NOF;
            }

            SaveUISettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // UI settings are stored even if the user then declines and the dialog stays open.
            SaveUISettings();
            if ((this.flags & CfgUpdateFlags.TO_DB) != CfgUpdateFlags.NOF || (this.flags & CfgUpdateFlags.COMP) != CfgUpdateFlags.NOF)
            {
                if (MessageBox.Show(Resources.Strings.Changes_will_be_lost_Do_you_want_to_proceed,
                                     Resources.Strings.Warning,
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            // Clearing the flags makes the FormClosing handler, which Close triggers, skip its
            // save prompt, so the changes are dropped.
            this.flags = CfgUpdateFlags.NOF;
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Without a script, a default config from the chosen factory is edited in
        /// ComponentParametersDlg (Id 0) and appended. With a script, each non-blank line is split
        /// into words and passed to UpdateCfg, which fills the same cfg; each accepted line appends
        /// a new entity.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            // Cleared so that a script picked in an earlier add does not carry over to this one.
            this.selectComponentTypeDlg.SelectedScriptName = null;
            if (this.selectComponentTypeDlg.ShowDialog() != DialogResult.OK)
                return;

            IComponentCfg cfg = this.selectComponentTypeDlg.SlctdCmpntFactory.DefaultConfig();
            if (this.selectComponentTypeDlg.SelectedScriptName == null)
            {
                IComponentCfgCtrl ctrl = cfg.GetControl(this.cmpntEntities);
                ctrl.Config = cfg;
                // The next number is the last entity's ItemNr plus one, or 1 for an empty list.
                // Example: a last ItemNr of 7 gives 8.
                ctrl.Config.ItemNr = this.cmpntEntities.Count > 0 ? this.cmpntEntities[this.cmpntEntities.Count - 1].ItemNr + 1 : 1;

                ComponentParametersDlg cmpntDlg = new ComponentParametersDlg(this, 0);
                cmpntDlg.CmpntEntities = this.cmpntEntities;
                cmpntDlg.ComponentCfgCtrl = ctrl;
                cmpntDlg.UnlockAfterStart = true;
                if (cmpntDlg.ShowDialog() != DialogResult.OK)
                    return;

                this.flags |= CfgUpdateFlags.COMP;
                AddOne(cmpntDlg.Config.CreateDbEntity());
            }
            else
            {
                // import from script
                using (TextReader tr = new StreamReader(this.selectComponentTypeDlg.SelectedScriptName))
                {
                    // Counts non-blank lines from zero; UpdateCfg can move it to a new value for
                    // valve lines, and it is incremented after every non-blank line whether or not
                    // that line was accepted.
                    int idx0based = 0;
                    String line = tr.ReadLine();
                    while (line != null)
                    {
                        line = line.Trim();
                        if (line.Length > 0)
                        {
                            // The line has been trimmed, so the last word is never empty, but runs
                            // of spaces or tabs give empty words in between.
                            String[] words = line.Split(new char[] { ' ', '\t' });

                            if (UpdateCfg(ref cfg, words, ref idx0based))
                            {
                                this.flags |= CfgUpdateFlags.COMP;
                                cfg.ItemNr = this.cmpntEntities.Count > 0 ? this.cmpntEntities[this.cmpntEntities.Count - 1].ItemNr + 1 : 1;
                                // cfg is the same object on every line; it is updated in place and
                                // then CreateDbEntity is called for that line.
                                AddOne(cfg.CreateDbEntity());
                            }
                            idx0based++;
                        }
                        line = tr.ReadLine();
                    }
                }
            }
        }

        /// <summary>
        /// Appends to both the list and the view without a full redraw.
        /// </summary>
        private void AddOne(Component cmpnt)
        {
            this.cmpntEntities.Add(cmpnt);
            DrawOne(cmpnt);
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            if (this.listViewEx.SelectedIndices.Count != 1)
                return;

            int i = this.listViewEx.SelectedIndices[0];

            if (i < 0)
                return;

            Component cmpnt = ((Component)this.listViewEx.Items[i].Tag);
            // Only entities with a non-zero Id are queued for deletion; an entity with Id 0 is
            // simply dropped from the list.
            if (cmpnt.Id != 0)
            {
                this.toBeDeletedEntities.Add(cmpnt);
            }
            this.cmpntEntities.Remove(cmpnt);
            // TO_DB marks the removal as pending, so OK will save and cancel or closing will ask
            // first.
            this.flags |= CfgUpdateFlags.TO_DB;
            RedrawAll();
        }

        private void listViewEx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            editButton_Click(sender, e);
        }

        /// <summary>
        /// Opens ComponentParametersDlg with the entity's Id, merges the dialog's flags, then
        /// copies six fields from a freshly created entity into the existing one, so the existing
        /// object keeps its Id and stays in the list and session.
        /// </summary>
        private void editButton_Click(object sender, EventArgs e)
        {
            if (this.listViewEx.SelectedIndices.Count != 1)
                return;

            ListViewItem item = this.listViewEx.SelectedItems[0];

            Component cmpnt = item.Tag as Component;
            if (cmpnt == null)
                return;

            IComponentCfg cfg = MelsaviaComponents.CmpntCfgFromCmpntEntity(cmpnt);
            if (cfg != null)
            {
                ComponentParametersDlg cmpntDlg = new ComponentParametersDlg(this, cmpnt.Id);
                cmpntDlg.CmpntEntities = this.cmpntEntities;
                cmpntDlg.ComponentCfgCtrl = cfg.GetControl(this.cmpntEntities);
                cmpntDlg.ComponentCfgCtrl.Config = cfg;  // set initial values
                if (cmpntDlg.ShowDialog() != DialogResult.OK)
                    return;

                // The dialog reports which kinds of change it made; they are added to any changes
                // already pending.
                this.flags |= cmpntDlg.Flags;

                // A confirmed edit also unlocks the buttons and inline editing.
                this.sharedButtons.UnlockButtons();
                this.unlocked = true;

                Component cmpntNew = cmpntDlg.Config.CreateDbEntity();
                Component existing = (Component)item.Tag;
                // copy over - some might have changed
                existing.Name = cmpntNew.Name;
                existing.ClassName = cmpntNew.ClassName;
                existing.Parent = cmpntNew.Parent;
                existing.DebugMode = cmpntNew.DebugMode;
                existing.LogLevel = cmpntNew.LogLevel;
                existing.Parameters = cmpntNew.Parameters;

                RedrawAll();
            }
        }

        /// <summary>
        /// Builds a config from the selected entity, adds a suffix to its name and opens it as a
        /// new entry (Id 0). It runs only while the type dialog's SelectedScriptName is null, that
        /// is, when the most recent add did not pick a script.
        /// </summary>
        private void copyButton_Click(object sender, EventArgs e)
        {
            if (this.listViewEx.SelectedIndices.Count != 1)
                return;

            Component cmpnt = (Component)this.listViewEx.SelectedItems[0].Tag;

            IComponentCfg cfg = MelsaviaComponents.CmpntCfgFromCmpntEntity(cmpnt);
            if (cfg != null)
            {
                cfg.Name = cfg.Name + Resources.Strings.New_name_copy;
                if (this.selectComponentTypeDlg.SelectedScriptName == null)
                {
                    IComponentCfgCtrl ctrl = cfg.GetControl(this.cmpntEntities);
                    ctrl.Config = cfg;
                    ctrl.Config.ItemNr = this.cmpntEntities.Count > 0 ? this.cmpntEntities[this.cmpntEntities.Count - 1].ItemNr + 1 : 1;

                    ComponentParametersDlg cmpntDlg = new ComponentParametersDlg(this, 0);
                    cmpntDlg.CmpntEntities = this.cmpntEntities;
                    cmpntDlg.ComponentCfgCtrl = ctrl;
                    cmpntDlg.UnlockAfterStart = true;
                    if (cmpntDlg.ShowDialog() != DialogResult.OK)
                        return;

                    this.flags |= CfgUpdateFlags.COMP;
                    AddOne(cmpntDlg.Config.CreateDbEntity());
                }
            }
        }

        /// <summary>
        /// Suggests the component name with a .pro extension; the StreamWriter overwrites rather
        /// than appends and writes UTF-8.
        /// </summary>
        private void exportButton_Click(object sender, EventArgs e)
        {
            if (this.listViewEx.SelectedIndices.Count != 1)
                return;

            Component cmpnt = this.listViewEx.SelectedItems[0].Tag as Component;
            if (cmpnt == null)
                return;

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = String.Format("{0}.pro", cmpnt.Name);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                cmpnt.Export(new StreamWriter(dlg.FileName, false, Encoding.UTF8));
            }
        }

        /// <summary>
        /// Reads a component from the chosen file; if no config can be built from it, nothing is
        /// added. Otherwise " imported" is appended to its name, it is numbered after the last
        /// entry and confirmed through ComponentParametersDlg.
        /// </summary>
        private void importButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (DialogResult.OK != dlg.ShowDialog())
                return;

            IComponentCfg cfg = MelsaviaComponents.CmpntCfgFromCmpntEntity(
                Component.Import(new StreamReader(dlg.FileName, Encoding.UTF8)));

            if (cfg != null)
            {
                IComponentCfgCtrl ctrl = cfg.GetControl(this.cmpntEntities);
                ctrl.Config = cfg;
                ctrl.Config.Name = ctrl.Config.Name + " imported";
                ctrl.Config.ItemNr = this.cmpntEntities.Count > 0 ? this.cmpntEntities[this.cmpntEntities.Count - 1].ItemNr + 1 : 1;

                ComponentParametersDlg cmpntDlg = new ComponentParametersDlg(this, 0);
                cmpntDlg.CmpntEntities = this.cmpntEntities;
                cmpntDlg.ComponentCfgCtrl = ctrl;
                cmpntDlg.UnlockAfterStart = true;
                if (cmpntDlg.ShowDialog() != DialogResult.OK)
                    return;

                this.flags |= CfgUpdateFlags.COMP;
                AddOne(cmpntDlg.Config.CreateDbEntity());
            }
        }

        /// <summary>
        /// Swaps the selected row with the one above it. Example: rows A (ItemNr 3) at i-1 and B
        /// (ItemNr 4) at i become B 3 and A 4, and the list order becomes B, A; the moved row is
        /// then selected again at i-1.
        /// </summary>
        private void upButton_Click(object sender, EventArgs e)
        {
            if (this.listViewEx.SelectedIndices.Count != 1)
                return;

            int i = this.listViewEx.SelectedIndices[0];

            // The top row, or a negative index, cannot move up.
            if (i < 1)
                return;

            // these swap the list view items
            Component other = (Component)this.listViewEx.Items[i - 1].Tag;
            Component cmpnt = (Component)this.listViewEx.Items[i].Tag;
            other.ItemNr++;
            cmpnt.ItemNr--;

            // The index of other is read before the first assignment, because after it
            // IndexOf(other) would find the slot just written.
            int otherIdx = this.cmpntEntities.IndexOf(other);
            this.cmpntEntities[this.cmpntEntities.IndexOf(cmpnt)] = other;
            this.cmpntEntities[otherIdx] = cmpnt;

            this.flags |= CfgUpdateFlags.TO_DB;
            RedrawAll();
            this.Focus();
            this.listViewEx.Items[i - 1].Selected = true;
            this.listViewEx.Items[i - 1].EnsureVisible();
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            if (this.listViewEx.SelectedIndices.Count != 1)
                return;

            int i = this.listViewEx.SelectedIndices[0];

            // The last row cannot move down.
            if (i >= this.listViewEx.Items.Count - 1)
                return;

            // these swap the list view items
            Component other = (Component)this.listViewEx.Items[i].Tag;
            Component cmpnt = (Component)this.listViewEx.Items[i + 1].Tag;
            other.ItemNr++;
            cmpnt.ItemNr--;

            int otherIdx = this.cmpntEntities.IndexOf(other);
            this.cmpntEntities[this.cmpntEntities.IndexOf(cmpnt)] = other;
            this.cmpntEntities[otherIdx] = cmpnt;

            this.flags |= CfgUpdateFlags.TO_DB;
            RedrawAll();
            this.Focus();
            this.listViewEx.Items[i + 1].Selected = true;
            this.listViewEx.Items[i + 1].EnsureVisible();
        }

        private void componentsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Remove, edit and copy are enabled only with exactly one selected row.
            if (this.listViewEx.SelectedIndices.Count == 1)
            {
                this.sharedButtons.EnableButtons(SharedButtons.Buttons.RemEdCp);
                return;
            }
            this.sharedButtons.DisableButtons(SharedButtons.Buttons.RemEdCp);
        }

        // IParentOfListViewEx interface
        public void UpdateButtonStates(SharedButtons.SelectedItemPos selectedItemPos)
        {
            // None disables the AddRemCp group; First and Last each enable one direction and
            // disable the other; FirstAndLast, a single row, allows Remove but disables both
            // moves; any other position enables AddRemCp.
            switch (selectedItemPos)
            {
                case SharedButtons.SelectedItemPos.None:
                    this.sharedButtons.DisableButtons(SharedButtons.Buttons.AddRemCp);
                    break;

                case SharedButtons.SelectedItemPos.First:
                    this.sharedButtons.EnableButtons(SharedButtons.Buttons.DownOnly);
                    this.sharedButtons.DisableButtons(SharedButtons.Buttons.Up);
                    break;

                case SharedButtons.SelectedItemPos.Last:
                    this.sharedButtons.EnableButtons(SharedButtons.Buttons.UpOnly);
                    this.sharedButtons.DisableButtons(SharedButtons.Buttons.Down);
                    break;

                case SharedButtons.SelectedItemPos.FirstAndLast:
                    this.sharedButtons.EnableButtons(SharedButtons.Buttons.Remove);
                    this.sharedButtons.DisableButtons(SharedButtons.Buttons.UpDown);
                    break;

                default:
                    this.sharedButtons.EnableButtons(SharedButtons.Buttons.AddRemCp);
                    break;
            }
        }

        /// <summary>
        /// Also runs when OK or Cancel calls Close, but those clear the flags first, so only other
        /// ways of closing reach the save prompt. The save result is ignored and the form closes
        /// either way.
        /// </summary>
        private void ComponentsManagerDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveUISettings();
            if ((this.flags & CfgUpdateFlags.TO_DB) != CfgUpdateFlags.NOF || (this.flags & CfgUpdateFlags.COMP) != CfgUpdateFlags.NOF)
            {
                if (MessageBox.Show(Resources.Strings.Do_you_want_to_save_changes, 
                                    Resources.Strings.Warning,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SaveDBChanges(this.session);
                }
            }
            // If CurrentUser.Restore returns true, the main window refreshes its user display.
            if (CurrentUser.Restore(this))
            {
                Program.MainWnd.UpdateUser();
            }
        }

        /// <summary>
        /// Fills cfg from one script line and returns whether the line should become an entity. The
        /// name is always set from the last word, with "#" replaced by the one-based index. Valve
        /// lines set a bit number and category; the listed child types get a fixed parent name and,
        /// where set, an index from the running counter; a few other types are accepted with only
        /// the name; any other type returns false.
        /// </summary>
        private bool UpdateCfg(ref IComponentCfg cfg, String[] words, ref int zeroBasedIdx)
        {
            bool retVal = false;
            String last = words[words.Length - 1];

            // Example: a last word of "V#" at zeroBasedIdx 2 gives the name "V3".
            cfg.Name = last.Replace("#", (zeroBasedIdx+1).ToString()); // one based names
            if (cfg is ValveCfg)
            {
                int idx0Bskip = zeroBasedIdx;
                // A first word of "D" followed by a number sets both the bit number and the
                // running index. Example: at index 4, the line "D12 x V#" is named "V5" (the name
                // is set earlier), gets bit 12, and the next line's index is 13.
                if (words.Length >= 2 && words[0].StartsWith("D"))
                {
                    if (int.TryParse(words[0].Substring(1), out idx0Bskip))
                    {
                        zeroBasedIdx = idx0Bskip;
                    }
                }
                // A last word of "-" skips the valve (returns false), though the index still
                // advances in the caller. Otherwise the category is chosen by letter in the last
                // word, checking L, then I, then Z, and defaulting to OUTLET.
                if (last != "-")
                {
                    (cfg as ValveCfg).BitNr = idx0Bskip;
                    (cfg as ValveCfg).Category = last.Contains("L") ? ValveCategory.PLANNER :
                                                 last.Contains("I") ? ValveCategory.IN_FLOW :
                                                 last.Contains("Z") ? ValveCategory.INLET : ValveCategory.OUTLET;
                    retVal = true;
                }
            }
            else if (cfg is FlowMeterCfg)
            {
                (cfg as IChildComponentCfg).ParentName = "UniCB";
                (cfg as FlowMeterCfg).Idx1 = zeroBasedIdx + 1;
                // Idx1 is one-based: a zero-based index of 0 gives 1.
                retVal = true;
            }
            else if (cfg is RegValveCfg)
            {
                (cfg as IChildComponentCfg).ParentName = "UniCB";
                (cfg as RegValveCfg).Idx1 = zeroBasedIdx + 1;
                retVal = true;
            }
            else if (cfg is TempMeterCfg)
            {
                (cfg as IChildComponentCfg).ParentName = "CB";
                (cfg as TempMeterCfg).Channel = zeroBasedIdx;
                // Unlike the one-based Idx1 and Modbus addresses, the temperature channel is the
                // zero-based index itself.
                retVal = true;
            }
            else if (cfg is PressureMeterCfg)
            {
                (cfg as IChildComponentCfg).ParentName = "CB";
                (cfg as PressureMeterCfg).ModbusAddress = (byte)(zeroBasedIdx + 1);
                // The address is computed in an unchecked byte cast: index 254 gives 255 and index
                // 255 wraps to 0.
                retVal = true;
            }
            else if (cfg is AdjustableMeterCfg)
            {
                (cfg as IChildComponentCfg).ParentName = "CB";
                (cfg as AdjustableMeterCfg).ModbusAddress = (byte)(zeroBasedIdx + 1);
                retVal = true;
            }
            else if (cfg is MELSAVIA.Rig.RegisterReaders.PulsesFromUniCB.RRCfg)
            {
                (cfg as IChildComponentCfg).ParentName = "UniCB";
                (cfg as MELSAVIA.Rig.RegisterReaders.PulsesFromUniCB.RRCfg).Position = zeroBasedIdx + 1;
                retVal = true;
            }
            else if (cfg is MELSAVIA.Rig.RegisterReaders.StandingStartStop.RRCfg)
            {
                (cfg as IChildComponentCfg).ParentName = "UniCB";
                // For this type only the parent name is set; no index is used.
                retVal = true;
            }
            else if (cfg is MELSAVIA.Rig.RegisterReaders.KPackE.RegisterReader.RRCfg)
            {
                (cfg as IChildComponentCfg).ParentName = "KPackE.Radio";
                retVal = true;
            }
            else if (cfg is MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.IperlHeadCfg)
            {
                // These last two types are accepted with only the name set from the last word.
                retVal = true;
            }
            else if (cfg is MELSAVIA.Rig.WaterMeters.WaterMeter.WaterMeterCfg)
            {
                retVal = true;
            }
            // False for skipped valve lines and for any type not listed above.
            return retVal;
        }

        /// <summary>
        /// Clicking the same column toggles the direction; clicking a new column starts ascending.
        /// The number column is compared as integers, so 10 sorts after 9, and every other column
        /// is compared as text.
        /// </summary>
        private void listViewEx_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Određujemo nov smer sortiranja
            if (e.Column == sortColumn)
            {
                sortOrder = sortOrder == MySortOrder.ASC ? MySortOrder.DESC : MySortOrder.ASC;
            }
            else
            {
                sortColumn = e.Column;
                sortOrder = MySortOrder.ASC;
            }

            if (sortColumn == (int)Column.Number)
                listViewEx.ListViewItemSorter = new LviIntColumnComparer(sortColumn, sortOrder);
            else
                listViewEx.ListViewItemSorter = new LviTextColumnComparer(sortColumn, sortOrder);

            // Dodajemo, brišemo ikonu u Headeru kolone
            ListViewExtensions.SetSortIcon(this.listViewEx, sortColumn, sortOrder);
            // Na kraju ređamo listview

            listViewEx.Sort();
        }

        #endregion

    }

}
