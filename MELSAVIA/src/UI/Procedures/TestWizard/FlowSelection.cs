/*
 * Shows a wizard step that lets the user set a test's flow range in one of three forms: explicit
 * from/to bounds, a centre value plus or minus an absolute deviation, or a centre value plus or
 * minus a percentage. It also picks a sensor path and a selector value. The constructor takes the
 * test and the lists to offer, and Load fills the combo boxes and shows the stored bounds
 * converted into the test's flow unit. Switching tabs rewrites the values from the tab being left
 * into the new tab's form, and a shared flag keeps the three unit combo boxes showing the same
 * unit. Next validates the active tab, writes the bounds, unit and sensor path into the test and
 * closes with OK; Back closes with Retry and Cancel with Cancel.
 */
#region Using directives
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;
using Config.Entities;
using Common;
using System.Linq;
using System.Data.SqlClient;
using System.Resources;
using MELSAVIA.Resources;
#endregion

namespace MELSAVIA.UI.Procedures.TestWizard
{
    public class FlowSelection : Form
    {
        private System.Windows.Forms.SplitContainer horizSplitContainer;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.TextBox qToTextBox;
        private System.Windows.Forms.TextBox qFromTextBox;
        private System.Windows.Forms.Label qToLabel;
        private System.Windows.Forms.Label qFromLabel;
        /// <summary>
        /// Test that receives Qfrom, Qto, FlowUnit and MetersPath on Next; it is null only after
        /// the parameterless constructor, and then Load fills nothing and Next never closes the
        /// form.
        /// </summary>
        private Test _test;
        private System.Windows.Forms.ComboBox sensorsComboBox;
        private System.Windows.Forms.Label sensorsLabel;
        private IList<MetersPath> _sensorPaths;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Used only to fill selectorComboBox; the chosen text is read through Selector and is not
        /// written into the test.
        /// </summary>
        private ICollection<string> _selectorValues;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox q2TextBox;
        private System.Windows.Forms.TextBox dQTextBox;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox q3TextBox;
        private System.Windows.Forms.TextBox dQpctTextBox;
        private System.Windows.Forms.ComboBox unitComboBox;
        private System.Windows.Forms.ComboBox unit2ComboBox;
        private System.Windows.Forms.ComboBox unit3ComboBox;
        private System.Windows.Forms.ComboBox selectorComboBox;
        private System.Windows.Forms.Label selectorLabel;

        /// <summary>
        /// Member order must match the tab page order, because tabControl1_SelectedIndexChanged
        /// casts SelectedIndex straight to QSpec: tab 0 is from/to, tab 1 is Q ± dQ, tab 2 is Q ±
        /// percent.
        /// </summary>
        enum QSpec { Qfrom_Qto, Q_dQ, Q_dPct }
        /// <summary>
        /// Tracks which tab's fields currently hold the range; IsFormValid and UpdateTest read only
        /// those fields, and the tab handler compares it with the new tab to know where to convert
        /// from.
        /// </summary>
        private QSpec QSpecification;
        /// <summary>
        /// Unit in which every flow number typed on any tab is read; any of the three unit combo
        /// handlers can replace it.
        /// </summary>
        private Unit _flowUnit;
        private Unit newUnit;


        /// <summary>
        /// Returns whatever text is in the selector combo, picked or typed; it is not checked
        /// against the offered values.
        /// </summary>
        public string Selector { get => selectorComboBox.Text; }
        /// <summary>
        /// Set while one unit handler writes the other two combo boxes, so that their TextChanged
        /// and SelectedIndexChanged handlers return at once instead of echoing the change back.
        /// </summary>
        private bool suppresSelIxChanged;

        #region Constructors
        public FlowSelection()
        {
            InitializeComponent();

            QSpecification = QSpec.Qfrom_Qto;

            this.Text = Strings.Flow_selection;
            qFromLabel.Text = Strings.Q_from;
            qToLabel.Text = Strings.Q_to;
            sensorsLabel.Text = Strings.Sensors;

            // Each integer below 73 is cast to Unit, and only values Units.IsFlow accepts are
            // listed, in the same order in all three unit combo boxes.
            for (int i = 0; i < 73; i++)
            {
                Unit unit = (Unit)i;
                if (Units.IsFlow(unit))
                {
                    string flowUnit = unit.ToDescription();
                    unitComboBox.Items.Add(flowUnit);
                    unit2ComboBox.Items.Add(flowUnit);
                    unit3ComboBox.Items.Add(flowUnit);
                }
            }
        }
        #endregion

