/*
 * Shows the bench paths stored in the database session as rows of an editable list grid, with
 * eleven fixed columns followed by one column per bench-category valve. Initialize loads the
 * paths, adds the columns with saved or DPI-scaled widths and builds one hidden editor control per
 * column. DrawOne fills a row from a rig-side path resolved against the dialog's components, and
 * UpdateOne writes the row text back into the entity, converting flows from the row's display
 * unit. GetWarningsBeforeSaving maps removed or renamed paths that tests use, UpdateRelatedItems
 * rewrites those tests, and OkBtnClicked deletes, saves and stores the column widths.
 */
using Common;
using Common.Forms;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Forms;
using MELSAVIA.Resources;
using MELSAVIA.Rig;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Shared;
using Config.Entities;
using MELSAVIA.Rig.Sequences;
using BenchPath = Config.Entities.BenchPath;

namespace MELSAVIA.UI.Bench.Paths
{
    public class PathsBenchCtrl : BaseWithListViewEx<Config.Entities.BenchPath>, ITabWithListViewEx
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(PathsBenchCtrl));

        /// <summary>
        /// Dialog that supplies the session, the valves, the components and the tests, and that
        /// hosts the editor controls.
        /// </summary>
        PathsDlg parent;
        Control parentControl;
        /// <summary>
        /// One editor per grid column, indexed by subitem number; the valve slots start at
        /// fixedColumnsCount.
        /// </summary>
        Control[] editors;

        /// <summary>
        /// Equals Column.FixedColumnsCount; the first valve column sits at this index in both the
        /// grid and the editors array.
        /// </summary>
        private readonly int fixedColumnsCount = 11;

        /// <summary>
        /// Values are used directly as subitem indices, so this order must match the order in which
        /// Initialize adds columns and DrawOne adds subitems.
        /// </summary>
        private enum Column : int
        {
            Name = 0,
            Qfrom,
            Qto,
            FlowUnit,
            Selector,
            Tup, Tdown,
            Pup, Pdown, Pdelta,
            StopBFValve,
            FixedColumnsCount
        }


        public PathsBenchCtrl()
        {
            // One leading row is kept fixed: the placeholder AddOne creates when the list is
            // empty, whose fixed columns the click handler will not open for editing.
            FixedRowsCount = 1;
        }


        public void Initialize(PathsDlg parent, Control parentControl)
        {
            this.parent = parent;
            this.parentControl = parentControl;

            // Rows follow ItemNr order. OriName keeps each loaded name so that
            // GetWarningsBeforeSaving can detect renames, and every path is shown in the
            // process-wide flow unit, whatever unit it had before.
            MyItems = parent.Session.QueryOver<Config.Entities.BenchPath>().OrderBy(x => x.ItemNr).Asc.List();
            foreach (BenchPath bp in MyItems)
            {
                bp.OriName = bp.Name;
                bp.FlowUnit = ProcessData.FlowUnit;
            }

            base.SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            base.SubItemRightClicked += new SubItemEventHandler(listViewEx_SubItemRightClicked);
            base.SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);

            LocalSettings uiSettings = Program.LocalSettings;

            // A saved width is used only when the settings hold at least index + 1 widths;
            // otherwise the default is scaled by parent.Dpi / Constants.Dpi100pct, so a default of
            // 60 becomes 90 when parent.Dpi is 150% of Constants.Dpi100pct.
            base.Columns.Add(Strings.Name, uiSettings.BenchColumnCount > 0 ? uiSettings.BenchColumnWidths[0] : 60 * parent.Dpi / Constants.Dpi100pct);
            base.Columns.Add(Strings.Q_from, uiSettings.BenchColumnCount > 1 ? uiSettings.BenchColumnWidths[1] : 80 * parent.Dpi / Constants.Dpi100pct);
            base.Columns.Add(Strings.Q_to, uiSettings.BenchColumnCount > 2 ? uiSettings.BenchColumnWidths[2] : 80 * parent.Dpi / Constants.Dpi100pct);
            base.Columns.Add("Unit", uiSettings.BenchColumnCount > 3 ? uiSettings.BenchColumnWidths[3] : 50 * parent.Dpi / Constants.Dpi100pct);
            base.Columns.Add("Selector", uiSettings.BenchColumnCount > 4 ? uiSettings.BenchColumnWidths[4] : 60 * parent.Dpi / Constants.Dpi100pct);
            base.Columns.Add(Strings.T_in, uiSettings.BenchColumnCount > 5 ? uiSettings.BenchColumnWidths[5] : 50 * parent.Dpi / Constants.Dpi100pct);
            base.Columns.Add(Strings.T_out, uiSettings.BenchColumnCount > 6 ? uiSettings.BenchColumnWidths[6] : 50 * parent.Dpi / Constants.Dpi100pct);
            base.Columns.Add(Strings.P_in, uiSettings.BenchColumnCount > 7 ? uiSettings.BenchColumnWidths[7] : 50 * parent.Dpi / Constants.Dpi100pct);
            base.Columns.Add(Strings.P_out, uiSettings.BenchColumnCount > 8 ? uiSettings.BenchColumnWidths[8] : 50 * parent.Dpi / Constants.Dpi100pct);
            base.Columns.Add(Strings.P_delta, uiSettings.BenchColumnCount > 9 ? uiSettings.BenchColumnWidths[9] : 50 * parent.Dpi / Constants.Dpi100pct);
            base.Columns.Add(Strings.StopBFValve_chdr, uiSettings.BenchColumnCount > 10 ? uiSettings.BenchColumnWidths[10] : 70 * parent.Dpi / Constants.Dpi100pct);


            // Valve columns start at index 11 and are numbered in parent.Valves order. Only bench
            // valves count, which is the same filter DrawOne and UpdateOne use, so a given column
            // always refers to the same valve.
            int n = 11;
            foreach (IValve valve in parent.Valves)
            {
                if (valve.Category == ValveCategory.Bench)
                {
                    base.Columns.Add(valve.Cfg.Name, uiSettings.BenchColumnCount > n ? uiSettings.BenchColumnWidths[n] : 50 * parent.Dpi / Constants.Dpi100pct);
                    n++;
                }
            }

            #region -- editor definition --

            ComboBox cboFlowUnit = new ComboBox();
            // Walks every Unit value from Pascal up to _Last and keeps only the flow units; their
            // descriptions are the text that Units.FromDescription parses back at the end of an
            // edit.
            for (Unit unit = Unit.Pascal; unit < Unit._Last;  unit++)
            {
                if (Units.IsFlow(unit))
                {
                    cboFlowUnit.Items.Add(unit.ToDescription());
                }
            }

            ComboBox cboTempMeterUp = new ComboBox();
            ComboBox cboTempMeterDown = new ComboBox();
            ComboBox cboPressMeterUp = new ComboBox();
            ComboBox cboPressMeterDown = new ComboBox();
            ComboBox cboPressMeterDelta = new ComboBox();
            ComboBox cboBFValve = new ComboBox();
            // "---" stands for no stop valve; UpdateOne turns it back into null.
            cboBFValve.Items.Add("---");

            // A component can land in several lists at once. Temperature meters fill both
            // temperature lists, pressure or adjustable meters fill all three pressure lists, and
            // only valves with no CoupledTo are offered as the stop valve.
            foreach (Rig.Generic.IComponent comp in parent.MelsaviaComponents)
            {
                if (comp is ITempMeter)
                {
                    cboTempMeterUp.Items.Add(comp.Cfg.Name);
                    cboTempMeterDown.Items.Add(comp.Cfg.Name);
                }
                if (comp is IPressureMeter || comp is IAdjustableMeter)
                {
                    cboPressMeterUp.Items.Add(comp.Cfg.Name);
                    cboPressMeterDown.Items.Add(comp.Cfg.Name);
                    cboPressMeterDelta.Items.Add(comp.Cfg.Name);
                }
                if (comp is IValve && ((IValve)comp).CoupledTo == null)
                {
                    cboBFValve.Items.Add(comp.Cfg.Name);
                }
            }

            // The array has room for 64 valve columns; the click handlers ignore any column at or
            // beyond editors.Length.
            editors = new Control[fixedColumnsCount + 64];  // fixed + valves

            editors[(int)Column.Name] = new TextBox();
            editors[(int)Column.Qfrom] = new TextBox();
            editors[(int)Column.Qto] = new TextBox();
            editors[(int)Column.FlowUnit] = cboFlowUnit;
            editors[(int)Column.Selector] = new TextBox();
            editors[(int)Column.Tup] = cboTempMeterUp;
            editors[(int)Column.Tdown] = cboTempMeterDown;
            editors[(int)Column.Pup] = cboPressMeterUp;
            editors[(int)Column.Pdown] = cboPressMeterDown;
            editors[(int)Column.Pdelta] = cboPressMeterDown;
            editors[(int)Column.StopBFValve] = cboBFValve;

            // Each valve column gets its own combo box offering no action, open or close.
            for (int i = 0; i < 64; i++)
            {
                ComboBox cboValveActions = new ComboBox();
                cboValveActions.Items.Add("---");
                cboValveActions.Items.Add(Strings.open);
                cboValveActions.Items.Add(Strings.close);
                editors[fixedColumnsCount + i] = cboValveActions;
            }

            // Every editor starts hidden and is added to the parent dialog's controls.
            for (int i = 0; i < editors.Length; i++)
            {
                editors[i].Visible = false;
                parent.Controls.Add(editors[i]);
            }
            #endregion

            // Rows are drawn only after the columns exist, because each row adds one subitem per
            // column.
            RedrawAll();
        }


        #region event handlers and related methods

        /// <summary>
        /// The flow unit column can be edited even while the grid is locked; any other column needs
        /// Unlocked and an editor at that index.
        /// </summary>
        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (e.SubItem != (int)Column.FlowUnit && (!Unlocked || e.SubItem >= editors.Length))
                return;

            // For the fixed leading row, the fixed columns, the unit column included, stay closed;
            // its valve columns can still be edited.
            if (e.Item.Tag is IHasItemNr && (e.Item.Tag as IHasItemNr).ItemNr < FixedRowsCount
                && e.SubItem < fixedColumnsCount)
            {
                return;
            }

            StartEditing(editors[e.SubItem], e.Item, e.SubItem);
        }


        /// <summary>
        /// After a Yes answer, copies the clicked cell's text and background colour into the same
        /// column of every row that comes after it in list order. Rows above it are left alone,
        /// because val stays null until the loop reaches the clicked row.
        /// </summary>
        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (Unlocked && e.SubItem < editors.Length)
            {
                if (DialogResult.Yes == MessageBox.Show(Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                    Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    int n = e.SubItem;
                    string val = null;
                    System.Drawing.Color backClr = System.Drawing.Color.White;
                    foreach (ListViewItem lvi in Items)
                    {
                        if (val != null && lvi.SubItems.Count > n)
                        {
                            lvi.SubItems[n].Text = val;
                            lvi.SubItems[n].BackColor = backClr;
                            BenchPath tbp = lvi.Tag as BenchPath;
                            // Setting the flag makes UpdateFlow convert the copied text rather
                            // than the stored Qfrom or Qto.
                            if (tbp != null && n == (int)Column.Qfrom) tbp.QfromTextChngd = true;
                            if (tbp != null && n == (int)Column.Qto) tbp.QtoTextChngd = true;
                            // Copying a unit also converts that row's Q cells: UpdateFlow reads
                            // them in the row's previous FlowUnit and rewrites them in the new
                            // unit.
                            if (n == (int)Column.FlowUnit)
                            {
                                UpdateFlow(lvi, Units.FromDescription(val));
                            }
                        }
                        else if (lvi == e.Item)
                        {
                            val = lvi.SubItems[n].Text;
                            backClr = lvi.SubItems[n].BackColor;
                        }
                    }
                }
            }
        }


        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            BenchPath bp = e.Item.Tag as BenchPath;

            // The colour of a valve cell follows the chosen action, light gray for open, which
            // matches what DrawOne paints.
            if (e.SubItem >= fixedColumnsCount)
            {
                e.Item.SubItems[e.SubItem].BackColor = e.DisplayText == Strings.open ?
                    System.Drawing.Color.LightGray : System.Drawing.Color.White;
            }
            else if (e.SubItem == (int)Column.Qfrom)
            {
                double val;
                // Text that TryParseUDouble rejects cancels the edit and restores the previous
                // cell text. Accepted text marks Qfrom as typed, so later unit changes convert the
                // typed value.
                if (Utils.TryParseUDouble(e.DisplayText, out val))
                    bp.QfromTextChngd = true;
                else
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if (e.SubItem == (int)Column.Qto)
            {
                double val;
                if (Utils.TryParseUDouble(e.DisplayText, out val))
                    bp.QtoTextChngd = true;
                else
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if (e.SubItem == (int)Column.FlowUnit)
            {
                // An unknown description or a non-flow unit cancels the edit. A valid flow unit
                // converts both Q cells before the unit cell changes.
                Unit unit = Units.FromDescription(e.DisplayText);
                if (Units.IsFlow(unit))
                {
                    UpdateFlow(e.Item, unit);
                }
                else
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
        }


        /// <summary>
        /// Returns without any change when the row has no BenchPath tag, when the unit is not a
        /// flow unit or when it equals the current one.
        /// </summary>
        private void UpdateFlow(ListViewItem item, Unit newUnit)
        {
            BenchPath path = item.Tag as BenchPath;
            if (path == null || !Units.IsFlow(newUnit) || newUnit == path.FlowUnit)
            {
                return;
            }

            Unit currUnit = path.FlowUnit;
            // The old unit is kept in currUnit because both Q cells are still written in it.
            path.FlowUnit = newUnit;

            int idx = (int)Column.Qfrom;
            // The cell text is parsed in every case. If it was typed, it is converted to base
            // units and then to the new unit; otherwise the stored Qfrom is converted directly, so
            // text that was only displayed is not parsed back.
            double val = Units.ConvertFrom(currUnit, Utils.ParseUDouble(item.SubItems[idx].Text));
            item.SubItems[idx].Text = Units.ConvertTo(newUnit, path.QfromTextChngd ? val : path.Qfrom).ToString();

            idx = (int)Column.Qto;
            val = Units.ConvertFrom(currUnit, Utils.ParseUDouble(item.SubItems[idx].Text));
            item.SubItems[idx].Text = Units.ConvertTo(newUnit, path.QtoTextChngd ? val : path.Qto).ToString();
        }
        #endregion event handlers and related methods


        public override void DrawOne(object myItem)
        {
            BenchPath bp = (BenchPath)myItem;

            // The rig-side path resolves the entity's names into meter and valve objects; a name
            // that resolves to nothing shows as "---".
            MELSAVIA.Rig.BenchPath rigbp = new MELSAVIA.Rig.BenchPath(bp, parent.MelsaviaComponents);

            ListViewItem lvi = new ListViewItem(bp.Name);
            lvi.UseItemStyleForSubItems = false;
            // Flows are shown in the entity's FlowUnit, so UpdateOne has to convert them back with
            // that same unit.
            lvi.SubItems.Add(Units.ConvertTo(bp.FlowUnit, rigbp.Qfrom).ToString());  // Qfrom
            lvi.SubItems.Add(Units.ConvertTo(bp.FlowUnit, rigbp.Qto).ToString());    // Qto
            lvi.SubItems.Add(bp.FlowUnit.ToDescription());              // unit

            lvi.SubItems.Add(rigbp.Selector);   // Selector

            lvi.SubItems.Add(rigbp.TempMtrUp != null ? rigbp.TempMtrUp.Cfg.Name : "---");  // Temp. in
            lvi.SubItems.Add(rigbp.TempMtrDown != null ? rigbp.TempMtrDown.Cfg.Name : "---");  // Temp. out

            lvi.SubItems.Add(rigbp.PressMtrUp != null ? rigbp.PressMtrUp.Cfg.Name : "---");   // Press. in
            lvi.SubItems.Add(rigbp.PressMtrDown != null ? rigbp.PressMtrDown.Cfg.Name : "---");   // Press. out
            lvi.SubItems.Add(rigbp.PressMtrDelta != null ? rigbp.PressMtrDelta.Cfg.Name : "---");   // Press. delta

            lvi.SubItems.Add(rigbp.StopBFValve != null ? rigbp.StopBFValve.Cfg.Name : "---");   // Stop BF valve

            // Same bench-valve filter and order as Initialize. ValvesOpen is checked first, so a
            // valve that appears in both lists shows as open.
            foreach (IValve valve in parent.Valves)
            {
                if (valve.Category == ValveCategory.Bench)
                {
                    if (rigbp.ValvesOpen != null && rigbp.ValvesOpen.Contains(valve))
                    {
                        lvi.SubItems.Add(Strings.open);
                        lvi.SubItems[lvi.SubItems.Count - 1].BackColor = System.Drawing.Color.LightGray;
                    }
                    else if (rigbp.ValvesClose != null && rigbp.ValvesClose.Contains(valve))
                    {
                        lvi.SubItems.Add(Strings.close);
                        lvi.SubItems[lvi.SubItems.Count - 1].BackColor = System.Drawing.Color.White;
                    }
                    else
                    {
                        lvi.SubItems.Add("---");
                        lvi.SubItems[lvi.SubItems.Count - 1].BackColor = System.Drawing.Color.White;
                    }
                }
            }
            // Handlers and UpdateFlow reach the entity through this Tag.
            lvi.Tag = bp;

            Items.Add(lvi);
        }


        /// <summary>
        /// Reverse of DrawOne: reads every cell by its Column index and writes the text into the
        /// entity.
        /// </summary>
        public override void UpdateOne(ListViewItem lvi, object myItem)
        {
            BenchPath bp = (BenchPath)myItem;
            bp.Name = lvi.Text;
            double v;
            Utils.TryParseUDouble(lvi.SubItems[(int)Column.Qfrom].Text, out v);
            // Converts the shown value from the row's FlowUnit back into the unit the entity
            // stores.
            bp.Qfrom = Units.ConvertFrom(bp.FlowUnit, v);
            Utils.TryParseUDouble(lvi.SubItems[(int)Column.Qto].Text, out v);
            bp.Qto = Units.ConvertFrom(bp.FlowUnit, v);
            bp.Selector = lvi.SubItems[(int)Column.Selector].Text;

            // Only StopBFValve maps "---" to null; the meter columns store their text as shown.
            bp.TempMtrUp = lvi.SubItems[(int)Column.Tup].Text;
            bp.TempMtrDown = lvi.SubItems[(int)Column.Tdown].Text;

            bp.PressMtrUp = lvi.SubItems[(int)Column.Pup].Text;
            bp.PressMtrDown = lvi.SubItems[(int)Column.Pdown].Text;
            bp.PressMtrDelta = lvi.SubItems[(int)Column.Pdelta].Text;

            bp.ElectricMtrUp = lvi.SubItems[(int)Column.Pup].Text;
            bp.ElectricMtrDown = lvi.SubItems[(int)Column.Pdown].Text;
            bp.ElectricMtrDelta = lvi.SubItems[(int)Column.Pdelta].Text;

            bp.StopBFValve = lvi.SubItems[(int)Column.StopBFValve].Text.Equals("---") ? null : lvi.SubItems[(int)Column.StopBFValve].Text;

            string valvesOpen = string.Empty;
            string valvesClose = string.Empty;

            // i walks all valves while j counts only bench valves, giving each one its column
            // offset. With Valves [A bench, B other, C bench], A reads column 11 and C reads
            // column 12.
            int j = 0;
            for (int i = 0; i < parent.Valves.Count; i++)
            {
                if (parent.Valves[i].Category == ValveCategory.Bench)
                {
                    string action = lvi.SubItems[fixedColumnsCount + j].Text;
                    // Builds semicolon-separated name lists: if A and C are both set to open,
                    // ValvesOpen becomes "A;C". A "---" cell adds the valve to neither list.
                    if (action.Equals(Strings.open))
                    {
                        if (valvesOpen != string.Empty)
                        {
                            // more than 1 valves to be open (batch size > 1)
                            valvesOpen += ";";
                        }
                        valvesOpen += parent.Valves[i].Cfg.Name;
                    }
                    if (action.Equals(Strings.close))
                    {
                        if (valvesClose != string.Empty)
                        {
                            // more than 1 valves to be closed (batch size > 1)
                            valvesClose += ";";
                        }
                        valvesClose += parent.Valves[i].Cfg.Name;
                    }
                    j++;
                }
            }
            bp.ValvesOpen = valvesOpen;
            bp.ValvesClose = valvesClose;
        }


        /// <summary>
        /// When there are no paths yet, creates the fixed placeholder row named _none_. Otherwise
        /// it picks the first unused New_bench_path_name + n: if suffixes 1 and 2 exist, the new
        /// path gets suffix 3. ItemNr is the current count.
        /// </summary>
        public void AddOne()
        {
            BenchPath bp;
            if (MyItems.Count < FixedRowsCount)
            {
                bp = new BenchPath(Strings._none_, MyItems.Count);
            }
            else
            {
                string name;
                int n = 1;
                while (true)
                {
                    name = Strings.New_bench_path_name + n.ToString();
                    bool does_not_exist = true;
                    foreach (BenchPath item in MyItems)
                    {
                        // Names are compared with exact, case-sensitive Equals.
                        if (item.Name.Equals(name))
                        {
                            does_not_exist = false;
                            break;
                        }
                    }
                    if (does_not_exist)
                        break;
                    n++;
                }
                bp = new BenchPath(name, MyItems.Count);

            }
            AddOne(bp);
        }


        public void RemoveSelected()
        {
            // Button states are reset only when the base class actually removed something.
            if (base.RemoveSelected() && parent != null)
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
            }
        }


        /// <summary>
        /// Commits any open edit first. The map receives each affected original name as a key: an
        /// empty value for a removed path, the new name for a renamed one. Entries appear only for
        /// paths that at least one test references, and Dictionary.Add throws if a key is already
        /// present.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            base.OkBtnClicked();    // when focus on listview

            string infoMsg = string.Empty;

            // bench path to be removed
            foreach (BenchPath bp in ToBeRemovedItems)
            {
                // Only paths with an OriName are counted; Initialize sets it on every loaded path.
                if (string.IsNullOrEmpty(bp.OriName) == false)
                {
                    int n = 0;
                    foreach (Test t in parent.Tests)
                    {
                        if (string.IsNullOrEmpty(t.BenchPath) == false && t.BenchPath.Equals(bp.OriName))
                            n++;
                    }
                    if (n > 0)
                    {
                        // The message shows the path's current name, but the map key is OriName,
                        // which is the value tests store.
                        infoMsg += string.Format(Strings._0_path_1_used_by_2_tests_will_be_removed_3, Strings.BenchTabPageTitle, bp.Name, n, Environment.NewLine);
                        renmInfo.Add(bp.OriName, string.Empty);     // remove
                    }
                }
            }


            // bench path renamed
            foreach (BenchPath bp in MyItems)
            {
                if (string.IsNullOrEmpty(bp.OriName) == true)
                    continue;

                // A path is renamed when its current name differs from the name it was loaded
                // with.
                if (bp.OriName != bp.Name)
                {
                    int n = 0;
                    foreach (Test t in parent.Tests)
                    {
                        if (string.IsNullOrEmpty(t.BenchPath) == false && t.BenchPath.Equals(bp.OriName))
                            n++;
                    }
                    if (n > 0)
                    {
                        infoMsg += string.Format(Strings._0_path_1_used_by_2_tests_will_be_renamed_to_3_4, Strings.BenchTabPageTitle, bp.OriName, n, bp.Name, Environment.NewLine);
                        renmInfo.Add(bp.OriName, bp.Name);
                    }
                }
            }

            return infoMsg;
        }


        /// <summary>
        /// Queries the tests for every key before changing any of them, so one rename cannot feed
        /// another. With A→B and B→C, tests on A end up on B and are not moved on to C. An empty
        /// value clears the test's bench path.
        /// </summary>
        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
            var pending = new List<KeyValuePair<Test, string>>();
            foreach(KeyValuePair<string, string> ri in renameInfo)
            {
                // related tests
                foreach (Test t in parent.Session.QueryOver<Test>().Where(x => x.BenchPath == ri.Key).List())
                {
                    pending.Add(new KeyValuePair<Test, string>(t, ri.Value));
                }
            }
            foreach (var p in pending)
            {
                p.Key.BenchPath = p.Value;
                parent.Session.Update(p.Key);
            }
        }


        /// <summary>
        /// Commits any open edit, deletes the removed paths, then saves or updates every remaining
        /// path in the session, and finally stores the column widths.
        /// </summary>
        public void OkBtnClicked()
        {
            base.OkBtnClicked();    // when focus on listview

            foreach (BenchPath bp in ToBeRemovedItems)
            {
                parent.Session.Delete(bp);
            }

            foreach (BenchPath bp in MyItems)
            {
                parent.Session.SaveOrUpdate(bp);
            }
            SaveUISettings();
        }


        /// <summary>
        /// Writes the settings only when the column count or any width differs from what is stored.
        /// Adding or removing a bench valve changes the count, so all widths are rewritten.
        /// </summary>
        private void SaveUISettings()
        {
            LocalSettings uiSettings = Program.LocalSettings;

            bool changed = false;
            if (Columns.Count != uiSettings.BenchColumnCount)
            {
                changed = true;
            }
            else
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i].Width != uiSettings.BenchColumnWidths[i])
                    {
                        changed = true;
                        break;
                    }
                }
            }
            if (changed)
            {
                uiSettings.BenchColumnWidths = new int[Columns.Count];
                for (int i = 0; i < Columns.Count; i++)
                {
                    uiSettings.BenchColumnWidths[i] = Columns[i].Width;
                }
                uiSettings.Save();
            }
        }
    }
}
