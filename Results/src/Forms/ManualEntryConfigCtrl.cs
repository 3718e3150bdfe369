/*
 * A user control for building an ordered list of manual-entry item specs. The left side shows
 * every entry of ManualEntryItemSpec.AllItems in three tree views: grouped by quantity, grouped by
 * category, and sorted by name. The right side is a list view of the host-supplied SelectedItems
 * list, where the caption and units of each row can be edited in place. Add, remove and reorder
 * actions change SelectedItems directly and then rebuild the list view from it, so row index and
 * list index always match. The Unlocked property turns all of these inputs on or off together.
 */
using Common;
using Common.Forms;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Results.Forms
{
    public partial class ManualEntryConfigCtrl : UserControl
    {
        /// <summary>
        /// Positions of the list view's subitems as RedrawSelected adds them (0 name, 1 caption, 2
        /// units), used to tell which cell was clicked or edited.
        /// </summary>
        private enum Column { Item, Caption, Units, Count };
        /// <summary>
        /// In-place editors indexed by Column, so editors[e.SubItem] gives the control for a
        /// clicked cell; slot 0 is null because the Item column is never edited.
        /// </summary>
        private Control[] editors;
        /// <summary>
        /// Shared units editor, refilled on each click with only the units that fit the clicked
        /// row's quantity.
        /// </summary>
        private ComboBox unitsCB;
        /// <summary>
        /// Owned by the host and changed in place here. RedrawSelected tolerates null, but the add,
        /// remove and reorder handlers index it without a check, so it must be set before any of
        /// them run.
        /// </summary>
        public IList<ManualEntryItemSpec> SelectedItems;
        private bool unlocked;

        /// <summary>
        /// The designer creates these inputs disabled, so the host must set this to true before the
        /// user can edit. Enabling removeAllButton does not show it, because the designer leaves it
        /// invisible.
        /// </summary>
        public bool Unlocked
        {
            get
            {
                return this.unlocked;
            }

            set
            {
                this.availableTabControl.Enabled = value;
                this.selectedResultsListViewEx.Enabled = value;
                this.addButton.Enabled = value;
                this.removeButton.Enabled = value;
                this.removeAllButton.Enabled = value;
                this.upButton.Enabled = value;
                this.downButton.Enabled = value;
                this.unlocked = value;
            }
        }

        public ManualEntryConfigCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Applies the resource strings to the labels, tabs and buttons; the third tab keeps the
        /// fixed text "A...Z".
        /// </summary>
        void Localize()
        {
            Text = Resources.Strings.Configuration;
            availableItemsLabel.Text = Resources.Strings.Available_items;
            availableTabControl.TabPages[0].Text = Resources.Strings.Quantity;
            availableTabControl.TabPages[1].Text = Resources.Strings.Category;
            availableTabControl.TabPages[2].Text = "A...Z";
            selectedItemsLabel.Text = Resources.Strings.Selected_items;
            addButton.Text = Resources.Strings.Add;
            removeButton.Text = Resources.Strings.Remove;
            removeAllButton.Text = Resources.Strings.Remove_all;
            upButton.Text = Resources.Strings.UpBtnText;
            downButton.Text = Resources.Strings.DownBtnText;
        }

        /// <summary>
        /// Builds the list view columns and in-place editors at load time, then fills both sides.
        /// SelectedItems therefore has to be assigned before the control loads for its rows to
        /// appear.
        /// </summary>
        private void ManualEntryConfigCtrl_Load(object sender, EventArgs e)
        {
            Localize();
            selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Resources.Strings.Item, Width = 120 });
            selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Resources.Strings.Caption });
            selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Resources.Strings.Units });
            unitsCB = new ComboBox();
            ComboBox alignmentCB = new ComboBox();
            for (Alignment alignment = Alignment.Left; alignment < Alignment.Count; alignment++)
            {
                alignmentCB.Items.Add(alignment.ToDescription());
            }
            // Order must follow Column: null for Item, a TextBox for Caption, the units combo for
            // Units.
            editors = new Control[] { null, new TextBox(), unitsCB };
            // Editors are added hidden to this control so they already belong to it before the
            // list view starts editing with them.
            foreach (Control control in editors)
            {
                if (control != null)
                {
                    control.Visible = false;
                    Controls.Add(control);
                }
            }
            selectedResultsListViewEx.SubItemClicked += new SubItemEventHandler(selectedResultsListViewEx_SubItemClicked);
            selectedResultsListViewEx.SubItemEndEditing += new SubItemEndEditingEventHandler(selectedResultsListViewEx_SubItemEndEditing);
            availableByQuantityTreeView.ShowNodeToolTips = true;
            availableByCategoryTreeView.ShowNodeToolTips = true;
            availableAlphabeticTreeView.ShowNodeToolTips = true;

            RedrawAvailable();
            RedrawSelected();
        }

        /// <summary>
        /// Routes a cell click to an editor. The Units column gets a freshly filled combo, and the
        /// only other editable column is Caption, since the range test admits just index 1.
        /// </summary>
        void selectedResultsListViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (e.SubItem == (int)Column.Units)
            {
                Quantity quantity = (e.Item.Tag as ManualEntryItemSpec).Quantity;

                unitsCB.Items.Clear();
                // None is always offered first; the loop then adds each unit from Second upward
                // whose quantity matches the row's.
                unitsCB.Items.Add(Unit.None.ToDescription());
                for (Unit unit = Unit.Second; unit < Unit.Count; unit++)
                {
                    if (Units.IsQuantity(unit, quantity))
                        unitsCB.Items.Add(unit.ToDescription());
                }
                selectedResultsListViewEx.StartEditing(unitsCB, e.Item, e.SubItem);
            }
            else
                if (e.SubItem > (int)Column.Item && e.SubItem < (int)Column.Units)
                selectedResultsListViewEx.StartEditing(editors[e.SubItem], e.Item, e.SubItem);
        }

        /// <summary>
        /// Writes an accepted edit back to the row's spec. Only Caption and Units are handled, so
        /// edits to other columns change nothing.
        /// </summary>
        void selectedResultsListViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            ListViewItem item = e.Item;

            ManualEntryItemSpec spec = item.Tag as ManualEntryItemSpec;
            switch ((Column)e.SubItem)
            {
                case Column.Caption:
                    spec.Caption = e.DisplayText;
                    break;
                case Column.Units:
                    // Matches the combo text against every unit description, starting at None. On
                    // a match the spec takes that unit and the method returns, leaving the new
                    // text shown.
                    for (Unit unit = Unit.None; unit < Unit.Count; unit++)
                    {
                        if (unit.ToDescription().Equals(unitsCB.Text))
                        {
                            spec.Units = unit;
                            return;
                        }
                    }
                    // No unit matched the typed text, so the old cell text is restored and the
                    // edit is cancelled, leaving spec.Units unchanged.
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds all three tree views from AllItems; none of them depends on SelectedItems.
        /// </summary>
        void RedrawAvailable()
        {
            RedrawByQuantity(availableByQuantityTreeView);
            RedrawByCategory(availableByCategoryTreeView);
            RedrawInAlphabeticOrder(availableAlphabeticTreeView);
        }

        /// <summary>
        /// A flat list sorted by Name. Each node carries its spec in Tag, which is what the
        /// double-click handlers look for.
        /// </summary>
        void RedrawInAlphabeticOrder(TreeView treeView)
        {
            IList<ManualEntryItemSpec> sortedItems;

            treeView.Nodes.Clear();
            sortedItems = ManualEntryItemSpec.AllItems.OrderBy(x => x.Name).ToList<ManualEntryItemSpec>();
            foreach (ManualEntryItemSpec item in sortedItems)
            {
                TreeNode node = new TreeNode(item.Name);
                node.Tag = item;
                node.ToolTipText = item.ToolTipText;
                treeView.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Groups items under one parent node per quantity, with groups sorted by their description
        /// text. Items whose Quantity falls outside Length to Count-1 appear in no group.
        /// </summary>
        void RedrawByQuantity(TreeView treeView)
        {
            IList<Quantity> quantities = new List<Quantity>();
            IList<Quantity> quantityOrder;

            treeView.Nodes.Clear();

            for (Quantity quantity = Quantity.Length; quantity < Quantity.Count; quantity++)
                quantities.Add(quantity);
            quantityOrder = quantities.OrderBy(x => x.ToDescription()).ToList<Quantity>();
            foreach (Quantity quantity in quantityOrder)
            {
                // The first pass only counts matches, to size the child array for the group node.
                int count = 0;
                foreach (ManualEntryItemSpec item in ManualEntryItemSpec.AllItems)
                {
                    if (item.Quantity == quantity)
                        count++;
                }

                // Quantities with no items get no group node. Within a group, items keep their
                // AllItems order. Parent nodes have no Tag, so double-clicking one adds nothing.
                if (count > 0)
                {
                    TreeNode[] nodes = new TreeNode[count];
                    int i = 0;
                    foreach (ManualEntryItemSpec item in ManualEntryItemSpec.AllItems)
                    {
                        if (item.Quantity == quantity)
                        {
                            TreeNode node = new TreeNode(item.Name);
                            node.Tag = item;
                            node.ToolTipText = item.ToolTipText;
                            nodes[i++] = node;
                        }
                    }
                    treeView.Nodes.Add(new TreeNode(quantity.ToDescription(), nodes));
                }
            }
        }

        /// <summary>
        /// Same two-pass grouping as RedrawByQuantity, keyed on Category from Unknown up to Count-1
        /// and sorted by description.
        /// </summary>
        void RedrawByCategory(TreeView treeView)
        {
            IList<ItemCategory> categories = new List<ItemCategory>();
            IList<ItemCategory> categoryOrder;

            treeView.Nodes.Clear();

            for (ItemCategory category = ItemCategory.Unknown; category < ItemCategory.Count; category++)
                categories.Add(category);
            categoryOrder = categories.OrderBy(x => x.ToDescription()).ToList<ItemCategory>();
            foreach (ItemCategory category in categoryOrder)
            {
                int count = 0;
                foreach (ManualEntryItemSpec item in ManualEntryItemSpec.AllItems)
                {
                    if (item.Category == category)
                        count++;
                }

                if (count > 0)
                {
                    TreeNode[] nodes = new TreeNode[count];
                    int i = 0;
                    foreach (ManualEntryItemSpec item in ManualEntryItemSpec.AllItems)
                    {
                        if (item.Category == category)
                        {
                            TreeNode node = new TreeNode(item.Name);
                            node.Tag = item;
                            node.ToolTipText = item.ToolTipText;
                            nodes[i++] = node;
                        }
                    }
                    treeView.Nodes.Add(new TreeNode(category.ToDescription(), nodes));
                }
            }
        }

        /// <summary>
        /// Clears and refills the list view from SelectedItems, one row per spec in list order,
        /// with each spec in Tag. A null list leaves the view empty.
        /// </summary>
        void RedrawSelected()
        {
            ListViewItem item;

            selectedResultsListViewEx.Items.Clear();

            if (SelectedItems == null)
                return;

            foreach (ManualEntryItemSpec spec in SelectedItems)
            {
                item = new ListViewItem(spec.Name);
                item.Tag = spec;
                item.SubItems.Add(spec.Caption);
                item.SubItems.Add(spec.Units.ToDescription());
                selectedResultsListViewEx.Items.Add(item);
            }
        }

        void UpdateSelectedFromView()
        {
        }

        /// <summary>
        /// Forwards to the double-click handler of the tree on the current tab: 0 by quantity, 1 by
        /// category, 2 alphabetic. Passing null EventArgs works because those handlers never read
        /// it.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            switch (availableTabControl.SelectedIndex)
            {
                case 0:
                    availableByQuantityTreeView_DoubleClick(this, null);
                    break;
                case 1:
                    availableByCategoryTreeView_DoubleClick(this, null);
                    break;
                case 2:
                    availableAlphabeticTreeView_DoubleClick(this, null);
                    break;
            }
        }


        /// <summary>
        /// Only leaf nodes carry a spec in Tag, so a selected group header is ignored.
        /// </summary>
        void availableByQuantityTreeView_DoubleClick(object sender, EventArgs e)
        {
            if (availableByQuantityTreeView.SelectedNode != null && availableByQuantityTreeView.SelectedNode.Tag is ManualEntryItemSpec)
            {
                AddItem(availableByQuantityTreeView.SelectedNode.Tag as ManualEntryItemSpec);
            }
        }

        void availableByCategoryTreeView_DoubleClick(object sender, EventArgs e)
        {
            if (availableByCategoryTreeView.SelectedNode != null && availableByCategoryTreeView.SelectedNode.Tag is ManualEntryItemSpec)
            {
                AddItem(availableByCategoryTreeView.SelectedNode.Tag as ManualEntryItemSpec);
            }
        }

        void availableAlphabeticTreeView_DoubleClick(object sender, EventArgs e)
        {
            if (availableAlphabeticTreeView.SelectedNode != null && availableAlphabeticTreeView.SelectedNode.Tag is ManualEntryItemSpec)
            {
                AddItem(availableAlphabeticTreeView.SelectedNode.Tag as ManualEntryItemSpec);
            }
        }

        /// <summary>
        /// Appends a clone rather than the AllItems entry itself, with its caption defaulting to
        /// the item's name. There is no duplicate check, so the same spec can be added several
        /// times. After the redraw, the new last row, at index Count-1, is selected and scrolled
        /// into view.
        /// </summary>
        void AddItem(ManualEntryItemSpec item)
        {
            ManualEntryItemSpec copy = item.Clone();
            copy.Caption = copy.Name;
            SelectedItems.Add(copy);
            RedrawSelected();
            selectedResultsListViewEx.Focus();
            selectedResultsListViewEx.Items[SelectedItems.Count - 1].Selected = true;
            selectedResultsListViewEx.Items[SelectedItems.Count - 1].EnsureVisible();
        }

        /// <summary>
        /// Double-clicking removes a row, but only when exactly one row is selected; its index
        /// equals the list index because RedrawSelected keeps the same order.
        /// </summary>
        private void selectedResultsListViewEx_DoubleClick(object sender, EventArgs e)
        {
            if (selectedResultsListViewEx.SelectedIndices.Count == 1)
            {
                SelectedItems.RemoveAt(selectedResultsListViewEx.SelectedIndices[0]);
                RedrawAvailable();
                RedrawSelected();
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // Walks the selected indices from the end, so each RemoveAt leaves the lower indices
            // still to be removed in place. For example, with rows 1 and 3 selected, 3 is removed
            // first and then 1. The view is not redrawn until the loop ends, so SelectedIndices
            // stays stable throughout.
            for (int i = selectedResultsListViewEx.SelectedIndices.Count - 1; i >= 0; i--)
            {
                SelectedItems.RemoveAt(selectedResultsListViewEx.SelectedIndices[i]);
            }
            RedrawAvailable();
            RedrawSelected();
        }

        private void removeAllButton_Click(object sender, EventArgs e)
        {
            SelectedItems.Clear();
            RedrawAvailable();
            RedrawSelected();
        }

        /// <summary>
        /// Marks every key press raised on this control as handled, so default processing of it
        /// stops here.
        /// </summary>
        private void ManualEntryConfigCtrl_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Moves the single selected row up one place by swapping it with its neighbour in
        /// SelectedItems. For example, index 2 swaps with 1, and after the redraw row 1 is
        /// reselected. At index 0 the first row is simply reselected.
        /// </summary>
        private void upButton_Click(object sender, EventArgs e)
        {
            int index;
            ManualEntryItemSpec temp;

            if (selectedResultsListViewEx.SelectedIndices.Count != 1)
                return;

            index = selectedResultsListViewEx.SelectedIndices[0];
            if (index == 0)
            {
                selectedResultsListViewEx.Focus();
                selectedResultsListViewEx.Items[0].Selected = true;
                return;
            }

            temp = SelectedItems[index - 1];
            SelectedItems[index - 1] = SelectedItems[index];
            SelectedItems[index] = temp;
            RedrawSelected();
            selectedResultsListViewEx.Focus();
            selectedResultsListViewEx.Items[index - 1].Selected = true;
            selectedResultsListViewEx.Items[index - 1].EnsureVisible();
        }

        /// <summary>
        /// Mirror of upButton_Click: swaps with the next entry, and on the last row only reselects
        /// it, since index+1 would be out of range.
        /// </summary>
        private void downButton_Click(object sender, EventArgs e)
        {
            int index;
            ManualEntryItemSpec temp;

            if (selectedResultsListViewEx.SelectedIndices.Count != 1)
                return;

            index = selectedResultsListViewEx.SelectedIndices[0];
            if (index == SelectedItems.Count - 1)
            {
                selectedResultsListViewEx.Focus();
                selectedResultsListViewEx.Items[SelectedItems.Count - 1].Selected = true;
                return;
            }

            temp = SelectedItems[index + 1];
            SelectedItems[index + 1] = SelectedItems[index];
            SelectedItems[index] = temp;
            RedrawSelected();
            selectedResultsListViewEx.Focus();
            selectedResultsListViewEx.Items[index + 1].Selected = true;
            selectedResultsListViewEx.Items[index + 1].EnsureVisible();
        }

        /// <summary>
        /// Shows the hovered node's tooltip text as the tooltip for this whole control, using a new
        /// ToolTip component on each call.
        /// </summary>
        private void availableByCategoryTreeView_NodeMouseHover2(object sender, TreeNodeMouseHoverEventArgs e)
        {
            ToolTip tt = new ToolTip();
            tt.SetToolTip(this, e.Node.ToolTipText);

        }
    }
}
