/*
 * Builds a tab editor of the uncertainty data from the configuration database. On load it opens
 * one session kept for the form's lifetime and reads every Component row ordered by ItemNr. It
 * builds live components and pairs each with its row by name, and CreateTabs gives at most one tab
 * per component. The shared button panel sends unlock to every tab and list commands to the
 * selected tab, and the tabs report their selection back through UpdateButtonStates. OK lets the
 * tabs finish, asks about any warnings, then saves each tab's entity and deletes its removed rows
 * in one transaction; closing the form closes the session.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Config.Entities;
using NHibernate;
using MELSAVIA.Resources;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Shared;

namespace MELSAVIA.UI.Bench.Uncertainties
{
    /// <summary>
    /// Uncertainties of the bench's measurement: a tab for every device whose uncertainties are
    /// kept (scales, pressure meters, the density data), with its uncertainty rows. Locked until a
    /// metrologist unlocks it; OK saves every tab's component in one transaction and deletes the
    /// rows removed.
    /// </summary>
    public class UncertaintiesDlg : Form, IParentOfListViewEx
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(UncertaintiesDlg));

        private readonly SplitContainer splitContainer;
        private readonly TabControl tabControl;
        private readonly SharedButtons sharedButtons;
        /// <summary>
        /// Opened on load and closed in the FormClosing handler; the entities the tabs edit are
        /// saved through this same session.
        /// </summary>
        private ISession session;

        public UncertaintiesDlg()
        {
            SuspendLayout();

            splitContainer = new SplitContainer();
            splitContainer.Dock = DockStyle.Fill;
            // Only the tab side grows or shrinks when the form is resized.
            splitContainer.FixedPanel = FixedPanel.Panel2;
            splitContainer.Name = "splitContainer";

            tabControl = new TabControl();
            tabControl.Dock = DockStyle.Fill;
            tabControl.Name = "tabControl";
            tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;

            sharedButtons = new SharedButtons();
            sharedButtons.Dock = DockStyle.Fill;
            sharedButtons.Name = "sharedButtons";

            splitContainer.Panel1.Controls.Add(tabControl);
            splitContainer.Panel2.Controls.Add(sharedButtons);
            Controls.Add(splitContainer);

            Name = "UncertaintiesDlg";
            Text = Strings.Uncertainty;
            ClientSize = new Size(1000, 650);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;

            sharedButtons.ParentForm = this;
            sharedButtons.RequiredGroupMembership = new GID[] { GID.METROLOGIST, GID.CALIBRATION_SPECIALIST, GID.ADMINISTRATOR };
            sharedButtons.OptionalButtons = SharedButtons.Buttons.Add | SharedButtons.Buttons.Remove |
                                            SharedButtons.Buttons.Up | SharedButtons.Buttons.Down;
            sharedButtons.Unlocked += Unlocked;
            sharedButtons.OKClicked += okButton_Click;
            sharedButtons.CancelClicked += cancelButton_Click;
            // A list button click reaches only the tab shown, and is dropped if the selected
            // page's Tag is no uncertainty tab.
            sharedButtons.AddClicked += (s, e) => CurrentTab(t => t.AddOne());
            sharedButtons.RemoveClicked += (s, e) => CurrentTab(t => t.RemoveSelected());
            sharedButtons.UpClicked += (s, e) => CurrentTab(t => t.MoveUpSelected());
            sharedButtons.DownClicked += (s, e) => CurrentTab(t => t.MoveDownSelected());

            Load += UncertaintiesDlg_Load;
            FormClosing += UncertaintiesDlg_FormClosing;

            ResumeLayout(false);
        }

        private void UncertaintiesDlg_Load(object sender, EventArgs e)
        {
            // Set on load, when the container has the form's width: 1000 - 110 = 890 for the tabs.
            // Math.Max keeps the value no lower than Panel1MinSize when the width is too small.
            splitContainer.SplitterDistance = Math.Max(splitContainer.Panel1MinSize, splitContainer.Width - 110);
            UpdateButtonStates(SharedButtons.SelectedItemPos.None);

            session = DB.CreateSession(DBKind.Config);
            IList<Component> entities = session.QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List();
            IList<IComponent> components = MelsaviaComponents.LoadComponentsFromDB(entities);

            foreach (IComponent component in components)
            {
                // The first row with the component's name is used; a component whose name matches
                // no row is skipped.
                Component entity = entities.FirstOrDefault(x => x.Name == component.Name);
                if (entity == null)
                {
                    continue;
                }
                foreach (UserControl tab in CreateTabs(component, entity))
                {
                    TabPage page = new TabPage(component.Name);
                    tab.Dock = DockStyle.Fill;
                    page.Controls.Add(tab);
                    // The Tag lets the Tabs property and CurrentTab find the tab control of a
                    // page.
                    page.Tag = tab;
                    tabControl.TabPages.Add(page);
                }
            }
        }

        /// <summary>
        /// The tabs that show a component: none for a component without uncertainties.
        /// </summary>
        private static IEnumerable<UserControl> CreateTabs(IComponent component, Component entity)
        {
            // The first matching test wins and each component gets at most one tab. A pressure
            // meter whose configuration is IScaleCfg therefore gets the scale tab. Any other
            // component gets none.
            IComponentCfg cfg = component.Cfg;

            if (cfg is Rig.DataContainer.Density.ComponentCfg)
            {
                yield return new UncertntDlgDensityTab { MeterEntity = entity, DensityCfg = (Rig.DataContainer.Density.ComponentCfg)cfg };
            }
            else if (cfg is IScaleCfg)
            {
                yield return new UncertntDlgScaleTab { MeterEntity = entity, ScaleCfg = (IScaleCfg)cfg };
            }
            else if (component is IPressureMeter)
            {
                // Unlike the other two, this test is on the component, not its configuration, and
                // the tab gets only the entity.
                yield return new UncertntDlgPressMeterTab { MeterEntity = entity };
            }
        }

        /// <summary>
        /// Re-evaluated on every enumeration in page order; only pages whose Tag implements
        /// IUncetaintiesDlgTab take part in unlock, OK and cancel.
        /// </summary>
        private IEnumerable<IUncetaintiesDlgTab> Tabs
        {
            get
            {
                foreach (TabPage page in tabControl.TabPages)
                {
                    if (page.Tag is IUncetaintiesDlgTab)
                    {
                        yield return (IUncetaintiesDlgTab)page.Tag;
                    }
                }
            }
        }

        private void CurrentTab(Action<IUncetaintiesDlgTab> action)
        {
            if (tabControl.SelectedTab != null && tabControl.SelectedTab.Tag is IUncetaintiesDlgTab)
            {
                action((IUncetaintiesDlgTab)tabControl.SelectedTab.Tag);
            }
        }

        private void Unlocked(object sender, EventArgs e)
        {
            foreach (IUncetaintiesDlgTab tab in Tabs)
            {
                tab.Unlock();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // While locked, OK only closes: nothing is saved and no tab's OK or cancel method
            // runs.
            if (!sharedButtons.IsUnlocked)
            {
                Close();
                return;
            }

            // These calls have run even if the user then declines the warnings or the save fails;
            // the dialog stays open then.
            foreach (IUncetaintiesDlgTab tab in Tabs)
            {
                tab.OkBtnClicked();
            }

            string warnings = string.Empty;
            // A single dictionary goes by ref through every tab in page order.
            Dictionary<string, string> renameInfo = new Dictionary<string, string>();
            foreach (IUncetaintiesDlgTab tab in Tabs)
            {
                warnings += tab.GetWarningsBeforeSaving(ref renameInfo);
            }
            // No warnings means no question. Otherwise anything but Yes returns with nothing
            // saved.
            if (!string.IsNullOrEmpty(warnings)
                && MessageBox.Show(warnings + Environment.NewLine + Strings.Do_you_want_to_proceed, Strings.Warning,
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                // One transaction for every tab. An exception before Commit disposes it
                // uncommitted, which rolls back all tabs.
                using (ITransaction transaction = session.BeginTransaction())
                {
                    foreach (IUncetaintiesDlgTab tab in Tabs)
                    {
                        // Only each tab's MeterEntity and its ToBeRemoved list reach the database
                        // here, so a tab's edits must be held in that entity by now.
                        session.SaveOrUpdate(tab.MeterEntity);
                        foreach (Uncertainty uncertainty in tab.ToBeRemoved)
                        {
                            // Rows with Id 0 are not passed to Delete.
                            if (uncertainty.Id != 0)
                            {
                                session.Delete(uncertainty);
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                // The full exception is logged and its message shown; the dialog stays open with
                // its session.
                log.ErrorFormat("Saving uncertainties failed: {0}", ex);
                MessageBox.Show(ex.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The OK result is set only after the commit succeeds.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Each tab is told of the cancel before the form closes; nothing is written to the
            // database here.
            foreach (IUncetaintiesDlgTab tab in Tabs)
            {
                tab.CancelBtnClicked();
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The lists are on different tabs: nothing is selected on the new one yet.
            UpdateButtonStates(SharedButtons.SelectedItemPos.None);
        }

        /// <summary>
        /// The tabs report where the selected row stands; Up and Down follow it.
        /// </summary>
        public void UpdateButtonStates(SharedButtons.SelectedItemPos selectedItemPos)
        {
            // The position maps to Remove, Up and Down. None disables all three, First has no Up,
            // Last has no Down, FirstAndLast keeps only Remove, and any other value enables all
            // three. Add is left as it is.
            switch (selectedItemPos)
            {
                case SharedButtons.SelectedItemPos.None:
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Remove | SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                    break;
                case SharedButtons.SelectedItemPos.First:
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove | SharedButtons.Buttons.Down);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up);
                    break;
                case SharedButtons.SelectedItemPos.Last:
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove | SharedButtons.Buttons.Up);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Down);
                    break;
                case SharedButtons.SelectedItemPos.FirstAndLast:
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                    break;
                default:
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove | SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                    break;
            }
        }

        private void UncertaintiesDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every way of closing, including the title-bar button, which reaches no
            // tab's OK or cancel method; the session is closed each time.
            if (session != null && session.IsOpen)
            {
                session.Close();
            }
            if (Users.CurrentUser.Restore(this))
            {
                Program.MainWnd.UpdateUser();
            }
        }
    }
}
