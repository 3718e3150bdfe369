/*
 * Shows feeding paths in an editable list view grid and writes the edits back. Each row is a
 * FeedingPath loaded from the owning PathsDlg's NHibernate session, and the columns are six fixed
 * fields followed by one column per feeding regulating valve and one per Feeding-category valve.
 * Initialize must run first: it loads the rows, builds the columns with stored or DPI-scaled
 * widths, creates one hidden editor control per column and hooks the click, right-click and
 * end-edit handlers. Edits live only as grid text until UpdateOne copies a row back into its
 * entity, converting flows from the display unit and joining valve states into semicolon lists. On
 * OK, GetWarningsBeforeSaving reports and maps removed or renamed path names, UpdateRelatedItems
 * repoints the tests that use them, and OkBtnClicked deletes, saves and stores the column widths.
 */
using Common;
using Common.Forms;
using Config.Entities;
using log4net;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;


namespace MELSAVIA.UI.Bench.Paths
{
    public class PathsFeedingCtrl : MELSAVIA.UI.Shared.BaseWithListViewEx<FeedingPath>, MELSAVIA.UI.Shared.ITabWithListViewEx
    {
        
        private static readonly ILog log = LogManager.GetLogger(typeof(PathsFeedingCtrl));

        /// <summary>
        /// Declaration order gives the column indexes Name=0 through Pump=5, so FixedColumnsCount
        /// is both the number of fixed columns and the index of the first regulating valve column.
        /// </summary>
        enum Column
        {
            Name,
            Qfrom,
            Qto,
            FlowUnit,
            Selector,
            Pump,
            FixedColumnsCount
        };
        readonly int fixedColumnsCount = (int)Column.FixedColumnsCount;

        /// <summary>
        /// Grid layout by index: columns 0..5 are fixed, the next regvCount columns are regulating
        /// valve positions, and the remaining valvesCount columns are open/close states of
        /// Feeding-category valves.
        /// </summary>
        private int regvCount = 0;
        private int valvesCount = 0;

        private PathsDlg parent; // da ima čez tega od PathsDlg direkten dostop do MelsaviaComponents
        private Control parentControl;
        private Control[] editors;

        public PathsFeedingCtrl()
        {
            // Rows whose ItemNr is below this count keep their fixed columns read-only in the
            // click handler, and AddOne creates the first such row as the "none" entry.
            FixedRowsCount = 1;
        }

