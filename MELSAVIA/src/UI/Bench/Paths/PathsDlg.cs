/*
 * Edits the test-rig path configuration in five tab pages. Each page holds a list-view control
 * implementing ITabWithListViewEx and is reached through the page's Tag. The constructor loads rig
 * components from the config database, derives master valves and feeding and output regulating
 * valves, and opens a session that supplies procedures and tests. It then tags and initializes
 * each tab control with this dialog. The shared button bar sends Add, Remove, Up and Down to the
 * selected tab's control. OK gathers warnings from the tabs, can update related tests and
 * procedures, and saves every tab in one transaction; window geometry persists in local settings.
 */
namespace MELSAVIA.UI.Bench.Paths
{
    using Common;
    using Config.Entities;
    using log4net;
    using NHibernate;
    using NHibernate.Criterion;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using MELSAVIA.Resources;
    using MELSAVIA.Rig;
    using MELSAVIA.Rig.Uni.RegValveTandem;
    using MELSAVIA.UI.Shared;

    public partial class PathsDlg : Form, IParentOfListViewEx
    {
        /// <summary>
        /// Horizontal screen DPI, truncated to an int. It is read from a Graphics object before
        /// InitializeComponent runs.
        /// </summary>
        public readonly int Dpi;
        private static readonly ILog log = LogManager.GetLogger(typeof(PathsDlg));

        /// <summary>
        /// Public lists filled in the constructor before the tab controls are initialized with this
        /// dialog.
        /// </summary>
        public IList<MELSAVIA.Rig.Generic.IComponent> MelsaviaComponents;
        public IList<MELSAVIA.Rig.GenericDevices.IValve> Valves;

        public IList<MELSAVIA.Rig.GenericDevices.IRegValve> FeedingRegValves;
        public IList<MELSAVIA.Rig.GenericDevices.IRegValve> OutputRegValves;

        /// <summary>
        /// Long-lived config session. The OK handler opens its save transaction on it, and
        /// Procedures and Tests are loaded through it.
        /// </summary>
        public ISession Session;
        public IList<Procedure> Procedures;
        public IList<Test> Tests;

        /// <summary>
        /// Values are tab page indices and must match the order in which InitializeComponent adds
        /// the pages. If the pages are reordered, the Tag, Initialize and Localize lines below
        /// reach the wrong page.
        /// </summary>
        private enum PathsDlgTabs
        {
            Feeding = 0,
            Bench = 1,
            Output = 2,
            WaterMeters = 3,
            HeatMeters = 4
        }

