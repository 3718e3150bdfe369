/*
 * Shows and edits one buoyancy value of a meter component as a tab of the metrology dialog. Load
 * fills a text box from BuoyancyCfg, and the box stays disabled until Unlock. OkBtnClicked parses
 * the text back into BuoyancyCfg and GlobalData and rebuilds the component's Parameters from that
 * configuration. SaveEntityToDB then hands the component to an NHibernate session.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using MELSAVIA.UI.Shared;
using log4net;
using NHibernate;
using Config;

namespace MELSAVIA.UI.Bench.Metrology {
    public partial class MetrologyDlgBuoyancyTab : UserControl, IMetrologyDlgTab, ITabWithListViewEx {
        private static readonly ILog log = LogManager.GetLogger(typeof(MetrologyDlgBuoyancyTab));

        #region Properties

        public Config.Entities.Component MeterEntity { get; set; }

        /// <summary>
        /// Must be set before the control loads with a MeterEntity, because RefreshAll reads its
        /// Buoyancy directly; OkBtnClicked does nothing when it is null.
        /// </summary>
        public MELSAVIA.Rig.DataContainer.Buoyancy.ComponentCfg BuoyancyCfg;
        /// <summary>
        /// Set on load from ParentForm; it is null when the hosting form is not a MetrologyDlg.
        /// </summary>
        MetrologyDlg parent;

        public IList<Config.Entities.MeasurementCorrection> ToBeRemoved { get; set; }

        #endregion

        #region Constructor

        public MetrologyDlgBuoyancyTab() {
            InitializeComponent();
            this.ToBeRemoved = new List<Config.Entities.MeasurementCorrection>();
            valuesModified = false;
        }

        #endregion

        #region Form load

        private void MetrologyDlgBuoyancyTab_Load(object sender, EventArgs e) {
            // Without a component, the designer label and an empty box stay as they are.
            if(this.MeterEntity == null) return;

            parent = this.ParentForm as MetrologyDlg;

            this.buoyancyLabel.Text = "Buoyancy";

            RefreshAll();
        }

        #endregion

        #region Refresh contents

        private void RefreshAll() {
            // Setting Text raises TextChanged, so valuesModified becomes true here whenever the
            // text differs from before, for example from the empty initial box to "1.2".
            this.buoyancyTextBox.Text = BuoyancyCfg.Buoyancy.ToString();
        }

        #endregion

        #region Enable/disable controls

        public void Unlock() {
            // The designer creates the box disabled, so the value is read-only until the dialog
            // calls this.
            this.buoyancyTextBox.Enabled = true;
        }

        #endregion

        #region Slots

        public void OkBtnClicked() {
            if(BuoyancyCfg != null) {                
                try {
                    if(this.valuesModified) {
                        // Chained assignment: the parsed value goes into BuoyancyCfg.Buoyancy and
                        // the same value into GlobalData.Buoyancy. If parsing throws, neither is
                        // changed.
                        GlobalData.Buoyancy = BuoyancyCfg.Buoyancy = Utils.ParseUDouble(this.buoyancyTextBox.Text);
                    }
                    var newEntity = BuoyancyCfg.CreateDbEntity();
                    // Only Parameters is taken from the new entity; MeterEntity stays the object
                    // that SaveEntityToDB later passes to the session.
                    this.MeterEntity.Parameters = newEntity.Parameters;
                }
                catch {
                    // Any exception from parsing or building the entity ends here; the method then
                    // returns normally and MeterEntity keeps its previous Parameters.
                    MessageBox.Show(Resources.Strings.Invalid_buoyancy_parameter_Correct_pls, Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        public void CancelBtnClicked() {
            // nothing todo
        }

        /// <summary>
        /// The list-editing members of the tab interfaces have nothing to act on in this tab.
        /// </summary>
        public void AddOne() {
        }

        public void RemoveSelected() {
        }

        public void MoveUpSelected() {
        }

        public void MoveDownSelected() {
        }

        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo) {
            // An empty string reports no warnings before saving.
            return string.Empty;
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo) {
        }
        #endregion

        #region Interested events

        private bool valuesModified = false;
        private void buoyancyTextBox_TextChanged(object sender, EventArgs e) {
            valuesModified = true;
        }
        #endregion

        #region Save to DB
        public void SaveEntityToDB(ISession session) {
            // Saves the Parameters that OkBtnClicked copied onto the component, so that call has
            // to come first for edits to be stored.
            session.SaveOrUpdate(this.MeterEntity);
        }
        #endregion
    }
}
