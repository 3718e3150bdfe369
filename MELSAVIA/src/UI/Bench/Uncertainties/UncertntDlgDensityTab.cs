/*
 * Lists one component's uncertainty records in an editable list view. Every value except
 * temperature is shown multiplied by 1000 (g/m3) and divided by 1000 when an edit is written back.
 * On Load, and only when MeterEntity is already set, the tab builds the columns and one editor
 * TextBox per editable column, then fills the rows from MeterEntity.Uncertainties. Cells can be
 * edited only after Unlock. AddOne and RemoveSelected change the entity's list and the rows
 * together, and selection changes are reported to the hosting UncertaintiesDlg so it can set its
 * shared buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Config.Entities;

using MELSAVIA.Resources;
using MELSAVIA.UI.Shared;

namespace MELSAVIA.UI.Bench.Uncertainties
{
    public partial class UncertntDlgDensityTab : UserControl, IUncetaintiesDlgTab, ITabWithListViewEx
	{
		#region Private fields
        private Config.Entities.Component meterEntity;

        public MELSAVIA.Rig.DataContainer.Density.ComponentCfg DensityCfg;
        /// <summary>
        /// Removed records whose Id is nonzero, exposed through ToBeRemoved; removed records with
        /// Id 0 are only dropped from the entity list.
        /// </summary>
        private IList<Uncertainty> toBeRemoved;
		
		/// <summary>
		/// Taken from ParentForm during Load; receives the selected-row position for button states.
		/// </summary>
		UncertaintiesDlg parent;
        /// <summary>
        /// Set only by Unlock; until then clicking a cell opens no editor.
        /// </summary>
        private bool unlocked;
		/// <summary>
		/// Indexed by column number; slot 0 stays null because the row-number column has no editor.
		/// </summary>
		Control[] textBoxes;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(UncertntDlgDensityTab));
        #endregion // Private fields

		#region Properties

        public Config.Entities.Component MeterEntity
        {
            get { return meterEntity; }
            set { meterEntity = value; }
        }

        public IList<Uncertainty> ToBeRemoved
        {
            get { return toBeRemoved; }
            set { toBeRemoved = value; }
        }

        #endregion // Properties
		
		#region Constructor

		public UncertntDlgDensityTab()
		{
			InitializeComponent();
            toBeRemoved = new List<Uncertainty>();
		}

		#endregion // Constructor
		
		#region Event Handler

		private void UncertntDlgDensityTab_Load(object sender, EventArgs e)
		{
            // With no component, no columns, editors or rows are built and parent stays unset.
            if (meterEntity == null) return;

			parent = this.ParentForm as UncertaintiesDlg;

            cmpntLabel.Text = Strings.Component;
            cmpntNameLabel.Text = meterEntity.Name;

            listViewEx.SubItemClicked += new Common.Forms.SubItemEventHandler(listViewEx_SubItemClicked);
            listViewEx.SubItemEndEditing += new Common.Forms.SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);

            // Column order must match the sub-item indexes used in AddOneLVI and ParseItem: 1
            // temperature, 2 main uncertainty, 3 resolution, 4 drift, 5 conditions, 6 correction
            // uncertainty.
            listViewEx.Columns.Add(new ColumnHeader() { Text = Strings.Nr, Width = 40 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = String.Format("{0} [°C]", Strings.Temperature), Width = 100 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = String.Format("{0} [g/m3]", Strings.Main_uncertainty), Width = 120 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = String.Format("{0} [g/m3]", Strings.Resolution), Width = 100 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = String.Format("{0} [g/m3/year]", Strings.Drift_per_year), Width = 120 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = String.Format("{0} [g/m3]", Strings.Conditions), Width = 100 });
            listViewEx.Columns.Add(new ColumnHeader() { Text = String.Format("{0} [g/m3]", Strings.Uncertainty_of_correction), Width = 160 });

			// Initialize an array of TextBox used for LVI editing. Each column is associated with 
			// a corresponding TextBox, which is accessed through this variable.
			textBoxes = new TextBox[listViewEx.Columns.Count];
			// Starts at 1 so that column 0, the row number, has no editor; each TextBox is added
			// to this control's Controls.
			for (int i = 1; i < textBoxes.Length; i++)
			{
				textBoxes[i] = new TextBox();
				this.Controls.Add(textBoxes[i]);
			}


            // Rows are filled only after the columns exist, so each sub-item has a column.
            this.RefreshAll();
        }
		
		private void listViewEx_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Covers both no selection and multiple selection.
			if (listViewEx.SelectedItems.Count != 1)
			{
				parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
				return;
			}
            // A single row is both first and last; this is checked before the index tests, which
            // would otherwise report it as First.
            if (listViewEx.Items.Count == 1)
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.FirstAndLast);
                return;
            }
            if (listViewEx.SelectedIndices[0] == 0)
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.First);
                return;
            }
            // With 5 rows, index 4 reports Last and index 2 falls through to Middle.
            if (listViewEx.SelectedIndices[0] == listViewEx.Items.Count - 1)
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.Last);
                return;
            }

            parent.UpdateButtonStates(SharedButtons.SelectedItemPos.Middle);
		}

		#endregion // Event Handler

        #region Helper methods

        /// <summary>
        /// The view is rebuilt from the entity list, so row numbers restart at 1 and row index
        /// equals list index, which RemoveSelected relies on.
        /// </summary>
        private void RefreshAll()
        {
            listViewEx.Items.Clear();
            foreach (Uncertainty corr in MeterEntity.Uncertainties)
            {
                AddOneLVI(corr);
            }
        }

		private void AddOneLVI(Common.IUncertainty corr)
		{
			// The 1-based position at the time of adding; with 3 rows already shown, the new row
			// reads "4".
			int nr = listViewEx.Items.Count + 1;
			ListViewItem lvi = new ListViewItem(nr.ToString());
			
            lvi.Tag = corr;
            lvi.SubItems.Add(corr.Measurement.ToString());
            // Stored values are scaled for display, e.g. 0.0025 shows as 2.5 g/m3; the temperature
            // is shown unscaled.
            lvi.SubItems.Add((1000f * corr.MainUncertainty).ToString());
            lvi.SubItems.Add((1000f * corr.Resolution).ToString());
            lvi.SubItems.Add((1000f * corr.DriftPerYr).ToString());
            lvi.SubItems.Add((1000f * corr.Conditions).ToString());
            lvi.SubItems.Add((1000f * corr.UncertaintyOfCorrection).ToString());

			listViewEx.Items.Add(lvi);
		}

        private void listViewEx_SubItemClicked(object sender, Common.Forms.SubItemEventArgs e)
        {
			// Only columns 1 to 6 are editable, and only after Unlock.
			if (unlocked && (e.SubItem >= 1 && e.SubItem < listViewEx.Columns.Count))
                listViewEx.StartEditing(textBoxes[e.SubItem], e.Item, e.SubItem);
        }

        private void listViewEx_SubItemEndEditing(object sender, Common.Forms.SubItemEndEditingEventArgs e)
        {
            // On a rejected value the cell keeps its previous text, the edit is cancelled and the
            // entity is left unchanged.
            if (!ParseItem(e.Item, e.SubItem, e.DisplayText))
            {
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
            }
        }

        private bool ParseItem(ListViewItem item, int subItem, string strValue)
        {
            Uncertainty meter = item.Tag as Uncertainty;
            double dblValue = 0.0;
            // Rejects rows without an Uncertainty tag, text that does not parse and any negative
            // number, including a negative temperature.
            if (meter == null || !Utils.TryParseEDouble(strValue, out dblValue) || dblValue < 0.0)
                return false;

            // Turns the display value back into the stored one, e.g. "2.5" becomes 0.0025; case 1
            // uses the unscaled dblValue instead.
            double dblVal = dblValue / 1000.0;
            switch (subItem)
            {
                case 1: meter.Measurement = (float)dblValue;
                    break;
                case 2: meter.MainUncertainty = (float)dblVal;
                    break;
                case 3: meter.Resolution = (float)dblVal;
                    break;
                case 4: meter.DriftPerYr = (float)dblVal;
                    break;
                case 5: meter.Conditions = (float)dblVal;
                    break;
                case 6: meter.UncertaintyOfCorrection = (float)dblVal;
                    break;
                // An unknown column counts as a failure, so the edit is cancelled.
                default: return false;
            }

            return true;
        }

		#endregion // Helper methods

		#region IUncetaintiesDlgTab interface

		/// <summary>
		/// Allows editing, then focuses the list and re-selects the current row so it stays
		/// highlighted and visible.
		/// </summary>
		public void Unlock()
		{
			unlocked = true;

            if (listViewEx.SelectedItems.Count == 1)
            {
                int idx = listViewEx.SelectedIndices[0];
                listViewEx.Focus();
                listViewEx.Items[idx].Selected = true;
                listViewEx.Items[idx].EnsureVisible();
            }
		}

        public void OkBtnClicked()
        {
        }

        public void CancelBtnClicked()
        {
        }

        public void AddOne()
        {
            // The new record is appended to both the entity list and the view, then made the only
            // selected row, which also raises SelectedIndexChanged and updates the buttons.
            Uncertainty newCorr = new Uncertainty();

            MeterEntity.Uncertainties.Add(newCorr);
            AddOneLVI(newCorr);
            listViewEx.Focus();
			listViewEx.SelectedItems.Clear();
            listViewEx.Items[listViewEx.Items.Count - 1].Selected = true;
            listViewEx.Items[listViewEx.Items.Count - 1].EnsureVisible();
        }

        public void RemoveSelected()
        {
            if (listViewEx.SelectedItems.Count != 1)
            {
                return;
            }

            // Used as the index into MeterEntity.Uncertainties, since rows mirror the list order.
            int idx = listViewEx.SelectedIndices[0];
            Uncertainty toBeRemoved = (Uncertainty)listViewEx.SelectedItems[0].Tag;
            if (toBeRemoved.Id != 0)
            {
                this.toBeRemoved.Add(toBeRemoved);
            }
            MeterEntity.Uncertainties.RemoveAt(idx);
            RefreshAll();

            // After the rebuild, the same index holds the following row: removing index 2 of 5
            // rows selects the new row 2, while removing the last row leaves nothing selected and
            // sets buttons to None.
            if (idx < listViewEx.Items.Count)
            {
                // select the next item if exists
                listViewEx.Focus();
                listViewEx.Items[idx].Selected = true;
                listViewEx.Items[idx].EnsureVisible();
            }
            else
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
            }
        }

        public void MoveUpSelected()
        {
        }

        public void MoveDownSelected()
        {
        }

        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            return string.Empty;
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
        }

		#endregion // IUncetaintiesDlgTab interface		

    }
}
