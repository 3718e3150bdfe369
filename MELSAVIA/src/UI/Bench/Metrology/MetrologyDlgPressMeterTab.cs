/*
 * A tab of the metrology dialog that shows and edits the measurement and correction pairs of one
 * pressure meter. Load fills the unit list, builds the columns for the current display unit and
 * fills one list row per entry in MeterEntity.Corrections, with each row's Tag holding its entity.
 * In-place edits are parsed in ParseItem, converted out of the display unit by Units.ConvertFrom
 * and written straight into the tagged entity. Values are converted back with Units.ConvertTo only
 * for display. MeterEntity must be set before the control loads. Unlock must be called before any
 * cell can be edited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Common;
using Common.Forms;
using Config.Entities;
using NHibernate;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Shared;

namespace MELSAVIA.UI.Bench.Metrology
{
    //Tab for pressure meter work
    public class MetrologyDlgPressMeterTab : UserControl, IMetrologyDlgTab, ITabWithListViewEx
    {
        /// <summary>
        /// Significant digits used for the correction and error columns and for the error
        /// recomputed after edits; the measurement column uses plain ToString.
        /// </summary>
        public const int SignifDigits = 5;
        static readonly log4net.ILog log =
            log4net.LogManager.GetLogger(typeof(MetrologyDlgPressMeterTab));

        #region Member variables

        /// <summary>
        /// Meter whose Corrections list backs the list view. Row index i always shows
        /// Corrections[i], because RefreshAll adds rows in list order, and RemoveSelected depends
        /// on that.
        /// </summary>
        Component meterEntity;
        /// <summary>
        /// Calibration data shown in calibCertificateCtrl; when null, both the refresh and the OK
        /// handling of the certificate are skipped.
        /// </summary>
        public ICalibInfoCfg CalibInfoCfg;
        /// <summary>
        /// Corrections removed by the user that already have a database Id; entries never saved (Id
        /// 0) are not queued.
        /// </summary>
        IList<MeasurementCorrection> toBeRemoved;
        /// <summary>
        /// Set only in Load from ParentForm, so it is null until the control has loaded inside a
        /// MetrologyDlg.
        /// </summary>
        MetrologyDlg parent;
        /// <summary>
        /// Stays false until Unlock; while false, clicks on cells start no editing.
        /// </summary>
        bool unlocked;
        /// <summary>
        /// In-place editor for the pressure column, created in Load.
        /// </summary>
        Control measurementTextBox;
        /// <summary>
        /// In-place editor shared by the correction column and the error column.
        /// </summary>
        Control correctionTextBox;
        Control errorTextBox;
        /// <summary>
        /// Unit used for every number on screen; the entities keep the values that
        /// Units.ConvertFrom returns, whatever this unit is.
        /// </summary>
        Common.Unit currentUnit;

        #endregion

        #region Properties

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

        public MetrologyDlgPressMeterTab()
        {
            InitializeComponent();
            toBeRemoved = new List<MeasurementCorrection>();
            unlocked = false;
        }
      
        private void MetrologyDlgPressMeterTab_Load(object sender, EventArgs e)
        {
            // Without a meter nothing is initialised and no list or combo handlers are attached,
            // so the tab stays empty and read-only.
            if (meterEntity == null)
                return;
            parent = ParentForm as MetrologyDlg;         
            Localize();
            cmpntNameLabel.Text = meterEntity.Name;
            // Walks the Unit enum from BarG up to, but not including, LastUnit and offers only
            // pressure units, so it relies on the enum's member order.
            for (Common.Unit unit = Common.Unit.BarG; unit < Common.Unit.LastUnit; ++unit)
            {
                if (Common.Units.IsPressure(unit))
                {
                    unitComboBox.Items.Add(Common.GetDescription.ToDescription(unit));
                }
            }
            // The editors become children of this control before ListViewEx.StartEditing receives
            // them.
            this.Controls.Add(measurementTextBox = new TextBox());
            this.Controls.Add(correctionTextBox = new TextBox());
            this.Controls.Add(errorTextBox = new TextBox());

            currentUnit = ProcessData.PressUnit;
            unitComboBox.Text = Common.GetDescription.ToDescription(currentUnit);
            InitializeColumns(listViewEx, currentUnit);

            RefreshAll();

            // Handlers are attached only after the first fill, so filling the list and setting the
            // combo text above do not run the edit or refresh logic.
            listViewEx.SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            listViewEx.SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);
            unitComboBox.SelectedIndexChanged += new EventHandler(unitComboBox_SelectedIndexChanged);
        }


        /// <summary>
        /// Rebuilds the four columns with the unit in the headers. The test boxes are cleared
        /// because their text was in the previous unit. Clearing measuredTextBox raises
        /// TextChanged, but the empty text fails to parse, so nothing is computed.
        /// </summary>
        void InitializeColumns(ListView lv, Common.Unit unit)
        {
            lv.Columns.Clear();
            lv.Columns.Add(new ColumnHeader { Text = Strings.Nr, Width = 60 });
            lv.Columns.Add(new ColumnHeader { Text = Strings.Pressure + " [" + Common.GetDescription.ToDescription(unit) + "]", Width = 100 });
            lv.Columns.Add(new ColumnHeader { Text = Strings.Correction + " [" + Common.GetDescription.ToDescription(unit) + "]", Width = 100 });
            lv.Columns.Add(new ColumnHeader { Text = Strings.Error + " [%]", Width = 100 });
            measuredLabel.Text = Strings.Measured + " [" + Common.GetDescription.ToDescription(unit) + "]:";
            correctedLabel.Text = Strings.Corrected + " [" + Common.GetDescription.ToDescription(unit) + "]:";
            measuredTextBox.Text = string.Empty;
            correctedTextBox.Text = string.Empty;           
        }

        void Localize()
        {
            componentLabel.Text = Strings.Component;
            testGroupBox.Text = Strings.Test_measured_corrected;
        }

        /// <summary>
        /// Discards all rows and rebuilds them from MeterEntity.Corrections, which also renumbers
        /// rows after a removal.
        /// </summary>
        void RefreshAll()
        {
            if (CalibInfoCfg != null)
            {
                calibCertificateCtrl.Refresh(CalibInfoCfg);
            }
            // For each MeasurementCorrection entity in the meter entity,             
            // fill it into a new item of the list view.
            listViewEx.Items.Clear();
            foreach (MeasurementCorrection corr in MeterEntity.Corrections)
            {
                AddOneLVI(corr);
            }
        }

       
		void AddOneLVI(MeasurementCorrection corr)
		{
			// Row number equals the count before adding plus one, so it matches position only when
			// rows are added in order after a Clear.
			int index = listViewEx.Items.Count + 1;    //+1 to start numbering with 1
			var item = new ListViewItem(index.ToString());
			// The Tag lets ParseItem and RemoveSelected reach the entity behind a row.
			item.Tag = corr;
            item.SubItems.Add(Units.ConvertTo(currentUnit, corr.Measurement).ToString());

            var correctedMeasurement = corr.Measurement + corr.Correction;
			// if DefaultUnit is selected take corr.Correction value
			double correctionConvertedToCurrentUnit = (Units.IsDefaultUnit(currentUnit)
                ? corr.Correction: 
                Units.ConvertTo(currentUnit, correctedMeasurement) - Units.ConvertTo(currentUnit, corr.Measurement));

            item.SubItems.Add(correctionConvertedToCurrentUnit.ToNiceString(SignifDigits));
           
			// A zero measurement gives no relative error, so the NaN text is shown instead of
			// calling the formula.
			if (corr.Measurement == 0.0)
				item.SubItems.Add(Strings.NaN);
			else
			{
			    // Both arguments are in the stored unit, so the percentage does not change when
			    // the display unit changes.
			    var errorInPercent = Formulas.ErrorFromVolumes(corr.Measurement, correctedMeasurement);
			    item.SubItems.Add(errorInPercent.ToNiceString(SignifDigits));
			}

			listViewEx.Items.Add(item);
		}

        /// <summary>
        /// Column 0, the row number, is never editable. Columns 1 to 3 open an editor only after
        /// Unlock.
        /// </summary>
        void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (unlocked)
            {
                if (e.SubItem == 1)
                {
                    listViewEx.StartEditing(measurementTextBox, e.Item, e.SubItem);
                    return;
                }
                if (e.SubItem == 2)
                {
                    listViewEx.StartEditing(correctionTextBox, e.Item, e.SubItem);
                    return;
                }
                else if (e.SubItem == 3)
                {
                    listViewEx.StartEditing(correctionTextBox, e.Item, e.SubItem);
                    return;
                }
            }
        }

        void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            // On a parse failure the old cell text is put back and the edit is cancelled, so the
            // entity and the display stay in step.
            if (ParseItem(e.Item, e.SubItem, e.DisplayText))
                return;
            e.DisplayText = e.Item.SubItems[e.SubItem].Text;
            e.Cancel = true;
        }

        /// <summary>
        /// Returns true when the text was accepted. Each branch writes to the tagged entity in the
        /// stored unit and recomputes the dependent column from the other cells' displayed text.
        /// </summary>
        bool ParseItem(ListViewItem item, int subItem, string strValue)
        {
            double measured, corrected, correction, error = 0.0;
            //pressure
            if (subItem == 1 && Utils.TryParseEDouble(strValue, out measured))
            {
                var measuredInMilliBar = Units.ConvertFrom(currentUnit, measured);
                // A negative pressure is rejected; because subItem is 1, the later branches do not
                // match and the method returns false.
                if (measuredInMilliBar >= 0)
                {
                    (item.Tag as MeasurementCorrection).Measurement = measuredInMilliBar;
                    // The error is recomputed from the correction text still shown in column 2;
                    // the stored Correction itself is left unchanged.
                    if (Utils.TryParseEDouble(item.SubItems[2].Text, out corrected) && measuredInMilliBar != 0)
                    {
                        // if DefaultUnit is selected take corr.Correction value
                        var correctionInBar = Units.IsDefaultUnit(currentUnit)
                            ? corrected: 
                            Units.ConvertFrom(currentUnit, measured + corrected) - Units.ConvertFrom(currentUnit, measured);    
                        error = Formulas.ErrorFromVolumes(measuredInMilliBar, measuredInMilliBar + correctionInBar);
                        item.SubItems[3].Text = error.ToNiceString(SignifDigits);
                    }
                    else
                        item.SubItems[3].Text = Strings.NaN;
                    return true;
                }
            }
            // A correction edit needs a parseable measurement in column 1 to convert the
            // difference; otherwise the edit is refused.
            if (subItem == 2 && Utils.TryParseEDouble(strValue, out corrected))
            {
                if (Utils.TryParseEDouble(item.SubItems[1].Text, out measured))
                {
                    var measuredInMilliBar = Units.ConvertFrom(currentUnit, measured);
                    // if DefaultUnit is selected take corr.Correction value
                    var correctionInBar = Units.IsDefaultUnit(currentUnit)
                        ? corrected: 
                        Units.ConvertFrom(currentUnit, measured + corrected) - Units.ConvertFrom(currentUnit, measured);   
                    (item.Tag as MeasurementCorrection).Correction = correctionInBar;
                    if (measuredInMilliBar != 0)
                    {
                        error = Formulas.ErrorFromVolumes(measuredInMilliBar, measuredInMilliBar + correctionInBar);
                        item.SubItems[3].Text = error.ToNiceString(SignifDigits);
                    }
                    else
                        item.SubItems[3].Text = Strings.NaN;                            
                    return true;
                }
                return false;
            }
            else if (subItem == 3)
            {
                // The literal NaN text is accepted as is and changes nothing. A number is taken as
                // an error percentage and turned into a correction.
                if (strValue == Strings.NaN || Utils.TryParseEDouble(strValue, out error))
                {
                    if (strValue != Strings.NaN)
                    {
                        if (Utils.TryParseEDouble(item.SubItems[1].Text, out measured))
                        {
                            var measuredInMilliBar = Units.ConvertFrom(currentUnit, measured);
                            if (measuredInMilliBar != 0)
                            {
                                // The correction is derived in the stored unit from the
                                // measurement and the typed percentage.
                                var corrInMilliBar = Formulas.CorrectionFromError(measuredInMilliBar, error);

                                (item.Tag as MeasurementCorrection).Correction = corrInMilliBar;   //assigning corrcetion in mbar 
                                // if DefaultUnit is selected take corr.Correction value
                                correction = Units.IsDefaultUnit(currentUnit)
                                    ? corrInMilliBar : 
                                    Units.ConvertTo(currentUnit, measuredInMilliBar + corrInMilliBar) -  measured;

                                item.SubItems[2].Text = correction.ToNiceString(SignifDigits);
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enables editing and the certificate control. It then refocuses the list so a single
        /// selected row is highlighted and scrolled into view.
        /// </summary>
        public void Unlock()
        {
            unlocked = true;
            calibCertificateCtrl.Unlock();
            if(listViewEx.SelectedItems.Count == 1)
            {
                int index = listViewEx.SelectedIndices[0];
                listViewEx.Focus();
                listViewEx.Items[index].Selected = true;
                listViewEx.Items[index].EnsureVisible();
            }            
        }

        #region Event handling
        /// <summary>
        /// Writes the certificate fields into CalibInfoCfg and copies the Parameters of the entity
        /// it builds onto the meter. Any exception only shows a message; the caller is not told
        /// that saving the certificate failed.
        /// </summary>
        public void OkBtnClicked()
        {
            if (CalibInfoCfg != null)
            {
                try
                {
                    calibCertificateCtrl.Update(CalibInfoCfg);
                    Component entity = CalibInfoCfg.CreateDbEntity();
                    MeterEntity.Parameters = entity.Parameters;
                }
                catch
                {
                    MessageBox.Show(Strings.Invalid_calib_info_Correct_pls,
                        Strings.Error, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
            }
        }
                

        public void CancelBtnClicked()
        {}

		/// <summary>
		/// Appends a blank correction to both the entity list and the view, keeping their indices
		/// aligned, then selects the new last row.
		/// </summary>
		public void AddOne()
		{
			var newCorrection = new MeasurementCorrection();
			MeterEntity.Corrections.Add(newCorrection);
			AddOneLVI(newCorrection);			
			listViewEx.Focus();
			listViewEx.SelectedItems.Clear();
			listViewEx.Items[listViewEx.Items.Count - 1].Selected = true;
			listViewEx.Items[listViewEx.Items.Count - 1].EnsureVisible();
		}

		/// <summary>
		/// Works only on a single selection. After the rebuild, the same index now points at the
		/// following row. Example: with 3 rows, removing index 2 leaves 2 rows; 2 is not below 2,
		/// so the parent is told nothing is selected.
		/// </summary>
		public void RemoveSelected()
		{
			if (listViewEx.SelectedItems.Count != 1)
				return;
			int index = listViewEx.SelectedIndices[0];
            var mc = (MeasurementCorrection)listViewEx.SelectedItems[0].Tag;
            if(mc.Id != 0)
                toBeRemoved.Add(mc);
            MeterEntity.Corrections.RemoveAt(index);
            RefreshAll();
            if (index < listViewEx.Items.Count)
            {
                listViewEx.Focus();
                listViewEx.Items[index].Selected = true;
                listViewEx.Items[index].EnsureVisible();
            }
            else
            {
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
            }
        }

        public void MoveUpSelected()
        { }

        public void MoveDownSelected()
        { }

        #endregion

        /// <summary>
        /// Maps the selection to a position for the parent's shared buttons. Example: one row of
        /// three at index 0 gives First; any single row in a one-row list gives FirstAndLast.
        /// </summary>
        private void listViewEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewEx.SelectedItems.Count != 1)
                parent.UpdateButtonStates(SharedButtons.SelectedItemPos.None);
            else
            {
                if (listViewEx.Items.Count == 1)
                    parent.UpdateButtonStates(SharedButtons.SelectedItemPos.FirstAndLast);
                else if (listViewEx.SelectedIndices[0] == 0)
                    parent.UpdateButtonStates(SharedButtons.SelectedItemPos.First);
                else if (listViewEx.SelectedIndices[0] == listViewEx.Items.Count - 1)
                    parent.UpdateButtonStates(SharedButtons.SelectedItemPos.Last);
                else
                    parent.UpdateButtonStates(SharedButtons.SelectedItemPos.Middle);
            }
        }

        /// <summary>
        /// Calculates corrected value from input volume. It ensures that the calculation
        /// process is every time the same, doesn't depend on current state of list view
        /// (for example if it was sorted by the user).
        /// </summary>
        private void measuredTextBox_TextChanged(object sender, EventArgs e)
        {
            double inputMass;
            // Only decimal point, sign and exponent are allowed, so thousands separators make the
            // parse fail. The current culture is tried first, then the invariant culture.
            if (double.TryParse(measuredTextBox.Text, NumberStyles.AllowDecimalPoint | 
                                                      NumberStyles.AllowLeadingSign | 
                                                      NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out inputMass) ||
                double.TryParse(measuredTextBox.Text, NumberStyles.AllowDecimalPoint | 
                                                      NumberStyles.AllowLeadingSign | 
                                                      NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out inputMass))
            {
                //if loc is not set to en-US, Utils.TryParseEDouble(measuredTextBox.Text, out inputMass) 
                //does not have to return correctly parsed value in inputMass, I encountered problems
                //despite the locale was set correctly.
                var correctionList = new List<MeasurementCorrection>();
                // A copy is sorted so that Corrections, and with it the row-to-index mapping, keep
                // their order.
                foreach (MeasurementCorrection corr in meterEntity.Corrections)
                    correctionList.Add(corr);
                correctionList.Sort();
                // Input goes into the stored unit for CorrectedValue, and the result is converted
                // back for display.
                var correctedMass = MeasurementCorrection.CorrectedValue(Units.ConvertFrom(currentUnit, inputMass),  correctionList);
                correctedTextBox.Text = Units.ConvertTo(currentUnit, correctedMass).ToString();
            }
        }

        public string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
        {
            // No warnings are produced, and renmInfo is left as it is.
            return string.Empty;
        }

        public void UpdateRelatedItems(Dictionary<string, string> renameInfo)
        {
        }

        public void SaveEntityToDB(NHibernate.ISession session)
        {
            // Saves or updates only the meter. The entities in ToBeRemoved are not deleted here.
            session.SaveOrUpdate(MeterEntity);
        }

        private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Finds the unit whose description equals the combo text; if none matches, currentUnit
            // keeps its old value before the view is rebuilt.
            for (Common.Unit unit = Common.Unit.BarG; unit < Common.Unit.LastUnit; ++unit)
            {
                if (Common.GetDescription.ToDescription(unit) == unitComboBox.Text)
                {
                    currentUnit = unit;
                    break;
                }
            }
            InitializeColumns(listViewEx, currentUnit);
            RefreshAll();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container together with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.unitLabel = new System.Windows.Forms.Label();
            this.unitComboBox = new System.Windows.Forms.ComboBox();
            this.testGroupBox = new System.Windows.Forms.GroupBox();
            this.correctedTextBox = new System.Windows.Forms.TextBox();
            this.measuredTextBox = new System.Windows.Forms.TextBox();
            this.correctedLabel = new System.Windows.Forms.Label();
            this.measuredLabel = new System.Windows.Forms.Label();
            this.componentLabel = new System.Windows.Forms.Label();
            this.cmpntNameLabel = new System.Windows.Forms.Label();
            this.listViewEx = new Common.Forms.ListViewEx();
            this.calibCertificateCtrl = new MELSAVIA.UI.Bench.Metrology.CalibCertificateCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.testGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.calibCertificateCtrl);
            this.splitContainer1.Panel1.Controls.Add(this.unitLabel);
            this.splitContainer1.Panel1.Controls.Add(this.unitComboBox);
            this.splitContainer1.Panel1.Controls.Add(this.testGroupBox);
            this.splitContainer1.Panel1.Controls.Add(this.componentLabel);
            this.splitContainer1.Panel1.Controls.Add(this.cmpntNameLabel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listViewEx);
            this.splitContainer1.Size = new System.Drawing.Size(650, 300);
            this.splitContainer1.SplitterDistance = 112;
            this.splitContainer1.TabIndex = 2;
            // 
            // unitLabel
            // 
            this.unitLabel.AutoSize = true;
            this.unitLabel.Location = new System.Drawing.Point(14, 56);
            this.unitLabel.Name = "unitLabel";
            this.unitLabel.Size = new System.Drawing.Size(84, 13);
            this.unitLabel.TabIndex = 10;
            this.unitLabel.Text = "Unit of pressure:";
            // 
            // unitComboBox
            // 
            this.unitComboBox.FormattingEnabled = true;
            this.unitComboBox.Location = new System.Drawing.Point(123, 53);
            this.unitComboBox.Name = "unitComboBox";
            this.unitComboBox.Size = new System.Drawing.Size(62, 21);
            this.unitComboBox.TabIndex = 9;
            this.unitComboBox.SelectedIndexChanged += new System.EventHandler(this.unitComboBox_SelectedIndexChanged);
            // 
            // testGroupBox
            // 
            this.testGroupBox.Controls.Add(this.correctedTextBox);
            this.testGroupBox.Controls.Add(this.measuredTextBox);
            this.testGroupBox.Controls.Add(this.correctedLabel);
            this.testGroupBox.Controls.Add(this.measuredLabel);
            this.testGroupBox.Location = new System.Drawing.Point(442, 9);
            this.testGroupBox.Name = "testGroupBox";
            this.testGroupBox.Size = new System.Drawing.Size(200, 100);
            this.testGroupBox.TabIndex = 4;
            this.testGroupBox.TabStop = false;
            this.testGroupBox.Text = "Test";
            // 
            // correctedTextBox
            // 
            this.correctedTextBox.Location = new System.Drawing.Point(115, 49);
            this.correctedTextBox.Name = "correctedTextBox";
            this.correctedTextBox.ReadOnly = true;
            this.correctedTextBox.Size = new System.Drawing.Size(73, 20);
            this.correctedTextBox.TabIndex = 5;
            // 
            // measuredTextBox
            // 
            this.measuredTextBox.Location = new System.Drawing.Point(115, 24);
            this.measuredTextBox.Name = "measuredTextBox";
            this.measuredTextBox.Size = new System.Drawing.Size(73, 20);
            this.measuredTextBox.TabIndex = 4;
            this.measuredTextBox.TextChanged += new System.EventHandler(this.measuredTextBox_TextChanged);
            // 
            // correctedLabel
            // 
            this.correctedLabel.AutoSize = true;
            this.correctedLabel.Location = new System.Drawing.Point(7, 52);
            this.correctedLabel.Name = "correctedLabel";
            this.correctedLabel.Size = new System.Drawing.Size(53, 13);
            this.correctedLabel.TabIndex = 3;
            this.correctedLabel.Text = "Corrected";
            // 
            // measuredLabel
            // 
            this.measuredLabel.AutoSize = true;
            this.measuredLabel.Location = new System.Drawing.Point(7, 27);
            this.measuredLabel.Name = "measuredLabel";
            this.measuredLabel.Size = new System.Drawing.Size(54, 13);
            this.measuredLabel.TabIndex = 2;
            this.measuredLabel.Text = "Measured";
            // 
            // componentLabel
            // 
            this.componentLabel.AutoSize = true;
            this.componentLabel.Location = new System.Drawing.Point(14, 17);
            this.componentLabel.Name = "componentLabel";
            this.componentLabel.Size = new System.Drawing.Size(64, 13);
            this.componentLabel.TabIndex = 1;
            this.componentLabel.Text = "Component:";
            // 
            // cmpntNameLabel
            // 
            this.cmpntNameLabel.AutoSize = true;
            this.cmpntNameLabel.Location = new System.Drawing.Point(97, 17);
            this.cmpntNameLabel.Name = "cmpntNameLabel";
            this.cmpntNameLabel.Size = new System.Drawing.Size(88, 13);
            this.cmpntNameLabel.TabIndex = 0;
            this.cmpntNameLabel.Text = "componentName";
            // 
            // listViewEx
            // 
            this.listViewEx.AllowColumnReorder = true;
            this.listViewEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewEx.DoubleClickActivation = false;
            this.listViewEx.FullRowSelect = true;
            this.listViewEx.GridLines = true;
            this.listViewEx.HideSelection = false;
            this.listViewEx.Location = new System.Drawing.Point(0, 0);
            this.listViewEx.Name = "listViewEx";
            this.listViewEx.Size = new System.Drawing.Size(650, 184);
            this.listViewEx.TabIndex = 0;
            this.listViewEx.UseCompatibleStateImageBehavior = false;
            this.listViewEx.View = System.Windows.Forms.View.Details;
            this.listViewEx.SelectedIndexChanged += new System.EventHandler(this.listViewEx_SelectedIndexChanged);
            // 
            // calibCertificateCtrl
            // 
            this.calibCertificateCtrl.Location = new System.Drawing.Point(196, 9);
            this.calibCertificateCtrl.Name = "calibCertificateCtrl";
            this.calibCertificateCtrl.Size = new System.Drawing.Size(240, 100);
            this.calibCertificateCtrl.TabIndex = 11;
            // 
            // MetrologyDlgPressMeterTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "MetrologyDlgPressMeterTab";
            this.Size = new System.Drawing.Size(650, 300);
            this.Load += new System.EventHandler(this.MetrologyDlgPressMeterTab_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.testGroupBox.ResumeLayout(false);
            this.testGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label componentLabel;
        private System.Windows.Forms.Label cmpntNameLabel;
        /// <summary>
        /// Its columns are not set by the designer; InitializeColumns creates them at load time and
        /// on each unit change.
        /// </summary>
        private Common.Forms.ListViewEx listViewEx;
        private System.Windows.Forms.GroupBox testGroupBox;
        private System.Windows.Forms.TextBox correctedTextBox;
        private System.Windows.Forms.TextBox measuredTextBox;
        private System.Windows.Forms.Label correctedLabel;
        private System.Windows.Forms.Label measuredLabel;
        private System.Windows.Forms.Label unitLabel;
        private System.Windows.Forms.ComboBox unitComboBox;
        /// <summary>
        /// Shows CalibInfoCfg and writes it back in OkBtnClicked; it becomes editable only through
        /// Unlock.
        /// </summary>
        private CalibCertificateCtrl calibCertificateCtrl;

    }
}
