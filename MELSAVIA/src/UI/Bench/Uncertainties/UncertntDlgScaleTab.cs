/*
 * Edits the uncertainty entries of one scale component in an editable list view, as one tab of the
 * uncertainties dialog. Load adds the mass and uncertainty columns, creates a text-box editor for
 * each editable column, and fills one row per entry of MeterEntity.Uncertainties. Cells can be
 * edited only after Unlock. A committed edit is parsed back into the Uncertainty held in the row's
 * Tag, with the gram columns divided by 1000. AddOne and RemoveSelected keep
 * MeterEntity.Uncertainties and the rows in the same order, and ToBeRemoved collects removed
 * entries that have an Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Common;
using Common.Forms;
using Config.Entities;
using log4net;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Shared;
using Component = Config.Entities.Component;

namespace MELSAVIA.UI.Bench.Uncertainties {
public class UncertntDlgScaleTab : UserControl, IUncetaintiesDlgTab, ITabWithListViewEx {
	private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

	/// <summary>
	/// Must be set before the control loads; if it is null, Load returns early and sets up no
	/// columns or rows.
	/// </summary>
	Component meterEntity;
	public Component MeterEntity { get { return meterEntity; } set { meterEntity = value; } }

	public IScaleCfg ScaleCfg;

	IList<Uncertainty> toBeRemoved; // csak tartalmazhat mar adatbazisban leve bejegyzest
	/// <summary>
	/// Receives only removed entries whose Id is not 0.
	/// </summary>
	public IList<Uncertainty> ToBeRemoved {
		get { return toBeRemoved; }
		set { toBeRemoved = value; }
	}

	UncertaintiesDlg parent;

	/// <summary>
	/// Becomes true through Unlock; until then, cell clicks start no editing.
	/// </summary>
	bool unlocked;
	/// <summary>
	/// Holds one editor per column, indexed by column number; slot 0 stays null since the Nr column
	/// is not editable.
	/// </summary>
	Control[] textBoxes;

	private IContainer components;
	private SplitContainer splitContainer1;
	private ListViewEx listViewEx;
	private Label cmpntLabel;
	private Label cmpntNameLabel;

	public UncertntDlgScaleTab() {
		InitializeComponent();
		toBeRemoved = new List<Uncertainty>();
		unlocked = false;
	}

	private void UncertntDlgScaleTab_Load(object sender, EventArgs e) {
		if (meterEntity==null) {
			return;
		}
		parent = this.ParentForm as UncertaintiesDlg;
		cmpntLabel.Text = Strings.Component;
		cmpntNameLabel.Text = meterEntity.Name;

		listViewEx.SubItemClicked += listViewEx_SubItemClicked;
		listViewEx.SubItemEndEditing += listViewEx_SubItemEndEditing;

		listViewEx.Columns.Add(new ColumnHeader(){Text=Strings.Nr, Width=40});
		listViewEx.Columns.Add(new ColumnHeader(){Text=Strings.Mass+" [kg]", Width= 100});
		listViewEx.Columns.Add(new ColumnHeader(){Text=Strings.Main_uncertainty+" [g]",Width= 120});
		listViewEx.Columns.Add(new ColumnHeader(){Text=Strings.Resolution+" [g]", Width= 100});
		listViewEx.Columns.Add(new ColumnHeader(){Text=Strings.Drift_per_year+" [g/year]",Width= 120});
		listViewEx.Columns.Add(new ColumnHeader(){Text=Strings.Conditions+" [g]", Width= 100});
		listViewEx.Columns.Add(new ColumnHeader(){Text=Strings.Uncertainty_of_correction+" [g]",Width= 160});

		textBoxes = new TextBox[listViewEx.Columns.Count];
		for (int i = 1; i<textBoxes.Length; i++) {
			Controls.Add(textBoxes[i] = new TextBox());
		}
		RefreshAll();
	}

	private void RefreshAll() {
		listViewEx.Items.Clear();
		// Row order follows MeterEntity.Uncertainties, so RemoveSelected can use a row index as
		// the list index.
		foreach(Uncertainty corr in MeterEntity.Uncertainties) {
			AddOneLVI(corr);
		}
	}

	private  void AddOneLVI(IUncertainty corr) {
		// Row numbers are 1-based and derived from the current row count.
		int nr = listViewEx.Items.Count+1;
		var lvi = new ListViewItem(nr.ToString());
		lvi.Tag = corr; // Csak lekérdezhető az utralásból, ha valamelyik paraméterének értéke megváltozott.
		lvi.SubItems.Add(corr.Measurement.ToString());
		// Stored values are multiplied by 1000, so a stored 0.002 is shown as 2 in a [g] column;
		// Measurement in kg is shown as stored.
		lvi.SubItems.Add((1000*corr.MainUncertainty).ToString());
		lvi.SubItems.Add((1000*corr.Resolution).ToString());
		lvi.SubItems.Add((1000*corr.DriftPerYr).ToString());
		lvi.SubItems.Add((1000*corr.Conditions).ToString());
		lvi.SubItems.Add((1000*corr.UncertaintyOfCorrection).ToString());
		listViewEx.Items.Add(lvi);
	}

	void listViewEx_SubItemClicked(object sender, SubItemEventArgs e) {
		if (unlocked && e.SubItem >= 1 && e.SubItem < listViewEx.Columns.Count) {
			listViewEx.StartEditing(textBoxes[e.SubItem], e.Item, e.SubItem);
		}
	}

	/// <summary>
	/// On a failed parse the old cell text is restored and the edit is cancelled, leaving the entry
	/// unchanged.
	/// </summary>
	void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e) {
		if (ParseItem(e.Item, e.SubItem, e.DisplayText)) {
			return;
		}
		e.DisplayText = e.Item.SubItems[e.SubItem].Text;
		e.Cancel      = true;
	}

	private bool ParseItem(ListViewItem item, int subItem, string strValue) {
		Uncertainty corr = item.Tag as Uncertainty;
		double d = 0;
		// Rejects untagged rows, unparsable text and negative numbers; 0 is allowed.
		if (corr!=null && Utils.TryParseEDouble(strValue, out d) && d>=0) {
			// Reverses the display scaling: typing 2 into the resolution column stores 0.002,
			// while column 1 stores the typed value unchanged.
			double dOrigUnit = d/1000;
			switch (subItem) {
				case 1: corr.Measurement    =(float)d;        return true;
				case 2: corr.MainUncertainty=(float)dOrigUnit; return true;
				case 3: corr.Resolution     =(float)dOrigUnit; return true;
				case 4: corr.DriftPerYr         =(float)dOrigUnit; return true;
				case 5: corr.Conditions     =(float)dOrigUnit; return true;
				case 6: corr.UncertaintyOfCorrection=(float)dOrigUnit; return true;
				default: return false;
			}
		}
		return false;
	}

	public void Unlock() {
		unlocked = true;
		if (listViewEx.SelectedItems.Count==1) {
			int ii = listViewEx.SelectedIndices[0];
			listViewEx.Focus();
			listViewEx.Items[ii].Selected = true;
			listViewEx.Items[ii].EnsureVisible();
		}
	}

	public void OkBtnClicked() {
	}

	public void CancelBtnClicked() {
	}

	public void AddOne() {
		Uncertainty correction = new Uncertainty();
		// Appending to the entity and then adding the row keeps row index and list index equal.
		MeterEntity.Uncertainties.Add(correction);

		AddOneLVI(correction);
		listViewEx.Focus();
		listViewEx.SelectedItems.Clear();
		listViewEx.Items[listViewEx.Items.Count-1].Selected = true;
		listViewEx.Items[listViewEx.Items.Count-1].EnsureVisible();
	}

	public void RemoveSelected() {
		if (listViewEx.SelectedItems.Count!=1) {
			return;
		}
		int ii = listViewEx.SelectedIndices[0];
		Uncertainty corr = listViewEx.SelectedItems[0].Tag as Uncertainty;
		// A row without an Uncertainty tag is still removed from the entity but is never listed in
		// ToBeRemoved.
		if (corr!=null && corr.Id!=0) {
			toBeRemoved.Add(corr);
		}
		MeterEntity.Uncertainties.RemoveAt(ii);
		RefreshAll();
		// After removing row 2 of 4, the former row 3 is selected at index 1; if the last row was
		// removed, nothing is selected and the parent's buttons are reset.
		if (ii < listViewEx.Items.Count) {
			listViewEx.Focus();
			listViewEx.Items[ii].Selected = true;
			listViewEx.Items[ii].EnsureVisible();
		}
		else {
			parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
		}
	}

	public void MoveUpSelected() {
	}

	public void MoveDownSelected() {
	}

	private void listViewEx_SelectedIndexChanged(object sender, EventArgs e) {
		// With 3 rows, selected index 0 maps to First, 1 to Middle and 2 to Last; a single row
		// maps to FirstAndLast, and any count of selected rows other than one maps to None.
		if (listViewEx.SelectedItems.Count!=1) {
			parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
		}
		else if (listViewEx.Items.Count==1) {
			parent.UpdateButtonStates(SharedButtons.SelectedItemPos.FirstAndLast);
		}
		else if (listViewEx.SelectedIndices[0]==0) {
			parent.UpdateButtonStates(SharedButtons.SelectedItemPos.First);
		}
		else if (listViewEx.SelectedIndices[0]==listViewEx.Items.Count-1) {
			parent.UpdateButtonStates(SharedButtons.SelectedItemPos.Last);
		}
		else {
			parent.UpdateButtonStates(SharedButtons.SelectedItemPos.Middle);
		}
	}

	public string GetWarningsBeforeSaving(ref Dictionary<string,string> renmInfo) {
		return string.Empty;
	}
	public void UpdateRelatedItems(Dictionary<string,string> renameInfo) {
	}

	protected override void Dispose(bool disposing) {
		if (disposing && components!=null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The top panel of the horizontal split is fixed at 40 pixels for the labels and the list view
	/// fills the bottom panel; the editing events are hooked later, in Load.
	/// </summary>
	private void InitializeComponent() {
		this.splitContainer1 = new SplitContainer();
		this.listViewEx = new ListViewEx();
		this.cmpntLabel = new Label();
		this.cmpntNameLabel = new Label();
		((ISupportInitialize)this.splitContainer1).BeginInit();
		this.splitContainer1.Panel1.SuspendLayout();
		this.splitContainer1.Panel2.SuspendLayout();
		this.splitContainer1.SuspendLayout();
		this.SuspendLayout();
		//
		// splitContainer1
		//
		this.splitContainer1.Dock = DockStyle.Fill;
		this.splitContainer1.FixedPanel = FixedPanel.Panel1;
		this.splitContainer1.Location = new Point(0, 0);
		this.splitContainer1.Name = "splitContainer1";
		this.splitContainer1.Orientation = Orientation.Horizontal;
		this.splitContainer1.Panel1.Controls.Add(this.cmpntLabel);
		this.splitContainer1.Panel1.Controls.Add(this.cmpntNameLabel);
		this.splitContainer1.Panel2.Controls.Add(this.listViewEx);
		this.splitContainer1.Size = new Size(668, 400);
		this.splitContainer1.SplitterDistance = 40;
		this.splitContainer1.TabIndex = 1;
		//
		// listViewEx
		//
		this.listViewEx.AllowColumnReorder = true;
		this.listViewEx.Dock = DockStyle.Fill;
		this.listViewEx.DoubleClickActivation = false;
		this.listViewEx.FullRowSelect = true;
		this.listViewEx.GridLines = true;
		this.listViewEx.Location = new Point(0, 0);
		this.listViewEx.Name = "listViewEx";
		this.listViewEx.Size = new Size(668, 356);
		this.listViewEx.TabIndex = 0;
		this.listViewEx.UseCompatibleStateImageBehavior = false;
		this.listViewEx.View = View.Details;
		this.listViewEx.SelectedIndexChanged += new EventHandler(this.listViewEx_SelectedIndexChanged);
		//
		// cmpntLabel
		//
		this.cmpntLabel.AutoSize = true;
		this.cmpntLabel.Location = new Point(14, 12);
		this.cmpntLabel.Name = "componentLabel";
		this.cmpntLabel.Size = new Size(64, 13);
		this.cmpntLabel.TabIndex = 3;
		this.cmpntLabel.Text = "Component:";
		//
		// cmpntNameLabel
		//
		this.cmpntNameLabel.AutoSize = true;
		this.cmpntNameLabel.Location = new Point(97, 12);
		this.cmpntNameLabel.Name = "cmpntNameLabel";
		this.cmpntNameLabel.Size = new Size(88, 13);
		this.cmpntNameLabel.TabIndex = 2;
		this.cmpntNameLabel.Text = "componentName";
		//
		// UncertntDlgScaleTab
		//
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.splitContainer1);
		this.Name = "UncertntDlgScaleTab";
		this.Size = new Size(668, 400);
		this.Load += new EventHandler(this.UncertntDlgScaleTab_Load);
		this.splitContainer1.Panel1.ResumeLayout(false);
		this.splitContainer1.Panel1.PerformLayout();
		this.splitContainer1.Panel2.ResumeLayout(false);
		((ISupportInitialize)this.splitContainer1).EndInit();
		this.splitContainer1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
}