        /// <summary>
        /// Chains to the parameterless constructor first so the controls exist before texts are
        /// set; first hides Back, and last turns Next into Finish.
        /// </summary>
        public FlowSelection(bool first, bool last, Test test, 
            IList<MetersPath> sensorPaths, ICollection<string> selectorValues) : this()
        {
            _test = test;
            _sensorPaths = sensorPaths;
            _selectorValues = selectorValues;

            _flowUnit = test.FlowUnit;

            // A stored unit of 0 is shown as cubic metres per hour; each Text assignment raises
            // TextChanged, so the unit handlers run and can set _flowUnit from the displayed
            // description.
            unitComboBox.Text = unit2ComboBox.Text = unit3ComboBox.Text =
                _flowUnit == 0? 
                    Unit.CubicMeterPerHour.ToDescription() : _flowUnit.ToDescription();

            if (first)
            {
                this.backButton.Visible = false;
            }
            this.backButton.Text = Strings.BackBtnText;
            this.nextButton.Text = last ? Strings.FinishBtnText : Strings.NextBtnText;
            this.cancelButton.Text = Strings.CancelBtnText;
        }

        #region Form Stuff

        #region Methods
        /// <summary>
        /// Returns early without a test, leaving all lists empty; only the from/to tab is filled
        /// here, while the other tabs are filled by conversion when they are selected.
        /// </summary>
        private void FlowSelection_Load(object sender, System.EventArgs e)
        {
            if (_test == null)
                return;

            foreach (MetersPath path in _sensorPaths)
                sensorsComboBox.Items.Add(path.Name);

            foreach (string value in _selectorValues)
                selectorComboBox.Items.Add(value);


            // Reverse of the Units.ConvertFrom that UpdateTest applies, so the stored bounds
            // appear in the current flow unit.
            qFromTextBox.Text = Units.ConvertTo(_flowUnit, _test.Qfrom).ToString();
            qToTextBox.Text = Units.ConvertTo(_flowUnit, _test.Qto).ToString();

            this.nextButton.Enabled = IsFormValid();
        }

        /// <summary>
        /// Derives the bounds from the active tab only, for example Q ± dQ with 10 and 2 gives 8 to
        /// 12, and Q ± percent with 10 and 5 gives 9.5 to 10.5; the percentage is not
        /// unit-converted because it is a ratio.
        /// </summary>
        private void UpdateTest()
        {
            double qFrom = 0;
            double qTo = 0;
            switch (QSpecification)
            {
                case QSpec.Qfrom_Qto:
                    qFrom = Units.ConvertFrom(_flowUnit, Utils.ParseUDouble(qFromTextBox.Text));
                    qTo = Units.ConvertFrom(_flowUnit, Utils.ParseUDouble(qToTextBox.Text));
                    break;
                case QSpec.Q_dQ:
                    var q2 = Units.ConvertFrom(_flowUnit, Utils.ParseUDouble(q2TextBox.Text));
                    var dQ = Units.ConvertFrom(_flowUnit, Utils.ParseUDouble(dQTextBox.Text));
                    qFrom = q2 - dQ;
                    qTo = q2 + dQ;
                    break;
                case QSpec.Q_dPct:
                    var q3 = Units.ConvertFrom(_flowUnit, Utils.ParseUDouble(q3TextBox.Text));
                    var dQpct = Utils.ParseUDouble(dQpctTextBox.Text);
                    qFrom = q3 * (1 - dQpct / 100);
                    qTo = q3 * (1 + dQpct / 100);
                    break;
            }
            _test.Qfrom = qFrom;
            _test.Qto = qTo;
            _test.FlowUnit = _flowUnit;
            // MetersPath is replaced only when the typed text matches a listed sensor, otherwise
            // the test keeps its previous path.
            if (sensorsComboBox.Items.Contains(sensorsComboBox.Text))
                _test.MetersPath = sensorsComboBox.Text;

        }

