/*
 * Lets the user pick a test profile from a supplied list and enter a nominal flow, a metrological
 * class and, for some profile types, a Qp/Qi ratio and auxiliary values, then previews the
 * resulting tests in an editable list. Every input handler calls IsFormValid, whose validators
 * also copy the parsed inputs into public fields such as Qn and MetroClass. RedrawPTests then
 * reads those fields to build each Test, so validation must run before the rows are rebuilt. Each
 * row carries its Test in Tag, and inline edits of name and selector either write back or are
 * cancelled. On Next, the selector cell and each test's mean flow pick feeding, bench and output
 * path names, and the caller reads SelectedProfile and SelectedTests after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Config.Entities;

using Common.Forms;
using Common;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.CombinedWithDetection;

using log4net;
using FeedingPath = Config.Entities.FeedingPath;
using BenchPath = Config.Entities.BenchPath;
using OutputPath = Config.Entities.OutputPath;

namespace MELSAVIA.UI.Procedures.TestWizard
{
    public partial class TestProfileSelection : System.Windows.Forms.Form
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TestProfileSelection));

        /// <summary>
        /// Values are used as sub-item indexes in the click, end-edit and Next handlers, so their
        /// order must match the order in which the constructor adds the column headers.
        /// </summary>
        private enum Column { Name, Part, Qtg, Qfrom, Qto, FromToUnit, Selector, ErrLimLo, ErrLimHi, Method }
        
        /// <summary>
        /// Marks a row with no selector chosen. It is the first selector choice, and Next reads it
        /// back as an empty selector, which lets a path match whatever its own selector is.
        /// </summary>
        private const string EmptySelector = "---";

        private IList<Profile> profiles;
        /// <summary>
        /// Kept for the Next handler, which scans each list in order and takes the first path whose
        /// flow range holds the test's mean flow.
        /// </summary>
        private IList<FeedingPath> fPaths;
        private IList<BenchPath> bPaths;
        private IList<OutputPath> oPaths;

        /// <summary>
        /// Set only by the profile combo handler. The caller reads this and SelectedTests once the
        /// dialog closes with OK.
        /// </summary>
        public Profile SelectedProfile;
        /// <summary>
        /// Created once in the constructor and refilled in place by RedrawPTests, so the same list
        /// instance lasts for the life of the form.
        /// </summary>
        public IList<Test> SelectedTests;

        /// <summary>
        /// These fields are written by the validators inside IsFormValid and read by RedrawPTests.
        /// An invalid input resets its field to 0, empty or 1 instead of keeping the last good
        /// value.
        /// </summary>
        public double Qn;  // qn
        public string MetroClass;  // metrological class
        public double QpQiRatio;  // qp / qi
        public double QnAux;  // aux qn
        public string MetroClassAux;  // aux metrological class
        public double QpQiRatioAux;  // aux qp / qi

        /// <summary>
        /// Distinct non-empty selectors from all three path lists, in first-seen order.
        /// </summary>
        private IList<string> selectorVals;

        /// <summary>
        /// Hidden editors handed to the list view for in-place editing of the Name and Selector
        /// cells.
        /// </summary>
        private System.Windows.Forms.TextBox testNameTextBox;
        private System.Windows.Forms.ComboBox selectorComboBox;

        /// <summary>
        /// The path lists must be non-null because they are enumerated here. A null profile list
        /// only leaves the profile combo empty.
        /// </summary>
        public TestProfileSelection(IList<Profile> profiles, IList<FeedingPath> fPaths, IList<BenchPath> bPaths, IList<OutputPath> oPaths)
        {
            this.profiles = profiles;
            this.fPaths = fPaths;
            this.bPaths = bPaths;
            this.oPaths = oPaths;
            // Must run before the code below, which uses listViewEx and the combos this call
            // creates.
            InitializeComponent();

            // Example: feeding selectors A and B plus a bench selector A give the list A, B,
            // because the Contains check keeps duplicates out across all three lists.
            selectorVals = new List<string>();
            foreach (FeedingPath fp in fPaths)
                if (!String.IsNullOrEmpty(fp.Selector) && !selectorVals.Contains(fp.Selector))
                    selectorVals.Add(fp.Selector);
            foreach (BenchPath bp in bPaths)
                if (!String.IsNullOrEmpty(bp.Selector) && !selectorVals.Contains(bp.Selector))
                    selectorVals.Add(bp.Selector);
            foreach (OutputPath op in oPaths)
                if (!String.IsNullOrEmpty(op.Selector) && !selectorVals.Contains(op.Selector))
                    selectorVals.Add(op.Selector);

            // Both editors are added to the form as hidden child controls before StartEditing is
            // ever given them.
            testNameTextBox = new TextBox();
            testNameTextBox.Visible = false;
            Controls.Add(testNameTextBox);
            selectorComboBox = new ComboBox();
            selectorComboBox.Visible = false;
            // The empty marker goes first, so it is always among the items the end-edit handler
            // checks against.
            selectorComboBox.Items.Add(EmptySelector);
            foreach (string sel in selectorVals)
                selectorComboBox.Items.Add(sel);
            Controls.Add(selectorComboBox);

            // Ten columns in Column enum order. Header texts come from resources, except Unit and
            // Selector.
            listViewEx.Columns.Add(MELSAVIA.Resources.Strings.Name, 70);
            listViewEx.Columns.Add(MELSAVIA.Resources.Strings.Part, 40);
            listViewEx.Columns.Add(string.Format("{0} [m3/h]", MELSAVIA.Resources.Strings.Q_tg), 80);
            listViewEx.Columns.Add(string.Format("{0}", MELSAVIA.Resources.Strings.Q_from), 80);
            listViewEx.Columns.Add(string.Format("{0}", MELSAVIA.Resources.Strings.Q_to), 70);
            listViewEx.Columns.Add(string.Format("Unit", MELSAVIA.Resources.Strings.Q_to), 40);
            listViewEx.Columns.Add("Selector");
            listViewEx.Columns.Add(MELSAVIA.Resources.Strings.Err_limit_neg_pct_chdr, 80);
            listViewEx.Columns.Add(MELSAVIA.Resources.Strings.Err_limit_pos_pct_chdr, 80);
            listViewEx.Columns.Add(MELSAVIA.Resources.Strings.Method_chdr, 150);
            // Together these handlers make only the Name and Selector cells editable.
            listViewEx.SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            listViewEx.SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);

            // Entries are profile names only. The selection handler maps the chosen text back to a
            // Profile by name, so if two profiles share a name the first one wins.
            if (profiles != null)
                foreach (Profile profile in profiles)                
                    profileComboBox.Items.Add(profile.Name);            

            // Fixed ratio choices. IsQpQiRatioValid accepts only text equal to one of these and
            // parses it as a double.
            foreach (string sval in new string[] { "10", "25", "50", "100", "250" })
                qpQiRatioComboBox.Items.Add(sval);            

            SelectedTests = new List<Test>();

            // Next stays off until a profile change or an input edit finds the whole form valid.
            nextButton.Enabled = false;
        }


        /// <summary>
        /// Runs after the constructor, so the localized texts replace the designer texts.
        /// </summary>
        private void TestProfileSelection_Load(object sender, EventArgs e)
        {            
            Localize();
            // The checkbox has no change handler. Its state is read only when RedrawPTests builds
            // tests, so toggling it takes effect on the next input change that rebuilds the rows.
            protectedCheckBox.Checked = true;
        }

        private void Localize()
        {
            Text = MELSAVIA.Resources.Strings.Test_profiles_selection;
            nextButton.Text = MELSAVIA.Resources.Strings.NextBtnText;
            cancelButton.Text = MELSAVIA.Resources.Strings.CancelBtnText;
            protectedCheckBox.Text = MELSAVIA.Resources.Strings.Protected_procedure;
        }

        /// <summary>
        /// Only sets label texts. Non-hybrid cases leave the aux label text as it was; the profile
        /// handler hides that label for them.
        /// </summary>
        private void RedrawQn(Profile profile)
        {
            // The default case sits in the middle of the switch. C# matches cases by value, so
            // their order does not change which branch runs.
            switch (profile.ProfileType)
            {
                case ProfileType.Type_Q3:
                    qnLabel.Text = "Q3";
                    break;
                case ProfileType.Type_Qn:
                case ProfileType.Undefined:
                default:
                    qnLabel.Text = "Qn";
                    break;
                case ProfileType.Type_HybridSimq3meter_Q3:
                    qnLabel.Text = "Q3 main";
                    qnAuxLabel.Text = "Q3 aux";
                    break;
                case ProfileType.Type_HybridSimqnmeter_Qn:
                    qnLabel.Text = "Qn main";
                    qnAuxLabel.Text = "Qn aux";
                    break;
                case ProfileType.Type_HybridSimq3meter_Qn:
                    qnLabel.Text = "Q3 main";
                    qnAuxLabel.Text = "Qn aux";
                    break;
                case ProfileType.Type_HybridSimqnmeter_Q3:
                    qnLabel.Text = "Qn main";
                    qnAuxLabel.Text = "Q3 aux";
                    break;
                case ProfileType.Type_COZIF:
                    qnLabel.Text = "qp";
                    break;
                case ProfileType.Type_HybridSimcomposite_Qp:
                    qnLabel.Text = "qp main";
                    qnAuxLabel.Text = "qp aux";
                    break;
            }
        }

        /// <summary>
        /// Refills both class combos for the profile type and keeps each current text when it is
        /// still one of the new choices. Example: R100 survives a switch from a Q3 type to the
        /// undefined type, since both lists contain it, but is cleared on a switch to Qn, whose
        /// list is A to D. With a null profile both combos end empty with cleared text.
        /// </summary>
        private void RedrawMClassCombo(Profile profile)
        {
            // Texts are captured before the item lists are cleared so they can be compared against
            // the new lists.
            string chosenMClass = metroClassComboBox.Text;
            string chosenMClassAux = metroClassAuxComboBox.Text;
            metroClassComboBox.Items.Clear();
            metroClassAuxComboBox.Items.Clear();

            bool newMClassValRequired = true;
            bool newMClassAuxValRequired = true;

            if (profile != null)
            {
                string[] mClasses;
                string[] mClassesAux;
                switch (profile.ProfileType)
                {
                    case ProfileType.Type_Q3:
                        mClasses = new string[]                
                            {"R40", "R50", "R63", "R80", "R100", "R125", "R160", "R200", "R250", "R315", "R400", "R500", "R630", "R800", 
                             "R1000", "R1250", "R1600", "R2000", "R2500" };
                        mClassesAux = mClasses;                    
                        break;
                    case ProfileType.Type_Qmax:
                        mClasses = new string[]{ "A", "B", "C" };
                        mClassesAux = mClasses;                    
                        break;                    
                    case ProfileType.Type_Qn:
                        mClasses = new string[] { "A", "B", "C", "D" };
                        mClassesAux = mClasses;                    
                        break;
                    case ProfileType.Type_HybridSimq3meter_Q3:
                        mClasses = new string[]                
                            {"R40", "R50", "R63", "R80", "R100", "R125", "R160", "R200", "R250", "R315", "R400", "R500", "R630", "R800", 
                             "R1000", "R1250", "R1600", "R2000", "R2500" };
                        mClassesAux = mClasses;
                        break;                    
                    case ProfileType.Type_HybridSimqnmeter_Qn:
                        mClasses = new string[] { "A", "B" };
                        mClassesAux = mClasses;                    
                        break;
                    case ProfileType.Type_HybridSimq3meter_Qn:
                        mClasses = new[]
                            { "R40", "R50", "R63", "R80", "R100", "R125", "R160", "R200", "R250", "R315", "R400", "R500", "R630", "R800", 
                             "R1000", "R1250", "R1600", "R2000", "R2500" };
                        mClassesAux = new[] { "A", "B" };
                        break;
                    case ProfileType.Type_HybridSimqnmeter_Q3:
                        mClasses = new[] { "A", "B" };
                        mClassesAux = new[]
                            { "R40", "R50", "R63", "R80", "R100", "R125", "R160", "R200", "R250", "R315", "R400", "R500", "R630", "R800", 
                             "R1000", "R1250", "R1600", "R2000", "R2500" };
                        break;
                    case ProfileType.Type_COZIF:
                    case ProfileType.Type_HybridSimcomposite_Qp:
                        mClasses = new[] { "1", "2", "3" };
                        mClassesAux = mClasses;                    
                        break;
                    case ProfileType.Undefined:
                    default:
                        mClasses = new[] { "R40", "R50", "R63", "R80", "R100", "R125", "R160", "R200", "R250", "R315", "R400", "R500", "R630", "R800", 
                             "R1000", "R1250", "R1600", "R2000", "R2500" };
                        mClassesAux = mClasses;                    
                        break;

                }
                foreach (string mcval in mClasses)
                {
                    metroClassComboBox.Items.Add(mcval);
                    if (mcval == chosenMClass)
                        newMClassValRequired = false;
                }
                foreach (string mcval in mClassesAux)
                {
                    metroClassAuxComboBox.Items.Add(mcval);
                    if (mcval == chosenMClassAux)
                        newMClassAuxValRequired = false;
                }
            }

            // If this changes the text, the combo's TextChanged handler revalidates and rebuilds
            // the rows while the profile handler is still running; SelectedProfile is already set
            // at that point.
            if (newMClassValRequired)
                metroClassComboBox.Text = String.Empty;
            if (newMClassAuxValRequired)
                metroClassAuxComboBox.Text = String.Empty;
        }

        /// <summary>
        /// Rebuilds SelectedTests and the rows from the profile's test definitions, using the
        /// inputs the validators stored last; null just empties both. Each Test gets its position
        /// as its order, and its row keeps it in Tag. An exception stops the loop with a message
        /// box, and the tests built so far stay in place.
        /// </summary>
        private void RedrawPTests(Profile profile)
        {
            SelectedTests.Clear();
            listViewEx.Items.Clear();
            if (profile == null)
                return;

            try
            {
                int order = 0;
                foreach (PTest pTest in profile.Tests)
                {
                    IComponent cmp = MelsaviaComponents.FindComponent(pTest.Method);
                    bool isCombinedTest = (cmp != null && cmp is TestMethod);

                    // Qn profiles use the liquid medium, and every other type uses cold.
                    Medium medium = profile.ProfileType == ProfileType.Type_Qn ? Medium.Liquid : Medium.Cold;

                    Test test = new Test(pTest.Name, order++, null);
                    test.Part = pTest.Part;
                    // The checkbox picks the protected or natural variant, with separate COZIF and
                    // hybrid families. Every other type, undefined included, gets the plain pair.
                    test.Profile = profile.ProfileType == ProfileType.Type_COZIF ? (protectedCheckBox.Checked ? TestProfile.Protected_COZIF : TestProfile.Natural_COZIF) :
                        (profile.ProfileType == ProfileType.Type_HybridSimq3meter_Q3 || profile.ProfileType == ProfileType.Type_HybridSimqnmeter_Qn || 
                        profile.ProfileType == ProfileType.Type_HybridSimq3meter_Qn || profile.ProfileType == ProfileType.Type_HybridSimqnmeter_Q3 ||
                        profile.ProfileType == ProfileType.Type_HybridSimcomposite_Qp ? (protectedCheckBox.Checked ? TestProfile.Protected_HybridSim : TestProfile.Natural_HybridSim) :
                        (protectedCheckBox.Checked ? TestProfile.Protected : TestProfile.Natural));
                    // The target flow comes from the shared formula fed with both the main and the
                    // aux inputs.
                    test.Qtg = Formulas.GetTargetQ(pTest, medium, Qn, QpQiRatio, MetroClass, QnAux, QpQiRatioAux, MetroClassAux);
                    // From/to are percentages when the target is not positive or when the process
                    // setting asks for them. Example: Qtg 10 with coefficients 0.5 and 2 gives 5
                    // to 20 m3/h, or 50 to 200 in percent.
                    test.IsFromToInPct = test.Qtg <= 0 || ProcessData.IsFromToInPct;
                    test.Qfrom = test.IsFromToInPct ? 100.0 * pTest.CoefQfrom : test.Qtg * pTest.CoefQfrom;
                    test.Qto = test.IsFromToInPct ? 100.0 * pTest.CoefQto : test.Qtg * pTest.CoefQto;
                    test.TempLimLo = Convert.ToSingle(pTest.TempLimLo);
                    test.TempLimHi = Convert.ToSingle(pTest.TempLimHi);
                    test.Publish = pTest.Publish;
                    test.DoEvaluate = pTest.Evaluate;
                    test.Method = pTest.Method != null ? pTest.Method : String.Empty;
                    if (profile.ProfileType != ProfileType.Type_COZIF)
                    {
                        test.ErrLimLo = Convert.ToSingle(pTest.ErrLimLo);
                        test.ErrLimHi = Convert.ToSingle(pTest.ErrLimHi);
                    }
                    else
                    {
                        // COZIF ignores the configured limits. The low limit takes the class as an
                        // integer, and stays unchanged when the class text is not numeric; the
                        // high limit takes the negated Qn. Example: class 2 and Qn 6 give 2 and
                        // -6.
                        int metroClass;
                        if (Int32.TryParse(this.MetroClass, out metroClass))
                            test.ErrLimLo = Convert.ToSingle(metroClass);
                        test.ErrLimHi = -Convert.ToSingle(this.Qn);
                    }

                    // Cells follow Column order. A negative target shows the determine text, a
                    // part of zero or less shows a dash, and the selector starts at the empty
                    // marker. COZIF rows show the calculated text for both limits.
                    ListViewItem item = profile.ProfileType != ProfileType.Type_COZIF ? new ListViewItem(new string[] { pTest.Name, pTest.Part > 0 ? pTest.Part.ToString() : "-", test.Qtg < 0.0 ? MELSAVIA.Resources.Strings.determine : test.Qtg.ToString(), test.Qfrom.ToString(), test.Qto.ToString(), test.IsFromToInPct ? "%" : "m3/h", EmptySelector, pTest.ErrLimLo.ToString(), pTest.ErrLimHi.ToString(), pTest.Method != null ? pTest.Method : String.Empty }) :
                        new ListViewItem(new string[] { pTest.Name, pTest.Part > 0 ? pTest.Part.ToString() : "-", test.Qtg < 0.0 ? MELSAVIA.Resources.Strings.determine : test.Qtg.ToString(), test.Qfrom.ToString(), test.Qto.ToString(), test.IsFromToInPct ? "%" : "m3/h", EmptySelector, MELSAVIA.Resources.Strings.calculated, MELSAVIA.Resources.Strings.calculated, pTest.Method != null ? pTest.Method : String.Empty });

                    item.Tag = test;
                    listViewEx.Items.Add(item);
                    SelectedTests.Add(test);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Something went wrong");
            }
        }

        /// <summary>
        /// Maps the combo text back to a Profile by name; text that matches no name gives null.
        /// Choosing the same profile again does nothing, so inputs and edited rows survive. Qp/Qi
        /// shows only for COZIF, the class group for any defined type, and the aux controls for the
        /// five hybrid types.
        /// </summary>
        private void profileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Profile profile = null;
            foreach (Profile prof in profiles)
                if (profileComboBox.Text == prof.Name)
                {
                    profile = prof;
                    break;
                }
            if (SelectedProfile != profile)
            {
                // Set before the redraws, because IsFormValid and its validators read it.
                SelectedProfile = profile;
                qpQiRatioGroupBox.Visible = SelectedProfile != null && SelectedProfile.ProfileType == ProfileType.Type_COZIF;
                metroClassGroupBox.Visible = SelectedProfile != null && SelectedProfile.ProfileType != ProfileType.Undefined;
                qnAuxLabel.Visible = qnAuxTextBox.Visible = metroClassAuxComboBox.Visible = SelectedProfile != null && (SelectedProfile.ProfileType == ProfileType.Type_HybridSimq3meter_Q3 || 
                    SelectedProfile.ProfileType == ProfileType.Type_HybridSimqnmeter_Qn || SelectedProfile.ProfileType == ProfileType.Type_HybridSimq3meter_Qn || 
                    SelectedProfile.ProfileType == ProfileType.Type_HybridSimqnmeter_Q3 || SelectedProfile.ProfileType == ProfileType.Type_HybridSimcomposite_Qp);
                profileTypeLabel.Text = profile != null ? profile.ProfileType.ToString() : String.Empty;
                profileDescriptionLabel.Text = profile != null ? profile.Description : String.Empty;
                if (profile != null)
                    RedrawQn(profile);
                RedrawMClassCombo(profile);
                // Validation comes before the redraw because it copies the inputs into the fields
                // RedrawPTests reads.
                if (IsFormValid())
                {
                    RedrawPTests(profile);
                    nextButton.Enabled = true;
                }
                else
                {
                    RedrawPTests(null);
                    nextButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Every input change rebuilds all rows from the profile, so name and selector edits made
        /// in the list are replaced.
        /// </summary>
        private void qnTextBox_TextChanged(object sender, EventArgs e)
        {
            if (IsFormValid())
            {
                RedrawPTests(SelectedProfile);
                nextButton.Enabled = true;
            }
            else
            {
                RedrawPTests(null);
                nextButton.Enabled = false;
            }
        }

        /// <summary>
        /// Typing a class raises TextChanged rather than SelectedIndexChanged, so both routes run
        /// the same check.
        /// </summary>
        private void metroClassComboBox_TextChanged(object sender, EventArgs e)
        {
            metroClassComboBox_SelectedIndexChanged(sender, e);
        }

        private void metroClassComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsFormValid())
            {
                RedrawPTests(SelectedProfile);
                nextButton.Enabled = true;
            }
            else
            {
                RedrawPTests(null);
                nextButton.Enabled = false;
            }
        }

        private void qpQiRatioComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsFormValid())
            {
                RedrawPTests(SelectedProfile);
                nextButton.Enabled = true;
            }
            else
            {
                RedrawPTests(null);
                nextButton.Enabled = false;
            }
        }

        private void qnAuxTextBox_TextChanged(object sender, EventArgs e)
        {
            if (IsFormValid())
            {
                RedrawPTests(SelectedProfile);
                nextButton.Enabled = true;
            }
            else
            {
                RedrawPTests(null);
                nextButton.Enabled = false;
            }
        }

        private void metroClassAuxComboBox_TextChanged(object sender, EventArgs e)
        {
            metroClassAuxComboBox_SelectedIndexChanged(sender, e);
        }

        private void metroClassAuxComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsFormValid())
            {
                RedrawPTests(SelectedProfile);
                nextButton.Enabled = true;
            }
            else
            {
                RedrawPTests(null);
                nextButton.Enabled = false;
            }
        }        

        /// <summary>
        /// True only when the text equals a listed profile name, which rules out typed text that
        /// matches none.
        /// </summary>
        private bool IsProfileValid()
        {
            return (profileComboBox.Items.Contains(profileComboBox.Text));
        }

        /// <summary>
        /// When the helper parses the text, the value lands straight in Qn through out. Empty text,
        /// a failed parse or a value of zero or less resets Qn to 0 and fails.
        /// </summary>
        private bool IsQnValid()
        {            
            if (!String.IsNullOrEmpty(qnTextBox.Text) && Utils.TryParseUDouble(qnTextBox.Text, out Qn) && Qn > 0.0)
                return true;
            Qn = 0.0;
            return false;
        }

        /// <summary>
        /// Same rule as IsQnValid, applied to the aux box and QnAux.
        /// </summary>
        private bool IsQnAuxValid()
        {
            if (!String.IsNullOrEmpty(qnAuxTextBox.Text) && Utils.TryParseUDouble(qnAuxTextBox.Text, out QnAux) && QnAux > 0.0)
                return true;
            QnAux = 0.0;
            return false;
        }

        /// <summary>
        /// Relies on IsFormValid having checked SelectedProfile for null. Undefined profiles need
        /// no class and always pass. Otherwise the text must be non-empty and one of the combo
        /// items; when there are no items, any non-empty text passes.
        /// </summary>
        private bool IsMetroClassValid()
        {
            if (SelectedProfile.ProfileType == ProfileType.Undefined)
            {
                MetroClass = String.Empty;
                return true;
            }
            if (!String.IsNullOrEmpty(metroClassComboBox.Text) && 
                (metroClassComboBox.Items.Count == 0 || metroClassComboBox.Items.Contains(metroClassComboBox.Text)))
            {
                MetroClass = metroClassComboBox.Text;
                return true;
            }
            MetroClass = String.Empty;
            return false;
        }

        /// <summary>
        /// Same rule as IsMetroClassValid, applied to the aux combo and MetroClassAux.
        /// </summary>
        private bool IsMetroClassAuxValid()
        {
            if (SelectedProfile.ProfileType == ProfileType.Undefined)
            {
                MetroClassAux = String.Empty;
                return true;
            }
            if (!String.IsNullOrEmpty(metroClassAuxComboBox.Text) && 
                (metroClassAuxComboBox.Items.Count == 0 || metroClassAuxComboBox.Items.Contains(metroClassAuxComboBox.Text)))
            {
                MetroClassAux = metroClassAuxComboBox.Text;
                return true;
            }
            MetroClassAux = String.Empty;
            return false;
        }

        /// <summary>
        /// Non-COZIF types pass with a neutral ratio of 1. For COZIF the text must match one of the
        /// fixed entries, so double.Parse only ever gets the listed whole numbers.
        /// </summary>
        private bool IsQpQiRatioValid()
        {
            if (SelectedProfile.ProfileType != ProfileType.Type_COZIF)
            {
                QpQiRatio = 1.0;
                return true;
            }
            if (!String.IsNullOrEmpty(qpQiRatioComboBox.Text) && qpQiRatioComboBox.Items.Contains(qpQiRatioComboBox.Text))
            {
                QpQiRatio = double.Parse(qpQiRatioComboBox.Text);
                return true;
            }
            QpQiRatio = 1.0;
            return false;
        }

        /// <summary>
        /// Returns false with no profile, which keeps the validators from reading a null
        /// SelectedProfile. The checks short-circuit left to right, so after a failure the later
        /// fields keep older values; for example, an invalid Qn leaves MetroClass unrefreshed. Aux
        /// values are checked only for the five hybrid types.
        /// </summary>
        private bool IsFormValid()
        {
            if (SelectedProfile == null)
                return false;
            bool hybridSimulator = SelectedProfile.ProfileType == ProfileType.Type_HybridSimq3meter_Q3 || SelectedProfile.ProfileType == ProfileType.Type_HybridSimqnmeter_Qn || 
                SelectedProfile.ProfileType == ProfileType.Type_HybridSimq3meter_Qn || SelectedProfile.ProfileType == ProfileType.Type_HybridSimqnmeter_Q3 ||
                SelectedProfile.ProfileType == ProfileType.Type_HybridSimcomposite_Qp;
            return (IsProfileValid() && IsQnValid() && IsMetroClassValid() && IsQpQiRatioValid() && (!hybridSimulator || (IsQnAuxValid() && IsMetroClassAuxValid())));
        }

        /// <summary>
        /// Only the Name and Selector cells open an editor. Clicks on other cells do nothing.
        /// </summary>
        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (e.SubItem == (int)Column.Name)
                listViewEx.StartEditing(testNameTextBox, e.Item, e.SubItem);
            else if (e.SubItem == (int)Column.Selector)
                listViewEx.StartEditing(selectorComboBox, e.Item, e.SubItem);
        }

        /// <summary>
        /// A name already used by another row's test is refused: the old text is restored and the
        /// edit cancelled. Keeping the row's own name passes, because its own row is skipped. A
        /// selector is accepted only if it is a combo item, and then only the cell text changes,
        /// which Next reads.
        /// </summary>
        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            Test test = e.Item.Tag as Test;
            if (e.SubItem == (int)Column.Name)
            {
                foreach (object o in listViewEx.Items)
                {
                    ListViewItem item = o as ListViewItem;
                    if (item != null && item != e.Item)
                    {
                        Test pTest = item.Tag as Test;
                        if (pTest != null && pTest.Name == e.DisplayText)
                        {
                            e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                test.Name = e.DisplayText;
            }
            else if (e.SubItem == (int)Column.Selector)
            {
                if (!selectorComboBox.Items.Contains(e.DisplayText))
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the mean of the values QfromM3ph and QtoM3ph return. Example: 4 and 6 give 5, so
        /// the first feeding path with Qfrom at most 5 and Qto at least 5 is taken if its selector
        /// is empty, the row's selector is empty, or the two are equal. When no path matches, that
        /// path name of the test stays unchanged.
        /// </summary>
        private void nextButton_Click(object sender, EventArgs e)
        {
            if (IsFormValid())
            {
                foreach (object o in listViewEx.Items)
                {
                    ListViewItem item = o as ListViewItem;
                    string sval = item.SubItems[(int)Column.Selector].Text == EmptySelector ? String.Empty : item.SubItems[(int)Column.Selector].Text;
                    Test pTest = item.Tag as Test;
                    if (pTest != null)
                    {
                        double meanQ = (pTest.QfromM3ph() + pTest.QtoM3ph()) / 2.0;
                        foreach (FeedingPath fp in fPaths)
                            if (fp.Qfrom <= meanQ && meanQ <= fp.Qto &&
                                (String.IsNullOrEmpty(sval) || String.IsNullOrEmpty(fp.Selector) || fp.Selector == sval))
                            {
                                pTest.FeedingPath = fp.Name;
                                break;
                            }
                        foreach (BenchPath bp in bPaths)
                            if (bp.Qfrom <= meanQ && meanQ <= bp.Qto &&
                                (String.IsNullOrEmpty(sval) || String.IsNullOrEmpty(bp.Selector) || bp.Selector == sval))
                            {
                                pTest.BenchPath = bp.Name;
                                break;
                            }
                        foreach (OutputPath op in oPaths)
                            if (op.Qfrom <= meanQ && meanQ <= op.Qto &&
                                (String.IsNullOrEmpty(sval) || String.IsNullOrEmpty(op.Selector) || op.Selector == sval))
                            {
                                pTest.OutputPath = op.Name;
                                break;
                            }
                    }
                }
                // OK is set before Close, so a caller using ShowDialog receives it as the result.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
                MessageBox.Show("Something's wrong");
        }

        /// <summary>
        /// SelectedProfile and SelectedTests are not reset here, so they hold whatever the last
        /// input change produced.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

    }
}