        public PathsDlg()
        {
            this.Dpi = (int) this.CreateGraphics().DpiX;
            this.InitializeComponent();

            this.sharedButtons.ParentForm = this;
            // Ties the shared button bar to membership of the Engineering group.
            this.sharedButtons.RequiredGroupMembership = new GID[] { GID.Engineering };
            this.sharedButtons.OptionalButtons = SharedButtons.Buttons.Add | SharedButtons.Buttons.Remove
                                               | SharedButtons.Buttons.Up | SharedButtons.Buttons.Down;
            this.sharedButtons.Unlocked += this.Unlocked;
            this.sharedButtons.OKClicked += this.okButton_Click;
            this.sharedButtons.CancelClicked += this.cancelButton_Click;
            this.sharedButtons.AddClicked += this.addButton_Click;
            this.sharedButtons.RemoveClicked += this.removeButton_Click;
            this.sharedButtons.UpClicked += this.upButton_Click;
            this.sharedButtons.DownClicked += this.downButton_Click;

            // Components are read through a separate session, ordered by ItemNr ascending, so the
            // loaded component list follows item number order.
            var components = DB.CreateSession(DBKind.Config)
                .QueryOver<Component>()
                    .OrderBy(x => x.ItemNr).Asc
                    .List();
            this.MelsaviaComponents = MELSAVIA.Rig.MelsaviaComponents.LoadComponentsFromDB(components);
            this.Valves = MELSAVIA.Rig.BuiltIn.ValveBase.GetMasterValves(this.MelsaviaComponents);
            this.FeedingRegValves = new List<MELSAVIA.Rig.GenericDevices.IRegValve>();
            this.OutputRegValves = new List<MELSAVIA.Rig.GenericDevices.IRegValve>();
            foreach (var component in this.MelsaviaComponents)
            {
                // The switch is the body of this if. Only regulating valves that are not tandems
                // are sorted, by Category, and valves of any other category go into neither list.
                if (component is MELSAVIA.Rig.GenericDevices.IRegValve && !(component is RegValveTandem))
                switch ((component as MELSAVIA.Rig.GenericDevices.IRegValve).Category)
                {
                    case ValveCategory.Feeding:
                        this.FeedingRegValves.Add(component as MELSAVIA.Rig.GenericDevices.IRegValve);
                        break;
                    case ValveCategory.Output:
                        this.OutputRegValves.Add(component as MELSAVIA.Rig.GenericDevices.IRegValve);
                        break;
                }
            }

            // Procedures and Tests are loaded through the same session the save transaction uses.
            this.Session = DB.CreateSession(DBKind.Config);
            this.Procedures = this.Session.QueryOver<Procedure>().List();
            this.Tests = this.Session.QueryOver<Test>().List();

            // Tags must be set before any handler runs. Unlocked, OK, Cancel and the
            // Add/Remove/Up/Down handlers all cast TabPage.Tag to ITabWithListViewEx.
            this.pathsTabControl.TabPages[(int)PathsDlgTabs.Feeding].Tag = this.pathsFeedingCtrl;
            this.pathsTabControl.TabPages[(int)PathsDlgTabs.Bench].Tag = this.pathsBenchCtrl;
            this.pathsTabControl.TabPages[(int)PathsDlgTabs.Output].Tag = this.pathsOutputCtrl;
            this.pathsTabControl.TabPages[(int)PathsDlgTabs.WaterMeters].Tag = this.pathsMetersCtrl;
            this.pathsTabControl.TabPages[(int)PathsDlgTabs.HeatMeters].Tag = this.pathsHeatMetersCtrl;

            // Each control receives the dialog and its own page only after the tags and all
            // component, valve, procedure and test lists above are filled.
            this.pathsFeedingCtrl.Initialize(this, this.pathsTabControl.TabPages[(int)PathsDlgTabs.Feeding]);
            this.pathsBenchCtrl.Initialize(this, this.pathsTabControl.TabPages[(int)PathsDlgTabs.Bench]);
            this.pathsOutputCtrl.Initialize(this, this.pathsTabControl.TabPages[(int)PathsDlgTabs.Output]);
            this.pathsMetersCtrl.Initialize(this, this.pathsTabControl.TabPages[(int)PathsDlgTabs.WaterMeters]);
            this.pathsHeatMetersCtrl.Initialize(this, this.pathsTabControl.TabPages[(int)PathsDlgTabs.HeatMeters]);
        }

        /// <summary>
        /// Localizes titles first, then restores the saved window state, size and position.
        /// </summary>
        private void PathsDlg_Load(object sender, EventArgs e)
        {
            this.Localize();
            this.LoadUISettings();
        }

        private void Localize()
        {
            this.Text = Strings.Paths;
            this.pathsTabControl.TabPages[(int)PathsDlgTabs.Feeding].Text = Strings.FeedingTabPageTitle;
            this.pathsTabControl.TabPages[(int)PathsDlgTabs.Bench].Text = Strings.BenchTabPageTitle;
            this.pathsTabControl.TabPages[(int)PathsDlgTabs.Output].Text = Strings.OutputTabPageTitle;
            this.pathsTabControl.TabPages[(int)PathsDlgTabs.WaterMeters].Text = Strings.MetersTabPageTitle;
            this.pathsTabControl.TabPages[(int)PathsDlgTabs.HeatMeters].Text = Strings.HeatMetersTabPageTitle;
        }

        /// <summary>
        /// Passes the unlock from the button bar on to the list control of each tab page.
        /// </summary>
        private void Unlocked(object sender, EventArgs e)
        {
            foreach (TabPage tabPage in this.pathsTabControl.TabPages) 
            {
                (tabPage.Tag as ITabWithListViewEx).Unlock();
            }
        }

        /// <summary>
        /// Saving runs in two phases. First each tab reports warnings and fills its own
        /// related-items dictionary. Then, inside one transaction, related items are optionally
        /// updated and each tab saves.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            var warnings = String.Empty;
            // One dictionary per tab, indexed like TabPages, so phase two hands each tab back
            // exactly the dictionary it filled.
            var relatedItemLists = new Dictionary<string, string>[this.pathsTabControl.TabPages.Count];