        public void Initialize(PathsDlg parent, Control parentControl)
        {
            this.parent = parent;
            this.parentControl = parentControl;

            // Rows are ordered by ItemNr, so the read-only first row with ItemNr 0 is drawn at the
            // top.
            MyItems = parent.Session.QueryOver<FeedingPath>().OrderBy(x => x.ItemNr).Asc.List();
            foreach (FeedingPath fp in MyItems)
            {
                // OriName keeps the name as loaded, so GetWarningsBeforeSaving can detect a rename
                // or a removal by comparing it with the current Name.
                fp.OriName = fp.Name;

                // Every loaded path is shown in the current process flow unit, replacing the unit
                // it held; DrawOne and UpdateOne convert Qfrom and Qto between this unit and the
                // stored value.
                fp.FlowUnit = ProcessData.FlowUnit;
            }

            SubItemClicked += listViewEx_SubItemClicked;
            SubItemRightClicked += listViewEx_SubItemRightClicked;
            SubItemEndEditing += listViewEx_SubItemEndEditing;

            LocalSettings ls = Program.LocalSettings;

            // Each width comes from local settings when the stored column count reaches this
            // index, otherwise from a default scaled by DPI; for example, when parent.Dpi is twice
            // Constants.Dpi100pct, the Name column defaults to 120.
            Columns.Add(Strings.Name, (ls.FeedingColumnCount > (int)Column.Name) ? ls.FeedingColumnWidths[(int)Column.Name] : 60 * parent.Dpi / Constants.Dpi100pct); ;
            Columns.Add(Strings.Q_from, (ls.FeedingColumnCount > (int)Column.Qfrom) ? ls.FeedingColumnWidths[(int)Column.Qfrom] : 80 * parent.Dpi / Constants.Dpi100pct); ;
            Columns.Add(Strings.Q_to, (ls.FeedingColumnCount > (int)Column.Qto) ? ls.FeedingColumnWidths[(int)Column.Qto] : 80 * parent.Dpi / Constants.Dpi100pct); ;
            Columns.Add("Unit", (ls.FeedingColumnCount > (int)Column.FlowUnit) ? ls.FeedingColumnWidths[(int)Column.FlowUnit] : 50 * parent.Dpi / Constants.Dpi100pct); ;
            Columns.Add("Selector", (ls.FeedingColumnCount > (int)Column.Selector) ? ls.FeedingColumnWidths[(int)Column.Selector] : 60 * parent.Dpi / Constants.Dpi100pct); ;
            Columns.Add(Strings.Pump, (ls.FeedingColumnCount > (int)Column.Pump) ? ls.FeedingColumnWidths[(int)Column.Pump] : 60 * parent.Dpi / Constants.Dpi100pct); ;
            int i = (int)Column.FixedColumnsCount; // 6 if above 
            foreach (IRegValve rv in parent.FeedingRegValves)
            {
                Columns.Add(String.Format("{0} [%]", rv.Name), (ls.FeedingColumnCount > i) ? ls.FeedingColumnWidths[i] : 50 * parent.Dpi / Constants.Dpi100pct); ;
                i++;
            }
            // This count must match the number of regulating valve columns just added, because
            // DrawOne and UpdateOne use it to find where the valve columns start.
            regvCount = parent.FeedingRegValves.Count;
            foreach (IValve v in parent.Valves)
            {
                if (v.Category == Rig.ValveCategory.Feeding)
                {
                    Columns.Add(v.Name, (ls.FeedingColumnCount > i) ? ls.FeedingColumnWidths[i] : 50 * parent.Dpi / Constants.Dpi100pct);
                    i++;
                }
            }
            // Only valves whose category is Feeding got a column; for example, 2 regulating valves
            // and 3 feeding valves leave i at 11, giving 11 - 6 - 2 = 3.
            valvesCount = i - fixedColumnsCount - regvCount;

            ComboBox cmbFlowUnits = new ComboBox();
            // Walks the Unit values 0 through 72 and lists the description of each flow unit; the
            // end-edit handler maps the chosen text back with Units.FromDescription.
            for (Unit u = (Unit)0; (int)u < 73; u++)
            {
                if (Units.IsFlow(u))
                {
                    cmbFlowUnits.Items.Add(u.ToDescription());
                }
            }

            ComboBox cmbPump = new ComboBox();
            // "---" is the no-pump entry; UpdateOne stores it as an empty pump name.
            cmbPump.Items.Add("---");
            foreach (IComponent c in parent.MelsaviaComponents)
            {
                if (c is IPump)
                {
                    cmbPump.Items.Add(c.Cfg.Name);
                }
            }

            // The editors array is indexed by column number and has exactly one entry per column,
            // so a sub-item index can select its editor directly.
            editors = new Control[fixedColumnsCount + regvCount + valvesCount];
            editors[(int)Column.Name] = new TextBox();
            editors[(int)Column.Qfrom] = new TextBox();
            editors[(int)Column.Qto] = new TextBox();
            editors[(int)Column.FlowUnit] = cmbFlowUnits;
            editors[(int)Column.Selector] = new TextBox();
            editors[(int)Column.Pump] = cmbPump;

            for (int j = 0; j < regvCount; j++)
            {
                ComboBox cbRegValve = new ComboBox();
                // "---" leaves the valve unset; UpdateOne keeps only "---" or numbers from 0 to
                // 100, and any other text leaves an empty slot.
                cbRegValve.Items.Add("---");
                cbRegValve.Items.Add("0");
                cbRegValve.Items.Add("25");
                cbRegValve.Items.Add("50");
                cbRegValve.Items.Add("75");
                cbRegValve.Items.Add("100");
                editors[fixedColumnsCount + j] = cbRegValve;
            }

            for (int j = 0; j < valvesCount; j++)
            {
                ComboBox cbValve = new ComboBox();
                cbValve.Items.Add("---");
                cbValve.Items.Add(Strings.open);
                cbValve.Items.Add(Strings.close);
                editors[fixedColumnsCount + regvCount + j] = cbValve;
            }

            // Every editor starts hidden and is added to the dialog's Controls rather than to this
            // list view.
            for (int j = 0; j < editors.Length; j++)
            {
                editors[j].Visible = false;
                parent.Controls.Add(editors[j]);
            }

            RedrawAll();
        }

        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // The FlowUnit column can be edited even while locked; any other column needs Unlocked
            // and an index that has an editor.
            if (e.SubItem != (int)Column.FlowUnit && (!Unlocked || e.SubItem >= editors.Length)) return;