        /// <summary>
        /// Requires both numbers of the active tab to parse with TryParseUDouble and the sensor
        /// text to be one of the listed names; it does not compare the two bounds or look at the
        /// selector.
        /// </summary>
        private bool IsFormValid()
        {
            double qValue;
            switch (QSpecification)
            {
                case QSpec.Qfrom_Qto:
                    return (Utils.TryParseUDouble(qFromTextBox.Text, out qValue) && 
                        Utils.TryParseUDouble(qToTextBox.Text, out qValue)) &&
                        sensorsComboBox.Items.Contains(sensorsComboBox.Text);
                case QSpec.Q_dQ:
                    return (Utils.TryParseUDouble(q2TextBox.Text, out qValue) && 
                        Utils.TryParseUDouble(dQTextBox.Text, out qValue)) &&
                        sensorsComboBox.Items.Contains(sensorsComboBox.Text);
                case QSpec.Q_dPct:
                    return (Utils.TryParseUDouble(q3TextBox.Text, out qValue) && 
                        Utils.TryParseUDouble(dQpctTextBox.Text, out qValue)) &&
                        sensorsComboBox.Items.Contains(sensorsComboBox.Text);

                default:
                    return false;
            }
        }
        #endregion

        #region Control EventHandling
        /// <summary>
        /// Retry tells the caller to return to the previous wizard step.
        /// </summary>
        private void backButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Retry;
            Close();
        }

        private void nextButton_Click(object sender, System.EventArgs e)
        {
            if (_test == null || !IsFormValid())
            {
                // None keeps the modal dialog open, so an invalid form simply stays on screen.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                UpdateTest();
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Shared by all six text boxes and by the sensor combo's SelectedIndexChanged, so Next is
        /// re-enabled as soon as the inputs become valid.
        /// </summary>
        private void anyTextBox_TextChanged(object sender, EventArgs e)
        {
            this.nextButton.Enabled = IsFormValid();
        }

        /// <summary>
        /// Converts the values in the tab being left into the new tab's form, working on the typed
        /// numbers in the shared display unit. For example, from 8 and 12 it derives a Q ± dQ of 10
        /// ± 2 or a Q ± percent of 10 ± 20. If the old fields don't parse, the new tab keeps its
        /// previous contents.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            double q;
            double dq;
            switch ((QSpec)tabControl1.SelectedIndex)
            {
                case QSpec.Qfrom_Qto:
                    if (QSpecification == QSpec.Q_dQ && 
                        Utils.TryParseUDouble(q2TextBox.Text, out q) && 
                        Utils.TryParseUDouble(dQTextBox.Text, out dq))
                    {
                        qFromTextBox.Text = (q - dq).ToString();
                        qToTextBox.Text = (q + dq).ToString();
                    }
                    else if (QSpecification == QSpec.Q_dPct && 
                        Utils.TryParseUDouble(q3TextBox.Text, out q) &&
                        Utils.TryParseUDouble(dQpctTextBox.Text, out dq))
                    {
                        qFromTextBox.Text = (q * (1 - dq / 100)).ToString();
                        qToTextBox.Text = (q * (1 + dq / 100)).ToString();
                    }
                    // QSpecification is updated only after the conversion, because the checks
                    // above need the tab that was just left.
                    QSpecification = QSpec.Qfrom_Qto;
                    break;
                case QSpec.Q_dQ:
                    if (QSpecification == QSpec.Qfrom_Qto &&
                        Utils.TryParseUDouble(qFromTextBox.Text, out q) &&
                        Utils.TryParseUDouble(qToTextBox.Text, out dq))
                    {
                        q2TextBox.Text = ((q + dq) / 2).ToString();
                        dQTextBox.Text = ((dq - q) / 2).ToString();
                    }
                    else if (QSpecification == QSpec.Q_dPct && 
                        Utils.TryParseUDouble(q3TextBox.Text, out q) && 
                        Utils.TryParseUDouble(dQpctTextBox.Text, out dq))
                    {
                        // The centre value is the same in both forms, so the text is copied
                        // unchanged.
                        q2TextBox.Text = q3TextBox.Text;
                        dQTextBox.Text = (q * dq / 100).ToString();
                    }
                    QSpecification = QSpec.Q_dQ;
                    break;
                case QSpec.Q_dPct:
                    if (QSpecification == QSpec.Qfrom_Qto &&
                        Utils.TryParseUDouble(qFromTextBox.Text, out q) &&
                        Utils.TryParseUDouble(qToTextBox.Text, out dq))
                    {
                        q3TextBox.Text = ((q + dq) / 2).ToString();
                        // A zero sum would divide by zero, so the percentage is left empty and the
                        // form stays invalid until one is typed.
                        dQpctTextBox.Text = q + dq != 0 ? (100d * (dq - q) / (q + dq)).ToString() : string.Empty;
                    }
                    else if (QSpecification == QSpec.Q_dQ &&
                        Utils.TryParseUDouble(q2TextBox.Text, out q) &&
                        Utils.TryParseUDouble(dQTextBox.Text, out dq) && q !=0)
                    {
                        q3TextBox.Text = q2TextBox.Text;
                        dQpctTextBox.Text = q != 0 ? (100d * dq / q).ToString() : string.Empty;
                    }
                    QSpecification = QSpec.Q_dPct;
                    break;
            }
            this.nextButton.Enabled = IsFormValid();
        }

        #endregion


        /// <summary>
        /// Accepts the text only when it maps to a flow unit, so a partly typed name leaves
        /// _flowUnit unchanged; numbers already entered are not rescaled, and UpdateTest reads them
        /// in the new unit.
        /// </summary>
        private void unitComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (suppresSelIxChanged) return;
            newUnit = Units.FromDescription(unitComboBox.Text);
            if (Units.IsQuantity(newUnit, Quantity.Flow))
            {
                _flowUnit = newUnit;
                // Flag is raised around the writes to the other two combo boxes so their handlers
                // don't re-enter this one.
                suppresSelIxChanged = true;
                unit2ComboBox.Text = unit3ComboBox.Text = unitComboBox.Text;
                suppresSelIxChanged = false;
            }
        }

