/*
 * Edits the list of measurement corrections of one scale component (measured mass, correction,
 * percent error) and the buoyancy values of its optional IScaleCfg, as a tab of the metrology
 * dialog. Load builds the unit list, the cell editors, the columns and the rows. Cell edits then
 * pass through SubItemEndEditing to ParseItem, which writes straight into the
 * MeasurementCorrection kept in each row's Tag. Stored values are converted to and from
 * currentUnit only for display, so a unit change just rebuilds columns and rows. Unlock enables
 * editing, OkBtnClicked copies the buoyancy fields into MeterEntity.Parameters, and SaveEntityToDB
 * hands MeterEntity to the NHibernate session.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using Common;
using Common.Forms;

using Config.Entities;

using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.GenericDevices;

using NHibernate;

namespace MELSAVIA.UI.Bench.Metrology
{
	// ----------------------------------------------------------------
	/// <summary>
	/// This tab will provide the user interface for the metrology of the balnce.
	/// </summary>
	public class MetrologyDlgScaleTab : UserControl, IMetrologyDlgTab, Shared.ITabWithListViewEx
	{
		/// <summary>
		/// Number of significant digits passed to ToNiceString for the correction and error cells
		/// and the derived values written back into them.
		/// </summary>
		public const int SignifDigits = 5;
		#region private
		/// <summary>
		/// The component whose Corrections list is shown and edited; it must be set before the
		/// control loads, because Load builds nothing when it is null.
		/// </summary>
		private Component meterEntity;
		/// <summary>
		/// Corrections removed from the list that already have a nonzero Id. Rows that were never
		/// saved are dropped without being recorded here.
		/// </summary>
		private IList<MeasurementCorrection> toBeRemoved;
		/// <summary>
		/// Set in Load from ParentForm and used to update the dialog's shared buttons.
		/// </summary>
		private MetrologyDlg parent;

		/// <summary>
		/// Optional; when null, the certificate and buoyancy fields are neither filled nor saved.
		/// </summary>
		public  IScaleCfg BalanceCfg;

		/// <summary>
		/// Gates in-place cell editing; it starts false and only Unlock sets it.
		/// </summary>
		bool unlocked;
		/// <summary>
		/// Unit of mass used for the column headers, the list cells and the test boxes. Each
		/// conversion to or from stored values goes through it.
		/// </summary>
		private Common.Unit currentUnit;
		#endregion
		// ----------------------------------------------------------------

        #region TextBox
        private Control measurementTextBox;
        /// <summary>
        /// Editor shared by the correction and error columns.
        /// </summary>
        private Control correctionTextBox;
        private Control errorTextBox;
        #endregion

		// ----------------------------------------------------------------

		#region properties
		public Component MeterEntity
		{
			get { return meterEntity; }
			set { meterEntity = value; }
		}

		public IList<MeasurementCorrection> ToBeRemoved
		{
			get { return toBeRemoved; }
			set { toBeRemoved = value; }
		}

		#endregion
		// ----------------------------------------------------------------
		#region Construction and initialization

		/// <summary>
		/// Initializes a new instance of the MetrologyDlgScaleTab class.
		/// </summary>
		public MetrologyDlgScaleTab()
		{
			InitializeComponent();
			// Starts with an empty list so that RemoveSelected can add to it directly.
			toBeRemoved = new List<MeasurementCorrection>();
			unlocked = false;
		}

        // ----------------------------------------------------------------
        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MetrologyDlgScaleTab));
		// ----------------------------------------------------------------
		private void MetrologyDlgScaleTab_Load(object sender, System.EventArgs e)
		{
			// Without an entity, no columns, editors or handlers are set up.
			if (meterEntity == null)
				return;
			parent = ParentForm as MetrologyDlg;
			Localize();
			cmpntNameLabel.Text = meterEntity.Name;
			Common.Unit u;
			// Scans unit values 0 to 72 and lists only mass units, by description.
			// unitComboBox_SelectedIndexChanged maps the text back by the same scan.
			for (u=0; (int)u<73; u++)
			{
				if(Common.Units.IsMass(u))
					unitComboBox.Items.Add(Common.GetDescription.ToDescription(u));
			}
			// The cell editors are created here and passed to StartEditing when a cell is clicked.
			Controls.Add(measurementTextBox = new TextBox());
			Controls.Add(correctionTextBox = new TextBox());
			Controls.Add(errorTextBox = new TextBox());
			currentUnit = ProcessData.MassUnit;
			unitComboBox.Text = Common.GetDescription.ToDescription(currentUnit);
			// Columns must exist before RefreshAll adds rows with four cells.
			InitializeColumns(listViewEx, currentUnit);
			RefreshAll();
			listViewEx.SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
			listViewEx.SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);
			unitComboBox.SelectedIndexChanged += new System.EventHandler(unitComboBox_SelectedIndexChanged);
		}
		// ------------------------------------------------------------
		private void InitializeColumns(ListView lv, Common.Unit unit)
		{
			// Headers embed the unit description, so they are rebuilt on every unit change. The
			// test boxes are cleared because their text was in the old unit.
			lv.Columns.Clear();
			lv.Columns.Add(new ColumnHeader { Text = Resources.Strings.Nr, Width = 40 });
			lv.Columns.Add(new ColumnHeader { Text = string.Format("{0} [{1}]", Resources.Strings.Mass, Common.GetDescription.ToDescription(unit)), Width = 120 });
			lv.Columns.Add(new ColumnHeader { Text = string.Format("{0} [{1}]", Resources.Strings.Correction, Common.GetDescription.ToDescription(unit)), Width = 150 });
			lv.Columns.Add(new ColumnHeader { Text = string.Format("{0} [%]", Resources.Strings.Error), Width = 100 });
			measuredLabel.Text = string.Format("{0} [{1}]:", Resources.Strings.Measured, Common.GetDescription.ToDescription(unit));
			correctedLabel.Text = string.Format("{0} [{1}]:", Resources.Strings.Corrected, Common.GetDescription.ToDescription(unit));
			measuredTextBox.Text = string.Empty;
			correctedTextBox.Text = string.Empty;
		}

		// ----------------------------------------------------------------
		private void Localize()
		{
			nameGroupBox.Text = Resources.Strings.Component;
			buoyancyTempLabel.Text = string.Format("{0} [°C]", Resources.Strings.Ambient_temperature);
			buoyancyPressLabel.Text = string.Format("{0} [mbar]", Resources.Strings.Ambient_pressure);
			buoyancyHumiLabel.Text = string.Format("{0} [%]", Resources.Strings.Ambient_humidity);
			airDensityLabel.Text = Resources.Strings.Air_density_kg_m3;
			weightStandardDensityLabel.Text = Resources.Strings.Ref_mass_dens_kg_m3;
			testGroupBox.Text = Resources.Strings.Test_measured_corrected;
		}

		// ----------------------------------------------------------------
		private void RefreshAll()
		{		
			
			
			// Temperature is shown with two decimals, pressure with four, humidity and density
			// with one.
			if (BalanceCfg != null)
			{
				calibCertificateCtrl.Refresh(BalanceCfg);
				buoyancyTempTextBox.Text = BalanceCfg.BuoyancyTemp.ToString("F2");
				buoyancyPressTextBox.Text = BalanceCfg.BuoyancyPress.ToString("F4");
				buoyancyHumiTextBox.Text = BalanceCfg.BuoyancyHumi.ToString("F1");
				weightStandardDensityTextBox.Text = BalanceCfg.WeightStandardDensity.ToString("F1");
			}
			// Rows are rebuilt from the entity in list order, so row index matches the index in
			// Corrections. RemoveSelected relies on this.
			listViewEx.Items.Clear();
			foreach (MeasurementCorrection mc in MeterEntity.Corrections)
			{
				AddOneLVI(mc);
			}
		}

		// ----------------------------------------------------------------
		private void AddOneLVI(MeasurementCorrection corr)
		{
			// Row number is the count plus one, so the rows read 1, 2, 3 in order of addition.
			int n = listViewEx.Items.Count + 1;
            ListViewItem lvi = new ListViewItem(n.ToString());
			// The Tag links the row to its correction, so ParseItem can write edits back into it.
			lvi.Tag = corr;
		
			lvi.SubItems.Add(Common.Units.ConvertTo(currentUnit, corr.Measurement).ToString());
			double correctedMass = corr.Measurement + corr.Correction;
			// In a non-default unit, the correction is shown as the converted corrected mass minus
			// the converted measurement. For example, with a factor k, a measurement of 2 and a
			// correction of 0.01 give k·2.01 − k·2 = k·0.01.
			double corrInCurrentUnit = Common.Units.IsDefaultUnit(currentUnit) ? corr.Correction : Common.Units.ConvertTo(currentUnit, correctedMass) - Common.Units.ConvertTo(currentUnit, corr.Measurement);
			lvi.SubItems.Add(corrInCurrentUnit.ToNiceString(SignifDigits));
			// A percent error relative to a zero mass is undefined, so the NaN text is shown
			// instead.
			if (corr.Measurement == 0)
			{
				lvi.SubItems.Add(Resources.Strings.NaN);
			}
			else
			{
				// The error is computed from the stored values, so it does not change with the
				// display unit.
				double error = Common.Formulas.ErrorFromVolumes(corr.Measurement, correctedMass);
				lvi.SubItems.Add(error.ToNiceString(SignifDigits));
			}
			listViewEx.Items.Add(lvi);
		}
		#endregion
		// ----------------------------------------------------------------
		#region listview subitem functionality

		void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
		{
			// Nothing can be edited until Unlock, and the number column is never editable.
			if (unlocked && e.SubItem == 1)
				listViewEx.StartEditing(measurementTextBox, e.Item, e.SubItem);
			else if (unlocked && e.SubItem == 2)
				listViewEx.StartEditing(correctionTextBox, e.Item, e.SubItem);
			else if (unlocked && e.SubItem == 3)
				listViewEx.StartEditing(correctionTextBox, e.Item, e.SubItem);
		}

        void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
		{
			// The user clicked somewhere, we'll assume he wants to accept his editing.
			// If the editing was unsucessful, we'll assume he wants to cancel editing.
			if (ParseItem(e.Item, e.SubItem, e.DisplayText))
				return;
			else
			{
				// restore previous values
				e.DisplayText = e.Item.SubItems[e.SubItem].Text;
				e.Cancel = true;
			}
		}
		// ------------------------------------------------------------
		// take the value that was written in the listView and store it in the measurement correction
		private bool ParseItem(ListViewItem item, int subItem, string strValue)
		{
			// Column 1 holds the measurement, 2 the correction and 3 the error, all in the current
			// unit. Returning false makes the caller restore the old cell text.
			double current;
			double mass;
			double corr;
			// Pre-set because the out argument in the NaN-or-parse test below does not definitely
			// assign it.
			double mc = 0.0;
			double corrInCurrentUnit;
			if (subItem == 1 && strValue.TryParseEDouble(out current))
			{
				// The typed value is converted to stored units, and a negative mass falls through
				// to return false.
				if ((mass = Common.Units.ConvertFrom(currentUnit, current)) >= 0)
				{
					(item.Tag as MeasurementCorrection).Measurement = mass;
					// The correction is re-read from its own cell. The error is recomputed only
					// when that text parses and the mass is nonzero.
					if (item.SubItems[2].Text.TryParseEDouble(out corr) && mass != 0)
					{
						// The displayed correction is converted back to stored units as a
						// difference taken at the typed measurement.
						corrInCurrentUnit = Common.Units.IsDefaultUnit(currentUnit) ? corr : Common.Units.ConvertFrom(currentUnit, current + corr) - Common.Units.ConvertFrom(currentUnit, current);
						mc = Common.Formulas.ErrorFromVolumes(mass, mass + corrInCurrentUnit);
						item.SubItems[3].Text = mc.ToNiceString(SignifDigits);
					}
					else
						item.SubItems[3].Text = Resources.Strings.NaN;
					return true;
				}
			}
			else if (subItem == 2 && strValue.TryParseEDouble(out corr))
			{
				// A correction needs a parsable measurement cell to be converted; otherwise the
				// edit is rejected.
				if (item.SubItems[1].Text.TryParseEDouble(out current))
				{
					mass = Common.Units.ConvertFrom(currentUnit, current);
					corrInCurrentUnit = Common.Units.IsDefaultUnit(currentUnit) ? corr : Common.Units.ConvertFrom(currentUnit, current + corr) - Common.Units.ConvertFrom(currentUnit, current);
					(item.Tag as MeasurementCorrection).Correction = corrInCurrentUnit;
					if (mass != 0)
					{
						mc = Common.Formulas.ErrorFromVolumes(mass, mass + corrInCurrentUnit);
						item.SubItems[3].Text = mc.ToNiceString(SignifDigits);
					}
					else
						item.SubItems[3].Text = Resources.Strings.NaN;
					return true;
				}
				return false;
			}
			else if (subItem == 3)
			{
				// The error cell accepts either the NaN text or a number.
				if (strValue == Resources.Strings.NaN ||strValue.TryParseEDouble(out mc))
				{
					// For the NaN text, an unparsable measurement or a zero mass, nothing is
					// written, yet the edit is still accepted.
					if (strValue != Resources.Strings.NaN && item.SubItems[1].Text.TryParseEDouble(out current))
					{
						mass = Common.Units.ConvertFrom(currentUnit, current);
						if (mass != 0)
						{
							// The stored correction is derived from the typed error and the stored
							// mass. The correction cell is then refreshed in the current unit.
							corrInCurrentUnit = Common.Formulas.CorrectionFromError(mass, mc);
							(item.Tag as MeasurementCorrection).Correction = corrInCurrentUnit;
							corr = Common.Units.IsDefaultUnit(currentUnit) ? corrInCurrentUnit : Common.Units.ConvertTo(currentUnit, mass + corrInCurrentUnit) - current;
							item.SubItems[2].Text = corr.ToNiceString(SignifDigits);
						}
					}
					return true;
				}
			}
			return false;
		}
		#endregion
		// ----------------------------------------------------------------
		#region interface functions

		public void Unlock()
		{
			// Enables cell editing and the buoyancy fields.
			unlocked = true;

			calibCertificateCtrl.Unlock();

			buoyancyTempTextBox.Enabled = true;
			buoyancyPressTextBox.Enabled = true;
			buoyancyHumiTextBox.Enabled = true;
			weightStandardDensityTextBox.Enabled = true;

			//If an item was selected, enter edit mode
			if (listViewEx.SelectedItems.Count == 1)
			{
				int iSel = listViewEx.SelectedIndices[0];
				// Focus is moved to the list and the row is reselected and scrolled into view, so
				// editing can start on it.
				listViewEx.Focus();
				listViewEx.Items[iSel].Selected = true;
				listViewEx.Items[iSel].EnsureVisible();
			}
		}

		public void OkBtnClicked()
		{
			// Without a config, nothing is copied.
			if (BalanceCfg != null)
			{
				try
				{						
					// Fields are applied in order. A parse failure shows the warning, but fields
					// assigned before the failure keep their new values in BalanceCfg.
					calibCertificateCtrl.Update(BalanceCfg);
					BalanceCfg.BuoyancyTemp = Utils.ParseSFloat(buoyancyTempTextBox.Text);
					BalanceCfg.BuoyancyPress = Utils.ParseUFloat(buoyancyPressTextBox.Text);
					BalanceCfg.BuoyancyHumi = Utils.ParseUFloat(buoyancyHumiTextBox.Text);
					BalanceCfg.WeightStandardDensity = Utils.ParseUFloat(weightStandardDensityTextBox.Text);
                    // Only the Parameters of the component built from the config are copied to
                    // MeterEntity, which SaveEntityToDB then persists.
                    Component cmpnt = BalanceCfg.CreateDbEntity();
                    MeterEntity.Parameters = cmpnt.Parameters;
				}
				catch
				{
					MessageBox.Show(Resources.Strings.Invalid_buoyancy_parameter_Correct_pls, Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
		}

		/// <summary>
		/// Does nothing; list edits have already been written into MeterEntity's corrections.
		/// </summary>
		public void CancelBtnClicked()
		{
		}

		#endregion
		// ----------------------------------------------------------------
		#region UI event handling
		/// <summary>
		/// Adds a new correction at the end of the list and selects it.
		/// </summary>
		public void AddOne()
		{
			MeasurementCorrection mc = new MeasurementCorrection();

			// Appended to both the entity and the list, keeping row index and Corrections index
			// equal.
			MeterEntity.Corrections.Add(mc);
			AddOneLVI(mc);

			//Switch to edit mode
			listViewEx.Focus();
			// Cleared first so that only the new row ends up selected, which
			// listViewEx_SelectedIndexChanged treats as a single selection.
			listViewEx.SelectedItems.Clear();
			listViewEx.Items[listViewEx.Items.Count - 1].Selected = true;
			listViewEx.Items[listViewEx.Items.Count - 1].EnsureVisible();
		}

		/// <summary>
		/// Removes the selected item from the list. If it was the last item in the list then, nothing is selected.
		/// </summary>
		public void RemoveSelected()
		{
			if (listViewEx.SelectedItems.Count != 1)
				return;

			// The same index is used to remove the entity's correction and to reselect the next
			// row.
			int iSel = listViewEx.SelectedIndices[0];

			MeasurementCorrection mc = (MeasurementCorrection)listViewEx.SelectedItems[0].Tag;
			if (mc.Id != 0) // save for deleting the day of saving only
				toBeRemoved.Add(mc);

			MeterEntity.Corrections.RemoveAt(iSel);

			// A full refresh renumbers the remaining rows.
			RefreshAll();

			//Switch to edit mode if there is another Item after the deleted one
			if (iSel < listViewEx.Items.Count)
			{
				// Selects the row that moved up into the removed row's place.
				listViewEx.Focus();
				listViewEx.Items[iSel].Selected = true;
				listViewEx.Items[iSel].EnsureVisible();
			}
			else //there is no more items after the deleted one
				parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.None);
		}
		/// <summary>
		/// Both are no-ops; rows cannot be reordered in this tab.
		/// </summary>
		public void MoveUpSelected() { }
		public void MoveDownSelected() { }

		/// <summary>
		/// Updates the Up/Down arrow buttons when the listview selection changes.
		/// </summary>
		private void listViewEx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Maps the selected row's position to a SelectedItemPos for the dialog buttons. For
			// example, with three rows, selecting index 2 gives Last, and with a single row it
			// gives FirstAndLast.
			if (listViewEx.SelectedItems.Count != 1)
			{
				parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.None);
				return;
			}
			else if (listViewEx.Items.Count == 1)
				parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.FirstAndLast);
			else if (listViewEx.SelectedIndices[0] == 0)
				parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.First);
			else if (listViewEx.SelectedIndices[0] == listViewEx.Items.Count - 1)
				parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.Last);
			else
				parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.Middle);
		}

		/// <summary>
		/// Handles the measured values change and updates the corrected mass accordingly.
		/// </summary>
		private void measuredTextBox_TextChanged(object sender, System.EventArgs e)
		{
			double weight;

			// The current culture is tried first and then the invariant one, so a point decimal
			// still parses where the culture uses a comma.
			if (double.TryParse(measuredTextBox.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out weight) ||
				double.TryParse(measuredTextBox.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out weight))
			{
				// A sorted copy is passed to CorrectedValue, so the entity's list order is left
				// unchanged.
				List<MeasurementCorrection> corrList = new List<MeasurementCorrection>();
				foreach (MeasurementCorrection mc in meterEntity.Corrections)
					corrList.Add(mc);
				corrList.Sort();
				// The typed weight is converted to stored units, corrected, and converted back for
				// display.
				double cw = MeasurementCorrection.CorrectedValue(Common.Units.ConvertFrom(currentUnit, weight), corrList);
				correctedTextBox.Text = Common.Units.ConvertTo(currentUnit, cw).ToString();
			}
		}

		#endregion
		// ----------------------------------------------------------------
		#region IMetrologyDlgTab Members
		public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
		{
			// This tab reports no warnings.
			return string.Empty;
		}
		public void UpdateRelatedItems(Dictionary<string, string> renameInfo) { }

		public void SaveEntityToDB(ISession session)
		{
			// Saves or updates only MeterEntity; ToBeRemoved is not touched here.
			session.SaveOrUpdate(MeterEntity);
		}
		#endregion

		private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
            // If no description matches, currentUnit stays as it was.
            for (Common.Unit u = 0; (int)u < 73; u++)
            {
                if (Common.GetDescription.ToDescription(u) == unitComboBox.Text)
                {
                    currentUnit = u;
                    break;
                }
            }
			// Rows are rebuilt from the entity, so accepted cell edits reappear in the new unit.
			InitializeColumns(listViewEx, currentUnit);
            RefreshAll();
		}

		// ----------------------------------------------------------------
		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private Label cmpntNameLabel;
		private SplitContainer splitContainer1;
		private ListViewEx listViewEx;
		private Label measuredLabel;
		private GroupBox testGroupBox;
		private TextBox correctedTextBox;
		private TextBox measuredTextBox;
		private Label correctedLabel;
		private GroupBox buoancyGroupBox;
		private GroupBox nameGroupBox;
		private TextBox buoyancyHumiTextBox;
		private TextBox buoyancyPressTextBox;
		private TextBox buoyancyTempTextBox;
		private Label buoyancyHumiLabel;
		private Label buoyancyPressLabel;
		private Label buoyancyTempLabel;
		private TextBox weightStandardDensityTextBox;
		private Label weightStandardDensityLabel;
		private TextBox airDensityTextBox;
		private Label airDensityLabel;
		private Label unitLabel;
		private ComboBox unitComboBox;
		private CalibCertificateCtrl calibCertificateCtrl;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Frees the designer container's components before the base dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a fixed upper panel with the name, certificate, buoyancy, test and unit
		/// controls above the docked list. The buoyancy text boxes start disabled until Unlock.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmpntNameLabel = new Label();
			this.splitContainer1 = new SplitContainer();
			this.unitLabel = new Label();
			this.unitComboBox = new ComboBox();
			this.buoancyGroupBox = new GroupBox();
			this.weightStandardDensityTextBox = new TextBox();
			this.weightStandardDensityLabel = new Label();
			this.airDensityTextBox = new TextBox();
			this.airDensityLabel = new Label();
			this.buoyancyHumiTextBox = new TextBox();
			this.buoyancyPressTextBox = new TextBox();
			this.buoyancyTempTextBox = new TextBox();
			this.buoyancyHumiLabel = new Label();
			this.buoyancyPressLabel = new Label();
			this.buoyancyTempLabel = new Label();
			this.nameGroupBox = new GroupBox();
			this.testGroupBox = new GroupBox();
			this.correctedTextBox = new TextBox();
			this.measuredTextBox = new TextBox();
			this.correctedLabel = new Label();
			this.measuredLabel = new Label();
			this.listViewEx = new ListViewEx();
			this.calibCertificateCtrl = new CalibCertificateCtrl();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.buoancyGroupBox.SuspendLayout();
			this.nameGroupBox.SuspendLayout();
			this.testGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmpntNameLabel
			// 
			this.cmpntNameLabel.AutoSize = true;
			this.cmpntNameLabel.Location = new System.Drawing.Point(69, 16);
			this.cmpntNameLabel.Name = "cmpntNameLabel";
			this.cmpntNameLabel.Size = new System.Drawing.Size(64, 13);
			this.cmpntNameLabel.TabIndex = 0;
			this.cmpntNameLabel.Text = "cmpntName";
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.FixedPanel = FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.calibCertificateCtrl);
			this.splitContainer1.Panel1.Controls.Add(this.unitLabel);
			this.splitContainer1.Panel1.Controls.Add(this.unitComboBox);
			this.splitContainer1.Panel1.Controls.Add(this.buoancyGroupBox);
			this.splitContainer1.Panel1.Controls.Add(this.nameGroupBox);
			this.splitContainer1.Panel1.Controls.Add(this.testGroupBox);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.listViewEx);
			this.splitContainer1.Size = new System.Drawing.Size(700, 400);
			this.splitContainer1.SplitterDistance = 160;
			this.splitContainer1.TabIndex = 1;
			// 
			// unitLabel
			// 
			this.unitLabel.AutoSize = true;
			this.unitLabel.Location = new System.Drawing.Point(537, 121);
			this.unitLabel.Name = "unitLabel";
			this.unitLabel.Size = new System.Drawing.Size(68, 13);
			this.unitLabel.TabIndex = 12;
			this.unitLabel.Text = "Unit of mass:";
			// 
			// unitComboBox
			// 
			this.unitComboBox.FormattingEnabled = true;
			this.unitComboBox.Location = new System.Drawing.Point(622, 118);
			this.unitComboBox.Name = "unitComboBox";
			this.unitComboBox.Size = new System.Drawing.Size(62, 21);
			this.unitComboBox.TabIndex = 11;
			this.unitComboBox.SelectedIndexChanged += new System.EventHandler(this.unitComboBox_SelectedIndexChanged);
			// 
			// buoancyGroupBox
			// 
			this.buoancyGroupBox.Controls.Add(this.weightStandardDensityTextBox);
			this.buoancyGroupBox.Controls.Add(this.weightStandardDensityLabel);
			this.buoancyGroupBox.Controls.Add(this.airDensityTextBox);
			this.buoancyGroupBox.Controls.Add(this.airDensityLabel);
			this.buoancyGroupBox.Controls.Add(this.buoyancyHumiTextBox);
			this.buoancyGroupBox.Controls.Add(this.buoyancyPressTextBox);
			this.buoancyGroupBox.Controls.Add(this.buoyancyTempTextBox);
			this.buoancyGroupBox.Controls.Add(this.buoyancyHumiLabel);
			this.buoancyGroupBox.Controls.Add(this.buoyancyPressLabel);
			this.buoancyGroupBox.Controls.Add(this.buoyancyTempLabel);
			this.buoancyGroupBox.Location = new System.Drawing.Point(262, 10);
			this.buoancyGroupBox.Name = "buoancyGroupBox";
			this.buoancyGroupBox.Size = new System.Drawing.Size(248, 146);
			this.buoancyGroupBox.TabIndex = 5;
			this.buoancyGroupBox.TabStop = false;
			this.buoancyGroupBox.Text = "Buoyancy";
			// 
			// weightStandardDensityTextBox
			// 
			this.weightStandardDensityTextBox.Enabled = false;
			this.weightStandardDensityTextBox.Location = new System.Drawing.Point(156, 107);
			this.weightStandardDensityTextBox.Name = "weightStandardDensityTextBox";
			this.weightStandardDensityTextBox.Size = new System.Drawing.Size(82, 20);
			this.weightStandardDensityTextBox.TabIndex = 9;
			// 
			// weightStandardDensityLabel
			// 
			this.weightStandardDensityLabel.AutoSize = true;
			this.weightStandardDensityLabel.Location = new System.Drawing.Point(13, 110);
			this.weightStandardDensityLabel.Name = "weightStandardDensityLabel";
			this.weightStandardDensityLabel.Size = new System.Drawing.Size(133, 13);
			this.weightStandardDensityLabel.TabIndex = 8;
			this.weightStandardDensityLabel.Text = "Ref. mass density [kg/m3]:";
			// 
			// airDensityTextBox
			// 
			this.airDensityTextBox.Enabled = false;
			this.airDensityTextBox.Location = new System.Drawing.Point(156, 85);
			this.airDensityTextBox.Name = "airDensityTextBox";
			this.airDensityTextBox.Size = new System.Drawing.Size(82, 20);
			this.airDensityTextBox.TabIndex = 7;
			// 
			// airDensityLabel
			// 
			this.airDensityLabel.AutoSize = true;
			this.airDensityLabel.Location = new System.Drawing.Point(13, 88);
			this.airDensityLabel.Name = "airDensityLabel";
			this.airDensityLabel.Size = new System.Drawing.Size(95, 13);
			this.airDensityLabel.TabIndex = 6;
			this.airDensityLabel.Text = "Air density [kg/m3]";
			// 
			// buoyancyHumiTextBox
			// 
			this.buoyancyHumiTextBox.Enabled = false;
			this.buoyancyHumiTextBox.Location = new System.Drawing.Point(156, 63);
			this.buoyancyHumiTextBox.Name = "buoyancyHumiTextBox";
			this.buoyancyHumiTextBox.Size = new System.Drawing.Size(82, 20);
			this.buoyancyHumiTextBox.TabIndex = 5;
			// 
			// buoyancyPressTextBox
			// 
			this.buoyancyPressTextBox.Enabled = false;
			this.buoyancyPressTextBox.Location = new System.Drawing.Point(156, 41);
			this.buoyancyPressTextBox.Name = "buoyancyPressTextBox";
			this.buoyancyPressTextBox.Size = new System.Drawing.Size(82, 20);
			this.buoyancyPressTextBox.TabIndex = 4;
			// 
			// buoyancyTempTextBox
			// 
			this.buoyancyTempTextBox.Enabled = false;
			this.buoyancyTempTextBox.Location = new System.Drawing.Point(156, 19);
			this.buoyancyTempTextBox.Name = "buoyancyTempTextBox";
			this.buoyancyTempTextBox.Size = new System.Drawing.Size(82, 20);
			this.buoyancyTempTextBox.TabIndex = 3;
			// 
			// buoyancyHumiLabel
			// 
			this.buoyancyHumiLabel.AutoSize = true;
			this.buoyancyHumiLabel.Location = new System.Drawing.Point(13, 66);
			this.buoyancyHumiLabel.Name = "buoyancyHumiLabel";
			this.buoyancyHumiLabel.Size = new System.Drawing.Size(72, 13);
			this.buoyancyHumiLabel.TabIndex = 2;
			this.buoyancyHumiLabel.Text = "Humidity [R%]";
			// 
			// buoyancyPressLabel
			// 
			this.buoyancyPressLabel.AutoSize = true;
			this.buoyancyPressLabel.Location = new System.Drawing.Point(13, 44);
			this.buoyancyPressLabel.Name = "buoyancyPressLabel";
			this.buoyancyPressLabel.Size = new System.Drawing.Size(76, 13);
			this.buoyancyPressLabel.TabIndex = 1;
			this.buoyancyPressLabel.Text = "Pressure [hPa]";
			// 
			// buoyancyTempLabel
			// 
			this.buoyancyTempLabel.AutoSize = true;
			this.buoyancyTempLabel.Location = new System.Drawing.Point(13, 22);
			this.buoyancyTempLabel.Name = "buoyancyTempLabel";
			this.buoyancyTempLabel.Size = new System.Drawing.Size(83, 13);
			this.buoyancyTempLabel.TabIndex = 0;
			this.buoyancyTempLabel.Text = "Temperature [C]";
			// 
			// nameGroupBox
			// 
			this.nameGroupBox.Controls.Add(this.cmpntNameLabel);
			this.nameGroupBox.Location = new System.Drawing.Point(16, 10);
			this.nameGroupBox.Name = "nameGroupBox";
			this.nameGroupBox.Size = new System.Drawing.Size(240, 40);
			this.nameGroupBox.TabIndex = 4;
			this.nameGroupBox.TabStop = false;
			this.nameGroupBox.Text = "Component";
			// 
			// testGroupBox
			// 
			this.testGroupBox.Controls.Add(this.correctedTextBox);
			this.testGroupBox.Controls.Add(this.measuredTextBox);
			this.testGroupBox.Controls.Add(this.correctedLabel);
			this.testGroupBox.Controls.Add(this.measuredLabel);
			this.testGroupBox.Location = new System.Drawing.Point(516, 10);
			this.testGroupBox.Name = "testGroupBox";
			this.testGroupBox.Size = new System.Drawing.Size(170, 88);
			this.testGroupBox.TabIndex = 3;
			this.testGroupBox.TabStop = false;
			this.testGroupBox.Text = "Correction test";
			// 
			// correctedTextBox
			// 
			this.correctedTextBox.Location = new System.Drawing.Point(91, 47);
			this.correctedTextBox.Name = "correctedTextBox";
			this.correctedTextBox.ReadOnly = true;
			this.correctedTextBox.Size = new System.Drawing.Size(73, 20);
			this.correctedTextBox.TabIndex = 5;
			// 
			// measuredTextBox
			// 
			this.measuredTextBox.Location = new System.Drawing.Point(91, 19);
			this.measuredTextBox.Name = "measuredTextBox";
			this.measuredTextBox.Size = new System.Drawing.Size(73, 20);
			this.measuredTextBox.TabIndex = 4;
			this.measuredTextBox.TextChanged += new System.EventHandler(this.measuredTextBox_TextChanged);
			// 
			// correctedLabel
			// 
			this.correctedLabel.AutoSize = true;
			this.correctedLabel.Location = new System.Drawing.Point(11, 50);
			this.correctedLabel.Name = "correctedLabel";
			this.correctedLabel.Size = new System.Drawing.Size(53, 13);
			this.correctedLabel.TabIndex = 3;
			this.correctedLabel.Text = "Corrected";
			// 
			// measuredLabel
			// 
			this.measuredLabel.AutoSize = true;
			this.measuredLabel.Location = new System.Drawing.Point(11, 22);
			this.measuredLabel.Name = "measuredLabel";
			this.measuredLabel.Size = new System.Drawing.Size(54, 13);
			this.measuredLabel.TabIndex = 2;
			this.measuredLabel.Text = "Measured";
			// 
			// listViewEx
			// 
			this.listViewEx.AllowColumnReorder = true;
			this.listViewEx.Dock = DockStyle.Fill;
			this.listViewEx.DoubleClickActivation = false;
			this.listViewEx.FullRowSelect = true;
			this.listViewEx.GridLines = true;
			this.listViewEx.HideSelection = false;
			this.listViewEx.Location = new System.Drawing.Point(0, 0);
			this.listViewEx.Name = "listViewEx";
			this.listViewEx.Size = new System.Drawing.Size(700, 236);
			this.listViewEx.TabIndex = 0;
			this.listViewEx.UseCompatibleStateImageBehavior = false;
			this.listViewEx.View = View.Details;
			this.listViewEx.SelectedIndexChanged += new System.EventHandler(this.listViewEx_SelectedIndexChanged);
			// 
			// calibCertificateCtrl
			// 
			this.calibCertificateCtrl.Location = new System.Drawing.Point(16, 56);
			this.calibCertificateCtrl.Name = "calibCertificateCtrl";
			this.calibCertificateCtrl.Size = new System.Drawing.Size(240, 100);
			this.calibCertificateCtrl.TabIndex = 13;
			// 
			// MetrologyDlgScaleTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "MetrologyDlgScaleTab";
			this.Size = new System.Drawing.Size(700, 400);
			this.Load += new System.EventHandler(this.MetrologyDlgScaleTab_Load);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.buoancyGroupBox.ResumeLayout(false);
			this.buoancyGroupBox.PerformLayout();
			this.nameGroupBox.ResumeLayout(false);
			this.nameGroupBox.PerformLayout();
			this.testGroupBox.ResumeLayout(false);
			this.testGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