            // In the first row (ItemNr below FixedRowsCount), only the valve columns can be
            // edited; its name, flows, unit, selector and pump stay as created.
            if (e.Item.Tag is IHasItemNr &&
                (e.Item.Tag as IHasItemNr).ItemNr < FixedRowsCount &&
                e.SubItem < fixedColumnsCount)
            {
                return;
            }

            StartEditing(editors[e.SubItem], e.Item, e.SubItem);
        }

        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            // Right-click copies the clicked cell's text and back color down its column: rows
            // above the clicked row are skipped, and every later row with that column is
            // overwritten.
            if (!Unlocked || e.SubItem >= editors.Length) return;

            if (DialogResult.Yes == MessageBox.Show(Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                int col = e.SubItem;
                string s = null;
                Color backClr = Color.White;

                foreach (ListViewItem lvi in Items)
                {
                    // s stays null until the loop reaches the clicked row, which is what separates
                    // rows above from rows below.
                    if (s != null && lvi.SubItems.Count > col)
                    {
                        lvi.SubItems[col].Text = s;
                        lvi.SubItems[col].BackColor = backClr;

                        FeedingPath tfp = lvi.Tag as FeedingPath;
                        // Setting the changed flags makes UpdateFlow convert the copied text
                        // rather than the entity's stored flow.
                        if (tfp != null && col == (int)Column.Qfrom) tfp.QfromTextChngd = true;
                        if (tfp != null && col == (int)Column.Qto) tfp.QtoTextChngd = true;

                        // 3 is the FlowUnit column, so copying a unit also converts that row's
                        // Qfrom and Qto texts from its old unit to the copied one.
                        if (col == 3)
                        {
                            UpdateFlow(lvi, Units.FromDescription(s));
                        }
                    }
                    else if (lvi == e.Item)
                    {
                        s = lvi.SubItems[col].Text;
                        backClr = lvi.SubItems[col].BackColor;
                    }
                }
            }
        }

        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            FeedingPath fp = e.Item.Tag as FeedingPath;
            // Valve state columns need no validation: "open" is shown on light gray and anything
            // else on white, as DrawOne does.
            if (e.SubItem >= fixedColumnsCount + regvCount)
            {
                e.Item.SubItems[e.SubItem].BackColor = e.DisplayText == Strings.open ? Color.LightGray : Color.White;
                return;
            }
            double value;