        /// <summary>
        /// Typing a unit name runs the same logic as picking one from the list.
        /// </summary>
        private void unitComboBox_TextChanged(object sender, EventArgs e)
        {
            unitComboBox_SelectedIndexChanged(sender, e);
        }

        private void unit2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (suppresSelIxChanged) return;
            newUnit = Units.FromDescription(unit2ComboBox.Text);
            if (Units.IsQuantity(newUnit, Quantity.Flow))
            {
                _flowUnit = newUnit;
                suppresSelIxChanged = true;
                unitComboBox.Text = unit3ComboBox.Text = unit2ComboBox.Text;
                suppresSelIxChanged = false;
            }
        }

        private void unit2ComboBox_TextChanged(object sender, EventArgs e)
        {
            unit2ComboBox_SelectedIndexChanged(sender, e);
        }

        private void unit3ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (suppresSelIxChanged) return;
            newUnit = Units.FromDescription(unit3ComboBox.Text);
            if (Units.IsQuantity(newUnit, Quantity.Flow))
            {
                _flowUnit = newUnit;
                suppresSelIxChanged = true;
                unitComboBox.Text = unit2ComboBox.Text = unit3ComboBox.Text;
                suppresSelIxChanged = false;
            }
        }

        private void unit3ComboBox_TextChanged(object sender, EventArgs e)
        {
            unit3ComboBox_SelectedIndexChanged(sender, e);
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Defines the tab pages in the order that QSpec relies on, and wires every text box and
        /// the sensor combo to the shared validation handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.horizSplitContainer = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.unitComboBox = new System.Windows.Forms.ComboBox();
            this.selectorComboBox = new System.Windows.Forms.ComboBox();
            this.selectorLabel = new System.Windows.Forms.Label();
            this.qFromLabel = new System.Windows.Forms.Label();
            this.qToLabel = new System.Windows.Forms.Label();
            this.qFromTextBox = new System.Windows.Forms.TextBox();
            this.qToTextBox = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.unit2ComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.q2TextBox = new System.Windows.Forms.TextBox();
            this.dQTextBox = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.unit3ComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.q3TextBox = new System.Windows.Forms.TextBox();
            this.dQpctTextBox = new System.Windows.Forms.TextBox();
            this.sensorsComboBox = new System.Windows.Forms.ComboBox();
            this.sensorsLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.horizSplitContainer)).BeginInit();
            this.horizSplitContainer.Panel1.SuspendLayout();
            this.horizSplitContainer.Panel2.SuspendLayout();
            this.horizSplitContainer.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // horizSplitContainer
            // 
            this.horizSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.horizSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.horizSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.horizSplitContainer.Name = "horizSplitContainer";
            this.horizSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // horizSplitContainer.Panel1
            // 
            this.horizSplitContainer.Panel1.Controls.Add(this.tabControl1);
            this.horizSplitContainer.Panel1.Controls.Add(this.sensorsComboBox);
            this.horizSplitContainer.Panel1.Controls.Add(this.sensorsLabel);
            // 
            // horizSplitContainer.Panel2
            // 
            this.horizSplitContainer.Panel2.Controls.Add(this.cancelButton);
            this.horizSplitContainer.Panel2.Controls.Add(this.nextButton);
            this.horizSplitContainer.Panel2.Controls.Add(this.backButton);
            this.horizSplitContainer.Size = new System.Drawing.Size(284, 262);
            this.horizSplitContainer.SplitterDistance = 185;
            this.horizSplitContainer.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(0, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(284, 133);
            this.tabControl1.TabIndex = 11;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.unitComboBox);
            this.tabPage1.Controls.Add(this.selectorComboBox);
            this.tabPage1.Controls.Add(this.selectorLabel);
            this.tabPage1.Controls.Add(this.qFromLabel);
            this.tabPage1.Controls.Add(this.qToLabel);
            this.tabPage1.Controls.Add(this.qFromTextBox);
            this.tabPage1.Controls.Add(this.qToTextBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(276, 107);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Q from / Q to";
            // 
            // unitComboBox
            // 
            this.unitComboBox.FormattingEnabled = true;
            this.unitComboBox.Location = new System.Drawing.Point(182, 17);
            this.unitComboBox.Name = "unitComboBox";
            this.unitComboBox.Size = new System.Drawing.Size(75, 21);
            this.unitComboBox.TabIndex = 6;
            this.unitComboBox.SelectedIndexChanged += new System.EventHandler(this.unitComboBox_SelectedIndexChanged);
            this.unitComboBox.TextChanged += new System.EventHandler(this.unitComboBox_TextChanged);
            // 
            // selectorComboBox
            // 
            this.selectorComboBox.FormattingEnabled = true;
            this.selectorComboBox.Location = new System.Drawing.Point(95, 69);
            this.selectorComboBox.Name = "selectorComboBox";
            this.selectorComboBox.Size = new System.Drawing.Size(162, 21);
            this.selectorComboBox.TabIndex = 7;
            // 
            // selectorLabel
            // 
            this.selectorLabel.AutoSize = true;
            this.selectorLabel.Location = new System.Drawing.Point(18, 72);
            this.selectorLabel.Name = "selectorLabel";
            this.selectorLabel.Size = new System.Drawing.Size(46, 13);
            this.selectorLabel.TabIndex = 6;
            this.selectorLabel.Text = "Selector";
            // 
            // qFromLabel
            // 
            this.qFromLabel.AutoSize = true;
            this.qFromLabel.Location = new System.Drawing.Point(18, 20);
            this.qFromLabel.Name = "qFromLabel";
            this.qFromLabel.Size = new System.Drawing.Size(38, 13);
            this.qFromLabel.TabIndex = 1;
            this.qFromLabel.Text = "Q from";
            // 
            // qToLabel
            // 
            this.qToLabel.AutoSize = true;
            this.qToLabel.Location = new System.Drawing.Point(18, 46);
            this.qToLabel.Name = "qToLabel";
            this.qToLabel.Size = new System.Drawing.Size(27, 13);
            this.qToLabel.TabIndex = 2;
            this.qToLabel.Text = "Q to";
            // 
            // qFromTextBox
            // 
            this.qFromTextBox.Location = new System.Drawing.Point(95, 17);
            this.qFromTextBox.Name = "qFromTextBox";
            this.qFromTextBox.Size = new System.Drawing.Size(70, 20);
            this.qFromTextBox.TabIndex = 4;
            this.qFromTextBox.TextChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // qToTextBox
            // 
            this.qToTextBox.Location = new System.Drawing.Point(95, 43);
            this.qToTextBox.Name = "qToTextBox";
            this.qToTextBox.Size = new System.Drawing.Size(70, 20);
            this.qToTextBox.TabIndex = 5;
            this.qToTextBox.TextChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.unit2ComboBox);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.q2TextBox);
            this.tabPage2.Controls.Add(this.dQTextBox);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(276, 97);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Q  +/- dQ";
            // 
            // unit2ComboBox
            // 
            this.unit2ComboBox.FormattingEnabled = true;
            this.unit2ComboBox.Location = new System.Drawing.Point(182, 32);
            this.unit2ComboBox.Name = "unit2ComboBox";
            this.unit2ComboBox.Size = new System.Drawing.Size(75, 21);
            this.unit2ComboBox.TabIndex = 10;
            this.unit2ComboBox.SelectedIndexChanged += new System.EventHandler(this.unit2ComboBox_SelectedIndexChanged);
            this.unit2ComboBox.TextChanged += new System.EventHandler(this.unit2ComboBox_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Q [m3/h]";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "dQ [m3/h]";
            // 
            // q2TextBox
            // 
            this.q2TextBox.Location = new System.Drawing.Point(95, 32);
            this.q2TextBox.Name = "q2TextBox";
            this.q2TextBox.Size = new System.Drawing.Size(70, 20);
            this.q2TextBox.TabIndex = 8;
            this.q2TextBox.TextChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // dQTextBox
            // 
            this.dQTextBox.Location = new System.Drawing.Point(95, 58);
            this.dQTextBox.Name = "dQTextBox";
            this.dQTextBox.Size = new System.Drawing.Size(70, 20);
            this.dQTextBox.TabIndex = 9;
            this.dQTextBox.TextChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.unit3ComboBox);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.q3TextBox);
            this.tabPage3.Controls.Add(this.dQpctTextBox);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(276, 97);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Q  +/- delta [%]";
            // 
            // unit3ComboBox
            // 
            this.unit3ComboBox.FormattingEnabled = true;
            this.unit3ComboBox.Location = new System.Drawing.Point(182, 32);
            this.unit3ComboBox.Name = "unit3ComboBox";
            this.unit3ComboBox.Size = new System.Drawing.Size(75, 21);
            this.unit3ComboBox.TabIndex = 10;
            this.unit3ComboBox.SelectedIndexChanged += new System.EventHandler(this.unit3ComboBox_SelectedIndexChanged);
            this.unit3ComboBox.TextChanged += new System.EventHandler(this.unit3ComboBox_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Q [m3/h]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "dQ [%]";
            // 
            // q3TextBox
            // 
            this.q3TextBox.Location = new System.Drawing.Point(95, 32);
            this.q3TextBox.Name = "q3TextBox";
            this.q3TextBox.Size = new System.Drawing.Size(70, 20);
            this.q3TextBox.TabIndex = 8;
            this.q3TextBox.TextChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // dQpctTextBox
            // 
            this.dQpctTextBox.Location = new System.Drawing.Point(95, 58);
            this.dQpctTextBox.Name = "dQpctTextBox";
            this.dQpctTextBox.Size = new System.Drawing.Size(70, 20);
            this.dQpctTextBox.TabIndex = 9;
            this.dQpctTextBox.TextChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // sensorsComboBox
            // 
            this.sensorsComboBox.FormattingEnabled = true;
            this.sensorsComboBox.Location = new System.Drawing.Point(98, 150);
            this.sensorsComboBox.Name = "sensorsComboBox";
            this.sensorsComboBox.Size = new System.Drawing.Size(163, 21);
            this.sensorsComboBox.TabIndex = 7;
            this.sensorsComboBox.SelectedIndexChanged += new System.EventHandler(this.anyTextBox_TextChanged);
            // 
            // sensorsLabel
            // 
            this.sensorsLabel.AutoSize = true;
            this.sensorsLabel.Location = new System.Drawing.Point(21, 153);
            this.sensorsLabel.Name = "sensorsLabel";
            this.sensorsLabel.Size = new System.Drawing.Size(45, 13);
            this.sensorsLabel.TabIndex = 6;
            this.sensorsLabel.Text = "Sensors";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(186, 14);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 42);
            this.cancelButton.TabIndex = 27;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // nextButton
            // 
            this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextButton.Location = new System.Drawing.Point(105, 14);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(75, 42);
            this.nextButton.TabIndex = 26;
            this.nextButton.Text = "&Next >";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // backButton
            // 
            this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.backButton.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.backButton.Location = new System.Drawing.Point(24, 14);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(75, 42);
            this.backButton.TabIndex = 25;
            this.backButton.Text = "< &Back";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // FlowSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.horizSplitContainer);
            this.Name = "FlowSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FlowSelection";
            this.Load += new System.EventHandler(this.FlowSelection_Load);
            this.horizSplitContainer.Panel1.ResumeLayout(false);
            this.horizSplitContainer.Panel1.PerformLayout();
            this.horizSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.horizSplitContainer)).EndInit();
            this.horizSplitContainer.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #endregion
    }
}
