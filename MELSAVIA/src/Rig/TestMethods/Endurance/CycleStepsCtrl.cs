/*
 * Shows an endurance cycle as a list with one row per step: a duration column followed by one
 * column per valve from the dialog's Valves list, each cell reading open, close or ---. DrawOne
 * turns a step's open and close bit masks into cells, and UpdateOne turns edited cells back into
 * the step, so the valve column at offset i stands for bit i in both directions. Cells are edited
 * through hidden editors created in Initialize, and only while the list is unlocked.
 * SubItemEndEditing rejects invalid text before it can reach a step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Shared;
using Res = MELSAVIA.Resources;
using log4net;
using System.Drawing;

namespace MELSAVIA.Rig.TestMethods.Endurance {
    public class CycleStepsCtrl : BaseWithListViewEx<CycleStep>, ITabWithListViewEx {
        private static readonly ILog log = LogManager.GetLogger(typeof(CycleStepsCtrl));

        public CycleStepsCtrl() {}

        /// <summary>
        /// Must run once, after the control is on its tab and after parent.Valves is filled. Widths
        /// scale with the dialog's DPI: at 144 DPI the duration column is 100 * 144 / 96 = 150
        /// pixels and each valve column is 75.
        /// </summary>
        public void Initialize(IList<CycleStep> sequence, CycleDlg parent, Control parentControl) {
            this.sequence = sequence;
            this.parent = parent;
            this.parentControl = parentControl;           
            Name = "Dummy";
            MyItems = sequence;            
            SubItemClicked += listViewEx_SubItemClicked;
            SubItemRightClicked += listViewEx_SubItemRightClicked;
            SubItemEndEditing += listViewEx_SubItemEndEditing;
            Columns.Add(Res.Strings.Duration_ms, 100 * parent.Dpi / 96);
            vCount = 0;
            foreach(IValve v in parent.Valves) {
                Columns.Add(v.Cfg.Name, 50 * parent.Dpi / 96);
                vCount++;
            }
            // Editors are indexed by column. Slot 0 is a text box for the duration, and every slot
            // from fixedCount on is a combo box offering ---, open and close; all are added hidden
            // to the dialog.
            editors = new Control[fixedCount + vCount];            
            TextBox textBox;
            editors[0] = textBox = new TextBox();
            textBox.Visible = false;
            parent.Controls.Add(textBox);
            ComboBox comboBox;
            for (int i = fixedCount; i < fixedCount + vCount; i++) {
                editors[i] = comboBox = new ComboBox();
                comboBox.Visible = false;
                comboBox.Items.Add("---");
                comboBox.Items.Add(Res.Strings.open);
                comboBox.Items.Add(Res.Strings.close);
                parent.Controls.Add(comboBox);
            }
            RedrawAll();            
        }

        void listViewEx_SubItemClicked(object sender, Common.Forms.SubItemEventArgs e) {
            // Clicks while locked, or on a column without an editor, are ignored.
            if (!Unlocked || e.SubItem >= editors.Length) return;
            StartEditing(editors[e.SubItem], e.Item, e.SubItem);
        }

        /// <summary>
        /// After confirmation, copies the clicked cell's text and colour into the same column of
        /// every row below it. Rows above it and the clicked row stay unchanged, and only the
        /// displayed cells change, not the steps.
        /// </summary>
        void listViewEx_SubItemRightClicked(object sender, Common.Forms.SubItemEventArgs e) {
            if (!Unlocked || e.SubItem >= editors.Length) return;

            if (MessageBox.Show(Res.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell, Res.Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                int s = e.SubItem;
                string newValue = null;
                Color newBackcolor = Color.White;

                foreach (ListViewItem item in Items) {
                    if (newValue != null) {
                        item.SubItems[s].Text = newValue;
                        item.SubItems[s].BackColor = newBackcolor;
                        continue;
                    }
                    if (item == e.Item) {
                        newValue = item.SubItems[s].Text;
                        newBackcolor = item.SubItems[s].BackColor;
                        continue;                        
                    }
                }
            }
        }

        void listViewEx_SubItemEndEditing(object sender, Common.Forms.SubItemEndEditingEventArgs e) {
            if (e.SubItem == (int)Column.Duration) {
                uint val;
                // The duration must be a whole number above zero and a multiple of
                // DurationIncrement. 30 is accepted, while 25 and 0 are rejected and the cell
                // reverts to its previous text.
                if(!uint.TryParse(e.DisplayText, out val) || val % DurationIncrement != 0 || val == 0) {
                    e.DisplayText = e.Item.Text;
                    e.Cancel = true;
                }
                return;
            } else if (e.SubItem >= fixedCount && e.SubItem < fixedCount + vCount) {
                // Valve cells accept only the three combo box texts. An accepted open cell turns
                // light grey and the others white, matching DrawOne.
                if(e.DisplayText != Res.Strings.open && e.DisplayText != Res.Strings.close && e.DisplayText != "---") {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                } else {
                    e.Item.SubItems[e.SubItem].BackColor = (e.DisplayText == Res.Strings.open) ? Color.LightGray : Color.White;
                }
                return;
            }
        }

        /// <summary>
        /// An open bit wins over a close bit for the same valve. With three valves, ValvesOpen 5
        /// and ValvesClose 2 give open, close, open. Per-cell colours only show because
        /// UseItemStyleForSubItems is off.
        /// </summary>
        public override void DrawOne(object myItem) {
            CycleStep cycleStep = (CycleStep)myItem;
            ListViewItem lvi = new ListViewItem(cycleStep.Duration.ToString());
            lvi.UseItemStyleForSubItems = false;
            for (int i = 0; i < parent.Valves.Count; i++) {
                if ((cycleStep.ValvesOpen & (1<<i)) != 0) {
                    lvi.SubItems.Add(Res.Strings.open);
                    lvi.SubItems[lvi.SubItems.Count-1].BackColor = Color.LightGray;
                } else if((cycleStep.ValvesClose & (1 << i)) != 0) {
                    lvi.SubItems.Add(Res.Strings.close);
                    lvi.SubItems[lvi.SubItems.Count - 1].BackColor = Color.White;
                } else {
                    lvi.SubItems.Add("---");
                    lvi.SubItems[lvi.SubItems.Count - 1].BackColor = Color.White;
                }
            }
            lvi.Tag = cycleStep;
            Items.Add(lvi);
        }

        /// <summary>
        /// A valid duration is copied into the step; an invalid one is replaced on screen by the
        /// step's current value. The masks are rebuilt from zero, so --- clears both bits and bits
        /// beyond the valve count are dropped: open, ---, close gives ValvesOpen 1 and ValvesClose
        /// 4.
        /// </summary>
        public override void UpdateOne(ListViewItem lvi, object myItem) {
            CycleStep cycleStep = (CycleStep)myItem;
            uint val;
            if (uint.TryParse(lvi.Text, out val) && val > 0 && val % DurationIncrement == 0) {
                cycleStep.Duration = val;
            } else {
                lvi.Text = cycleStep.Duration.ToString();
            }
            int si = 0;
            uint op = 0;
            uint cl = 0;
            for (int i = 0; i < parent.Valves.Count; i++) {
                IValve v = parent.Valves[i];
                string value = lvi.SubItems[fixedCount + si++].Text;
                if (value.Equals(Res.Strings.open))
                    op += 1u << i;
                if (value.Equals(Res.Strings.close))
                    cl += 1u << i;
            }
            cycleStep.ValvesOpen = op;
            cycleStep.ValvesClose = cl;
        }

        /// <summary>
        /// FixedColumnsCount is the number of columns before the first valve column, here one.
        /// </summary>
        enum Column { Duration, FixedColumnsCount };

        /// <summary>
        /// Appends a step holding the default values of a new CycleStep.
        /// </summary>
        public void AddOne() {
            AddOne(new CycleStep());            
        }

        /// <summary>
        /// After the base class reports a removal, the dialog's up and down buttons are disabled as
        /// for no selection.
        /// </summary>
        public void RemoveSelected() {
            if (base.RemoveSelected() && parent != null) {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
            }
        }

        /// <summary>
        /// Endurance steps produce no warnings, and the rename map is left as it is.
        /// </summary>
        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo) {
            return "";
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo) {
        }        

        /// <summary>
        /// Every accepted duration must be a multiple of this value.
        /// </summary>
        const uint DurationIncrement = 10;
        IList<CycleStep> sequence;
        CycleDlg parent;
        Control parentControl;
        Control[] editors;
        int vCount;
        readonly int fixedCount = (int)Column.FixedColumnsCount;
    } // end class
} // end namespace