            for (var i = 0; i < this.pathsTabControl.TabPages.Count; i++)
            {
                var tabPage = this.pathsTabControl.TabPages[i];
                relatedItemLists[i] = new Dictionary<string, string>();
                if (tabPage.Tag is ITabWithListViewEx)
                {
                    // Warning texts are concatenated in tab order. If only the bench tab returns
                    // text, that text alone forms the message.
                    warnings += (tabPage.Tag as ITabWithListViewEx).GetWarningsBeforeSaving(ref relatedItemLists[i]);
                }
            }
            
            bool updateRelatedItems = false;

            // With no warnings nothing is asked and related items are not updated. Yes updates
            // them, No saves without updating them, and Cancel stops before any database work.
            if (!String.IsNullOrEmpty(warnings))
            {
                var dialogResult = MessageBox.Show(String.Format("{0}{1}{2}", 
                    warnings, Environment.NewLine, Strings.Do_you_want_to_update_related_tests_and_procedures),
                    Strings.Warning, MessageBoxButtons.YesNoCancel,  MessageBoxIcon.Warning);
                if (dialogResult ==  DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
                else if (dialogResult == DialogResult.Yes)
                {
                    updateRelatedItems = true;
                }
            }

            // Related-item updates and OkBtnClicked on every tab share one transaction, so a
            // failure in any tab rolls back all of them.
            Cursor.Current = Cursors.WaitCursor;
            using (var transaction = this.Session.BeginTransaction()) 
            {
                try
                {
                    if (updateRelatedItems)
                    {
                        for (var i = 0; i < this.pathsTabControl.TabPages.Count; i++)
                        {
                            var tabPage = this.pathsTabControl.TabPages[i];
                            if (tabPage.Tag is ITabWithListViewEx)
                            {
                                (tabPage.Tag as ITabWithListViewEx).UpdateRelatedItems(relatedItemLists[i]);
                            }                    
                        }
                    }

                    foreach (TabPage tabPage in this.pathsTabControl.TabPages)
                    {
                        (tabPage.Tag as ITabWithListViewEx).OkBtnClicked();
                    }
                    transaction.Commit();
                }
                catch (Exception exception)
                {
                    // On failure the dialog stays open. DialogResult None keeps the form up so the
                    // user can retry or cancel, and only the exception message is logged.
                    transaction.Rollback();
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(Strings.Cannot_save_changes, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    PathsDlg.log.ErrorFormat("Update of paths in the database failed: {0}", exception.Message);
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            Cursor.Current = Cursors.Default;

            // Geometry is saved and the form closed only after a successful commit.
            this.SaveUISettings();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Each tab is told to discard its edits. The window geometry is still saved.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            foreach (TabPage tabPage in this.pathsTabControl.TabPages)
            {
                (tabPage.Tag as ITabWithListViewEx).CancelBtnClicked();
            }
            this.SaveUISettings();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// When maximized or minimized, RestoreBounds supplies the normal-state position and size,
        /// so un-maximizing later restores a real size. The settings are written and saved only
        /// when at least one value differs from the stored ones. Nothing happens when LocalSettings
        /// is null.
        /// </summary>
        private void SaveUISettings()
        {
            var maximized = this.WindowState == FormWindowState.Maximized;
            var left = this.WindowState == FormWindowState.Normal ? this.Location.X : this.RestoreBounds.Left;
            var top = this.WindowState == FormWindowState.Normal ? this.Location.Y : this.RestoreBounds.Top;
            var width = this.WindowState == FormWindowState.Normal ? this.Size.Width : this.RestoreBounds.Width;
            var height = this.WindowState == FormWindowState.Normal ? this.Size.Height : this.RestoreBounds.Height;

            var localSettings = Program.LocalSettings;
            if (localSettings != null)
            {
                if (localSettings.PathsDlgMaximized != maximized ||
                    localSettings.PathsDlgLeft != left ||
                    localSettings.PathsDlgTop != top ||
                    localSettings.PathsDlgWidth != width ||
                    localSettings.PathsDlgHeight != height)
                {
                    localSettings.PathsDlgMaximized = maximized;
                    localSettings.PathsDlgLeft = left;
                    localSettings.PathsDlgTop = top;
                    localSettings.PathsDlgWidth = width;
                    localSettings.PathsDlgHeight = height;
                    localSettings.Save();
                }
            }
        }

        /// <summary>
        /// The window state is set before size and position. A stored width or height of 0 or less
        /// falls back to 1050 by 360. A stored left or top of exactly 0 falls back to 150, so a
        /// window saved at x=0 reopens at x=150. Negative positions are kept.
        /// </summary>
        private void LoadUISettings()
        {
            var localSettings = Program.LocalSettings;

            // FormWindowState.
            this.WindowState = localSettings.PathsDlgMaximized ? FormWindowState.Maximized : FormWindowState.Normal;

            // Form Dimension.
            this.Width = localSettings.PathsDlgWidth > 0 ? localSettings.PathsDlgWidth : 1050;
            this.Height = localSettings.PathsDlgHeight > 0 ? localSettings.PathsDlgHeight : 360;

            // Form Position.
            this.Left = localSettings.PathsDlgLeft != 0 ? localSettings.PathsDlgLeft : 150;
            this.Top = localSettings.PathsDlgTop != 0 ? localSettings.PathsDlgTop : 150;
        }

        /// <summary>
        /// Add, Remove, Up and Down act only on the control of the currently selected tab.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            (this.pathsTabControl.SelectedTab.Tag as ITabWithListViewEx).AddOne();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            (this.pathsTabControl.SelectedTab.Tag as ITabWithListViewEx).RemoveSelected();
        }

        private void upButton_Click(object sender, EventArgs e)
        {
            (this.pathsTabControl.SelectedTab.Tag as ITabWithListViewEx).MoveUpSelected();
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            (this.pathsTabControl.SelectedTab.Tag as ITabWithListViewEx).MoveDownSelected();
        }

        /// <summary>
        /// Handles ListView's SelectedIndexChanged event.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shared by all five list controls, so sender decides which list is checked. The Add
            // button is never changed here.
            var listView = sender as Common.Forms.ListViewEx;
            // No selection or a multi-selection disables Remove, Up and Down together.
            if (listView.SelectedItems.Count != 1)
            {
                this.sharedButtons.DisableButtons(SharedButtons.Buttons.Remove |
                                                  SharedButtons.Buttons.Up |
                                                  SharedButtons.Buttons.Down);
                return;
            }

            // With a single item nothing can move, so only Remove is enabled.
            if (listView.Items.Count == 1)
            {
                this.sharedButtons.EnableButtons(SharedButtons.Buttons.Remove);
                this.sharedButtons.DisableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                return;
            }
               
            
            // The position decides which move is possible. With 5 items, index 0 enables Remove
            // and Down, index 4 enables Remove and Up, and index 2 enables all three.
            if (listView.SelectedIndices[0] == 0)
            {
                this.sharedButtons.EnableButtons(SharedButtons.Buttons.Remove |
                                                 SharedButtons.Buttons.Down);
                this.sharedButtons.DisableButtons(SharedButtons.Buttons.Up);
            }
            else if (listView.SelectedIndices[0] == listView.Items.Count - 1)
            {
                this.sharedButtons.EnableButtons(SharedButtons.Buttons.Remove |
                                                 SharedButtons.Buttons.Up);
                this.sharedButtons.DisableButtons(SharedButtons.Buttons.Down);
            }
            else
            {
                this.sharedButtons.EnableButtons(SharedButtons.Buttons.Remove | 
                                                 SharedButtons.Buttons.Up |
                                                 SharedButtons.Buttons.Down);
            }
        }

        /// <summary>
        /// Handles pages selection changes.
        /// </summary>
        /// <param name="sender">Ssender object.</param>
        /// <param name="e">Event arguments.</param>
        private void pathsTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disables buttons because tab pages are in different list views.
            this.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
        }

        /// <summary>
        /// Updates up, down buttons according to position of selected item in list view.
        /// </summary>
        /// <param name="selectedItemPos">Selected item in list view position.</param>
        public void UpdateButtonStates(SharedButtons.SelectedItemPos selectedItemPos)
        {
            // Only None changes the buttons. Any other position leaves them as they are.
            switch (selectedItemPos)
            {
                case SharedButtons.SelectedItemPos.None:
                    {
                        this.sharedButtons.DisableButtons(SharedButtons.Buttons.Remove |
                                                          SharedButtons.Buttons.Up |
                                                          SharedButtons.Buttons.Down);
                        break;
                    }
            }
        }

        /// <summary>
        /// It is called when form closed. Restores the current user and updates the main window if needed.
        /// </summary>
        /// <param name="sender">SenderForm object.</param>
        /// <param name="e">Event arguments.</param>
        private void PathsDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether by OK, Cancel or the window frame. The main window
            // refreshes its user only when Restore returns true.
            if (Users.CurrentUser.Restore(this))
            {
                Program.MainWnd.UpdateUser();
            }
        }       
	}
}
