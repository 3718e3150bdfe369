/*
 * Shows the output paths stored in the database as an editable list with one row per path, lets
 * the user edit them in place, and writes them back on OK. Initialize loads the paths, builds the
 * columns and one hidden editor per column, then draws the rows. DrawOne turns an entity into a
 * row and UpdateOne turns a row back into the entity's packed text fields, so both must follow the
 * same column order. GetWarningsBeforeSaving collects rename and removal info that
 * UpdateRelatedItems then applies to tests, and OkBtnClicked deletes and saves the paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using NHibernate.Criterion;
using System.Windows.Forms;
using System.Text;

using log4net;

using Config;
using Config.Entities;
using Common;
using Common.Forms;
using MELSAVIA.Rig;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UI.Shared;
using MELSAVIA.Resources;

using OutputPath = Config.Entities.OutputPath;
using OutputPath_Device = MELSAVIA.Rig.OutputPath;

namespace MELSAVIA.UI.Bench.Paths
{
    /// <summary>
    /// List view tab whose rows are output path entities, with each row's Tag holding its entity.
    /// It has 19 fixed columns, then one column per output valve, then one per output regulating
    /// valve.
    /// </summary>
    public class PathsOutputCtrl : BaseWithListViewEx<OutputPath>, ITabWithListViewEx
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(PathsOutputCtrl));

        /// <summary>
        /// Positions of the fixed columns, in the order DrawOne adds subitems and UpdateOne reads
        /// them. FixedColumnsCount equals 19, the index where the output valve columns begin.
        /// </summary>
        private enum Column
        {
            Name, Qfrom, Qto, FlowUnit, Selector,
            RefFlowmtr, RegulValve, PidCoef, Div, Tdiv, Scale, 
            StartValve1, InvertSV1, StartValve2, InvertSV2, LagSV2, StartValve3, InvertSV3, LagSV3,
            FixedColumnsCount
        }

        /// <summary>
        /// Number of output valve columns and regulating valve columns, counted in Initialize. They
        /// locate the dynamic columns at fixedColumnsCount and at fixedColumnsCount + valvescount.
        /// </summary>
        int valvescount, regulValvesCount;
        readonly int fixedColumnsCount = (int)Column.FixedColumnsCount;

        PathsDlg parent;
        Control parentControl;
        /// <summary>
        /// One editor per column, indexed by column position; the array length equals the total
        /// column count.
        /// </summary>
        Control[] editors;


        public PathsOutputCtrl()
        {
            // Row 0 holds the "none" path; clicking its fixed columns does not open an editor.
            FixedRowsCount = 1;
        }


        /// <summary>
        /// Must be called once before use, because every handler and DrawOne depend on parent, the
        /// column counts and editors.
        /// </summary>
        public void Initialize(PathsDlg parent, Control parentControl)
        {
            this.parent = parent;
            this.parentControl = parentControl;

            // Paths are loaded sorted by ItemNr, so the row order follows ItemNr and the "none"
            // path with ItemNr 0 comes first.
            MyItems = parent.Session.QueryOver<OutputPath>().OrderBy(x => x.ItemNr).Asc.List();
            foreach (OutputPath op in MyItems)
            {
                // OriName keeps the name as loaded, so GetWarningsBeforeSaving can detect renames
                // and find tests that still reference the old name.
                op.OriName = op.Name;
                // Every path is shown in the flow unit from ProcessData; the stored Qfrom and Qto
                // are converted to it for display.
                op.FlowUnit = ProcessData.FlowUnit;
            }

            SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            SubItemRightClicked += new SubItemEventHandler(listViewEx_SubItemRightClicked);
            SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);


            LocalSettings s = Program.LocalSettings;
            // A saved width is used when the settings hold at least index+1 widths; otherwise a
            // default width is scaled by DPI. The multiplication comes before the integer
            // division, so if Dpi were 1.5 times Dpi100pct, 60 would become 90 and not lose its
            // fraction.
            Columns.Add(Strings.Name,           s.OutputColumnCount > 0 ? s.OutputColumnWidths[0]  : 60 * parent.Dpi/Constants.Dpi100pct);
            Columns.Add(Strings.Q_from,         s.OutputColumnCount > 1 ? s.OutputColumnWidths[1]  : 80 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Strings.Q_to,           s.OutputColumnCount > 2 ? s.OutputColumnWidths[2]  : 80 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add("Unit",                 s.OutputColumnCount > 3 ? s.OutputColumnWidths[3]  : 50 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add("Selector",             s.OutputColumnCount > 4 ? s.OutputColumnWidths[4]  : 60 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Strings.Flowmeter,      s.OutputColumnCount > 5 ? s.OutputColumnWidths[5]  : 85 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Strings.Reg_valve,      s.OutputColumnCount > 6 ? s.OutputColumnWidths[6]  : 80 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Strings.PID,            s.OutputColumnCount > 7 ? s.OutputColumnWidths[7]  : 50 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Strings.Diverter,       s.OutputColumnCount > 8 ? s.OutputColumnWidths[8]  : 60 * parent.Dpi / Constants.Dpi100pct);            
            Columns.Add(Strings.T_div,          s.OutputColumnCount > 9 ? s.OutputColumnWidths[9]  : 70 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Strings.Balance,        s.OutputColumnCount > 10 ? s.OutputColumnWidths[10]: 50 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Strings.StartValve + " 1", s.OutputColumnCount > 11 ? s.OutputColumnWidths[11]: 80 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(string.Format("Inv. SV1"), s.OutputColumnCount > 12 ? s.OutputColumnWidths[12]: 80 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Strings.StartValve + " 2", s.OutputColumnCount > 13 ? s.OutputColumnWidths[13]: 80 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(string.Format("Inv.SV2"), s.OutputColumnCount > 14 ? s.OutputColumnWidths[14]: 80 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(string.Format("Lag SV2"), s.OutputColumnCount > 15 ? s.OutputColumnWidths[15]: 80 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Strings.StartValve + " 3", s.OutputColumnCount > 16 ? s.OutputColumnWidths[16]: 80 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(string.Format("Inv.SV3"), s.OutputColumnCount > 17 ? s.OutputColumnWidths[17]: 80 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(string.Format("Lag SV3"), s.OutputColumnCount > 18 ? s.OutputColumnWidths[18]: 80 * parent.Dpi / Constants.Dpi100pct);

            
            valvescount = 0;
            foreach (IValve v in parent.Valves)
            {
                if (v.Category == ValveCategory.Output)
                {
                    // 19 is the value of fixedColumnsCount, so the first output valve column sits
                    // right after LagSV3.
                    int j = 19 + valvescount;   // first unused position of the valve columns list
                    Columns.Add(v.Name, s.OutputColumnCount > j ? s.OutputColumnWidths[j] : 50 * parent.Dpi / Constants.Dpi100pct);
                    valvescount++;
                }
            }

            regulValvesCount = 0;
            // Regulating valve columns follow all output valve columns, so their saved widths
            // start at 19 + valvescount.
            foreach (IRegValve rv in parent.OutputRegValves)
            {
                int j =  19 + valvescount + regulValvesCount;   // first unused position of the valve columns list
                Columns.Add(string.Format("{0} [%]", rv.Name), s.OutputColumnCount > j ? s.OutputColumnWidths[j] : 55 * parent.Dpi / Constants.Dpi100pct);
                regulValvesCount++;
            }

            ComboBox fmList = new ComboBox();
            ComboBox rvList = new ComboBox();
            ComboBox divList = new ComboBox();
            ComboBox tmList = new ComboBox();
            ComboBox scList = new ComboBox();
            ComboBox sv1List = new ComboBox();
            ComboBox inv1List = new ComboBox();
            ComboBox sv2List = new ComboBox();
            ComboBox inv2List = new ComboBox();
            TextBox  lag2Box = new TextBox();
            ComboBox sv3List = new ComboBox();
            ComboBox inv3List = new ComboBox();
            TextBox lag3Box = new TextBox();

            // "---" is the entry for no component; UpdateOne maps it to null or to an empty name.
            fmList.Items.Add("---");
            rvList.Items.Add("---");
            divList.Items.Add("---");
            tmList.Items.Add("---");
            scList.Items.Add("---");
            sv1List.Items.Add("---");
            inv1List.Items.Add(Strings.no);
            inv1List.Items.Add(Strings.yes);
            sv2List.Items.Add("---");
            inv2List.Items.Add(Strings.no);
            inv2List.Items.Add(Strings.yes);
            sv3List.Items.Add("---");
            inv3List.Items.Add(Strings.no);
            inv3List.Items.Add(Strings.yes);

            foreach (Rig.Generic.IComponent c in parent.MelsaviaComponents)
            {
                if (c is IFlowMeter)
                    fmList.Items.Add(c.Cfg.Name);
                if (c is IRegValve)
                    rvList.Items.Add(c.Cfg.Name);
                if (c is IDiverter)
                    divList.Items.Add(c.Cfg.Name);
                if (c is ITempMeter)
                    tmList.Items.Add(c.Cfg.Name);
                if (c is IScaleOrTank)
                    scList.Items.Add(c.Cfg.Name);
                // Valves with a CoupledTo value are not offered as start valves.
                if (c is IValve && (c as IValve).CoupledTo == null)
                {
                    sv1List.Items.Add(c.Cfg.Name);
                    sv2List.Items.Add(c.Cfg.Name);
                    sv3List.Items.Add(c.Cfg.Name);
                }
            }


            ComboBox unitListFlow = new ComboBox();
            // Only flow units from g_h up to, but not including, Nm3_nrnd_h are listed.
            for (Unit u = Unit.g_h; u < Unit.Nm3_nrnd_h; u++)
            {
                if (Units.IsFlow(u))
                    unitListFlow.Items.Add(u.ToDescription());
            }

            // Editors are placed at the same indices as their columns, so a clicked subitem index
            // picks its editor directly.
            editors = new Control[fixedColumnsCount + valvescount + regulValvesCount];
            editors[(int)Column.Name] = new TextBox();
            editors[(int)Column.Qfrom] = new TextBox();
            editors[(int)Column.Qto] = new TextBox();
            editors[(int)Column.FlowUnit] = unitListFlow;
            editors[(int)Column.Selector] = new TextBox();
            
            editors[(int)Column.RefFlowmtr] = fmList;
            editors[(int)Column.RegulValve] = rvList;
            editors[(int)Column.PidCoef] = new TextBox();

            editors[(int)Column.Div] = divList;
            editors[(int)Column.Tdiv] = tmList;

            editors[(int)Column.Scale] = scList;

            editors[(int)Column.StartValve1] = sv1List;
            editors[(int)Column.InvertSV1] = inv1List;
            editors[(int)Column.StartValve2] = sv2List;
            editors[(int)Column.InvertSV2] = inv2List;
            editors[(int)Column.LagSV2] = lag2Box;
            editors[(int)Column.StartValve3] = sv3List;
            editors[(int)Column.InvertSV3] = inv3List;
            editors[(int)Column.LagSV3] = lag3Box;
            
            // Output valve editors offer none, open or close; DrawOne and UpdateOne use the same
            // strings.
            for (int j = 0; j < valvescount; j++)
            {
                ComboBox valveList = new ComboBox();
                valveList.Items.Add("---");
                valveList.Items.Add(Strings.open);
                valveList.Items.Add(Strings.close);
                editors[fixedColumnsCount + j] = valveList;
            }

            // Regulating valve editors offer preset percentages. EndEditing treats any value other
            // than "0" or "---" as open.
            for (int j = 0; j < regulValvesCount; j++)
            {
                ComboBox valveList = new ComboBox();
                valveList.Items.Add("---");
                valveList.Items.Add("0");
                valveList.Items.Add("25");
                valveList.Items.Add("50");
                valveList.Items.Add("75");
                valveList.Items.Add("100");
                editors[fixedColumnsCount + valvescount + j] = valveList;
            }

            // Editors start hidden and are added to the parent dialog's controls, not to this list
            // view.
            for (int j = 0; j < editors.Length; j++)
            {
                editors[j].Visible = false;
                parent.Controls.Add(editors[j]);
            }

            RedrawAll();
        }

        /// <summary>
        /// Opens the column's editor for the clicked cell, within the lock and fixed-row limits.
        /// </summary>
        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // clicking units list is always allowed, even if editing is locked
            if (e.SubItem != (int)Column.FlowUnit)
            {
                // When locked, only the unit column can be edited. Clicks beyond the editors array
                // are ignored.
                if (!Unlocked || e.SubItem >= editors.Length)
                    return;
            }

            // The fixed columns of the "none" row (ItemNr below FixedRowsCount) stay read-only;
            // its valve columns can still be edited.
            if (e.Item.Tag is IHasItemNr && (e.Item.Tag as IHasItemNr).ItemNr < FixedRowsCount && e.SubItem < fixedColumnsCount)
                return;

            StartEditing(editors[e.SubItem], e.Item, e.SubItem);
        }

        /// <summary>
        /// Copies the clicked cell's text and colour into the same column of every row below it,
        /// after the user confirms.
        /// </summary>
        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (!Unlocked || e.SubItem >= editors.Length)
                return;

            if (DialogResult.Yes ==
                MessageBox.Show(Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                                Strings.Confirmation,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question))
            {
                int subitemIndex = e.SubItem;
                string spreadText = null;
                System.Drawing.Color spreadColor = Color.White;
                // Rows before the clicked one are skipped because spreadText is still null. The
                // clicked row sets spreadText, and every later row that has that column receives
                // the copy.
                foreach (ListViewItem item in Items)
                {
                    if (spreadText != null && item.SubItems.Count > subitemIndex)
                    {
                        item.SubItems[subitemIndex].Text = spreadText;
                        item.SubItems[subitemIndex].BackColor = spreadColor;

                        // Marking the flow limits as changed makes UpdateFlow convert them from
                        // the cell text and not from the stored value.
                        OutputPath spreadOp = item.Tag as OutputPath;
                        if (spreadOp != null && subitemIndex == (int)Column.Qfrom)
                            spreadOp.QfromTextChngd = true;
                        if (spreadOp != null && subitemIndex == (int)Column.Qto)
                            spreadOp.QtoTextChngd = true;

                        // The unit cell text is set first; UpdateFlow then converts Qfrom and Qto
                        // from the entity's previous unit to the copied one.
                        if (subitemIndex == (int)Column.FlowUnit)
                            UpdateFlow(item, Units.FromDescription(spreadText));
                    }
                    else if (item == e.Item)
                    {
                        spreadText = item.SubItems[subitemIndex].Text;
                        spreadColor = item.SubItems[subitemIndex].BackColor;
                    }
                }
            }

        }

        /// <summary>
        /// Checks an edited value before it is accepted, and sets the cell colour for valve
        /// columns.
        /// </summary>
        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            OutputPath op = e.Item.Tag as OutputPath;
            // valve states
            if (e.SubItem >= fixedColumnsCount && e.SubItem < fixedColumnsCount + valvescount)
            {
                // Open valves are shown light gray and all others white, the same as in DrawOne.
                e.Item.SubItems[e.SubItem].BackColor = e.DisplayText == Strings.open ? Color.LightGray : Color.White;
                return;
            }

            // Every index from fixedColumnsCount + valvescount onward is a regulating valve
            // column; a position other than 0 or "---" is shaded as open.
            if (e.SubItem >= fixedColumnsCount + valvescount)
            {
                e.Item.SubItems[e.SubItem].BackColor = e.DisplayText != "0" && e.DisplayText != "---" ? Color.LightGray : Color.White;
                return;
            }


            // only numeric values are allowed for Qfrom and Qto
            double qd;
            if (e.SubItem == (int)Column.Qfrom)
            {
                // A valid value sets the changed flag, so later unit changes start from the typed
                // text.
                if (Utils.TryParseUDouble(e.DisplayText, out qd))
                {
                    op.QfromTextChngd = true;
                }
                else
                {
                    // Rejected input restores the previous cell text and cancels the edit.
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if (e.SubItem == (int)Column.Qto)
            {
                if (Utils.TryParseUDouble(e.DisplayText, out qd))
                {
                    op.QtoTextChngd = true;
                }
                else
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if (e.SubItem == (int)Column.FlowUnit)
            {
                // A text that does not map to a flow unit is rejected. A valid one converts this
                // row's flow limits into the new unit.
                Unit unit = Units.FromDescription(e.DisplayText);
                if (Units.IsFlow(unit))
                    UpdateFlow(e.Item, unit);
                else
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
        }


        /// <summary>
        /// Converts the row's Qfrom and Qto cell texts from the entity's current FlowUnit into
        /// newUnit, then stores newUnit on the entity. It does nothing for a row without an entity,
        /// a non-flow unit or an unchanged unit.
        /// </summary>
        private void UpdateFlow(ListViewItem item, Unit newUnit)
        {
            OutputPath item_op = item.Tag as OutputPath;
            if (item_op == null)
                return;

            if (!Units.IsFlow(newUnit))
                return;

            if (newUnit == item_op.FlowUnit)
                return;

            Unit oldu = item_op.FlowUnit;

            // The unit is switched before the texts are rewritten, and oldu keeps the unit the
            // texts are currently in.
            item_op.FlowUnit = newUnit;

            int columnNumber = 1;  // hard-coded index of the ListViewItem.Subitems containing Qfrom value
            // Column 1 is Column.Qfrom. ConvertFrom turns the displayed value into the stored
            // unit, and ConvertTo turns it into the new display unit.
            double d = Units.ConvertFrom(oldu, Utils.ParseUDouble(item.SubItems[columnNumber].Text));

            // An edited limit is converted from its text. An unedited one is converted from the
            // entity's stored Qfrom, so display rounding does not pile up over repeated unit
            // switches.
            item.SubItems[columnNumber].Text = Units.ConvertTo(newUnit, item_op.QfromTextChngd ? d : item_op.Qfrom).ToString();

            // Column 2 is Column.Qto; it is handled the same way as Qfrom.
            columnNumber = 2;  // hard-coded index of the ListViewItem.Subitems containing Qto value
            d = Units.ConvertFrom(oldu, Utils.ParseUDouble(item.SubItems[columnNumber].Text));
            item.SubItems[columnNumber].Text = Units.ConvertTo(newUnit, item_op.QtoTextChngd ? d : item_op.Qto).ToString();
        }


        /// <summary>
        /// Builds one row from an entity. The runtime path object resolves the stored names into
        /// component objects, unit-independent flows and parsed valve settings.
        /// </summary>
        public override void DrawOne(object myItem)
        {
            OutputPath item = (OutputPath)myItem;
            OutputPath_Device item_op = new OutputPath_Device(item, parent.MelsaviaComponents);

            ListViewItem lvi = new ListViewItem(item.Name);
            // Needed so that the BackColor set on each subitem is shown and not replaced by the
            // row style.
            lvi.UseItemStyleForSubItems = false;

            // Subitems are added strictly in Column order, because UpdateOne and the handlers read
            // them by those indices.
            lvi.SubItems.Add(Units.ConvertTo(item.FlowUnit, item_op.Qfrom).ToString());
            lvi.SubItems.Add(Units.ConvertTo(item.FlowUnit, item_op.Qto).ToString());
            lvi.SubItems.Add(item.FlowUnit.ToDescription());
            lvi.SubItems.Add(item_op.Selector);
            lvi.SubItems.Add(item_op.FlowMeter != null ? item_op.FlowMeter.Cfg.Name : "---");
            lvi.SubItems.Add(item_op.RegValve != null ? item_op.RegValve.Cfg.Name : "---");
            lvi.SubItems.Add(item_op.PidCoef.ToString("F1"));
            lvi.SubItems.Add(item_op.Diverter != null ? item_op.Diverter.Cfg.Name : "---");
            lvi.SubItems.Add(item_op.TempMtrDiv != null ? item_op.TempMtrDiv.Cfg.Name : "---");
            lvi.SubItems.Add(item_op.Scale != null ? item_op.Scale.Cfg.Name : "---");
            lvi.SubItems.Add(item_op.StartValve1 != null ? item_op.StartValve1.Cfg.Name : "---");
            lvi.SubItems.Add(item_op.InvertSV1 ? Strings.yes : Strings.no);
            lvi.SubItems.Add(item_op.StartValve2 != null ? item_op.StartValve2.Cfg.Name : "---");
            lvi.SubItems.Add(item_op.InvertSV2 ? Strings.yes : Strings.no);
            lvi.SubItems.Add((item_op.LagSV2).ToString());
            lvi.SubItems.Add(item_op.StartValve3 != null ? item_op.StartValve3.Cfg.Name : "---");
            lvi.SubItems.Add(item_op.InvertSV3 ? Strings.yes : Strings.no);
            lvi.SubItems.Add((item_op.LagSV3).ToString());

            // Output valves are visited in the same parent.Valves order as in Initialize and
            // UpdateOne, so each value lands in its own valve's column. j is the index the new
            // subitem will get.
            foreach (IValve v in parent.Valves)
            {
                int j = lvi.SubItems.Count;
                if (v.Category == ValveCategory.Output)
                {
                    if (item_op.ValvesOpen != null && item_op.ValvesOpen.Contains(v))
                    {
                        lvi.SubItems.Add(Strings.open);
                        lvi.SubItems[j].BackColor = Color.LightGray;
                    }
                    else if (item_op.ValvesClose != null && item_op.ValvesClose.Contains(v))
                    {
                        lvi.SubItems.Add(Strings.close);
                        lvi.SubItems[j].BackColor = Color.White;
                    }
                    else
                    {
                        lvi.SubItems.Add("---");
                        lvi.SubItems[j].BackColor = Color.White;
                    }
                }
            }

            // One cell is added per entry in RegVPositions. Positions outside 0..100, such as the
            // -1 that UpdateOne writes, are shown as "---".
            foreach (RegValvePosition rvp in item_op.RegVPositions)
            {
                int j = lvi.SubItems.Count;
                if (0 <= rvp.Position && rvp.Position <= 100)
                {
                    float pos = rvp.Position;
                    lvi.SubItems.Add(pos.ToString());
                    lvi.SubItems[j].BackColor = (pos != 0.0) ? Color.LightGray : Color.White;
                }
                else
                {
                    lvi.SubItems.Add("---");
                    lvi.SubItems[j].BackColor = Color.White;
                }
            }

            // The entity goes in the Tag, which the handlers and UpdateFlow use to reach it.
            lvi.Tag = item;
            Items.Add(lvi);
        }


        /// <summary>
        /// Writes a row's texts back into its entity: flows into the stored unit, "---" selections
        /// into null, and start valves, valve states and positions into packed strings.
        /// </summary>
        public override void UpdateOne(ListViewItem lvi, object myItem)
        {
            OutputPath item = (OutputPath)myItem;

            item.Name = lvi.Text;
            double a;
            bool bOk = Utils.TryParseUDouble(lvi.SubItems[(int)Column.Qfrom].Text, out a);
            // The cell holds the flow in the row's FlowUnit; ConvertFrom stores it in the unit
            // DrawOne converts from.
            item.Qfrom = Units.ConvertFrom(item.FlowUnit, a);
            double b;
            bOk &= Utils.TryParseUDouble(lvi.SubItems[(int)Column.Qto].Text, out b);
            item.Qto = Units.ConvertFrom(item.FlowUnit, b);

            item.Selector = lvi.SubItems[(int)Column.Selector].Text;

            item.FlowMeter = lvi.SubItems[(int)Column.RefFlowmtr].Text.Equals("---") ? null : lvi.SubItems[(int)Column.RefFlowmtr].Text;
            item.RegValve = lvi.SubItems[(int)Column.RegulValve].Text.Equals("---") ? null : lvi.SubItems[(int)Column.RegulValve].Text;

            float x;
            Utils.TryParseSFloat(lvi.SubItems[(int)Column.PidCoef].Text, out x);
            item.PidCoef = x;
            item.Diverter = lvi.SubItems[(int)Column.Div].Text.Equals("---") ? null : lvi.SubItems[(int)Column.Div].Text;
            item.TempMtrDiv = lvi.SubItems[(int)Column.Tdiv].Text.Equals("---") ? null : lvi.SubItems[(int)Column.Tdiv].Text;

            item.Scale = lvi.SubItems[(int)Column.Scale].Text.Equals("---") ? null : lvi.SubItems[(int)Column.Scale].Text;

            // A start valve of "---" becomes an empty name, so the packed string keeps its field
            // count.
            string x1 = lvi.SubItems[(int)Column.StartValve1].Text.Equals("---") ? string.Empty : lvi.SubItems[(int)Column.StartValve1].Text;
            bool b1 = lvi.SubItems[(int)Column.InvertSV1].Text.Equals(Strings.yes);

            string x2 = lvi.SubItems[(int)Column.StartValve2].Text.Equals("---") ? string.Empty : lvi.SubItems[(int)Column.StartValve2].Text;
            bool b2 = lvi.SubItems[(int)Column.InvertSV2].Text.Equals(Strings.yes);

            int lag2 = 0;
            // int.TryParse leaves the lag at 0 when the text is not a whole number.
            int.TryParse(lvi.SubItems[(int)Column.LagSV2].Text, out lag2);

            string x3 = lvi.SubItems[(int)Column.StartValve3].Text.Equals("---") ? string.Empty : lvi.SubItems[(int)Column.StartValve3].Text;
            bool b3 = lvi.SubItems[(int)Column.InvertSV3].Text.Equals(Strings.yes);

            int lag3 = 0;
            int.TryParse(lvi.SubItems[(int)Column.LagSV3].Text, out lag3);

            // Packs eight "~"-separated fields: valve, i or n for inverted, then valve, flag and
            // lag for slots 2 and 3. For example, SV1 "V1" inverted with the other slots empty and
            // lags 0 gives "V1~i~~n~0~~n~0".
            item.StartValve = string.Format("{0}~{1}~{2}~{3}~{4}~{5}~{6}~{7}", x1, b1 ? "i" : "n", x2, b2 ? "i" : "n", lag2, x3, b3 ? "i" : "n", lag3);


            string op = string.Empty;
            string cl = string.Empty;
            // jj counts only output valves, matching the column position each one got in
            // Initialize.
            int jj = 0;
            foreach (IValve v in parent.Valves)
            {
                if (v.Category == ValveCategory.Output)
                {
                    // The valve cell is read by column position, while the stored name comes from
                    // v.Cfg.Name.
                    string xx = lvi.SubItems[fixedColumnsCount + jj].Text;
                    if (xx.Equals(Strings.open))
                    {
                        // The names build semicolon-separated lists with no leading separator; for
                        // example, valves V1 and V3 open give "V1;V3". A "---" cell adds to
                        // neither list.
                        if (op != string.Empty)
                            op += ";";
                        op += v.Cfg.Name;
                    }
                    if (xx.Equals(Strings.close))
                    {
                        if (cl != string.Empty)
                            cl += ";";
                        cl += v.Cfg.Name;
                    }
                    jj++;
                }
            }

            item.ValvesOpen = op;
            item.ValvesClose = cl;

            // store valve positions
            //
            StringBuilder vpBuilder = new StringBuilder();

            // One value is written per regulating valve column, separated by ";" with none after
            // the last. An unparsable or out-of-range cell becomes -1, so three columns showing
            // 50, "---" and 0 give "50;-1;0".
            for (int j = 0; j < regulValvesCount; j++)
            {
                // reg-valve positions should start in the rvp list at
                //                [fixedColumnsCount + valvescount]
                float pos;
                if (Utils.TryParseUFloat(lvi.SubItems[fixedColumnsCount + valvescount + j].Text, out pos))
                {
                    if (0 <= pos && pos <= 100)
                        vpBuilder.Append(pos.ToString());
                    else
                        vpBuilder.Append("-1");     // position out of range
                }
                else
                {
                    vpBuilder.Append("-1");
                }

                if (j != regulValvesCount - 1)
                    vpBuilder.Append(";");
            }

            item.RegVPositions = vpBuilder.ToString();
        }


        /// <summary>
        /// Adds a new path row. An empty list first gets the "none" path; after that, new paths get
        /// the lowest numbered default name that is not taken.
        /// </summary>
        public void AddOne()
        {
            OutputPath item;

            // first, create the "none" path
            if (MyItems.Count < FixedRowsCount)
            {
                // ItemNr is MyItems.Count, so the first path gets 0, which is below FixedRowsCount
                // and marks the read-only row.
                item = new OutputPath(Strings._none_, MyItems.Count);
            }
            else
            {
                string name;
                // Tries suffixes 1, 2, 3 and so on until no existing name matches. With names
                // ending in 1 and 3 present, the suffix 2 is chosen.
                for (int n = 1; ; n++)
                {
                    name = Strings.New_output_path_name + n.ToString();

                    bool f = true;
                    foreach (OutputPath o in MyItems)
                    {
                        if (o.Name.Equals(name))
                            f = false;
                    }
                    if (f)
                        break;
                }
                item = new OutputPath(name, MyItems.Count);
            }

            AddOne(item);
        }


        public void RemoveSelected()
        {
            // The button states are reset only when the base class reports that something was
            // removed.
            if (base.RemoveSelected() && parent != null)
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
        }


        /// <summary>
        /// Returns one warning line per removed or renamed path that tests still use. Each such
        /// path's OriName is added to renmInfo, mapped to the new name or to an empty string for a
        /// removal.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            // The base handler runs first so that ToBeRemovedItems and MyItems reflect the list
            // view before they are examined.
            base.OkBtnClicked();

            string warnings = String.Empty;

            foreach (OutputPath removedItem in ToBeRemovedItems)
            {
                // Paths with no OriName were never loaded from the database, so no test can refer
                // to them.
                if (!String.IsNullOrEmpty(removedItem.OriName))
                {
                    int n = 0;
                    foreach (Test t in parent.Tests)
                    {
                        if (!String.IsNullOrEmpty(t.OutputPath) && t.OutputPath.Equals(removedItem.OriName)) n++;
                    }
                    if (n > 0)
                    {
                        warnings += string.Format(Strings._0_path_1_used_by_2_tests_will_be_removed_3, Strings.OutputTabPageTitle, removedItem.Name, n, Environment.NewLine);
                        // Dictionary.Add throws if OriName is already a key in renmInfo.
                        renmInfo.Add(removedItem.OriName, string.Empty);
                    }
                }
            }

            foreach (OutputPath myItem in MyItems)
            {
                // A path counts as renamed when its current name differs from the name it was
                // loaded with.
                if (!String.IsNullOrEmpty(myItem.OriName) && myItem.OriName != myItem.Name)
                {
                    int n = 0;
                    foreach (Test t in parent.Tests)
                    {
                        if (!String.IsNullOrEmpty(t.OutputPath) && t.OutputPath.Equals(myItem.OriName)) n++;
                    }
                    if (n > 0)
                    {
                        warnings += string.Format(Strings._0_path_1_used_by_2_tests_will_be_renamed_to_3_4, Strings.OutputTabPageTitle, myItem.OriName, n, myItem.Name, Environment.NewLine);
                        renmInfo.Add(myItem.OriName, myItem.Name);
                    }
                }
            }

            return warnings;
        }


        /// <summary>
        /// Points every test whose OutputPath equals a key at that key's new value; a removed path
        /// maps to an empty string.
        /// </summary>
        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
            // All queries run before any test is changed, so each query sees the original names.
            // With renames A to B and B to C, updating at once could let the later query for B
            // catch tests just moved from A and send them on to C.
            var pending = new List<KeyValuePair<Test, string>>();
            foreach (var key in renameInfo.Keys)
            {
                var tests = parent.Session.QueryOver<Test>().Where(x => x.OutputPath == key).List();
                foreach (Test t in tests)
                {
                    pending.Add(new KeyValuePair<Test, string>(t, renameInfo[key]));
                }
            }
            foreach (var p in pending)
            {
                p.Key.OutputPath = p.Value;
                parent.Session.Update(p.Key);
            }
        }


        /// <summary>
        /// Deletes the removed paths, saves or updates all remaining ones through the dialog's
        /// session, then stores the column widths.
        /// </summary>
        public void OkBtnClicked()
        {
            base.OkBtnClicked();

            foreach (OutputPath item_toBeRemoved in ToBeRemovedItems)
            {
                parent.Session.Delete(item_toBeRemoved);
            }

            foreach (OutputPath item_myItem in MyItems)
            {
                parent.Session.SaveOrUpdate(item_myItem);
            }

            SaveUISettings();
        }


        /// <summary>
        /// Saves the column widths to local settings only when the column count or any width
        /// differs from what is stored.
        /// </summary>
        private void SaveUISettings()
        {
            LocalSettings settings = Program.LocalSettings;

            bool changed = false;

            // The count changes when output or regulating valves are added or removed; then every
            // width is written again.
            if (Columns.Count != settings.OutputColumnCount)
            {
                changed = true;
            }
            else
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i].Width != settings.OutputColumnWidths[i])
                    {
                        changed = true;
                        break;
                    }
                }
            }

            if (changed)
            {
                // Widths are stored by column position, the same indices Initialize reads them
                // back from.
                settings.OutputColumnWidths = new int[Columns.Count];
                for (int i = 0; i < Columns.Count; i++)
                {
                    settings.OutputColumnWidths[i] = Columns[i].Width;
                }
                settings.Save();
            }
        }

    }
}
