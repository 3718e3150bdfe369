/*
 * Lets the user build and edit a list of result items by picking from the catalog in
 * WMeterRsltItemSpec.AllItems. The catalog is shown three ways in tree views: grouped by quantity,
 * grouped by category and sorted by name. Picked items are cloned into SelectedItems and shown as
 * rows in the list view, where each row's Tag is its spec. Rows are rebuilt from SelectedItems
 * after every change, so row index and list index always match. Cells are edited in place through
 * per-column editor controls, and each accepted edit is written straight back to the spec.
 * SelectedItems and SupressTestIDColumn must be set before Load runs, and the controls stay
 * disabled until Unlocked is set to true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Common.Forms;

namespace Results.Forms
{
	public class ResultsConfigCtrl : UserControl
	{
		/// <summary>
		/// Editor controls indexed by Column; slot 0 is null because the Item column cannot be
		/// edited. The array is filled in Load, so it is null before then.
		/// </summary>
		private Control[] editors;
		/// <summary>
		/// Shared units combo box, also stored in editors; its choices are rebuilt on each click to
		/// suit the clicked row's quantity.
		/// </summary>
		private ComboBox unitsCB;
		public MetersKind MetersKind;
	
		/// <summary>
		/// Caller-owned list that this control changes in place; it must be non-null before
		/// anything is added to it.
		/// </summary>
		public IList<WMeterRsltItemSpec> SelectedItems;
	
		/// <summary>
		/// Read only in Load and RedrawSelected, so changing it after Load leaves the columns and
		/// rows out of step.
		/// </summary>
		public bool SupressTestIDColumn;
	
		/// <summary>
		/// Values match list view column indexes. TestID must stay last so that dropping it only
		/// lowers the upper bound, and Count (9) sizes the editors array.
		/// </summary>
		enum Column
		{
			Item, Caption, Units, Format, Precision, Width, Alignment, Merge, TestID
		,
	
			Count
		}
	
		public bool Unlocked
		{
			get { return unlocked; }
			// Turns editing on or off as one unit; every control it sets starts disabled in
			// InitializeComponent.
			set
			{
				availableTabControl.Enabled = value;
				selectedResultsListViewEx.Enabled = value;
                addButton.Enabled = value;
                removeButton.Enabled = value;
                removeAllButton.Enabled = value;
                upButton.Enabled = value;
                downButton.Enabled = value;
				unlocked = value;
			}
		}
	
		private bool unlocked;
	
		public ResultsConfigCtrl(bool supressTestIDColumn)
			: this()
		{
			SupressTestIDColumn = supressTestIDColumn;
		}
		
		public ResultsConfigCtrl()
		{
			InitializeComponent();
		}
	
		private void Localize()
		{
			Text = Results.Resources.Strings.Configuration;
			availableResultsLabel.Text = Results.Resources.Strings.Available_results;
			availableTabControl.TabPages[0].Text = Results.Resources.Strings.Quantity;
			availableTabControl.TabPages[1].Text = Results.Resources.Strings.Category;
			availableTabControl.TabPages[2].Text = "A...Z";
			selectedResultsLabel.Text = Results.Resources.Strings.Selected_results;
			addButton.Text = Results.Resources.Strings.Add;
			removeButton.Text = Results.Resources.Strings.Remove;
			removeAllButton.Text = Results.Resources.Strings.Remove_all;
			upButton.Text = Results.Resources.Strings.UpBtnText;
			downButton.Text = Results.Resources.Strings.DownBtnText;
		}
	
		/// <summary>
		/// Builds the columns, creates the hidden editors and attaches them to this control, hooks
		/// the edit events and fills both views. Columns are added in Column order, which is the
		/// order the editor lookup depends on.
		/// </summary>
		private void ResultsConfigCtrl_Load(object sender, EventArgs e)
		{
			Localize();
	
			selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Results.Resources.Strings.Item, Width = 120 });
			selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Results.Resources.Strings.Caption });
			selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Results.Resources.Strings.Units });
			selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Results.Resources.Strings.Format });
			selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Results.Resources.Strings.Precision });
			selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Results.Resources.Strings.Width });
			selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Results.Resources.Strings.Alignment });
			selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Results.Resources.Strings.Merge });
            if(!SupressTestIDColumn)
            {
			    selectedResultsListViewEx.Columns.Add(new ColumnHeader { Text = Results.Resources.Strings.Test_ID });
            }
	
			unitsCB = new ComboBox();
			ComboBox alignCB = new ComboBox();
			for (Alignment a = 0; a < Alignment.Count; ++a)
				alignCB.Items.Add(GetDescription.ToDescription(a));
			ComboBox mergeCB = new ComboBox();
			mergeCB.Items.Add(Results.Resources.Strings.No);
			mergeCB.Items.Add(Results.Resources.Strings.Yes);
			// The order must follow Column: Caption, Format, Precision, Width and TestID get text
			// boxes, while Units, Alignment and Merge get combo boxes.
			editors = new Control[(Int32)Column.Count]
			{
				null, new TextBox(), unitsCB, new TextBox(), new TextBox(), new TextBox(), alignCB, mergeCB, new TextBox()
			};
			foreach (Control editor in editors)
				if (editor != null)
				{
					editor.Visible = false;
					Controls.Add(editor);
				}
			
			selectedResultsListViewEx.SubItemClicked += selectedResultsListViewEx_SubItemClicked;
			selectedResultsListViewEx.SubItemEndEditing += selectedResultsListViewEx_SubItemEndEditing;
	
			availableByQuantityTreeView.ShowNodeToolTips = true;
			availableByCategoryTreeView.ShowNodeToolTips = true;
			availableAlphabeticTreeView.ShowNodeToolTips = true;
	
			RedrawAvailable();
			RedrawSelected();
		}
	
		/// <summary>
		/// Chooses an editor for the clicked cell. Column 0 and, when suppressed, the TestID index
		/// (8) are not edited; with suppression the bound is 9 - 1 = 8, so clicks on 1..7 are
		/// accepted.
		/// </summary>
		private void selectedResultsListViewEx_SubItemClicked(object sender, SubItemEventArgs e)
		{
			if (e.SubItem == (Int32)Column.Units)
			{
				Quantity q = ((WMeterRsltItemSpec)e.Item.Tag).Quantity;
				unitsCB.Items.Clear();
				// Unknown is always offered first, followed by every unit that Units.IsQuantity
				// accepts for the row's quantity.
				unitsCB.Items.Add(GetDescription.ToDescription(Unit.Unknown));
				for (Unit u = Unit.Unknown + 1; u != Unit.Count; ++u)
					if (Units.IsQuantity(u, q))
						unitsCB.Items.Add(GetDescription.ToDescription(u));
				selectedResultsListViewEx.StartEditing(unitsCB, e.Item, e.SubItem);
			}
			else if (e.SubItem > 0 && e.SubItem < (SupressTestIDColumn ? ((Int32)Column.Count - 1) : (Int32)Column.Count))
			selectedResultsListViewEx.StartEditing(editors[e.SubItem], e.Item, e.SubItem);
		}
	
		/// <summary>
		/// Writes an edited value back to the row's spec. Successful cases return; a case that
		/// breaks out had invalid input and falls through to restore the old cell text and cancel
		/// the edit.
		/// </summary>
		private void selectedResultsListViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
		{
			ListViewItem item = e.Item;
			WMeterRsltItemSpec spec = (WMeterRsltItemSpec)item.Tag;
			switch ((Column)e.SubItem)
			{
				case Column.Caption:
					spec.Caption = e.DisplayText;
					return;
				case Column.Units:
					// Finds the unit whose description equals the combo box text; if no
					// description matches, the edit is reverted.
					for (Unit u = Unit.Unknown; u != Unit.Count; ++u)
						if (GetDescription.ToDescription(u).Equals(unitsCB.Text))
						{
							spec.Units = u;
							return;
						}
					break;
				case Column.Format:
					spec.Format = e.DisplayText;
					return;
				case Column.Precision:
					spec.Precision = e.DisplayText;
					return;
				case Column.Width:
					// Negative or non-numeric text is rejected, for example "-5" or "abc"; "0" is
					// accepted.
					int width;
					if (Int32.TryParse(editors[e.SubItem].Text, out width) && width >= 0)
					{
						spec.Width = width;
						return;
					}
					break;
				case Column.Alignment:
					for (Alignment a = 0; a < Alignment.Count; ++a)
						if (GetDescription.ToDescription(a).Equals(editors[e.SubItem].Text))
						{
							spec.Alignment = a;
							return;
						}
					break;
				// Text equal to neither the localized Yes nor No reverts the edit, since combo box
				// text can be typed freely.
				case Column.Merge:
					if (editors[e.SubItem].Text == Results.Resources.Strings.Yes)
					{
						spec.Merge = true;
						return;
					}
					if (editors[e.SubItem].Text == Results.Resources.Strings.No)
					{
						spec.Merge = false;
						return;
					}
					break;
				case Column.TestID:
					spec.TestID = e.DisplayText;
                    return;
				default:
					return;
			}
			e.DisplayText = e.Item.SubItems[e.SubItem].Text;	// don't change
			e.Cancel = true;
		}
	
		private void RedrawAvailable()
		{
			RedrawByQuantity(availableByQuantityTreeView);
			RedrawByCategory(availableByCategoryTreeView);
			RedrawInAlphabeticOrder(availableAlphabeticTreeView);
		}
	
		/// <summary>
		/// Lists every catalog item flat, ordered by Name, and tags each node with its spec so the
		/// add handlers can find it.
		/// </summary>
		private void RedrawInAlphabeticOrder(TreeView treeView)
		{
			treeView.Nodes.Clear();
			IList<WMeterRsltItemSpec> sortedItems = WMeterRsltItemSpec.AllItems.OrderBy(x => x.Name).ToList();
			foreach (WMeterRsltItemSpec item in sortedItems)
			{
				TreeNode node = new TreeNode(item.Name);
				node.Tag = item;
				node.ToolTipText = item.ToolTipText;
				treeView.Nodes.Add(node);
			}
		}
	
		/// <summary>
		/// Makes one parent node for each quantity, sorted by its description, and skips quantities
		/// with no items. The first pass counts matching items so the child array can be sized
		/// exactly, and the second pass fills it in catalog order.
		/// </summary>
		private void RedrawByQuantity(TreeView treeView)
		{
			treeView.Nodes.Clear();
			
			IList<Quantity> quantities = new List<Quantity>();
			for (Quantity q = 0; q < Quantity.Count; ++q)
				quantities.Add(q);
			
			IList<Quantity> sortedQuantities = quantities.OrderBy(x => GetDescription.ToDescription(x)).ToList();
			
			foreach (Quantity q in sortedQuantities)
			{
				Int32 count = 0;
				foreach (WMeterRsltItemSpec item in WMeterRsltItemSpec.AllItems)
					if (item.Quantity == q)
						++count;
				if (count > 0)
				{
					TreeNode[] childNodes = new TreeNode[count];
					Int32 j = 0;
					foreach (WMeterRsltItemSpec item in WMeterRsltItemSpec.AllItems)
						if (item.Quantity == q)
						{
							TreeNode node = new TreeNode(item.Name);
							node.Tag = item;
							node.ToolTipText = item.ToolTipText;
							childNodes[j++] = node;
						}
					treeView.Nodes.Add(new TreeNode(GetDescription.ToDescription(q), childNodes));
				}
			}
		}
	
		/// <summary>
		/// Same two-pass grouping as RedrawByQuantity, but keyed on ItemCategory.
		/// </summary>
		private void RedrawByCategory(TreeView treeView)
		{
			treeView.Nodes.Clear();
	
			IList<ItemCategory> categories = new List<ItemCategory>();
			for (ItemCategory c = 0; c < ItemCategory.Count; ++c)
				categories.Add(c);
			IList<ItemCategory> sortedCategories = categories.OrderBy(x => GetDescription.ToDescription(x)).ToList();
	
			foreach (ItemCategory c in sortedCategories)
			{
				Int32 count = 0;
				foreach (WMeterRsltItemSpec item in WMeterRsltItemSpec.AllItems)
					if (item.Category == c)
						++count;
				if (count > 0)
				{
					TreeNode[] childNodes = new TreeNode[count];
					Int32 j = 0;
					foreach (WMeterRsltItemSpec item in WMeterRsltItemSpec.AllItems)
						if (item.Category == c)
						{
							TreeNode node = new TreeNode(item.Name);
							node.Tag = item;
							node.ToolTipText = item.ToolTipText;
							childNodes[j++] = node;
						}
					treeView.Nodes.Add(new TreeNode(GetDescription.ToDescription(c), childNodes));
				}
			}
		}
	
		/// <summary>
		/// Rebuilds every row from SelectedItems in list order, so a row index equals its list
		/// index. With a null list the view is simply left empty.
		/// </summary>
		private void RedrawSelected()
		{
			selectedResultsListViewEx.Items.Clear();
			if (SelectedItems == null)
				return;
			foreach (WMeterRsltItemSpec spec in SelectedItems)
			{
				ListViewItem item = new ListViewItem(spec.Name);
				item.Tag = spec;
				item.SubItems.Add(spec.Caption);
				item.SubItems.Add(GetDescription.ToDescription(spec.Units));
				item.SubItems.Add(spec.Format);
				item.SubItems.Add(spec.Precision);
				item.SubItems.Add(spec.Width.ToString());
				item.SubItems.Add(GetDescription.ToDescription(spec.Alignment));
				// The cell text must be the localized Yes or No, because end-editing compares the
				// editor text with these same strings.
				item.SubItems.Add(spec.Merge ? Results.Resources.Strings.Yes : Results.Resources.Strings.No);
                if(!SupressTestIDColumn)
                {
				    item.SubItems.Add(spec.TestID);
                }
				selectedResultsListViewEx.Items.Add(item);
			}
		}
	
		private void UpdateSelectedFromView()
		{
		}
	
		/// <summary>
		/// Tab indexes 0, 1 and 2 hold the quantity, category and alphabetic trees, and each case
		/// reuses that tree's double-click handler.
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
		/// Only leaf nodes carry a spec in Tag, so double-clicking a group node adds nothing.
		/// </summary>
		private void availableByQuantityTreeView_DoubleClick(object sender, EventArgs e)
		{
			if (availableByQuantityTreeView.SelectedNode != null &&
				availableByQuantityTreeView.SelectedNode.Tag is WMeterRsltItemSpec)
				AddItem(availableByQuantityTreeView.SelectedNode.Tag as WMeterRsltItemSpec);
		}
	
		private void availableByCategoryTreeView_DoubleClick(object sender, EventArgs e)
		{
			if (availableByCategoryTreeView.SelectedNode != null &&
				availableByCategoryTreeView.SelectedNode.Tag is WMeterRsltItemSpec)
				AddItem(availableByCategoryTreeView.SelectedNode.Tag as WMeterRsltItemSpec);
		}
		
		private void availableAlphabeticTreeView_DoubleClick(object sender, EventArgs e)
		{
			if (availableAlphabeticTreeView.SelectedNode != null &&
				availableAlphabeticTreeView.SelectedNode.Tag is WMeterRsltItemSpec)
				AddItem(availableAlphabeticTreeView.SelectedNode.Tag as WMeterRsltItemSpec);
		}
		
		/// <summary>
		/// Adds a clone so later edits do not change the shared catalog entry, with Caption
		/// starting out as the item's name. The new entry is last in the list, so after the redraw
		/// the last row is selected and scrolled into view.
		/// </summary>
		private void AddItem(WMeterRsltItemSpec item)
		{
			WMeterRsltItemSpec selectedItem = item.Clone();
			selectedItem.Caption = selectedItem.Name;
			SelectedItems.Add(selectedItem);
			RedrawSelected();
			selectedResultsListViewEx.Focus();
			selectedResultsListViewEx.Items[SelectedItems.Count-1].Selected = true;
			selectedResultsListViewEx.Items[SelectedItems.Count-1].EnsureVisible();
		}
	
		/// <summary>
		/// Removes the row only when exactly one is selected, using the row index as the list
		/// index.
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
			// Goes from the last selected index down, so removing an entry does not shift the
			// positions of those still to be removed.
			for (Int32 i = selectedResultsListViewEx.SelectedIndices.Count - 1; i >= 0; --i)
				SelectedItems.RemoveAt(selectedResultsListViewEx.SelectedIndices[i]);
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
		/// Marks every key press reaching this control itself as handled.
		/// </summary>
		private void ResultsConfigCtrl_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}
	
		/// <summary>
		/// Swaps the selected entry with the one above and keeps it selected. With the top row
		/// selected nothing moves and that row is only reselected.
		/// </summary>
		private void upButton_Click(object sender, EventArgs e)
		{
			if (selectedResultsListViewEx.SelectedIndices.Count != 1)
				return;
			Int32 i = selectedResultsListViewEx.SelectedIndices[0];
			if (i == 0)
			{
				selectedResultsListViewEx.Focus();
				selectedResultsListViewEx.Items[0].Selected = true;
			}
			else
			{
				WMeterRsltItemSpec spec = SelectedItems[i - 1];
				SelectedItems[i - 1] = SelectedItems[i];
				SelectedItems[i] = spec;
				RedrawSelected();
				selectedResultsListViewEx.Focus();
				selectedResultsListViewEx.Items[i-1].Selected = true;
				selectedResultsListViewEx.Items[i-1].EnsureVisible();
			}
		}
	
		/// <summary>
		/// Mirror of upButton_Click; with the last row selected nothing moves.
		/// </summary>
		private void downButton_Click(object sender, EventArgs e)
		{
			if (selectedResultsListViewEx.SelectedIndices.Count != 1)
				return;
			Int32 i = selectedResultsListViewEx.SelectedIndices[0];
			if (i == SelectedItems.Count - 1)
			{
				selectedResultsListViewEx.Focus();
				selectedResultsListViewEx.Items[SelectedItems.Count-1].Selected = true;
			}
			else
			{
				WMeterRsltItemSpec spec = SelectedItems[i + 1];
				SelectedItems[i + 1] = SelectedItems[i];
				SelectedItems[i] = spec;
				RedrawSelected();
				selectedResultsListViewEx.Focus();
				selectedResultsListViewEx.Items[i+1].Selected = true;
				selectedResultsListViewEx.Items[i+1].EnsureVisible();
			}
		}
	
		private void availableByCategoryTreeView_NodeMouseHover2(object sender, TreeNodeMouseHoverEventArgs e)
		{
			ToolTip tooltip = new ToolTip();
			tooltip.SetToolTip(this, e.Node.ToolTipText);
		}

		private System.ComponentModel.IContainer components = null;

		private TabControl availableTabControl;
		private TabPage tabPage1;
		private TreeView availableByQuantityTreeView;
		private TabPage tabPage2;
		private TreeView availableByCategoryTreeView;
		private TabPage tabPage3;
		private TreeView availableAlphabeticTreeView;
		private Button downButton;
		private Button upButton;
		private ListViewEx selectedResultsListViewEx;
		private Button removeAllButton;
		private Button removeButton;
		private Button addButton;
		private Label selectedResultsLabel;
		private Label availableResultsLabel;

		/// <summary>
		/// Disposes the designer components container when it exists, then lets the base class
		/// release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the child controls and hooks their events. All editing controls
		/// start disabled and the remove-all button starts hidden. The tab and button captions set
		/// here are replaced by Localize when the control loads.
		/// </summary>
		private void InitializeComponent()
		{
			availableTabControl = new TabControl();
			tabPage1 = new TabPage();
			availableByQuantityTreeView = new TreeView();
			tabPage2 = new TabPage();
			availableByCategoryTreeView = new TreeView();
			tabPage3 = new TabPage();
			availableAlphabeticTreeView = new TreeView();
			downButton = new Button();
			upButton = new Button();
			selectedResultsListViewEx = new ListViewEx();
			removeAllButton = new Button();
			removeButton = new Button();
			addButton = new Button();
			selectedResultsLabel = new Label();
			availableResultsLabel = new Label();
			availableTabControl.SuspendLayout();
			tabPage1.SuspendLayout();
			tabPage2.SuspendLayout();
			tabPage3.SuspendLayout();
			SuspendLayout();
			// 
			// availableTabControl
			// 
			availableTabControl.Controls.Add(tabPage1);
			availableTabControl.Controls.Add(tabPage2);
			availableTabControl.Controls.Add(tabPage3);
			availableTabControl.Enabled = false;
			availableTabControl.Location = new Point(9, 33);
			availableTabControl.Name = "availableTabControl";
			availableTabControl.SelectedIndex = 0;
			availableTabControl.Size = new Size(206, 453);
			availableTabControl.TabIndex = 59;
			// 
			// tabPage1
			// 
			tabPage1.Controls.Add(availableByQuantityTreeView);
			tabPage1.Location = new Point(4, 22);
			tabPage1.Name = "tabPage1";
			tabPage1.Padding = new Padding(3);
			tabPage1.Size = new Size(198, 427);
			tabPage1.TabIndex = 0;
			tabPage1.Text = "A...Z";
			tabPage1.UseVisualStyleBackColor = true;
			// 
			// availableByQuantityTreeView
			// 
			availableByQuantityTreeView.Dock = DockStyle.Fill;
			availableByQuantityTreeView.Location = new Point(3, 3);
			availableByQuantityTreeView.Name = "availableByQuantityTreeView";
			availableByQuantityTreeView.Size = new Size(192, 421);
			availableByQuantityTreeView.TabIndex = 0;
			availableByQuantityTreeView.DoubleClick += availableByQuantityTreeView_DoubleClick;
			// 
			// tabPage2
			// 
			tabPage2.Controls.Add(availableByCategoryTreeView);
			tabPage2.Location = new Point(4, 22);
			tabPage2.Name = "tabPage2";
			tabPage2.Padding = new Padding(3);
			tabPage2.Size = new Size(198, 427);
			tabPage2.TabIndex = 1;
			tabPage2.Text = "by quantity";
			tabPage2.UseVisualStyleBackColor = true;
			// 
			// availableByCategoryTreeView
			// 
			availableByCategoryTreeView.Dock = DockStyle.Fill;
			availableByCategoryTreeView.Location = new Point(3, 3);
			availableByCategoryTreeView.Name = "availableByCategoryTreeView";
			availableByCategoryTreeView.Size = new Size(192, 421);
			availableByCategoryTreeView.TabIndex = 0;
			availableByCategoryTreeView.DoubleClick += availableByCategoryTreeView_DoubleClick;
			// 
			// tabPage3
			// 
			tabPage3.Controls.Add(availableAlphabeticTreeView);
			tabPage3.Location = new Point(4, 22);
			tabPage3.Name = "tabPage3";
			tabPage3.Size = new Size(198, 427);
			tabPage3.TabIndex = 2;
			tabPage3.Text = "by category";
			tabPage3.UseVisualStyleBackColor = true;
			// 
			// availableAlphabeticTreeView
			// 
			availableAlphabeticTreeView.Dock = DockStyle.Fill;
			availableAlphabeticTreeView.Location = new Point(0, 0);
			availableAlphabeticTreeView.Name = "availableAlphabeticTreeView";
			availableAlphabeticTreeView.Size = new Size(198, 427);
			availableAlphabeticTreeView.TabIndex = 0;
			availableAlphabeticTreeView.DoubleClick += availableAlphabeticTreeView_DoubleClick;
			// 
			// downButton
			// 
			downButton.Enabled = false;
			downButton.Location = new Point(221, 351);
			downButton.Name = "downButton";
			downButton.Size = new Size(93, 30);
			downButton.TabIndex = 58;
			downButton.Text = "Down";
			downButton.UseVisualStyleBackColor = true;
			downButton.Click += downButton_Click;
			// 
			// upButton
			// 
			upButton.Enabled = false;
			upButton.Location = new Point(221, 315);
			upButton.Name = "upButton";
			upButton.Size = new Size(93, 30);
			upButton.TabIndex = 57;
			upButton.Text = "Up";
			upButton.UseVisualStyleBackColor = true;
			upButton.Click += upButton_Click;
			// 
			// selectedResultsListViewEx
			// 
			selectedResultsListViewEx.AllowColumnReorder = true;
			selectedResultsListViewEx.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			selectedResultsListViewEx.DoubleClickActivation = false;
			selectedResultsListViewEx.Enabled = false;
			selectedResultsListViewEx.FullRowSelect = true;
			selectedResultsListViewEx.GridLines = true;
			selectedResultsListViewEx.Location = new Point(322, 33);
			selectedResultsListViewEx.Name = "selectedResultsListViewEx";
			selectedResultsListViewEx.Size = new Size(594, 453);
			selectedResultsListViewEx.TabIndex = 56;
			selectedResultsListViewEx.UseCompatibleStateImageBehavior = false;
			selectedResultsListViewEx.View = View.Details;
			selectedResultsListViewEx.DoubleClick += selectedResultsListViewEx_DoubleClick;
			// 
			// removeAllButton
			// 
			removeAllButton.Enabled = false;
			removeAllButton.Location = new Point(221, 223);
			removeAllButton.Name = "removeAllButton";
			removeAllButton.Size = new Size(94, 30);
			removeAllButton.TabIndex = 55;
			removeAllButton.Text = "<< R&emove all";
			removeAllButton.UseVisualStyleBackColor = true;
			removeAllButton.Visible = false;
			removeAllButton.Click += removeAllButton_Click;
			// 
			// removeButton
			// 
			removeButton.Enabled = false;
			removeButton.Location = new Point(221, 188);
			removeButton.Name = "removeButton";
			removeButton.Size = new Size(93, 30);
			removeButton.TabIndex = 54;
			removeButton.Text = "< &Remove";
			removeButton.UseVisualStyleBackColor = true;
			removeButton.Click += removeButton_Click;
			// 
			// addButton
			// 
			addButton.Enabled = false;
			addButton.Location = new Point(221, 153);
			addButton.Name = "addButton";
			addButton.Size = new Size(93, 30);
			addButton.TabIndex = 53;
			addButton.Text = "&Add >";
			addButton.UseVisualStyleBackColor = true;
			addButton.Click += addButton_Click;
			// 
			// selectedResultsLabel
			// 
			selectedResultsLabel.AutoSize = true;
			selectedResultsLabel.Location = new Point(321, 11);
			selectedResultsLabel.Name = "selectedResultsLabel";
			selectedResultsLabel.Size = new Size(85, 13);
			selectedResultsLabel.TabIndex = 52;
			selectedResultsLabel.Text = "Selected results:";
			// 
			// availableResultsLabel
			// 
			availableResultsLabel.AutoSize = true;
			availableResultsLabel.Location = new Point(11, 11);
			availableResultsLabel.Name = "availableResultsLabel";
			availableResultsLabel.Size = new Size(86, 13);
			availableResultsLabel.TabIndex = 51;
			availableResultsLabel.Text = "Available results:";
			// 
			// ResultsConfigCtrl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(availableTabControl);
			Controls.Add(downButton);
			Controls.Add(upButton);
			Controls.Add(selectedResultsListViewEx);
			Controls.Add(removeAllButton);
			Controls.Add(removeButton);
			Controls.Add(addButton);
			Controls.Add(selectedResultsLabel);
			Controls.Add(availableResultsLabel);
			Name = "ResultsConfigCtrl";
			Size = new Size(925, 496);
			Load += ResultsConfigCtrl_Load;
			KeyPress += ResultsConfigCtrl_KeyPress;
			availableTabControl.ResumeLayout(false);
			tabPage1.ResumeLayout(false);
			tabPage2.ResumeLayout(false);
			tabPage3.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
