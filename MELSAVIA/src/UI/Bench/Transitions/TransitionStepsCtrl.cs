/*
 * Provides two list-view editors for the steps of a sequence inside TransitionsDlg. The first
 * shows one row per TransitionStep, with duration, message and end condition, then one column per
 * IPumpFM valve, per regulating valve and per other valve. The second shows VirtualBenchStep rows
 * with only a duration column. Initialize must run first: it binds MyItems, builds the columns and
 * a hidden editor per column, then calls RedrawAll. SubItemEndEditing checks edited text and
 * cancels bad input, and UpdateOne writes a row back into its step. Initialize, DrawOne and
 * UpdateOne all walk parent.Valves in the same order, so their column layouts stay in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Common;
using Config.Entities;
using Common.Forms;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig;
using MELSAVIA.Rig.GenericDevices;
using System.Linq;

namespace MELSAVIA.UI.Bench.Transitions
{
    /// <summary>
    /// Edits the steps of one TransitionSequence. Each editable column has a matching entry in
    /// editors at the same index.
    /// </summary>
    public class TransitionStepsCtrl : UI.Shared.BaseWithListViewEx<TransitionStep>, UI.Shared.ITabWithListViewEx
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TransitionStepsCtrl));

        /// <summary>
        /// Indexes of the three fixed leading columns. FixedColumnsCount has the same value as
        /// FixedCount.
        /// </summary>
        private enum Column
        {
            Duration = 0,
            Message = 1,
            Condition = 2,
            FixedColumnsCount = 3,
        }

        TransitionSequence sequence;

        TransitionsDlg parent;

        Control parentControl;
        Control[] editors;

        /// <summary>
        /// These counts split the dynamic columns into ranges. With 2 IPumpFM valves, 1 regulating
        /// valve and 4 other valves, pumps use columns 3–4, the regulating valve uses 5, the valves
        /// use 6–9, and editors has 10 entries.
        /// </summary>
        int fmPumpCount;
        int regvCount;
        int vCount;

        const int FixedCount = 3;
        /// <summary>
        /// conditionNames, conditionComponents and conditionIDs are parallel lists filled in
        /// Initialize. Index i holds a displayed condition name, the component that owns it and its
        /// index in that component. UpdateOne uses them to turn the cell text back into
        /// "component~index".
        /// </summary>
        IList<string> conditionNames = new List<string>();
        IList<string> conditionComponents = new List<string>();
        IList<int> conditionIDs = new List<int>();

        public TransitionStepsCtrl()
        {
        }

        public void Initialize(TransitionSequence sequence, TransitionsDlg parent, Control parentControl)
        {
            this.sequence = sequence;
            this.parent = parent;
            this.parentControl = parentControl;

            Name = sequence.Name;
            // Rows are drawn from and written back to the sequence's own step list.
            MyItems = sequence.TransitionSteps;

            this.SubItemClicked += listViewEx_SubItemClicked;
            this.SubItemRightClicked += listViewEx_SubItemRightClicked;
            this.SubItemEndEditing += listViewEx_SubItemEndEditing;

            vCount = 0;
            fmPumpCount = 0;
            // regvCount is known straight away, but the pump and valve counts are only found while
            // their columns are added below.
            regvCount = parent.RegulValves.Count;

            // Widths are multiplied before the integer division so that precision is kept. At a
            // Dpi twice Dpi100pct, 70 becomes 140.
            Columns.Add(Resources.Strings.Duration_s, 70 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Resources.Strings.Message, 100 * parent.Dpi / Constants.Dpi100pct);
            Columns.Add(Resources.Strings.End_Condition, 80 * parent.Dpi / Constants.Dpi100pct);
            // parent.Valves is walked twice, once for IPumpFM valves and once for the rest, so
            // that all pump columns come first, the regulating valves sit in the middle and plain
            // valves come last.
            foreach (IValve v in parent.Valves)
                if (v is IPumpFM)
                {
                    Columns.Add(v.Cfg.Name + " [%]", 45 * parent.Dpi / Constants.Dpi100pct); ++fmPumpCount;
                }
            foreach (IRegValve r in parent.RegulValves)
                Columns.Add(r.Cfg.Name + " [%]", 55 * parent.Dpi / Constants.Dpi100pct);
            foreach (IValve v in parent.Valves)
                if (!(v is IPumpFM))
                {
                    Columns.Add(v.Cfg.Name, 40 * parent.Dpi / Constants.Dpi100pct); ++vCount;
                }

            // Sized to the total column count, so editors[e.SubItem] is the editor for the clicked
            // column.
            editors = new Control[FixedCount + fmPumpCount + regvCount + vCount];

            TextBox tb;

            // Editors are added to the dialog and kept hidden. Duration and Message are edited as
            // free text.
            editors[0] = tb = new TextBox(); tb.Visible = false; parent.Controls.Add(tb);
            editors[1] = tb = new TextBox(); tb.Visible = false; parent.Controls.Add(tb);

            ComboBox tc;

            // "---" comes first and stands for "no end condition", which UpdateOne stores as
            // "None".
            editors[2] = tc = new ComboBox();
            tc.Visible = false;
            tc.Items.Add("---");

            foreach (IComponent component in parent.MelsaviaComponents)
                if (component is ISequenceCondition)
                {
                    ISequenceCondition sequenceComponent = component as ISequenceCondition;
                    // Every condition of every ISequenceCondition component is listed in component
                    // order, and the three parallel lists get one entry each in that same order.
                    for (int i = 0; i < sequenceComponent.ConditionsCount; i++)
                    {
                        tc.Items.Add(sequenceComponent.ConditionName(i));
                        conditionNames.Add(sequenceComponent.ConditionName(i));
                        conditionComponents.Add(component.Name);
                        conditionIDs.Add(i);
                    }
                }
            parent.Controls.Add(tc);

            // The pump choices are only suggestions. SubItemEndEditing accepts "---", the default
            // string or any value from 0 to 100.
            for (int i = FixedCount; i < FixedCount + fmPumpCount; i++)
            {
                editors[i] = tc = new ComboBox();
                tc.Visible = false;

                tc.Items.Add("---");
                tc.Items.Add(Resources.Strings.dflt);
                tc.Items.Add("0");
                tc.Items.Add("30");
                tc.Items.Add("40");
                tc.Items.Add("50");
                tc.Items.Add("60");
                tc.Items.Add("70");
                tc.Items.Add("75");
                tc.Items.Add("80");
                tc.Items.Add("85");
                tc.Items.Add("90");
                tc.Items.Add("92");
                tc.Items.Add("94");
                tc.Items.Add("96");
                tc.Items.Add("98");
                tc.Items.Add("100");

                parent.Controls.Add(tc);
            }

            // Regulating valves take "---" or a percentage from 0 to 100 and have no default
            // entry.
            for (int i = FixedCount + fmPumpCount; i < FixedCount + fmPumpCount + regvCount; i++)
            {
                editors[i] = tc = new ComboBox();
                tc.Visible = false;

                tc.Items.Add("---");
                tc.Items.Add("0");
                tc.Items.Add("25");
                tc.Items.Add("50");
                tc.Items.Add("75");
                tc.Items.Add("100");

                parent.Controls.Add(tc);
            }

            // Plain valves take only "---", open or close.
            for (int i = FixedCount + fmPumpCount + regvCount; i < FixedCount + fmPumpCount + regvCount + vCount; i++)
            {
                editors[i] = tc = new ComboBox();
                tc.Visible = false;

                tc.Items.Add("---");
                tc.Items.Add(Resources.Strings.open);
                tc.Items.Add(Resources.Strings.close);

                parent.Controls.Add(tc);
            }

            RedrawAll();
        }

        void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // Edits are ignored while the control is locked, and for any column that has no
            // editor.
            if (!Unlocked || e.SubItem >= editors.Length)
                return;

            StartEditing(editors[e.SubItem], e.Item, e.SubItem);
        }

        void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            // Copies the clicked cell down to the rows below it once the user says Yes.
            if (!Unlocked || e.SubItem >= editors.Length)
                return;

            var answered = MessageBox.Show(Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell, Resources.Strings.Confirmation,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (DialogResult.Yes == answered)
            {
                int si = e.SubItem;
                String strToCopy = null;
                Color colorToCopy = Color.White;

                // Items are walked in display order. strToCopy stays null until the clicked row is
                // reached, so rows above it are skipped. After that, every later row that has this
                // column gets the text and background color, which keeps open valves gray.
                foreach (ListViewItem li in Items)
                {
                    if (strToCopy != null && li.SubItems.Count > si)
                    {
                        li.SubItems[si].Text = strToCopy;
                        li.SubItems[si].BackColor = colorToCopy;
                    }
                    // always check if current item has required subItem
                    else if (li == e.Item)
                    {
                        strToCopy = li.SubItems[si].Text;
                        colorToCopy = li.SubItems[si].BackColor;
                    }

                }
            }
        }

        /// <summary>
        /// Each branch that rejects input puts the previous cell text back and sets Cancel, so the
        /// cell keeps its old value.
        /// </summary>
        void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            if (e.SubItem == (int)Column.Duration)
            {
                int duration;
                // Only positive whole numbers are accepted. "0", "-5" and "1.5" are all rejected.
                // Column 0 is the item's own Text, so that is what gets restored.
                if (!int.TryParse(e.DisplayText, out duration) || duration <= 0)
                {
                    e.DisplayText = e.Item.Text;
                    e.Cancel = true;
                }
            }
            else if (e.SubItem == (int)Column.Message)
            {
                // Messages of 255 characters or more are rejected, so the longest accepted message
                // is 254 characters.
                if (e.DisplayText.Length >= 255)
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.SubItem == (int)Column.Condition)
            {
                // The text must match one of the combo entries exactly, either "---" or a listed
                // condition name.
                if (!((ComboBox) editors[(int)Column.Condition]).Items.Contains(e.DisplayText))
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.SubItem >= FixedCount && e.SubItem < FixedCount + fmPumpCount)
            {
                float pct;
                // For pump columns, "---" and the default string are accepted as they are.
                // Anything else must parse through Utils.TryParseUFloat to a value from 0 to 100,
                // so "101" is rejected.
                if (!(e.DisplayText.Equals("---") || e.DisplayText.Equals(Resources.Strings.dflt)) && (!Utils.TryParseUFloat(e.DisplayText, out pct) || !(pct >= 0 && pct <= 100)))
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.SubItem >= FixedCount + fmPumpCount && e.SubItem < FixedCount + fmPumpCount + regvCount)
            {
                float pct;
                if (!(e.DisplayText.Equals("---")) && (!Utils.TryParseUFloat(e.DisplayText, out pct) || !(pct >= 0 && pct <= 100)))
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.SubItem >= FixedCount + fmPumpCount + regvCount && e.SubItem < FixedCount + fmPumpCount + regvCount + vCount)
            {
                if (e.DisplayText != Resources.Strings.open &&
                   e.DisplayText != Resources.Strings.close &&
                   e.DisplayText != "---")
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                    return;
                }

                // The color is set the same way DrawOne sets it: gray for open and white
                // otherwise.
                e.Item.SubItems[e.SubItem].BackColor =
                    e.DisplayText == Resources.Strings.open ? Color.LightGray : Color.White;
            }
        }

        /// <summary>
        /// Builds one row from a step, adding subitems in column order.
        /// </summary>
        public override void DrawOne(object myItem)
        {
            TransitionStep step = (TransitionStep)myItem;
            IList<IValve> vo = new List<IValve>(), vc = null;

            // ValvesOpen and ValvesClose are semicolon-joined component names. Each name is looked
            // up among parent.MelsaviaComponents and cast to IValve.
            if (step.ValvesOpen != null)
                foreach (string vName in step.ValvesOpen.Split(';'))
                    vo.Add((IValve)MelsaviaComponents.FindComponent(vName, parent.MelsaviaComponents));

            vc = new List<IValve>();
            if (step.ValvesClose != null)
                foreach (string vName in step.ValvesClose.Split(';'))
                    vc.Add((IValve)MelsaviaComponents.FindComponent(vName, parent.MelsaviaComponents));

            {
                int duration = step.Duration;
                var lvi = new ListViewItem(duration.ToString());

                // Without this, the row style would override the per-cell BackColor used for open
                // valves.
                lvi.UseItemStyleForSubItems = false;

                lvi.SubItems.Add(string.IsNullOrEmpty(step.Message) ? string.Empty : step.Message);

                // EndCondition is either "None" or "componentName~index". The condition name is
                // shown only when the component implements ISequenceCondition and the index is
                // within ConditionsCount. Any other form shows "---".
                if (step.EndCondition == "None")
                    lvi.SubItems.Add("---");
                else
                {
                    var condition = step.EndCondition.Split('~');
                    if (condition.Length == 2)
                    {
                        var component = MelsaviaComponents.FindComponent(condition[0], parent.MelsaviaComponents) as ISequenceCondition;
                        int conditionID;
                        if (component != null && int.TryParse(condition[1], out conditionID) && conditionID >= 0 && conditionID < component.ConditionsCount)
                            lvi.SubItems.Add(component.ConditionName(conditionID));
                        else
                            lvi.SubItems.Add("---");
                    }
                    else
                        lvi.SubItems.Add("---");
                }

                // Percentages are matched to columns by position, and missing entries show "---".
                // For example, "50" with three pumps shows 50, ---, ---.
                var pct_fm_strs = step.PumpWithFMPcts != null ? step.PumpWithFMPcts.Split(';') : new string[0];
                for (int i = 0; i < fmPumpCount; i++)
                    lvi.SubItems.Add(i < pct_fm_strs.Length ? pct_fm_strs[i] : "---");

                var pct_rv_strs = step.RegulValvesPct != null ? step.RegulValvesPct.Split(';') : new string[0];
                for (int i = 0; i < regvCount; i++)
                    lvi.SubItems.Add(i < pct_rv_strs.Length ? pct_rv_strs[i] : "---");

                // Only non-IPumpFM valves get open or close cells. A pump's state comes from its
                // percentage column.
                foreach (IValve valve in parent.Valves)
                    // rest of the valves in form Open or Close or -
                    if (!(valve is IPumpFM))
                    {
                        if (vo != null && vo.Contains(valve))
                        {
                            lvi.SubItems.Add(Resources.Strings.open);
                            lvi.SubItems[lvi.SubItems.Count - 1].BackColor = Color.LightGray;
                        }
                        else if (vc != null && vc.Contains(valve))
                        {
                            lvi.SubItems.Add(Resources.Strings.close);
                            lvi.SubItems[lvi.SubItems.Count - 1].BackColor = Color.White;
                        }
                        else
                        {
                            lvi.SubItems.Add("---");
                            lvi.SubItems[lvi.SubItems.Count - 1].BackColor = Color.White;
                        }
                    }

                lvi.Tag = step;
                Items.Add(lvi);
            }
        }

        /// <summary>
        /// Writes the edited row back into the step. An invalid duration in the cell is replaced by
        /// the stored one.
        /// </summary>
        public override void UpdateOne(ListViewItem lvi, object myItem)
        {
            TransitionStep step = (TransitionStep)myItem;

            int duration;
            if (int.TryParse(lvi.Text, out duration) && duration > 0)
                step.Duration = duration;
            else
                lvi.Text = step.Duration.ToString();

            if (lvi.SubItems[(int)Column.Message].Text.Length == 0)
                step.Message = string.Empty;
            else
                step.Message = lvi.SubItems[(int)Column.Message].Text;

            // End condition
            step.EndCondition = "None";
            // EndCondition is reset to "None" first and changed only if the cell text matches a
            // known condition name. "---" matches none, and the first matching entry wins.
            for (var i = 0; i < conditionNames.Count; i++)
            {
                if (lvi.SubItems[(int)Column.Condition].Text.Equals(conditionNames[i]))
                {
                    step.EndCondition = string.Format("{0}~{1}", conditionComponents[i], conditionIDs[i]);
                    break;
                }
            }

            // Both lists have form sequence of Pname;
            string pumpsOpen = string.Empty;
            string pumpsClosed = string.Empty;
            string fmPumpPcts = string.Empty;

            // offset counts pumps in parent.Valves order, so the n-th pump reads column FixedCount
            // + n − 1.
            int offset = 0;
            foreach (IValve valve in parent.Valves)
                // First set FM pumps
                if (valve is IPumpFM)
                {
                    string str = lvi.SubItems[FixedCount + offset++].Text;

                    // A separator is added before every entry after the first. A value that is
                    // neither "---", the default nor a valid 0–100 number adds nothing, which
                    // leaves an empty entry between the separators.
                    if (offset > 1) fmPumpPcts += ";";
                    if (str.Equals("---")) fmPumpPcts += str;
                    else if (str.Equals(Resources.Strings.dflt))
                    {
                        // A default setting counts as open. For example, pumps "---", "80" and "0"
                        // give "---;80;0", with the second pump added to the open list and the
                        // third to the close list.
                        fmPumpPcts += str;
                        if (pumpsOpen != string.Empty) pumpsOpen += ";";
                        pumpsOpen += valve.Cfg.Name;
                    }
                    else
                    {
                        float pct;
                        if (Utils.TryParseUFloat(str, out pct) && pct >= 0 && pct <= 100)
                        {
                            fmPumpPcts += str;
                            if (pct > 0)
                            {
                                if (pumpsOpen != string.Empty) pumpsOpen += ";";
                                pumpsOpen += valve.Cfg.Name;
                            }
                            else
                            {
                                if (pumpsClosed != string.Empty)
                                    pumpsClosed += ";";
                                pumpsClosed += valve.Cfg.Name;
                            }
                        }
                    }
                }
            step.PumpWithFMPcts = fmPumpPcts;

            string regvalvesPcts = string.Empty;

            // Regulating valve percentages are joined by position in the same way. An invalid cell
            // leaves an empty entry.
            for (var i = 0; i < regvCount; i++)
            {
                if (i > 0)
                    regvalvesPcts += ";";

                int index = FixedCount + fmPumpCount + i;
                float pct;

                if (lvi.SubItems[index].Text.Equals("---") || (Utils.TryParseUFloat(lvi.SubItems[index].Text, out pct) && pct >= 0 && pct <= 100))
                    regvalvesPcts += lvi.SubItems[index].Text;
            }

            step.RegulValvesPct = regvalvesPcts;

            // Open and Close command lists
            int j = 0;
            for (int i = 0; i < parent.Valves.Count; ++i)
                if (!(parent.Valves[i] is IPumpFM))
                {
                    string str = lvi.SubItems[FixedCount + fmPumpCount + regvCount + j++].Text;

                    // "---" adds the valve to neither list.
                    if (str.Equals(Resources.Strings.open))
                    {
                        if (pumpsOpen != string.Empty)
                            pumpsOpen += ";";

                        pumpsOpen += parent.Valves[i].Cfg.Name;
                    }

                    if (str.Equals(Resources.Strings.close))
                    {
                        if (pumpsClosed != string.Empty)
                            pumpsClosed += ";";

                        pumpsClosed += parent.Valves[i].Cfg.Name;
                    }
                }

            // Both lists hold pumps as well as plain valves, for example "P2;V1".
            step.ValvesOpen = pumpsOpen;
            step.ValvesClose = pumpsClosed;
        }

        /// <summary>
        /// Adds a new step built from the current step count and this sequence.
        /// </summary>
        public void AddOne()
        {
            AddOne(new TransitionStep(MyItems.Count, sequence));
        }

        /// <summary>
        /// When the base class reports that something was removed, the dialog is told that nothing
        /// is selected so it can refresh its buttons.
        /// </summary>
        public void RemoveSelected()
        {
            if (base.RemoveSelected())
            {
                if (parent != null)
                    parent.UpdateButtonStates(UI.Shared.SharedButtons.SelectedItemPos.None);
            }
        }

        /// <summary>
        /// No warnings are produced before saving.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            return string.Empty;
        }

        /// <summary>
        /// Renames need no updates here.
        /// </summary>
        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
        }
    }


    /// <summary>
    /// Edits the steps of one VirtualBenchSequence, where each row has only a duration.
    /// </summary>
    public class VirtualBenchStepsCtrl : UI.Shared.BaseWithListViewEx<VirtualBenchStep>, UI.Shared.ITabWithListViewEx
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(VirtualBenchStepsCtrl));

        private enum Column
        {
            Duration = 0,
            FixedColumnsCount = 1,
        }

        VirtualBenchSequence sequence;

        // Common to all ctrls
        TransitionsDlg parent;

        Control parentControl;
        Control[] editors;

        int fmPumpCount;
        int regvCount;
        int vCount;

        /// <summary>
        /// Only the duration column is fixed, and no valve columns are added.
        /// </summary>
        const int FixedCount = 1;

        public VirtualBenchStepsCtrl()
        {
        }

        public void Initialize(VirtualBenchSequence sequence, TransitionsDlg parent, Control parentControl)
        {
            this.sequence = sequence;
            this.parent = parent;
            this.parentControl = parentControl;

            Name = sequence.Name;
            MyItems = sequence.VirtualBenchSteps;

            this.SubItemClicked += listViewEx_SubItemClicked;
            this.SubItemRightClicked += listViewEx_SubItemRightClicked;
            this.SubItemEndEditing += listViewEx_SubItemEndEditing;

            // All dynamic counts are zero, so editors has a single entry, the duration TextBox.
            vCount = 0;
            fmPumpCount = 0;
            regvCount = 0;

            Columns.Add(Resources.Strings.Duration_s, 70 * parent.Dpi / Constants.Dpi100pct);

            // Length is 1 here, so clicks on any other column are ignored by the handlers.
            editors = new Control[FixedCount + vCount + fmPumpCount + regvCount];

            editors[(int)Column.Duration] = new TextBox();
            editors[(int)Column.Duration].Visible = false;
            parent.Controls.Add(editors[(int)Column.Duration]);

            RedrawAll();
        }

        void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (!Unlocked || e.SubItem >= editors.Length)
                return;

            StartEditing(editors[e.SubItem], e.Item, e.SubItem);
        }

        void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            // Uses the same copy-down rule as the transition steps: rows above the clicked row are
            // skipped, and every row below gets its text and color.
            if (!Unlocked || e.SubItem >= editors.Length)
                return;

            var answered = MessageBox.Show(Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell, Resources.Strings.Confirmation,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (DialogResult.Yes == answered)
            {
                int si = e.SubItem;
                String strToCopy = null;
                Color colorToCopy = Color.White;

                foreach (ListViewItem li in Items)
                {
                    if (strToCopy != null && li.SubItems.Count > si)
                    {
                        li.SubItems[si].Text = strToCopy;
                        li.SubItems[si].BackColor = colorToCopy;
                    }
                    // always check if current item has required subItem
                    else if (li == e.Item)
                    {
                        strToCopy = li.SubItems[si].Text;
                        colorToCopy = li.SubItems[si].BackColor;
                    }

                }
            }
        }

        void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            if (e.SubItem == (int)Column.Duration)
            {
                int duration;
                // Only positive whole numbers are accepted. On rejection the item's previous Text
                // is restored.
                if (!int.TryParse(e.DisplayText, out duration) || duration <= 0)
                {
                    e.DisplayText = e.Item.Text;
                    e.Cancel = true;
                }
            }

            if (e.SubItem >= FixedCount)
            {
                e.Item.SubItems[e.SubItem].BackColor =
                    e.DisplayText == Resources.Strings.open ? Color.LightGray : Color.White;
            }
        }

        /// <summary>
        /// Builds a row that holds only the duration and keeps the step in Tag.
        /// </summary>
        public override void DrawOne(object myItem)
        {
            VirtualBenchStep step = (VirtualBenchStep)myItem;

            int duration = step.Duration;
            ListViewItem li = new ListViewItem(duration.ToString());
            li.Tag = step;
            Items.Add(li);
        }

        public override void UpdateOne(ListViewItem lvi, object myItem)
        {
            VirtualBenchStep step = (VirtualBenchStep)myItem;

            // A positive integer updates the step. Anything else resets the cell to the stored
            // duration.
            int duration;
            if (int.TryParse(lvi.Text, out duration) && duration > 0)
                step.Duration = duration;
            else
                lvi.Text = step.Duration.ToString();
        }

        /// <summary>
        /// Adds a new step built from the current step count and this sequence.
        /// </summary>
        public void AddOne()
        {
            AddOne(new VirtualBenchStep(MyItems.Count, sequence));
        }

        /// <summary>
        /// After a successful removal, the dialog's buttons are reset to the no-selection state.
        /// </summary>
        public void RemoveSelected()
        {
            if (base.RemoveSelected())
            {
                if (parent != null)
                    parent.UpdateButtonStates(UI.Shared.SharedButtons.SelectedItemPos.None);
            }
        }

        /// <summary>
        /// No warnings are produced before saving.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            return string.Empty;
        }

        /// <summary>
        /// Renames need no updates here.
        /// </summary>
        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
        }
    }
}
