/*
 * Shows a modal dialog where the user picks a water-meter type, either by its numeric ID or by a
 * 25-character material code, and loads that type's test specification from an Oracle database
 * into an editable grid. Search validates the chosen field and calls ReadTestInfosFromOracle,
 * which fills the header boxes, stores the rows in SelectedTestInfos and binds each row's
 * AlrenoTestInfo to its list item through Tag. Edits to the uncertainty or test-method cells
 * therefore change those same objects. Next copies class, approval, Q3 and meter type into public
 * fields and closes with OK, and Cancel closes with Cancel. The text-change handlers re-run the
 * checks that enable Search and Next.
 */
using Common.Forms;
using Config.Entities;
using log4net;
using NHibernate;
using Oracle.DataAccess.Client;
using Results.Output;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Output.DB.AlrenoOracle;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using static MELSAVIA.Rig.Sequences.ProcessData;

namespace MELSAVIA.UI.Procedures.TestWizard
{
	/// <summary>
	/// Results reach the caller only through the public fields and DialogResult after the dialog
	/// closes.
	/// </summary>
	public class OracleWZTypSelection : Form
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(OracleWZTypSelection));

		/// <summary>
		/// The constructor sets this to null and ReadTestInfosFromOracle fills it from the database
		/// query. After that it holds the objects shown in the grid, including any cell edits.
		/// </summary>
		public IList<AlrenoTestInfo> SelectedTestInfos;

		/// <summary>
		/// Set during a search before the rows are queried, so it can already hold a value when the
		/// search later fails.
		/// </summary>
		public int WMTypeId;

		/// <summary>
		/// MetrolKlasse, Zulasszeichen, Q3 and MeterType are set only in nextButton_Click. They
		/// come from the boxes as the user left them, not straight from the database record.
		/// </summary>
		public string MetrolKlasse;

		public string Zulasszeichen;

		public double Q3;

		public MeterType MeterType;

		/// <summary>
		/// Its Tests supply the names GetBestMatch uses to choose a specification set.
		/// </summary>
		private Procedure loadedProcedure;

		/// <summary>
		/// May be null. The test-method editor then has no items, so every test-method edit is
		/// reverted.
		/// </summary>
		private IList<ITestMethod> testMethods;

		private TextBox uncertaintyTB;

		private ComboBox testMethodCB;

		private IContainer components;

		private SplitContainer horizSplitContainer;

		private SplitContainer horizSplitContainer2;

		private ComboBox meterTypeComboBox;

		private Button searchButton;

		private Button cancelButton;

		private Button nextButton;

		private Button backButton;

		private TextBox materialCodeTextBox;

		private TextBox idWZTypTextBox;

		private RadioButton materialCodeRadioButton;

		private RadioButton idWZTypRadioButton;

		/// <summary>
		/// Columns are added in a fixed order in the constructor. The edit handlers find cells by
		/// counting back from the last column.
		/// </summary>
		private ListViewEx listViewEx;

		private Label remarkLabel;

		private TextBox metroClassTextBox;

		private TextBox wzTypTextBox;

		private Label metroClassLabel;

		private Label wzTypLabel;

		private Label revWZTypLabel;

		private TextBox revWZTypTextBox;

		private TextBox q3TextBox;

		private Label q3Label;

		private TextBox remarkTextBox;

		private TextBox approvalTextBox;

		private Label approvalLabel;

		private TextBox timeStampTextBox;

		private Label timeStampLabel;

		private Label testInfoNameLabel;

		private Label dnLabel;

		public OracleWZTypSelection(Procedure loadedProcedure, IList<ITestMethod> testMethods)
		{
			this.loadedProcedure = loadedProcedure;
			this.testMethods = testMethods;
			this.InitializeComponent();
			// InitializeComponent must run first, because these localized texts overwrite the
			// designer texts.
			base.Text = Strings.Method_selection;
			this.backButton.Text = Strings.BackBtnText;
			this.nextButton.Text = Strings.NextBtnText;
			this.cancelButton.Text = Strings.CancelBtnText;

			// The combo box lists every meter type from DN15 up to but not including Count.
			// nextButton_Click maps the chosen text back with the same range.
			for (MeterType mType = MeterType.DN15; mType < MeterType.Count; mType++)
			{
				this.meterTypeComboBox.Items.Add(mType.ToString());
			}
			// The default text is AutoDetect. If that is outside the listed range, IsFormValid
			// keeps Next disabled until a listed type is picked.
			this.meterTypeComboBox.Text = MeterType.AutoDetect.ToString();

			// Eleven columns in all. Each row's strings follow the same order: Count-4 is the low
			// limit, Count-3 the high limit, Count-2 uncertainty and Count-1 test method.
			this.listViewEx.Columns.Add("ID", 30);
			this.listViewEx.Columns.Add("Test name", 70);
			this.listViewEx.Columns.Add("QBezeichnung", 85);
			this.listViewEx.Columns.Add(string.Format("{0} [m3/h]", Strings.Q_from), 80);
			this.listViewEx.Columns.Add(string.Format("{0} [m3/h]", Strings.Q_to), 70);
			this.listViewEx.Columns.Add(string.Format("{0} [s]", Strings.Test_time), 70);
			this.listViewEx.Columns.Add(string.Format("{0} [l]", Strings.Volume, 60));
			this.listViewEx.Columns.Add(Strings.Err_limit_neg_pct_chdr, 80);
			this.listViewEx.Columns.Add(Strings.Err_limit_pos_pct_chdr, 80);
			this.listViewEx.Columns.Add(Strings.Uncertainty_pct_chdr, 85);
			this.listViewEx.Columns.Add(Strings.Test_method, 200);
			// The two in-place editors are children of the form, so the list view can position
			// them over a cell while editing.
			this.uncertaintyTB = new TextBox();
			base.Controls.Add(this.uncertaintyTB);
			this.testMethodCB = new ComboBox();
			if (testMethods != null)
			{
				foreach (ITestMethod current in testMethods)
				{
					this.testMethodCB.Items.Add(current.Name);
				}
			}
			base.Controls.Add(this.testMethodCB);
			this.backButton.Visible = false;
			// Next can only be enabled after a search that passes IsFormValid.
			this.nextButton.Enabled = false;
			this.SelectedTestInfos = null;
		}

		private void OracleWZTypSelection_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Checks only the box for the selected radio button and ignores the other box. For
		/// example, an ID of "12" passes, while "0" or "abc" fails.
		/// </summary>
		private bool IsFormValidForSearch()
		{
			if (this.idWZTypRadioButton.Checked)
			{
				int i;
				// The ID must parse as a positive integer. Zero, negatives and blank text keep
				// Search disabled.
				if (int.TryParse(this.idWZTypTextBox.Text, out i) && i > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				// A material code is accepted for search only at exactly 25 characters.
				return this.materialCodeTextBox.Text.Length == 25;
			}
		}

		/// <summary>
		/// Next needs a valid search, at least one row, a parsable Q3, non-empty class and
		/// approval, and a meter type that matches a combo box entry exactly.
		/// </summary>
		private bool IsFormValid()
		{
			double q3;
			// The combo box check is an exact, case-sensitive match against its items, so typing
			// "dn15" does not count as "DN15".
			return IsFormValidForSearch() == true
					&& this.listViewEx.Items.Count > 0
					&& MELSAVIA.Utils.TryParseUDouble(this.q3TextBox.Text, out q3)
					&& this.metroClassTextBox.Text != string.Empty
					&& this.approvalTextBox.Text != string.Empty
					&& this.meterTypeComboBox.Items.Contains(this.meterTypeComboBox.Text);
		}

		/// <summary>
		/// Both radio buttons share one container, so selecting Material unchecks ID and this
		/// handler runs for either choice. It enables only the text box that matches the selection.
		/// </summary>
		private void idWZTypRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (this.idWZTypRadioButton.Checked == true)
			{
				this.idWZTypTextBox.Enabled = true;
				this.materialCodeTextBox.Enabled = false;
			}
			else
			{
				this.idWZTypTextBox.Enabled = false;
				this.materialCodeTextBox.Enabled = true;
			}
			this.searchButton.Enabled = IsFormValidForSearch();
			// Changing the search criteria invalidates the loaded result, so Next is disabled
			// until the next search.
			this.nextButton.Enabled = false;
		}

		private void wzTypTextBox_TextChanged(object sender, EventArgs e)
		{
			this.searchButton.Enabled = IsFormValidForSearch();
			this.nextButton.Enabled = false;
		}

		/// <summary>
		/// Wired to materialCodeTextBox. A search also rewrites that box, so this handler runs
		/// during every successful read.
		/// </summary>
		private void productCodeTextBox_TextChanged(object sender, EventArgs e)
		{
			this.searchButton.Enabled = IsFormValidForSearch();
			this.nextButton.Enabled = false;
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			// Retry signals the caller to go back a step. The Back button is hidden in the
			// constructor.
			base.DialogResult = DialogResult.Retry;
			base.Close();
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			this.MetrolKlasse = this.metroClassTextBox.Text;
			this.Zulasszeichen = this.approvalTextBox.Text;
			// IsFormValid has already checked this text with TryParseUDouble before Next could be
			// enabled.
			this.Q3 = MELSAVIA.Utils.ParseUDouble(this.q3TextBox.Text);
			// If no enum name matches the text, MeterType keeps its previous value. IsFormValid
			// normally keeps Next disabled in that case.
			for (MeterType mType = MeterType.DN15; mType < MeterType.Count; mType++)
			{
				if (this.meterTypeComboBox.Text == mType.ToString())
				{
					this.MeterType = mType;
					break;
				}
			}

			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		private void searchButton_Click(object sender, EventArgs e)
		{
			// The designer leaves Search enabled at start, so this check is what stops an empty or
			// partial entry.
			if (!IsFormValidForSearch())
			{
				MessageBox.Show("Invalid data");
				this.nextButton.Enabled = false;
				return;
			}
			if (!ReadTestInfosFromOracle())
			{
				MessageBox.Show("No water meter specification found in Oracle");
			}
			// This line must stay after the read. Filling materialCodeTextBox during the read
			// fires a handler that disables Next, and only this line sets the final state. After a
			// failed read the catch path empties class and approval, so the result is false.
			this.nextButton.Enabled = IsFormValid();
		}

		private bool ReadTestInfosFromOracle()
		{
			// Names of the procedure's recorded regular tests, which GetBestMatch compares against
			// the database specification sets.
			IList<string> list = new List<string>();
			// Only regular tests that are recorded are candidates for matching against the Oracle
			// specification. Their names are given as the name for index 1, 1.
			foreach (Config.Entities.Test test in this.loadedProcedure.Tests)
			{
				if (test.Publish != Config.Entities.Test.TestPublish.DoNotRecord
					&& test.Publish != Config.Entities.Test.TestPublish.DoNotRecordStatisticallyInMELSAVIA
					&& test.IsRegular() == true)
				{
					list.Add(Results.Utils.GetTestName(test.Name, 1, 1));
				}
			}
			try
			{
				// The ID option searches the numeric ID; the material code option searches the type
				// whose material number is the code. A non-numeric ID or an unknown code throws and
				// ends in the catch path.
				if (this.idWZTypRadioButton.Checked)
					this.WMTypeId = Int32.Parse(this.idWZTypTextBox.Text);
				OracleConnection alrenoMelsaviaConnection = new OracleConnection("Data Source=ORACLEDB.example; User Id=<user>; Password=<password>;");
				alrenoMelsaviaConnection.Open();
				if (this.materialCodeRadioButton.Checked)
					this.WMTypeId = VtWztypSd.Read(alrenoMelsaviaConnection, true).First(x => x.Materialnr == this.materialCodeTextBox.Text).IdWztyp;

				string selectedItemName;
				VtWztypSd wz;
				// Also returns the type record through wz, which can be null. Later steps handle
				// that case.
				this.SelectedTestInfos = OracleDB.GetOracleTestInfo(alrenoMelsaviaConnection, this.WMTypeId, out wz);
				alrenoMelsaviaConnection.Close();

				// GetBestMatch picks the specification set that best fits the procedure's test
				// names. Its names are then copied onto the database rows with the same test
				// number.
				var selectedTestInfos = AlrenoTestInfo.GetBestMatch(this.SelectedTestInfos, list, out selectedItemName);

				// The match is made by test number. If several best-match entries share a number,
				// the name of the last one wins.
				if (SelectedTestInfos != null)
				{
					foreach (var sti in this.SelectedTestInfos)
					{
						foreach (var bestMatchSti in selectedTestInfos)
						{
							if (bestMatchSti.PruefungsNrOpto == sti.PruefungsNrDB)
							{
								sti.TestName = bestMatchSti.TestName;
							}
						}
					}
				}

				// When no water-meter type record comes back, the fields are filled with neutral
				// values. The revision shows -1, Q3 shows 0 and the timestamp shows now.
				this.materialCodeTextBox.Text = wz == null ? string.Empty : wz.Materialnr;
				this.revWZTypTextBox.Text = (wz == null ? -1 : wz.RevWztyp).ToString();
				this.wzTypTextBox.Text = wz == null ? string.Empty : wz.Wztyp;
				this.metroClassTextBox.Text = wz == null ? string.Empty : wz.Metrolklasse;
				this.approvalTextBox.Text = wz == null ? string.Empty : wz.Zulasszeichen;
				// The Q3 box is filled from the record's Qmax field.
				this.q3TextBox.Text = (wz == null ? 0.0f : wz.Qmax).ToString();
				this.remarkTextBox.Text = wz == null ? string.Empty : wz.Bemerkung;
				this.timeStampTextBox.Text = (wz == null ? DateTime.Now : wz.Aenderungsdatum).ToString("dd.MM.yyyy HH:mm");
				// Shows the name of the specification set that GetBestMatch chose.
				this.testInfoNameLabel.Text = selectedItemName;
				// Clearing first stops a second search from stacking its rows on top of the first.
				this.listViewEx.Items.Clear();
				foreach (AlrenoTestInfo alrenoTestInfo in this.SelectedTestInfos)
				{
					double flowMin;
					double flowMax;
					// Each range gets its own flow window around the database flow. Minimum allows
					// 10 % below it, transitional ±5 %, nominal 10 % above it, and any other range
					// uses the flow itself for both bounds. With a flow of 0.04, minimum gives
					// 0.036..0.04.
					switch (alrenoTestInfo.Range)
					{
						case Results.Output.Range.Minimum:
							flowMin = 0.9 * alrenoTestInfo.Flow;
							flowMax = alrenoTestInfo.Flow;
							break;
						case Results.Output.Range.Transitional:
							flowMin = 0.95 * alrenoTestInfo.Flow;
							flowMax = 1.05 * alrenoTestInfo.Flow;
							break;
						case Results.Output.Range.Nominal:
							flowMin = alrenoTestInfo.Flow;
							flowMax = 1.1 * alrenoTestInfo.Flow;
							break;
						default:
							flowMin = flowMax = alrenoTestInfo.Flow;
							break;
					}

					// Each row's volume in litres is the test time in seconds times the mean of
					// the flow bounds in m3/h, divided by 3.6 to convert m3/h·s to litres, with
					// the factor 2 of the mean folded in: 7.2 = 2 × 3.6. With a nominal flow of
					// 2.5 m3/h the bounds are 2.5 and 2.75, so 60 s gives 60 × 5.25 / 7.2 = 43.75
					// l.
					double volume = alrenoTestInfo.TestTime * (flowMin + flowMax) / 7.2;

					// The displayed limits are the database limits widened by the uncertainty.
					// With a low limit of -2, a high limit of 2 and an uncertainty of 0.3, the
					// cells show -2.3 and 2.3.
					ListViewItem li = new ListViewItem(new string[]
					{
						alrenoTestInfo.PruefungsNrDB.ToString(),
						string.IsNullOrEmpty(alrenoTestInfo.TestName) == true ? string.Empty : alrenoTestInfo.TestName,
						alrenoTestInfo.QBezeichnungDB,
						flowMin.ToString(),
						flowMax.ToString(),
						alrenoTestInfo.TestTime.ToString(),
						volume.ToString(Common.Utils.SignificantDigitsToFmt(volume, 4)),
						(alrenoTestInfo.ErrLimLoFromDB - alrenoTestInfo.Uncertainty).ToString(),
						(alrenoTestInfo.ErrLimHiFromDB + alrenoTestInfo.Uncertainty).ToString(),
						alrenoTestInfo.Uncertainty.ToString(),
						alrenoTestInfo.TestMethod
					});
					// Tag binds the row to its AlrenoTestInfo, so cell edits update the same
					// objects held in SelectedTestInfos.
					li.Tag = alrenoTestInfo;
					this.listViewEx.Items.Add(li);
				}
				return true;
			}
			catch (Exception)
			{
				this.revWZTypTextBox.Text = string.Empty;
				this.wzTypTextBox.Text = "No info found";
				this.metroClassTextBox.Text = string.Empty;
				this.approvalTextBox.Text = string.Empty;
				this.q3TextBox.Text = string.Empty;
				this.remarkTextBox.Text = string.Empty;
				this.timeStampTextBox.Text = string.Empty;
				this.testInfoNameLabel.Text = string.Empty;
				return false;
			}
		}

		private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
		{
			// The last two columns are the only editable ones. Uncertainty is second to last and
			// test method is last, so adding or reordering columns after them would change which
			// cell opens which editor.
			if (e.SubItem == this.listViewEx.Columns.Count - 2)
			{
				this.listViewEx.StartEditing(this.uncertaintyTB, e.Item, e.SubItem);
				return;
			}
			if (e.SubItem == this.listViewEx.Columns.Count - 1)
			{
				this.listViewEx.StartEditing(this.testMethodCB, e.Item, e.SubItem);
			}
		}

		private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
		{
			if (e.SubItem == this.listViewEx.Columns.Count - 2)
			{
				// The new uncertainty is stored on the row's object first, and the limit cells are
				// then recomputed from it.
				double d;
				if (MELSAVIA.Utils.TryParseUDouble(e.DisplayText, out d))
				{
					AlrenoTestInfo alrenoTestInfo = e.Item.Tag as AlrenoTestInfo;
					if (alrenoTestInfo != null)
					{
						alrenoTestInfo.Uncertainty = d;
					}
					// The shown limits are the database limits widened by the uncertainty, so they
					// are recomputed here. The low limit moves down and the high limit moves up by
					// the new value. These are the two columns just before uncertainty.
					e.Item.SubItems[this.listViewEx.Columns.Count - 4].Text = (alrenoTestInfo.ErrLimLoFromDB - alrenoTestInfo.Uncertainty).ToString();
					e.Item.SubItems[this.listViewEx.Columns.Count - 3].Text = (alrenoTestInfo.ErrLimHiFromDB + alrenoTestInfo.Uncertainty).ToString();
					return;
				}
				// On an unparsable uncertainty the edit is cancelled and the old cell text is put
				// back, so the row and its AlrenoTestInfo stay in step.
				e.DisplayText = e.Item.SubItems[e.SubItem].Text;
				e.Cancel = true;
				return;
			}
			else if (e.SubItem == this.listViewEx.Columns.Count - 1)
			{
				// Only names offered in the combo box, which come from the test methods passed to
				// the constructor, are accepted. Any other text reverts the cell.
				if (this.testMethodCB.Items.Contains(e.DisplayText))
				{
					// A valid name is written only to the row's object. The cell shows the edited
					// text through DisplayText, which is not cancelled.
					AlrenoTestInfo alrenoTestInfo = e.Item.Tag as AlrenoTestInfo;
					if (alrenoTestInfo != null)
					{
						alrenoTestInfo.TestMethod = e.DisplayText;
						return;
					}
				}
				else
				{
					e.DisplayText = e.Item.SubItems[e.SubItem].Text;
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// This also runs while a search fills the box, before the grid is rebuilt, so it can
		/// briefly give an early result that searchButton_Click then corrects.
		/// </summary>
		private void q3TextBox_TextChanged(object sender, EventArgs e)
		{
			this.nextButton.Enabled = IsFormValid();
		}

		/// <summary>
		/// Like the Q3 handler, this rechecks Next on every change. An empty class keeps Next
		/// disabled.
		/// </summary>
		private void metroClassTextBox_TextChanged(object sender, EventArgs e)
		{
			this.nextButton.Enabled = IsFormValid();
		}

		private void approvalTextBox_TextChanged(object sender, EventArgs e)
		{
			// Like the Q3 handler, this rechecks Next on every change. An empty approval keeps
			// Next disabled.
			this.nextButton.Enabled = IsFormValid();
		}

		protected override void Dispose(bool disposing)
		{
			// base.Dispose releases the child controls through the Controls collection.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The outer split fixes its bottom panel, which holds the navigation buttons. The inner
		/// split fixes its top panel, which holds the search and header fields, and the grid fills
		/// the rest. Layout is suspended while properties are set and resumed at the end, and the
		/// text boxes, radio button, buttons and grid events are wired to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.horizSplitContainer = new SplitContainer();
			this.horizSplitContainer2 = new SplitContainer();
			this.meterTypeComboBox = new ComboBox();
			this.dnLabel = new Label();
			this.q3TextBox = new TextBox();
			this.q3Label = new Label();
			this.approvalTextBox = new TextBox();
			this.approvalLabel = new Label();
			this.metroClassTextBox = new TextBox();
			this.metroClassLabel = new Label();
			this.testInfoNameLabel = new Label();
			this.timeStampTextBox = new TextBox();
			this.timeStampLabel = new Label();
			this.remarkTextBox = new TextBox();
			this.remarkLabel = new Label();
			this.wzTypTextBox = new TextBox();
			this.wzTypLabel = new Label();
			this.revWZTypLabel = new Label();
			this.revWZTypTextBox = new TextBox();
			this.searchButton = new Button();
			this.materialCodeTextBox = new TextBox();
			this.idWZTypTextBox = new TextBox();
			this.materialCodeRadioButton = new RadioButton();
			this.idWZTypRadioButton = new RadioButton();
			this.listViewEx = new ListViewEx();
			this.cancelButton = new Button();
			this.nextButton = new Button();
			this.backButton = new Button();
			((ISupportInitialize)this.horizSplitContainer).BeginInit();
			this.horizSplitContainer.Panel1.SuspendLayout();
			this.horizSplitContainer.Panel2.SuspendLayout();
			this.horizSplitContainer.SuspendLayout();
			((ISupportInitialize)this.horizSplitContainer2).BeginInit();
			this.horizSplitContainer2.Panel1.SuspendLayout();
			this.horizSplitContainer2.Panel2.SuspendLayout();
			this.horizSplitContainer2.SuspendLayout();
			base.SuspendLayout();
			this.horizSplitContainer.Dock = DockStyle.Fill;
			this.horizSplitContainer.FixedPanel = FixedPanel.Panel2;
			this.horizSplitContainer.Location = new Point(0, 0);
			this.horizSplitContainer.Name = "horizSplitContainer";
			this.horizSplitContainer.Orientation = Orientation.Horizontal;
			this.horizSplitContainer.Panel1.Controls.Add(this.horizSplitContainer2);
			this.horizSplitContainer.Panel2.Controls.Add(this.cancelButton);
			this.horizSplitContainer.Panel2.Controls.Add(this.nextButton);
			this.horizSplitContainer.Panel2.Controls.Add(this.backButton);
			this.horizSplitContainer.Size = new Size(820, 363);
			this.horizSplitContainer.SplitterDistance = 283;
			this.horizSplitContainer.TabIndex = 0;
			this.horizSplitContainer2.Dock = DockStyle.Fill;
			this.horizSplitContainer2.FixedPanel = FixedPanel.Panel1;
			this.horizSplitContainer2.IsSplitterFixed = true;
			this.horizSplitContainer2.Location = new Point(0, 0);
			this.horizSplitContainer2.Name = "horizSplitContainer2";
			this.horizSplitContainer2.Orientation = Orientation.Horizontal;
			this.horizSplitContainer2.Panel1.Controls.Add(this.meterTypeComboBox);
			this.horizSplitContainer2.Panel1.Controls.Add(this.dnLabel);
			this.horizSplitContainer2.Panel1.Controls.Add(this.q3TextBox);
			this.horizSplitContainer2.Panel1.Controls.Add(this.q3Label);
			this.horizSplitContainer2.Panel1.Controls.Add(this.approvalTextBox);
			this.horizSplitContainer2.Panel1.Controls.Add(this.approvalLabel);
			this.horizSplitContainer2.Panel1.Controls.Add(this.metroClassTextBox);
			this.horizSplitContainer2.Panel1.Controls.Add(this.metroClassLabel);
			this.horizSplitContainer2.Panel1.Controls.Add(this.testInfoNameLabel);
			this.horizSplitContainer2.Panel1.Controls.Add(this.timeStampTextBox);
			this.horizSplitContainer2.Panel1.Controls.Add(this.timeStampLabel);
			this.horizSplitContainer2.Panel1.Controls.Add(this.remarkTextBox);
			this.horizSplitContainer2.Panel1.Controls.Add(this.remarkLabel);
			this.horizSplitContainer2.Panel1.Controls.Add(this.wzTypTextBox);
			this.horizSplitContainer2.Panel1.Controls.Add(this.wzTypLabel);
			this.horizSplitContainer2.Panel1.Controls.Add(this.revWZTypLabel);
			this.horizSplitContainer2.Panel1.Controls.Add(this.revWZTypTextBox);
			this.horizSplitContainer2.Panel1.Controls.Add(this.searchButton);
			this.horizSplitContainer2.Panel1.Controls.Add(this.materialCodeTextBox);
			this.horizSplitContainer2.Panel1.Controls.Add(this.idWZTypTextBox);
			this.horizSplitContainer2.Panel1.Controls.Add(this.materialCodeRadioButton);
			this.horizSplitContainer2.Panel1.Controls.Add(this.idWZTypRadioButton);
			this.horizSplitContainer2.Panel2.Controls.Add(this.listViewEx);
			this.horizSplitContainer2.Size = new Size(820, 283);
			this.horizSplitContainer2.SplitterDistance = 115;
			this.horizSplitContainer2.TabIndex = 0;
			this.meterTypeComboBox.FormattingEnabled = true;
			this.meterTypeComboBox.Location = new Point(73, 85);
			this.meterTypeComboBox.Name = "meterTypeComboBox";
			this.meterTypeComboBox.Size = new Size(65, 21);
			this.meterTypeComboBox.TabIndex = 17;
			this.dnLabel.AutoSize = true;
			this.dnLabel.Location = new Point(31, 88);
			this.dnLabel.Name = "dnLabel";
			this.dnLabel.Size = new Size(23, 13);
			this.dnLabel.TabIndex = 16;
			this.dnLabel.Text = "DN";
			this.q3TextBox.Location = new Point(103, 61);
			this.q3TextBox.Name = "q3TextBox";
			this.q3TextBox.Size = new Size(35, 20);
			this.q3TextBox.TabIndex = 11;
			this.q3TextBox.TextChanged += new EventHandler(this.q3TextBox_TextChanged);
			this.q3Label.AutoSize = true;
			this.q3Label.Location = new Point(31, 64);
			this.q3Label.Name = "q3Label";
			this.q3Label.Size = new Size(46, 13);
			this.q3Label.TabIndex = 10;
			this.q3Label.Text = "Q3 / Qn";
			this.approvalTextBox.Location = new Point(220, 61);
			this.approvalTextBox.Name = "approvalTextBox";
			this.approvalTextBox.Size = new Size(275, 20);
			this.approvalTextBox.TabIndex = 13;
			this.approvalTextBox.TextChanged += new EventHandler(this.approvalTextBox_TextChanged);
			this.approvalLabel.AutoSize = true;
			this.approvalLabel.Location = new Point(150, 64);
			this.approvalLabel.Name = "approvalLabel";
			this.approvalLabel.Size = new Size(49, 13);
			this.approvalLabel.TabIndex = 12;
			this.approvalLabel.Text = "Approval";
			this.metroClassTextBox.Location = new Point(596, 37);
			this.metroClassTextBox.Name = "metroClassTextBox";
			this.metroClassTextBox.Size = new Size(104, 20);
			this.metroClassTextBox.TabIndex = 9;
			this.metroClassTextBox.TextChanged += new EventHandler(this.metroClassTextBox_TextChanged);
			this.metroClassLabel.AutoSize = true;
			this.metroClassLabel.Location = new Point(517, 40);
			this.metroClassLabel.Name = "metroClassLabel";
			this.metroClassLabel.Size = new Size(78, 13);
			this.metroClassLabel.TabIndex = 8;
			this.metroClassLabel.Text = "Metrolog. class";
			this.testInfoNameLabel.AutoSize = true;
			this.testInfoNameLabel.Location = new Point(595, 88);
			this.testInfoNameLabel.Name = "testInfoNameLabel";
			this.testInfoNameLabel.Size = new Size(0, 13);
			this.testInfoNameLabel.TabIndex = 20;
			this.timeStampTextBox.Enabled = false;
			this.timeStampTextBox.Location = new Point(596, 61);
			this.timeStampTextBox.Name = "timeStampTextBox";
			this.timeStampTextBox.Size = new Size(104, 20);
			this.timeStampTextBox.TabIndex = 15;
			this.timeStampLabel.AutoSize = true;
			this.timeStampLabel.Location = new Point(517, 64);
			this.timeStampLabel.Name = "timeStampLabel";
			this.timeStampLabel.Size = new Size(73, 13);
			this.timeStampLabel.TabIndex = 14;
			this.timeStampLabel.Text = "Date and time";
			this.remarkTextBox.Enabled = false;
			this.remarkTextBox.Location = new Point(220, 85);
			this.remarkTextBox.Name = "remarkTextBox";
			this.remarkTextBox.Size = new Size(346, 20);
			this.remarkTextBox.TabIndex = 19;
			this.remarkLabel.AutoSize = true;
			this.remarkLabel.Location = new Point(150, 88);
			this.remarkLabel.Name = "remarkLabel";
			this.remarkLabel.Size = new Size(44, 13);
			this.remarkLabel.TabIndex = 18;
			this.remarkLabel.Text = "Remark";
			this.wzTypTextBox.Enabled = false;
			this.wzTypTextBox.Location = new Point(220, 37);
			this.wzTypTextBox.Name = "wzTypTextBox";
			this.wzTypTextBox.Size = new Size(275, 20);
			this.wzTypTextBox.TabIndex = 7;
			this.wzTypLabel.AutoSize = true;
			this.wzTypLabel.Location = new Point(150, 40);
			this.wzTypLabel.Name = "wzTypLabel";
			this.wzTypLabel.Size = new Size(65, 13);
			this.wzTypLabel.TabIndex = 6;
			this.wzTypLabel.Text = "Water meter";
			this.revWZTypLabel.AutoSize = true;
			this.revWZTypLabel.Location = new Point(31, 40);
			this.revWZTypLabel.Name = "revWZTypLabel";
			this.revWZTypLabel.Size = new Size(66, 13);
			this.revWZTypLabel.TabIndex = 4;
			this.revWZTypLabel.Text = "Rev WZTyp";
			this.revWZTypTextBox.Enabled = false;
			this.revWZTypTextBox.Location = new Point(103, 37);
			this.revWZTypTextBox.Name = "revWZTypTextBox";
			this.revWZTypTextBox.Size = new Size(35, 20);
			this.revWZTypTextBox.TabIndex = 5;
			this.searchButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.searchButton.Location = new Point(722, 17);
			this.searchButton.Name = "searchButton";
			this.searchButton.Size = new Size(75, 42);
			this.searchButton.TabIndex = 21;
			this.searchButton.Text = "Search";
			this.searchButton.UseVisualStyleBackColor = true;
			this.searchButton.Click += new EventHandler(this.searchButton_Click);
			this.materialCodeTextBox.Font = new Font("Consolas", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
			this.materialCodeTextBox.Location = new Point(220, 13);
			this.materialCodeTextBox.Name = "materialCodeTextBox";
			this.materialCodeTextBox.Size = new Size(480, 20);
			this.materialCodeTextBox.TabIndex = 3;
			this.materialCodeTextBox.TextChanged += new EventHandler(this.productCodeTextBox_TextChanged);
			this.idWZTypTextBox.Location = new Point(103, 13);
			this.idWZTypTextBox.Name = "idWZTypTextBox";
			this.idWZTypTextBox.Size = new Size(35, 20);
			this.idWZTypTextBox.TabIndex = 1;
			this.idWZTypTextBox.TextChanged += new EventHandler(this.wzTypTextBox_TextChanged);
			this.materialCodeRadioButton.AutoSize = true;
			this.materialCodeRadioButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.materialCodeRadioButton.Location = new Point(153, 14);
			this.materialCodeRadioButton.Name = "materialCodeRadioButton";
			this.materialCodeRadioButton.Size = new Size(62, 17);
			this.materialCodeRadioButton.TabIndex = 2;
			this.materialCodeRadioButton.TabStop = true;
			this.materialCodeRadioButton.Text = "Material";
			this.materialCodeRadioButton.UseVisualStyleBackColor = true;
			this.idWZTypRadioButton.AutoSize = true;
			this.idWZTypRadioButton.Location = new Point(15, 14);
			this.idWZTypRadioButton.Name = "idWZTypRadioButton";
			this.idWZTypRadioButton.Size = new Size(75, 17);
			this.idWZTypRadioButton.TabIndex = 0;
			this.idWZTypRadioButton.TabStop = true;
			this.idWZTypRadioButton.Text = "ID WZTyp";
			this.idWZTypRadioButton.UseVisualStyleBackColor = true;
			this.idWZTypRadioButton.CheckedChanged += new EventHandler(this.idWZTypRadioButton_CheckedChanged);
			this.listViewEx.AllowColumnReorder = true;
			this.listViewEx.Dock = DockStyle.Fill;
			this.listViewEx.DoubleClickActivation = false;
			this.listViewEx.FullRowSelect = true;
			this.listViewEx.GridLines = true;
			this.listViewEx.Location = new Point(0, 0);
			this.listViewEx.Name = "listViewEx";
			this.listViewEx.Size = new Size(820, 164);
			this.listViewEx.TabIndex = 0;
			this.listViewEx.UseCompatibleStateImageBehavior = false;
			this.listViewEx.View = View.Details;
			this.listViewEx.SubItemClicked += new SubItemEventHandler(this.listViewEx_SubItemClicked);
			this.listViewEx.SubItemEndEditing += new SubItemEndEditingEventHandler(this.listViewEx_SubItemEndEditing);
			this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.cancelButton.Location = new Point(722, 17);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 42);
			this.cancelButton.TabIndex = 27;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			this.nextButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.nextButton.Location = new Point(641, 17);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new Size(75, 42);
			this.nextButton.TabIndex = 26;
			this.nextButton.Text = "&Next >";
			this.nextButton.UseVisualStyleBackColor = true;
			this.nextButton.Click += new EventHandler(this.nextButton_Click);
			this.backButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.backButton.Location = new Point(560, 17);
			this.backButton.Name = "backButton";
			this.backButton.Size = new Size(75, 42);
			this.backButton.TabIndex = 25;
			this.backButton.Text = "< &Back";
			this.backButton.UseVisualStyleBackColor = true;
			this.backButton.Click += new EventHandler(this.backButton_Click);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(820, 363);
			base.Controls.Add(this.horizSplitContainer);
			base.Name = "OracleWZTypSelection";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Výber typu vodomera (WZTyp alebo 25-miestny kód)";
			base.Load += new EventHandler(this.OracleWZTypSelection_Load);
			this.horizSplitContainer.Panel1.ResumeLayout(false);
			this.horizSplitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.horizSplitContainer).EndInit();
			this.horizSplitContainer.ResumeLayout(false);
			this.horizSplitContainer2.Panel1.ResumeLayout(false);
			this.horizSplitContainer2.Panel1.PerformLayout();
			this.horizSplitContainer2.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.horizSplitContainer2).EndInit();
			this.horizSplitContainer2.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
