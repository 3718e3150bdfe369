/*
 * Loads heat-meter paths from the NHibernate session in ItemNr order and shows each as one row: a
 * name, four temperature bounds and eight thermometer names. Cells are edited through hidden
 * editor controls, one per column, which are handed to the base class's StartEditing. DrawOne
 * builds rows and UpdateOne reads them back. Both index SubItems by the Column enum, so the
 * columns, the editors array and the row layout all share that order. Initialize must run first,
 * because it sets parent, the columns and the editors that every other member uses. OkBtnClicked
 * commits the rows into the entities, queues deletes and saves in the session, then stores the
 * column widths.
 */
using Common;
using Common.Forms;
using Config.Entities;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.UI.Bench.Paths
{
    /// <summary>
    /// Editable table of heat-meter paths: four temperature bounds followed by eight thermometer
    /// selections, all fixed columns.
    /// </summary>
    public class PathsHeatMetersCtrl : MELSAVIA.UI.Shared.BaseWithListViewEx<HeatMetersPath>, MELSAVIA.UI.Shared.ITabWithListViewEx
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(PathsHeatMetersCtrl));

        /// <summary>
        /// Member order is the column and SubItems index. FixedColumnsCount comes last, so its
        /// value, 13, is the number of real columns.
        /// </summary>
        enum Column
        {
            Name,
            TWarmFrom,
            TWarmTo,
            TColdFrom,
            TColdTo,
            TMRefW1,
            TMRefW2,
            TMRefC1,
            TMRefC2,
            TMWrkW1,
            TMWrkW2,
            TMWrkC1,
            TMWrkC2,
            FixedColumnsCount
        };
        /// <summary>
        /// This table has no dynamic columns, so this one count sizes both the column set and the
        /// editors array.
        /// </summary>
        readonly int fixedColumnsCount = (int)Column.FixedColumnsCount;

        /// <summary>
        /// Set by Initialize. Session, components, Dpi, Controls and the button states are all
        /// reached through it, so no handler may run before Initialize.
        /// </summary>
        private PathsDlg parent; // da ima čez tega od PathsDlg direkten dostop do MelsaviaComponents
        private Control parentControl;
        /// <summary>
        /// Indexed by column number: editors[c] edits SubItems[c].
        /// </summary>
        private Control[] editors;

        /// <summary>
        /// FixedRowsCount is left at its base value, unlike the feeding table.
        /// </summary>
        public PathsHeatMetersCtrl() { }

        /// <summary>
        /// Items must be loaded and columns and editors built before RedrawAll, so that every drawn
        /// row has exactly one SubItem per column.
        /// </summary>
        public void Initialize(PathsDlg parent, Control parentControl)
        {
            this.parent = parent;
            this.parentControl = parentControl;
            // Ascending ItemNr keeps row order stable between loads. AddOne gives each new entity
            // ItemNr equal to the current count.
            MyItems = parent.Session.QueryOver<HeatMetersPath>().OrderBy(x => x.ItemNr).Asc.List();

            SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            SubItemRightClicked += new SubItemEventHandler(listViewEx_SubItemRightClicked);
            SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);

            // Column titles follow the Column order; a saved width is used where one was stored.
            string[] titles = { MELSAVIA.Resources.Strings.Name,
                MELSAVIA.Resources.Strings.T_warm_from, MELSAVIA.Resources.Strings.T_warm_to,
                MELSAVIA.Resources.Strings.T_cold_from, MELSAVIA.Resources.Strings.T_cold_to,
                MELSAVIA.Resources.Strings.T_ref_warm + " 1", MELSAVIA.Resources.Strings.T_ref_warm + " 2",
                MELSAVIA.Resources.Strings.T_ref_cold + " 1", MELSAVIA.Resources.Strings.T_ref_cold + " 2",
                MELSAVIA.Resources.Strings.T_work_warm + " 1", MELSAVIA.Resources.Strings.T_work_warm + " 2",
                MELSAVIA.Resources.Strings.T_work_cold + " 1", MELSAVIA.Resources.Strings.T_work_cold + " 2" };
            LocalSettings ls = Program.LocalSettings;
            // The stored width for column i is used only when the saved count is greater than i.
            // Otherwise the default is 60 times parent.Dpi divided by Constants.Dpi100pct, so it
            // grows in proportion with the display DPI.
            for (int i = 0; i < fixedColumnsCount; i++)
            {
                Columns.Add(titles[i], ls.HeatMetersColumnCount > i ? ls.HeatMetersColumnWidths[i] : 60 * parent.Dpi / Constants.Dpi100pct);
            }

            // Thermometers are collected in component order, and every combo lists them in that
            // same order.
            IList<ITempMeter> tms = new List<ITempMeter>();
            foreach (IComponent c in parent.MelsaviaComponents)
            {
                if (c is ITempMeter)
                {
                    tms.Add(c as ITempMeter);
                }
            }

            // Columns before TMRefW1 use text boxes, and the rest use combos listing the
            // thermometer names with "---" for none.
            editors = new Control[fixedColumnsCount];
            // Name and the four temperature columns, indexes 0 to 4, get text boxes.
            for (int i = 0; i < (int)Column.TMRefW1; i++)
            {
                editors[i] = new TextBox();
                editors[i].Visible = false;
                parent.Controls.Add(editors[i]);
            }
            // Each thermometer column gets its own ComboBox instance, with "---" first and the
            // thermometer names after it.
            for (int i = (int)Column.TMRefW1; i < editors.Length; i++)
            {
                editors[i] = new ComboBox();
                (editors[i] as ComboBox).Items.Add("---");
                foreach (ITempMeter tm in tms)
                {
                    (editors[i] as ComboBox).Items.Add(tm.Name);
                }
                // Editors stay hidden and belong to the dialog, not to the list view. StartEditing
                // shows and places them over a cell.
                editors[i].Visible = false;
                parent.Controls.Add(editors[i]);
            }

            RedrawAll();
        }

        /// <summary>
        /// A click edits a cell only while the table is Unlocked and the column has an editor.
        /// </summary>
        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (!Unlocked) return;

            if (e.SubItem >= editors.Length) return;

            // Every column is below fixedColumnsCount, so this blocks editing of any row whose
            // ItemNr is below FixedRowsCount.
            if (e.Item.Tag is IHasItemNr &&
                (e.Item.Tag as IHasItemNr).ItemNr < FixedRowsCount &&
                e.SubItem < fixedColumnsCount)
            {
                return;
            }

            // The editor is chosen by column index, so a thermometer column always opens its own
            // combo.
            StartEditing(editors[e.SubItem], e.Item, e.SubItem);
        }

        /// <summary>
        /// After confirmation, the clicked cell's text and colour are copied into the same column
        /// of every later row. The copied text is set directly, so SubItemEndEditing does not check
        /// it.
        /// </summary>
        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (!Unlocked || e.SubItem >= editors.Length) return;

            if (DialogResult.Yes == MessageBox.Show(MELSAVIA.Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                MELSAVIA.Resources.Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                int col = e.SubItem;
                string s = null;
                Color backClr = Color.White;

                foreach (ListViewItem lvi in this.Items)
                {
                    // The SubItems count check skips rows too short to have this column.
                    if (s != null && lvi.SubItems.Count > col)
                    {
                        lvi.SubItems[col].Text = s;
                        lvi.SubItems[col].BackColor = backClr;
                    }
                    else if (lvi == e.Item)
                    {
                        // s is captured only at the clicked row, so rows above it are left
                        // unchanged.
                        s = lvi.SubItems[col].Text;
                        backClr = lvi.SubItems[col].BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Only the four temperature columns are checked. Name and thermometer edits are accepted
        /// as entered.
        /// </summary>
        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            switch (e.SubItem)
            {
                case (int)Column.TWarmFrom:
                case (int)Column.TWarmTo:
                case (int)Column.TColdFrom:
                case (int)Column.TColdTo:
                    {
                        try
                        {
                            // The value is parsed only to validate it. A parse exception restores
                            // the previous text and cancels the edit.
                            Utils.ParseUFloat(e.DisplayText);
                        }
                        catch
                        {
                            // The cell's current text is put back, and Cancel tells the list view
                            // to drop the edit.
                            e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                            e.Cancel = true;
                        }
                        break;
                    }
            }
        }

        public override void DrawOne(object myItem)
        {
            HeatMetersPath hmp = (HeatMetersPath)myItem;
            // The rig wrapper turns the stored thermometer names into component references, so
            // DrawOne shows Cfg.Name from those components.
            MELSAVIA.Rig.HeatMetersPath hmp_rig = new MELSAVIA.Rig.HeatMetersPath(hmp, parent.MelsaviaComponents);
            ListViewItem lvItem = new ListViewItem(hmp.Name);
            lvItem.SubItems.Add(hmp_rig.TempWarmFrom.ToString());
            lvItem.SubItems.Add(hmp_rig.TempWarmTo.ToString());
            lvItem.SubItems.Add(hmp_rig.TempColdFrom.ToString());
            lvItem.SubItems.Add(hmp_rig.TempColdTo.ToString());
            // An unassigned thermometer shows "---", which UpdateOne stores back as null.
            lvItem.SubItems.Add((hmp_rig.TMeterRefWarm1 != null ? hmp_rig.TMeterRefWarm1.Cfg.Name : "---"));
            lvItem.SubItems.Add((hmp_rig.TMeterRefWarm2 != null ? hmp_rig.TMeterRefWarm2.Cfg.Name : "---"));
            lvItem.SubItems.Add((hmp_rig.TMeterRefCold1 != null ? hmp_rig.TMeterRefCold1.Cfg.Name : "---"));
            lvItem.SubItems.Add((hmp_rig.TMeterRefCold2 != null ? hmp_rig.TMeterRefCold2.Cfg.Name : "---"));
            lvItem.SubItems.Add((hmp_rig.TMeterWorkWarm1 != null ? hmp_rig.TMeterWorkWarm1.Cfg.Name : "---"));
            lvItem.SubItems.Add((hmp_rig.TMeterWorkWarm2 != null ? hmp_rig.TMeterWorkWarm2.Cfg.Name : "---"));
            lvItem.SubItems.Add((hmp_rig.TMeterWorkCold1 != null ? hmp_rig.TMeterWorkCold1.Cfg.Name : "---"));
            lvItem.SubItems.Add((hmp_rig.TMeterWorkCold2 != null ? hmp_rig.TMeterWorkCold2.Cfg.Name : "---"));
            // Tag keeps the entity. The click handler uses it to test ItemNr against
            // FixedRowsCount.
            lvItem.Tag = hmp;
            Items.Add(lvItem);
        }

        /// <summary>
        /// Values are read back by Column index, which mirrors the order DrawOne added them in.
        /// </summary>
        public override void UpdateOne(ListViewItem lvi, object myItem)
        {
            HeatMetersPath hmp = (HeatMetersPath)myItem;
            // The name is taken as shown, with no duplicate check against other rows.
            hmp.Name = lvi.Text;
            // ParseUFloat is not guarded here. An invalid temperature that got past
            // SubItemEndEditing would throw while saving.
            hmp.TempWarmFrom = Utils.ParseUFloat(lvi.SubItems[(int)Column.TWarmFrom].Text);
            hmp.TempWarmTo = Utils.ParseUFloat(lvi.SubItems[(int)Column.TWarmTo].Text);
            hmp.TempColdFrom = Utils.ParseUFloat(lvi.SubItems[(int)Column.TColdFrom].Text);
            hmp.TempColdTo = Utils.ParseUFloat(lvi.SubItems[(int)Column.TColdTo].Text);
            // The name is stored as text. It is resolved to a thermometer in the rig
            // HeatMetersPath.
            hmp.TMeterRefWarm1 = (lvi.SubItems[(int)Column.TMRefW1].Text == "---" ? null : lvi.SubItems[(int)Column.TMRefW1].Text);
            hmp.TMeterRefWarm2 = (lvi.SubItems[(int)Column.TMRefW2].Text == "---" ? null : lvi.SubItems[(int)Column.TMRefW2].Text);
            hmp.TMeterRefCold1 = (lvi.SubItems[(int)Column.TMRefC1].Text == "---" ? null : lvi.SubItems[(int)Column.TMRefC1].Text);
            hmp.TMeterRefCold2 = (lvi.SubItems[(int)Column.TMRefC2].Text == "---" ? null : lvi.SubItems[(int)Column.TMRefC2].Text);
            hmp.TMeterWorkWarm1 = (lvi.SubItems[(int)Column.TMWrkW1].Text == "---" ? null : lvi.SubItems[(int)Column.TMWrkW1].Text);
            hmp.TMeterWorkWarm2 = (lvi.SubItems[(int)Column.TMWrkW2].Text == "---" ? null : lvi.SubItems[(int)Column.TMWrkW2].Text);
            hmp.TMeterWorkCold1 = (lvi.SubItems[(int)Column.TMWrkC1].Text == "---" ? null : lvi.SubItems[(int)Column.TMWrkC1].Text);
            hmp.TMeterWorkCold2 = (lvi.SubItems[(int)Column.TMWrkC2].Text == "---" ? null : lvi.SubItems[(int)Column.TMWrkC2].Text);
        }

        /// <summary>
        /// Builds a default-named path and passes it to the base AddOne overload.
        /// </summary>
        public void AddOne()
        {
            string heatMetersPathName;

            int i = 1;
            while (true)
            {
                // The new path gets the smallest free suffix starting at 1, so if 1 and 2 are
                // taken, 3 is used. Unlike the feeding table, there is no reserved first row.
                heatMetersPathName = MELSAVIA.Resources.Strings.New_heat_meters_path_name + i.ToString();
                bool match = true;
                foreach (HeatMetersPath p in MyItems)
                {
                    // Names are compared with ordinal, case-sensitive Equals.
                    if (p.Name.Equals(heatMetersPathName)) match = false;
                }
                if (match) break;
                i++;
            }
            // ItemNr is the current count, for example 3 when three paths exist, so the new path
            // comes after the loaded ones in ItemNr order.
            HeatMetersPath hmp = new HeatMetersPath(heatMetersPathName, MyItems.Count);

            AddOne(hmp);
        }

        /// <summary>
        /// Once the base removes a selection, the buttons are reset as if nothing were selected.
        /// </summary>
        public void RemoveSelected()
        {
            if (base.RemoveSelected())
            {
                if (parent != null) parent.UpdateButtonStates(MELSAVIA.UI.Shared.SharedButtons.SelectedItemPos.None);
            }
        }
        #region ITabWithListViewEx Members

        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            // This commits the table edits. No warnings are produced, so the rename map is left
            // untouched.
            base.OkBtnClicked(); // da se Name preišparka

            // This tab never reports a warning, so the caller can always go on saving.
            return String.Empty;
        }

        /// <summary>
        /// to je posledica kliknjenega OK-a, ja so torej tašningss updated, a še ni committed. 
        ///  a pomankljivost je, če se še inače neče saveat
        /// </summary>
        /// <param name="renameInfo"></param>
        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
        }

        /// <summary>
        /// The rows are committed into the entities first. The removed paths are then queued for
        /// deletion, and every remaining path is queued for SaveOrUpdate. Nothing is flushed here.
        /// </summary>
        public void OkBtnClicked()
        {
            base.OkBtnClicked();
            foreach (var oneItem in ToBeRemovedItems)
            {
                parent.Session.Delete(oneItem);
            }
            foreach (var oneItem in MyItems)
            {
                parent.Session.SaveOrUpdate(oneItem);
            }

            // Column widths are stored after the entities are queued, whether or not the session
            // is later committed.
            SaveUISettings();
        }
        #endregion
        private void SaveUISettings()
        {
            LocalSettings ls = Program.LocalSettings;

            bool saveLocalSettings = false;

            // Widths are written only when the column count or any width differs from the stored
            // ones.
            if (Columns.Count != ls.HeatMetersColumnCount)
            {
                saveLocalSettings = true;
            }
            else
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    // Here Columns.Count equals the stored count, so indexes 0 to Count-1 are read
                    // from the stored widths.
                    if (Columns[i].Width != ls.HeatMetersColumnWidths[i])
                    {
                        saveLocalSettings = true;
                        break;
                    }
                }
            }

            if (saveLocalSettings)
            {
                // The stored widths are replaced with a new array. HeatMetersColumnCount is not
                // assigned here.
                ls.HeatMetersColumnWidths = new int[Columns.Count];
                for (int i = 0; i < Columns.Count; i++)
                {
                    ls.HeatMetersColumnWidths[i] = Columns[i].Width;
                }
                ls.Save();
            }
        }
    }
}