            // Name, Selector, Pump and regulating valve columns fall through the switch, so their
            // text is accepted as typed and UpdateOne filters it later.
            switch (e.SubItem)
            {
                case (int)Column.Qfrom:
                    // An unparsable flow restores the old cell text and cancels the edit; a valid
                    // one marks the text as edited so UpdateFlow converts the typed value.
                    if (Utils.TryParseUDouble(e.DisplayText, out value)) fp.QfromTextChngd = true;
                    else { e.DisplayText = e.Item.SubItems[e.SubItem].Text; e.Cancel = true; }
                    break;
                case (int)Column.Qto:
                    if (Utils.TryParseUDouble(e.DisplayText, out value)) fp.QtoTextChngd = true;
                    else { e.DisplayText = e.Item.SubItems[e.SubItem].Text; e.Cancel = true; }
                    break;
                case (int)Column.FlowUnit:
                    Unit newUnit = Units.FromDescription(e.DisplayText);
                    // A description that does not map to a flow unit is rejected the same way,
                    // keeping the previous unit.
                    if (Units.IsFlow(newUnit))
                    {
                        UpdateFlow(e.Item, newUnit);
                    }
                    else
                    {
                        e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                        e.Cancel = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Rewrites a row's Qfrom and Qto texts in a new unit: an edited cell is converted from its
        /// text in the old unit, and an untouched cell is converted from the entity's stored flow.
        /// </summary>
        private void UpdateFlow(ListViewItem item, Unit newUnit)
        {
            FeedingPath fp = (item.Tag as FeedingPath);
            // No-op for a non-flow unit or the unit already in use, so the same cell is never
            // converted twice.
            if (fp == null || !Units.IsFlow(newUnit) || newUnit == fp.FlowUnit) return;

            Unit oldUnit = fp.FlowUnit;
            fp.FlowUnit = newUnit; // mora biti pred ConvertTo, ki je v set-u!

            int i = (int)Column.Qfrom;
            // ConvertFrom takes the displayed number out of the old unit, and ConvertTo puts it
            // into the new one; UpdateOne stores flows the same way, through ConvertFrom with
            // fp.FlowUnit.
            double Q = Units.ConvertFrom(oldUnit, Utils.ParseUDouble(item.SubItems[i].Text));
            item.SubItems[i].Text = Units.ConvertTo(newUnit, (fp.QfromTextChngd ? Q : fp.Qfrom)).ToString();

            i = (int)Column.Qto;
            Q = Units.ConvertFrom(oldUnit, Utils.ParseUDouble(item.SubItems[i].Text));
            item.SubItems[i].Text = Units.ConvertTo(newUnit, (fp.QtoTextChngd ? Q : fp.Qto)).ToString();
        }

        /// <summary>
        /// Builds one grid row: a Rig.FeedingPath resolves Qfrom, Qto, selector, pump and valve
        /// lists against the rig components, and the sub-items are added in exactly the column
        /// order made by Initialize.
        /// </summary>
        public override void DrawOne(object myItem)
        {
            FeedingPath fp = (FeedingPath)myItem;
            MELSAVIA.Rig.FeedingPath fp_rig = new MELSAVIA.Rig.FeedingPath(fp, parent.MelsaviaComponents);
            ListViewItem lvItem = new ListViewItem(fp.Name);
            // Per-sub-item back colors are used for the valve cells, so the row style must not
            // override them.
            lvItem.UseItemStyleForSubItems = false;
            lvItem.SubItems.Add(Units.ConvertTo(fp.FlowUnit, fp_rig.Qfrom).ToString());
            lvItem.SubItems.Add(Units.ConvertTo(fp.FlowUnit, fp_rig.Qto).ToString());
            lvItem.SubItems.Add(fp.FlowUnit.ToDescription());
            lvItem.SubItems.Add(fp_rig.Selector);
            lvItem.SubItems.Add((fp_rig.Pump != null) ? fp_rig.Pump.Cfg.Name : "---");
            // Stored positions are semicolon-separated and matched to regulating valve columns by
            // position; a null string or a short list gives "---" for the missing columns.
            string[] regVPositions = (fp.RegVPositions != null) ? fp.RegVPositions.Split(';') : new string[]  { };
            for (int j = 0; j < regvCount; j++)
            {
                lvItem.SubItems.Add((j < regVPositions.Length) ? regVPositions[j] : "---");
            }
            // Same iteration and Feeding filter as Initialize, so each valve lands in its own
            // column; a valve in both lists is shown as open.
            foreach (IValve v in parent.Valves)
            {
                if (v.Category == Rig.ValveCategory.Feeding)
                {
                    if (fp_rig.ValvesOpen != null && fp_rig.ValvesOpen.Contains(v))
                    {
                        lvItem.SubItems.Add(Strings.open);
                        lvItem.SubItems[lvItem.SubItems.Count - 1].BackColor = Color.LightGray;
                    }
                    else if (fp_rig.ValvesClose != null && fp_rig.ValvesClose.Contains(v))
                    {
                        lvItem.SubItems.Add(Strings.close);
                        lvItem.SubItems[lvItem.SubItems.Count - 1].BackColor = Color.White;
                    }
                    else
                    {
                        lvItem.SubItems.Add("---");
                        lvItem.SubItems[lvItem.SubItems.Count - 1].BackColor = Color.White;
                    }
                }
            }
            // The Tag links the row back to its entity for the event handlers, UpdateFlow and
            // UpdateOne.
            lvItem.Tag = fp;
            Items.Add(lvItem);
        }

        /// <summary>
        /// Copies one grid row back into its entity: flows are converted out of the display unit,
        /// and valve cells are joined into semicolon-separated strings.
        /// </summary>
        public override void UpdateOne(ListViewItem lvi, object myItem)
        {
            FeedingPath fp = (FeedingPath)myItem;
            fp.Name = lvi.Text;
            double value;
            bool updateQfrom = Utils.TryParseUDouble(lvi.SubItems[(int)Column.Qfrom].Text, out value);
            fp.Qfrom = Units.ConvertFrom(fp.FlowUnit, value);
            Utils.TryParseUDouble(lvi.SubItems[(int)Column.Qto].Text, out value);
            fp.Qto = Units.ConvertFrom(fp.FlowUnit, value);
            fp.Selector = lvi.SubItems[(int)Column.Selector].Text;

            ComboBox cmbPump = editors[(int)Column.Pump] as ComboBox;
            // Pump text that is not one of the combo items leaves the entity's pump unchanged.
            if (cmbPump.Items.Contains(lvi.SubItems[(int)Column.Pump].Text))
            {
                fp.Pump = lvi.SubItems[(int)Column.Pump].Text.Equals("---") ? String.Empty : lvi.SubItems[(int)Column.Pump].Text;
            }

            string sRegVPositions = String.Empty;
            for (int j = fixedColumnsCount; j < (fixedColumnsCount + regvCount); j++)
            {
                // A separator is added before every column after the first, even when the value is
                // rejected, so positions keep their index; for example, "50", "abc", "---" becomes
                // "50;;---".
                if (j > fixedColumnsCount) sRegVPositions += ";";
                float pos;
                if ((lvi.SubItems[j].Text.Equals("---") || (Utils.TryParseUFloat(lvi.SubItems[j].Text, out pos) && pos >= 0 && pos <= 100)))
                {
                    sRegVPositions += lvi.SubItems[j].Text;
                }
            }
            fp.RegVPositions = sRegVPositions;

            string sValvesOpen = String.Empty;
            string sValvesClose = String.Empty;
            // feedingValveIx counts only Feeding valves, so it indexes the valve columns in the
            // order they were built in Initialize.
            int feedingValveIx = 0;
            for (int i = 0; i < parent.Valves.Count; i++) // za equals mora biti valves, ki so v seznamu (tako je bilo tudi sprej, če se v UI neki ne nahaja, se tudi v bazi ne upošteva!)
            {

                if (parent.Valves[i].Category == Rig.ValveCategory.Feeding) // in this way order of columns is equal to order at feedingPath ctrl!
                {
                    // The valve column is found by counting Feeding valves, and the open and close
                    // lists hold each valve's Cfg.Name; "---" puts the valve in neither list.
                    string ss = lvi.SubItems[fixedColumnsCount + regvCount + feedingValveIx].Text;
                    if (ss.Equals(Strings.open))
                    {
                        if (sValvesOpen != String.Empty) sValvesOpen += ";";
                        sValvesOpen += parent.Valves[i].Cfg.Name;
                    }
                    if (ss.Equals(Strings.close))
                    {
                        if (sValvesClose != String.Empty) sValvesClose += ";";
                        sValvesClose += parent.Valves[i].Cfg.Name;
                    }
                    feedingValveIx++;
                }
            }
            fp.ValvesOpen = sValvesOpen;
            fp.ValvesClose = sValvesClose;
        }

        /// <summary>
        /// Adds a new row with ItemNr equal to the current count; an empty list first gets the
        /// fixed "none" row.
        /// </summary>
        public void AddOne()
        {
            FeedingPath ept;
            if (MyItems.Count < FixedRowsCount)
            {
                ept = new FeedingPath(Strings._none_, MyItems.Count);
            }
            else
            {
                string feedingPathName;
                // Tries suffixes 1, 2, 3 and so on and takes the first name no existing path uses
                // exactly; with suffixes 1 and 2 taken, the new path gets suffix 3.
                int i = 1;
                while (true)
                {
                    feedingPathName = Strings.New_feeding_path_name + i.ToString();
                    bool match = true;
                    foreach (FeedingPath p in MyItems)
                    {
                        if (p.Name.Equals(feedingPathName)) match = false;
                    }
                    if (match) break;
                    i++;
                }
                ept = new FeedingPath(feedingPathName, MyItems.Count);
            }

            AddOne(ept);
        }

        public void RemoveSelected()
        {
            // Button states are reset to "no selection" only when the base class reports that
            // something was removed.
            if (base.RemoveSelected())
            {
                if (parent != null) parent.UpdateButtonStates(MELSAVIA.UI.Shared.SharedButtons.SelectedItemPos.None);
            }
        }
        #region ITabWithListViewEx Members

        /// <summary>
        /// Returns warning text and fills renmInfo with old name mapped to new name, or to an empty
        /// string for a removed path, but only for names that at least one test uses;
        /// Dictionary.Add throws if the map already holds a name.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            base.OkBtnClicked(); // da se Name preišparka

            string res = String.Empty;

            foreach (FeedingPath fp in ToBeRemovedItems)
            {
                // Paths without OriName are skipped, so no test can be matched against them.
                if (String.IsNullOrEmpty(fp.OriName)) continue;
                int count = 0;
                foreach (Test t in parent.Tests)
                {
                    if (!String.IsNullOrEmpty(t.FeedingPath) && t.FeedingPath.Equals(fp.OriName)) count++;
                }
                if (count > 0)
                {
                    res += String.Format(Strings._0_path_1_used_by_2_tests_will_be_removed_3,
                        Strings.FeedingTabPageTitle, fp.Name, count, Environment.NewLine);
                    renmInfo.Add(fp.OriName, String.Empty);
                }
            }

            // A rename is any kept path whose current Name differs from the name it was loaded
            // with.
            foreach (FeedingPath fp in MyItems)
            {
                if (!String.IsNullOrEmpty(fp.OriName) &&
                    fp.OriName != fp.Name)
                {
                    int count = 0;
                    foreach (Test t in parent.Tests)
                    {
                        if (!String.IsNullOrEmpty(t.FeedingPath) && t.FeedingPath.Equals(fp.OriName)) count++;
                    }
                    if (count > 0)
                    {
                        res += String.Format(Strings._0_path_1_used_by_2_tests_will_be_renamed_to_3_4,
                            Strings.FeedingTabPageTitle, fp.OriName, count, fp.Name, Environment.NewLine);
                        renmInfo.Add(fp.OriName, fp.Name);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// to je posledica kliknjenega OK-a, ja so torej tašningss updated, a še ni committed. 
        ///  a pomankljivost je, če se še inače neče saveat
        /// </summary>
        /// <param name="renameInfo"></param>
        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
            // Matching tests are gathered for every entry first, and only then given their new
            // path name and passed to Session.Update; a removal entry sets the name to an empty
            // string.
            var pending = new List<KeyValuePair<Test, string>>();
            foreach (KeyValuePair<String, String> ri in renameInfo)
            {
                var tests = parent.Session.QueryOver<Test>()
                    .Where(x => x.FeedingPath == ri.Key)
                    .List();

                foreach (Test t in tests)
                {
                    pending.Add(new KeyValuePair<Test, string>(t, ri.Value));
                }
            }
            foreach (var p in pending)
            {
                p.Key.FeedingPath = p.Value;
                parent.Session.Update(p.Key);
            }
        }

        public void OkBtnClicked()
        {
            base.OkBtnClicked(); // da se Name preišparka
            // Removed paths are deleted, and every remaining path is saved or updated in the
            // dialog's session.
            foreach (FeedingPath fp in ToBeRemovedItems)
            {
                parent.Session.Delete(fp);
            }

            foreach (FeedingPath fp in MyItems)
            {
                parent.Session.SaveOrUpdate(fp);
            }

            SaveUISettings();
        }
        #endregion

        /// <summary>
        /// Stores the column widths in local settings only when the column count differs from the
        /// stored one or any width changed, so opening and closing unchanged does not call Save.
        /// </summary>
        private void SaveUISettings()
        {
            LocalSettings ls = Program.LocalSettings;

            bool saveLocalSettings = false;

            if (Columns.Count != ls.FeedingColumnCount)
            {
                saveLocalSettings = true;
            }
            else
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i].Width != ls.FeedingColumnWidths[i])
                    {
                        saveLocalSettings = true;
                        break;
                    }
                }
            }

            if (saveLocalSettings)
            {
                // All widths are rewritten together, so adding or removing a valve column replaces
                // the whole stored list with the new count.
                ls.FeedingColumnWidths = new int[Columns.Count];
                for (int i = 0; i < Columns.Count; i++)
                {
                    ls.FeedingColumnWidths[i] = Columns[i].Width;
                }
                ls.Save();
            }
        }
    }
}
