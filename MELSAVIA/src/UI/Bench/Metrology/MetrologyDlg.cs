/*
 * Builds a tab editor from the configuration database. On load it opens one session, reads every
 * Component row ordered by ItemNr and turns the rows into live components. It pairs each component
 * with its row by name and gets none, one or several tab controls for it. A shared button panel
 * runs the dialog. Its unlock event unlocks every tab, its list buttons act on the selected tab,
 * and the tabs report their selection back through UpdateButtonStates. OK saves every tab in one
 * transaction of the session that loaded the rows; the session stays open until the form closes.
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

namespace MELSAVIA.UI.Bench.Metrology
{
    /// <summary>
    /// Metrology of the bench: a tab for every measuring device of the bench configuration (flow
    /// meters - one tab per calibration range -, scales, pressure, temperature and level meters,
    /// diverters, evaporation, and the density and buoyancy data), with its corrections and its
    /// calibration certificate. Locked until a metrologist unlocks it; OK saves every tab's
    /// component in one transaction and deletes the corrections removed.
    /// </summary>
    public class MetrologyDlg : Form, IParentOfListViewEx
    {
        /// <summary>
        /// Used only to log a failed save.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MetrologyDlg));

        private readonly SplitContainer splitContainer;
        private readonly TabControl tabControl;
        private readonly SharedButtons sharedButtons;
        /// <summary>
        /// Opened in the Load handler and kept open so the entities the tabs edit are saved in the
        /// same session that loaded them; closed in the FormClosing handler.
        /// </summary>
        private ISession session;

        public MetrologyDlg()
        {
            SuspendLayout();

            splitContainer = new SplitContainer();
            splitContainer.Dock = DockStyle.Fill;
            // Resizing the form grows or shrinks only the tab side; the button panel keeps its
            // width.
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

            Name = "MetrologyDlg";
            Text = Strings.Metrology;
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
            // Each list button acts only on the tab currently shown; CurrentTab drops the click
            // when no page is selected or its Tag is not a tab.
            sharedButtons.AddClicked += (s, e) => CurrentTab(t => t.AddOne());
            sharedButtons.RemoveClicked += (s, e) => CurrentTab(t => t.RemoveSelected());
            sharedButtons.UpClicked += (s, e) => CurrentTab(t => t.MoveUpSelected());
            sharedButtons.DownClicked += (s, e) => CurrentTab(t => t.MoveDownSelected());

            Load += MetrologyDlg_Load;
            FormClosing += MetrologyDlg_FormClosing;

            ResumeLayout(false);
        }

        private void MetrologyDlg_Load(object sender, EventArgs e)
        {
            // Set here rather than in the constructor, where the split container is not yet docked
            // to the form's size. With the 1000-pixel width, 1000 - 110 = 890 leaves 110 pixels
            // for the buttons. Math.Max keeps the value no lower than Panel1MinSize when the width
            // is too small for that.
            splitContainer.SplitterDistance = Math.Max(splitContainer.Panel1MinSize, splitContainer.Width - 110);
            // No row is selected at start, so Remove, Up and Down begin disabled.
            UpdateButtonStates(SharedButtons.SelectedItemPos.None);

            session = DB.CreateSession(DBKind.Config);
            IList<Component> entities = session.QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List();
            IList<IComponent> components = MelsaviaComponents.LoadComponentsFromDB(entities);

            foreach (IComponent component in components)
            {
                // The first row with the component's name is used. A component with no matching
                // row gets no tab, and duplicate names all pair with the first row.
                Component entity = entities.FirstOrDefault(x => x.Name == component.Name);
                if (entity == null)
                {
                    continue;
                }
                // Each tab control gets its own page titled with the component name, so the range
                // tabs of one flow meter share a title. The Tag is what the Tabs property and
                // CurrentTab look at.
                foreach (UserControl tab in CreateTabs(component, entity))
                {
                    TabPage page = new TabPage(component.Name);
                    tab.Dock = DockStyle.Fill;
                    page.Controls.Add(tab);
                    page.Tag = tab;
                    tabControl.TabPages.Add(page);
                }
            }
        }

        /// <summary>
        /// The tabs that show a component: none for a component that measures nothing.
        /// </summary>
        private static IEnumerable<UserControl> CreateTabs(IComponent component, Component entity)
        {
            // The tests run in order and the first match wins. An adjustable meter whose
            // configuration is both ICalibInfoCfg and IScaleCfg therefore gets the adjustable tab,
            // not the scale tab. A configuration that is ICalibRangesCfg gets range tabs whatever
            // the component is. The method is an iterator, so nothing is created until the Load
            // handler enumerates it.
            IComponentCfg cfg = component.Cfg;

            if (cfg is Rig.DataContainer.Density.ComponentCfg)
            {
                yield return new MetrologyDlgDensityTab { MeterEntity = entity, DensityCfg = (Rig.DataContainer.Density.ComponentCfg)cfg };
            }
            else if (cfg is Rig.DataContainer.Buoyancy.ComponentCfg)
            {
                yield return new MetrologyDlgBuoyancyTab { MeterEntity = entity, BuoyancyCfg = (Rig.DataContainer.Buoyancy.ComponentCfg)cfg };
            }
            else if (cfg is ICalibRangesCfg)
            {
                // One tab per calibration range in use (range 0: the meter without ranges); the
                // last one saves the certificates of all of them.
                ICalibRangesCfg rangesCfg = (ICalibRangesCfg)cfg;
                List<int> ranges = new List<int>();
                // Range indexes 0 through 5 are tested, six in all. The enabled ones are collected
                // first so the last of them is known before any tab is created. If none is
                // enabled, the component gets no tab.
                for (int rangeIx = 0; rangeIx <= 5; rangeIx++)
                {
                    if (rangesCfg.RangeEnabled(rangeIx))
                    {
                        ranges.Add(rangeIx);
                    }
                }
                foreach (int rangeIx in ranges)
                {
                    // The flag is true only for the highest enabled range. With ranges 0, 2 and 3
                    // enabled, three tabs are made and only range 3's gets true. Every range tab
                    // shares the same entity and configuration object.
                    yield return new MetrologyDlgFlowMeterTab(rangeIx, rangeIx == ranges[ranges.Count - 1])
                    {
                        MeterEntity = entity,
                        CalibInfoCfg = rangesCfg
                    };
                }
            }
            else if (cfg is Rig.Keithley.TempMeter.TempMeterCfg)
            {
                yield return new MetrologyDlgPlatinumResistanceTMeterTab { MeterEntity = entity, TempMeterCfg = (Rig.Keithley.TempMeter.TempMeterCfg)cfg };
            }
            else if (component is IAdjustableMeter && cfg is ICalibInfoCfg)
            {
                yield return new MetrologyDlgAdjustableScaleTab { MeterEntity = entity, CalibInfoCfg = (ICalibInfoCfg)cfg };
            }
            else if (cfg is IScaleCfg)
            {
                yield return new MetrologyDlgScaleTab { MeterEntity = entity, BalanceCfg = (IScaleCfg)cfg };
            }
            else if (component is IDiverter && cfg is ICalibInfoCfg)
            {
                yield return new MetrologyDlgDiverterTab { MeterEntity = entity, CalibInfoCfg = (ICalibInfoCfg)cfg };
            }
            else if (component is IEvaporation && cfg is ICalibInfoCfg)
            {
                yield return new MetrologyDlgEvaporationTab { MeterEntity = entity, CalibInfoCfg = (ICalibInfoCfg)cfg };
            }
            else if (component is ILevelMeter && cfg is ICalibInfoCfg)
            {
                yield return new MetrologyDlgLevelMeterTab { MeterEntity = entity, CalibInfoCfg = (ICalibInfoCfg)cfg };
            }
            else if (component is IPressureMeter && cfg is ICalibInfoCfg)
            {
                yield return new MetrologyDlgPressMeterTab { MeterEntity = entity, CalibInfoCfg = (ICalibInfoCfg)cfg };
            }
            else if (component is ITempMeter && cfg is ICalibInfoCfg)
            {
                yield return new MetrologyDlgTempMeterTab { MeterEntity = entity, CalibInfoCfg = (ICalibInfoCfg)cfg };
            }
        }

        /// <summary>
        /// Re-evaluated on every enumeration, in page order. Pages whose Tag is not an
        /// IMetrologyDlgTab are skipped, so such a page takes no part in unlock, OK or cancel.
        /// </summary>
        private IEnumerable<IMetrologyDlgTab> Tabs
        {
            get
            {
                foreach (TabPage page in tabControl.TabPages)
                {
                    if (page.Tag is IMetrologyDlgTab)
                    {
                        yield return (IMetrologyDlgTab)page.Tag;
                    }
                }
            }
        }

        private void CurrentTab(Action<IMetrologyDlgTab> action)
        {
            if (tabControl.SelectedTab != null && tabControl.SelectedTab.Tag is IMetrologyDlgTab)
            {
                action((IMetrologyDlgTab)tabControl.SelectedTab.Tag);
            }
        }

        private void Unlocked(object sender, EventArgs e)
        {
            foreach (IMetrologyDlgTab tab in Tabs)
            {
                tab.Unlock();
            }
        }

        /// <summary>
        /// While locked, OK closes the form without saving and without calling any tab's OK or
        /// cancel method.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (!sharedButtons.IsUnlocked)
            {
                Close();
                return;
            }

            // Every tab's OkBtnClicked runs before warnings are gathered. It has already run if
            // the user then declines the warnings or the save fails, and the dialog stays open in
            // both cases.
            foreach (IMetrologyDlgTab tab in Tabs)
            {
                tab.OkBtnClicked();
            }

            string warnings = string.Empty;
            // One dictionary is passed by ref to each tab in page order, so each tab sees what the
            // earlier tabs put in it.
            Dictionary<string, string> renameInfo = new Dictionary<string, string>();
            foreach (IMetrologyDlgTab tab in Tabs)
            {
                // Warnings are joined in tab order with no separator added here.
                warnings += tab.GetWarningsBeforeSaving(ref renameInfo);
            }
            // With no warnings the save goes ahead without a question. Otherwise any answer but
            // Yes returns with nothing saved.
            if (!string.IsNullOrEmpty(warnings)
                && MessageBox.Show(warnings + Environment.NewLine + Strings.Do_you_want_to_proceed, Strings.Warning,
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                // All tabs share one transaction. An exception before Commit leaves the using
                // block and disposes the uncommitted transaction, which rolls it back, so either
                // every tab is saved or none is.
                using (ITransaction transaction = session.BeginTransaction())
                {
                    foreach (IMetrologyDlgTab tab in Tabs)
                    {
                        // Each tab saves its own entity through the session; its removed
                        // corrections are deleted right after, before the next tab.
                        tab.SaveEntityToDB(session);
                        foreach (MeasurementCorrection correction in tab.ToBeRemoved)
                        {
                            // A correction whose Id is still 0 is skipped and not passed to
                            // Delete.
                            if (correction.Id != 0)
                            {
                                session.Delete(correction);
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                // The whole exception goes to the log, only its message to the user; the dialog
                // stays open with the same session.
                log.ErrorFormat("Saving metrology failed: {0}", ex);
                MessageBox.Show(ex.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // OK is set as the result only after a successful commit.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Every tab's CancelBtnClicked runs before the form closes. This method writes nothing
            // to the database.
            foreach (IMetrologyDlgTab tab in Tabs)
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
        /// The tabs report where the selected correction stands; Up and Down follow it.
        /// </summary>
        public void UpdateButtonStates(SharedButtons.SelectedItemPos selectedItemPos)
        {
            // A list with one row reports FirstAndLast, so only Remove is enabled. Any position
            // not listed, such as a row in the middle, enables all three. Add is never changed
            // here.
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

        private void MetrologyDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs however the form closes, including the title-bar close button, which calls
            // no tab's OK or cancel method; the session is closed in every case.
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
