/*
 * Edits one test profile. A General tab covers the profile's own fields, and three list tabs show
 * the same LoadedProfile.Tests collection as metrology limits, error-flag modes and error-flag
 * details. Each list row keeps its PTest in Tag. Cell edits stay in the list until an UpdateFrom
 * method parses them back into that PTest, which happens when the tab is left, on OK, and before a
 * row is removed or moved. After the collection changes, the Refresh methods rebuild the lists
 * from Tests and reselect SelectedTestIx. Editing stays locked until Unlocked runs, and OK refuses
 * a name found in usedNames.
 */
#nullable disable
using Common;
using Common.Forms;
using Config.Entities;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Resources;
using MELSAVIA.UI.Shared;
using static MELSAVIA.UI.Shared.SharedButtons;

namespace MELSAVIA.UI.Bench.TestProfiles
{
    public partial class TestProfileDlg : Form, IParentOfListViewEx
    {
        /// <summary>
        /// Tab indices in the order the pages are added to tabControl, so casting
        /// tabControl.SelectedIndex to this enum gives the page shown; reordering the pages needs
        /// the same change here.
        /// </summary>
        private enum TestProfileTabs
        {
            General = 0,
            Metrology = 1,
            ErrorFlags = 2,
            ErrorFlags2 = 3
        }

        /// <summary>
        /// Column indices of the metrology list. This order must match the headers added in
        /// PrepareMetrologyTab, the subitems added in AddToMetrologyTab and the metrologyEditors
        /// array, because all three are indexed by the same SubItem number; ColumnsCount is the
        /// sentinel used to ignore clicks past the last column.
        /// </summary>
        public enum MtrlgyClmn // Metrology
        {
            Name = 0,
            Part,
            CoefQfrom,
            CoefQto,
            ErrLimLo,
            ErrLimHi,
            TempLimLo,
            TempLimHi,
            PressLimLo,
            PressLimHi,
            Publish,
            Evaluate,
            Method,
            ColumnsCount
        }

        /// <summary>
        /// Column indices of the error-flag list. E21 follows E16 directly, so its value is one
        /// above E16 and the E1 to E21 loop in PrepareErrorFlags produces 17 consecutive flag
        /// columns after Name, making ColumnsCount 18.
        /// </summary>
        public enum ErrorFlagsClmn
        {
            Name = 0,
            E1,
            E2,
            E3,
            E4,
            E5,
            E6,
            E7,
            E8,
            E9,
            E10,
            E11,
            E12,
            E13,
            E14,
            E15,
            E16,
            E21,
            ColumnsCount
        }

        /// <summary>
        /// Column indices of the error-flag details list; UpdateFromErrorFlags2Tab reads these with
        /// a running counter that starts at Delta_Q_pct, so its property assignments must keep this
        /// order.
        /// </summary>
        public enum ErrorFlags2Clmn
        {
            Name = 0,
            Delta_Q_pct,
            Delta_T,
            Delta_Tup_Tdn,
            TestTime_min,
            TestTime_max,
            AmbTemp_min,
            AmbTemp_max,
            Coef_E9,
            Coef_E10,
            Coef_E11,
            Coef_E12,
            Offset_E9,
            Offset_E12,
            ColumnsCount
        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Horizontal DPI of the form's display, read once in the private constructor.
        /// </summary>
        public readonly int Dpi;
        /// <summary>
        /// When true, Load unlocks the dialog at once, the same way the unlock button does.
        /// </summary>
        private readonly bool openUnlocked;
        /// <summary>
        /// The profile being edited. List rows hold references to its PTest objects, so committed
        /// cell edits land directly in this object.
        /// </summary>
        public Profile LoadedProfile;
        /// <summary>
        /// Row index of the test selected in whichever list last reported a selection; -1 means
        /// none. All three lists share it, so switching tabs keeps the same test selected.
        /// </summary>
        public int SelectedTestIx;
        /// <summary>
        /// Names that OK compares the lower-cased profile name against; when null the check is
        /// skipped.
        /// </summary>
        private IList<string> usedNames;
        public IList<IComponent> MelsaviaComponents;
        /// <summary>
        /// The members of MelsaviaComponents that implement ITestMethod; their names become the
        /// items of the Method column editor.
        /// </summary>
        public IList<ITestMethod> TestMethods;
        /// <summary>
        /// Set only by Unlocked; every click and right-click handler on the lists returns early
        /// while it is false.
        /// </summary>
        private bool unlocked;
        /// <summary>
        /// Editor controls for each list, indexed by column number, so StartEditing receives the
        /// control that belongs to the clicked column.
        /// </summary>
        private Control[] metrologyEditors, errorFlagsEditors, errorFlags2Editors;
        /// <summary>
        /// The tab shown last. It still names the previous tab when tabControl_SelectedIndexChanged
        /// starts, which lets that handler commit the tab being left before switching.
        /// </summary>
        private TestProfileTabs selectedTab;

        //////////////////////////////////////////////////////////////////////////////
        private TestProfileDlg()
        {
            InitializeComponent();
            Dpi = (int)CreateGraphics().DpiX;
            openUnlocked = false;
        }

        /// <summary>
        /// Builds the dialog for an existing profile. A null profile throws before any other field
        /// is set. The Bench database session is held only while components load and is disposed by
        /// the using block.
        /// </summary>
        public TestProfileDlg(Profile profile, IList<string> usedNames, bool openUnlocked, Form parentForm)
            : this()
        {
            if (profile == null)
                throw new ArgumentNullException("profile");

            LoadedProfile = profile;
            this.usedNames = usedNames;
            this.openUnlocked = openUnlocked;

            TestMethods = new List<ITestMethod>();
            using (ISession session = DB.CreateSession(DBKind.Bench))
            {
                MelsaviaComponents = MELSAVIA.Rig.MelsaviaComponents.LoadComponentsFromDB(session);
                // When no components come back, TestMethods stays empty, so the Method combo has
                // no items and metrologyListViewEx_SubItemEndEditing rejects every Method edit.
                if (MelsaviaComponents != null)
                    foreach (IComponent c in MelsaviaComponents)
                        if (c is ITestMethod)
                            TestMethods.Add(c as ITestMethod);
            }

            // SharedButtons carries OK, Cancel and unlock; Engineer group membership is required,
            // and Add, Remove, Up and Down are requested as optional buttons whose state is later
            // driven by UpdateButtonStates and the tab handler.
            sharedButtons.ParentForm = parentForm;
            sharedButtons.RequiredGroupMembership = new[] { GID.Engineer };
            sharedButtons.OptionalButtons = SharedButtons.Buttons.Add | SharedButtons.Buttons.Remove |
                                            SharedButtons.Buttons.Up | SharedButtons.Buttons.Down;
            sharedButtons.Unlocked += Unlocked;
            sharedButtons.OKClicked += okButton_Click;
            sharedButtons.CancelClicked += cancelButton_Click;
            sharedButtons.AddClicked += addButton_Click;
            sharedButtons.RemoveClicked += removeButton_Click;
            sharedButtons.UpClicked += upButton_Click;
            sharedButtons.DownClicked += downButton_Click;

            // Each list gets the same three handlers: a left click opens a cell editor, a right
            // click offers copy-down, and the end of an edit validates the new text.
            metrologyListViewEx.SubItemClicked += metrologyListViewEx_SubItemClicked;
            metrologyListViewEx.SubItemRightClicked += metrologyListViewEx_SubItemRightClicked;
            metrologyListViewEx.SubItemEndEditing += metrologyListViewEx_SubItemEndEditing;
            errorFlagsListViewEx.SubItemClicked += errorFlagsListViewEx_SubItemClicked;
            errorFlagsListViewEx.SubItemRightClicked += errorFlagsListViewEx_SubItemRightClicked;
            errorFlagsListViewEx.SubItemEndEditing += errorFlagsListViewEx_SubItemEndEditing;
            errorFlags2ListViewEx.SubItemClicked += errorFlags2ListViewEx_SubItemClicked;
            errorFlags2ListViewEx.SubItemRightClicked += errorFlags2ListViewEx_SubItemRightClicked;
            errorFlags2ListViewEx.SubItemEndEditing += errorFlags2ListViewEx_SubItemEndEditing;

            // No row counts as selected until a list reports a selection.
            SelectedTestIx = -1;
        }

        /// <summary>
        /// Load runs after the constructor has wired the events, so columns and editors are created
        /// here before any row is added. General tab controls start disabled or read-only and are
        /// enabled only by Unlocked.
        /// </summary>
        private void TestProfileDlg_Load(object sender, EventArgs e)
        {
            // Localize sets the form title, but RefreshGeneralTab then replaces it with the
            // profile number and name.
            Localize();
            if (LoadedProfile == null)
                return;
            // Restores the stored size and position before the tabs are filled.
            LoadUISettings();

            // Name and description are disabled and the audit boxes read-only; Unlocked re-enables
            // name, description and the radio buttons, while the four audit boxes stay read-only.
            procNameTextBox.Enabled = false;
            descriptionTextBox.Enabled = false;
            createdByTextBox.ReadOnly = true;
            createdOnTextBox.ReadOnly = true;
            lastChangedByTextBox.ReadOnly = true;
            lastChangedOnTextBox.ReadOnly = true;
            profileTypeRadioButton1.Enabled = false;
            profileTypeRadioButton2.Enabled = false;
            profileTypeRadioButton3.Enabled = false;
            profileTypeRadioButton4.Enabled = false;
            profileTypeRadioButton5.Enabled = false;
            profileTypeRadioButton6.Enabled = false;
            profileTypeRadioButton7.Enabled = false;
            profileTypeRadioButton8.Enabled = false;
            profileTypeRadioButton9.Enabled = false;
            profileTypeRadioButton10.Enabled = false;

            errorCalculationRadioButton1.Enabled = false;
            errorCalculationRadioButton2.Enabled = false;

            RefreshGeneralTab();

            // The Prepare methods add columns and editor controls once; they must run before the
            // Refresh calls, which only add rows under existing columns.
            PrepareMetrologyTab();
            PrepareErrorFlags();
            PrepareErrorFlags2();

            RefreshGeneralTab();
            RefreshMetrologyTab();
            RefreshErrorFlagsTab();
            RefreshErrorFlags2Tab();

            // With openUnlocked the buttons are unlocked and the same handler used for the
            // Unlocked event runs, so the lists accept edits immediately.
            if (openUnlocked)
            {
                sharedButtons.UnlockButtons();
                Unlocked(sender, e);
            }
        }

        /// <summary>
        /// The two error-flag tab titles are set from literal text; both date labels use
        /// Strings.Date.
        /// </summary>
        private void Localize()
        {
            Text = Strings.Profile;

            generalTabPage.Text = Strings.General;
            metrologyTabPage.Text = Strings.Metrology;
            errorFlagsTabPage.Text = "Error flags";
            errorFlags2TabPage.Text = "Error flags details";

            label1.Text = Strings.Procedure_name;
            label12.Text = Strings.Short_description;
            label13.Text = Strings.Created_by;
            label16.Text = Strings.Last_changed_by;
            label14.Text = Strings.Date;
            label15.Text = Strings.Date;
        }

        /// <summary>
        /// Copies LoadedProfile into the General tab. The title shows ItemNr plus one, so a profile
        /// with ItemNr 0 appears as profile 1.
        /// </summary>
        private void RefreshGeneralTab()
        {
            procNameTextBox.Text = LoadedProfile.Name;
            Text = $"{Strings.Profile}  {LoadedProfile.ItemNr + 1}  {LoadedProfile.Name}";
            descriptionTextBox.Text = LoadedProfile.Description;
            createdByTextBox.Text = LoadedProfile.CreationUser;
            createdOnTextBox.Text = LoadedProfile.CreationTime.ToString();
            lastChangedByTextBox.Text = LoadedProfile.LastChgUser;
            // The last-change time is written only when it is later than the creation time;
            // otherwise the box keeps whatever text it already had.
            if (LoadedProfile.LastChgTime > LoadedProfile.CreationTime)
                lastChangedOnTextBox.Text = LoadedProfile.LastChgTime.ToString();

            // Any type not listed, ProfileType.Default included, checks the first radio button.
            switch (LoadedProfile.ProfileType)
            {
                case ProfileType.UacComparison:
                    profileTypeRadioButton2.Checked = true;
                    break;
                case ProfileType.UacMultiComparison:
                    profileTypeRadioButton3.Checked = true;
                    break;
                case ProfileType.PermMaxError:
                    profileTypeRadioButton4.Checked = true;
                    break;
                case ProfileType.SingleComparison:
                    profileTypeRadioButton5.Checked = true;
                    break;
                case ProfileType.MultiComparison:
                    profileTypeRadioButton6.Checked = true;
                    break;
                case ProfileType.SeriesMaxError:
                    profileTypeRadioButton7.Checked = true;
                    break;
                case ProfileType.AvgQcr:
                    profileTypeRadioButton8.Checked = true;
                    break;
                case ProfileType.UncMultiComparisonStart:
                    profileTypeRadioButton9.Checked = true;
                    break;
                case ProfileType.UncMultiComparisonAbort:
                    profileTypeRadioButton10.Checked = true;
                    break;
                default:
                    profileTypeRadioButton1.Checked = true;
                    break;
            }

            // Only MPEAvg selects the second button; every other ErrorLimitType is shown on the
            // first.
            switch (LoadedProfile.ErrorLimitType)
            {
                case ErrorLimitType.MPEAvg:
                    errorCalculationRadioButton2.Checked = true;
                    break;
                default:
                    errorCalculationRadioButton1.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Writes the General tab back into LoadedProfile and refreshes the title; called when
        /// leaving this tab and from OK while it is the current tab.
        /// </summary>
        private void UpdateFromGeneralTab()
        {
            LoadedProfile.Name = procNameTextBox.Text;
            Text = $"{Strings.Profile}  {LoadedProfile.ItemNr + 1}  {LoadedProfile.Name}";
            LoadedProfile.Description = descriptionTextBox.Text;

            // Buttons are tested in order and the first checked one wins; with none checked the
            // chain ends at UncMultiComparisonAbort. RefreshGeneralTab always checks one button,
            // so one branch normally matches.
            LoadedProfile.ProfileType = profileTypeRadioButton1.Checked ? ProfileType.Default :
                                        profileTypeRadioButton2.Checked ? ProfileType.UacComparison :
                                        profileTypeRadioButton3.Checked ? ProfileType.UacMultiComparison :
                                        profileTypeRadioButton4.Checked ? ProfileType.PermMaxError :
                                        profileTypeRadioButton5.Checked ? ProfileType.SingleComparison :
                                        profileTypeRadioButton6.Checked ? ProfileType.MultiComparison :
                                        profileTypeRadioButton7.Checked ? ProfileType.SeriesMaxError :
                                        profileTypeRadioButton8.Checked ? ProfileType.AvgQcr :
                                        profileTypeRadioButton9.Checked ? ProfileType.UncMultiComparisonStart : ProfileType.UncMultiComparisonAbort;

            // The first button stores MaxErrors, so a profile loaded with any type other than
            // MPEAvg is written back as MaxErrors once this runs.
            LoadedProfile.ErrorLimitType = errorCalculationRadioButton1.Checked ? ErrorLimitType.MaxErrors :
                                                                                  ErrorLimitType.MPEAvg;
        }

        /// <summary>
        /// Adds the thirteen metrology columns in MtrlgyClmn order with fixed pixel widths, then
        /// builds one editor per column.
        /// </summary>
        private void PrepareMetrologyTab()
        {
            ListView listView = metrologyListViewEx as ListView;
            listView.Columns.Add(new ColumnHeader { Text = Strings.Test_chdr, Width = 70 });
            listView.Columns.Add(new ColumnHeader { Text = Strings.Part, Width = 40 });
            listView.Columns.Add(new ColumnHeader { Text = $"Coef. {Strings.Q_from}", Width = 80 });
            listView.Columns.Add(new ColumnHeader { Text = $"Coef. {Strings.Q_to}", Width = 80 });
            listView.Columns.Add(new ColumnHeader { Text = Strings.Err_limit_neg_pct_chdr, Width = 80 });
            listView.Columns.Add(new ColumnHeader { Text = Strings.Err_limit_pos_pct_chdr, Width = 80 });
            listView.Columns.Add(new ColumnHeader { Text = $"{Strings.Temp_lim_lo_chdr} [°C]", Width = 100 });
            listView.Columns.Add(new ColumnHeader { Text = $"{Strings.Temp_lim_hi_chdr} [°C]", Width = 100 });
            listView.Columns.Add(new ColumnHeader { Text = Strings.Press_lim_lo_chdr, Width = 80 });
            listView.Columns.Add(new ColumnHeader { Text = Strings.Press_lim_hi_chdr, Width = 80 });
            listView.Columns.Add(new ColumnHeader { Text = Strings.Publish, Width = 80 });
            listView.Columns.Add(new ColumnHeader { Text = Strings.Evaluate, Width = 80 });
            listView.Columns.Add(new ColumnHeader { Text = Strings.Method_chdr, Width = 200 });

            ComboBox cbLogic = new ComboBox();
            // Lists Publish values starting at Off while the integer value is below 4;
            // UpdateFromMetrologyTab searches the same range when reading the cell back.
            for (Publish publish = Publish.Off; (int)publish < 4; publish++)
                cbLogic.Items.Add(publish.ToDescription());
            // Editor for the Evaluate column; UpdateFromMetrologyTab treats any text other than
            // Strings.yes as false.
            ComboBox cb_yesno = new ComboBox();
            cb_yesno.Items.Add(Strings.yes);
            cb_yesno.Items.Add(Strings.no);
            ComboBox cbMethod = new ComboBox();
            foreach (ITestMethod method in TestMethods)
                cbMethod.Items.Add(method.Name);

            // Ten text boxes cover Name through PressLimHi, then the Publish, Evaluate and Method
            // combos follow, giving thirteen entries aligned with MtrlgyClmn up to ColumnsCount.
            metrologyEditors = new Control[]
            {
                new TextBox(), new TextBox(), new TextBox(), new TextBox(), 
                new TextBox(), new TextBox(), new TextBox(), new TextBox(), 
                new TextBox(), new TextBox(), cbLogic, cb_yesno, cbMethod
            };
            // The editors become children of the tab page, so they share the list's parent.
            foreach (Control control in metrologyEditors)
                metrologyTabPage.Controls.Add(control);
        }

        /// <summary>
        /// Rebuilds the rows from LoadedProfile.Tests, discarding any uncommitted cell text, then
        /// reselects SelectedTestIx when it lies within the new row count.
        /// </summary>
        private void RefreshMetrologyTab()
        {
            metrologyListViewEx.Items.Clear();
            foreach (PTest pTest in LoadedProfile.Tests)
                AddToMetrologyTab(pTest);
            if (0 <= SelectedTestIx && SelectedTestIx < metrologyListViewEx.Items.Count)
                metrologyListViewEx.Items[SelectedTestIx].Selected = true;
        }

        /// <summary>
        /// Row layout must follow MtrlgyClmn. The PTest stored in Tag is the profile's own object,
        /// so committing this row writes straight into the profile.
        /// </summary>
        private void AddToMetrologyTab(PTest pTest)
        {
            ListViewItem newItem = new ListViewItem(pTest.Name);
            newItem.Tag = pTest;
            // Part 0 shows as "-", the marker that UpdateFromMetrologyTab and the edit validator
            // map back to 0.
            newItem.SubItems.Add(pTest.Part == 0 ? "-" : pTest.Part.ToString());
            newItem.SubItems.Add(pTest.CoefQfrom.ToString());
            newItem.SubItems.Add(pTest.CoefQto.ToString());
            // For PermMaxError both error-limit cells show Strings.calculated instead of numbers;
            // the click handler refuses to edit them and UpdateFromMetrologyTab does not parse
            // them.
            if (LoadedProfile.ProfileType != ProfileType.PermMaxError)
            {
                newItem.SubItems.Add(pTest.ErrLimLo.ToString());
                newItem.SubItems.Add(pTest.ErrLimHi.ToString());
            }
            else
            {
                newItem.SubItems.Add(Strings.calculated);
                newItem.SubItems.Add(Strings.calculated);
            }
            newItem.SubItems.Add(pTest.TempLimLo.ToString());
            newItem.SubItems.Add(pTest.TempLimHi.ToString());
            newItem.SubItems.Add(pTest.PressLimLo.ToString());
            newItem.SubItems.Add(pTest.PressLimHi.ToString());
            newItem.SubItems.Add(((Publish)pTest.Publish).ToDescription());
            newItem.SubItems.Add(pTest.Evaluate ? Strings.yes : Strings.no);
            // A null method shows as an empty cell.
            newItem.SubItems.Add(pTest.Method != null ? pTest.Method : string.Empty);
            metrologyListViewEx.Items.Add(newItem);
        }

        /// <summary>
        /// Parses every row back into its tagged PTest and sets ItemNr to the row position, so the
        /// row order becomes the test order.
        /// </summary>
        private void UpdateFromMetrologyTab()
        {
            for (int i = 0; i < metrologyListViewEx.Items.Count; i++)
            {
                // Each row is handled on its own: an exception shows a message and the loop goes
                // on with the next row, leaving the later fields of the failing row unchanged.
                try
                {
                    ListViewItem item = metrologyListViewEx.Items[i];
                    PTest profileTest = (PTest)item.Tag;
                    profileTest.Name = item.Text;
                    profileTest.ItemNr = i;
                    // part starts as the current value and is written back only when TryParse
                    // succeeds, so text that is neither "-" nor an integer keeps the old Part.
                    int part = profileTest.Part;
                    if (item.SubItems[(int)MtrlgyClmn.Part].Text.Equals("-"))
                        profileTest.Part = 0;
                    else if (int.TryParse(item.SubItems[(int)MtrlgyClmn.Part].Text, out part))
                        profileTest.Part = part;
                    profileTest.CoefQfrom = Utils.ParseUDouble(item.SubItems[(int)MtrlgyClmn.CoefQfrom].Text);
                    profileTest.CoefQto = Utils.ParseUDouble(item.SubItems[(int)MtrlgyClmn.CoefQto].Text);
                    if (LoadedProfile.ProfileType != ProfileType.PermMaxError)
                    {
                        profileTest.ErrLimLo = Utils.ParseSDouble(item.SubItems[(int)MtrlgyClmn.ErrLimLo].Text);
                        profileTest.ErrLimHi = Utils.ParseSDouble(item.SubItems[(int)MtrlgyClmn.ErrLimHi].Text);
                    }
                    else
                    {
                        // For PermMaxError the limit cells hold display text, so the fixed values
                        // 1 and -1 are stored instead of parsed numbers.
                        profileTest.ErrLimLo = 1;
                        profileTest.ErrLimHi = -1;
                    }
                    profileTest.TempLimLo = Utils.ParseUDouble(item.SubItems[(int)MtrlgyClmn.TempLimLo].Text);
                    profileTest.TempLimHi = Utils.ParseUDouble(item.SubItems[(int)MtrlgyClmn.TempLimHi].Text);
                    profileTest.PressLimLo = Utils.ParseUDouble(item.SubItems[(int)MtrlgyClmn.PressLimLo].Text);
                    profileTest.PressLimHi = Utils.ParseUDouble(item.SubItems[(int)MtrlgyClmn.PressLimHi].Text);
                    // Evaluate becomes true only for text exactly equal to Strings.yes.
                    profileTest.Evaluate = item.SubItems[(int)MtrlgyClmn.Evaluate].Text.Equals(Strings.yes);
                    // Publish is matched by its description text; when no description matches, the
                    // previous Publish value stays.
                    for (Publish p = Publish.Off; (int)p < 4; p++)
                        if (item.SubItems[(int)MtrlgyClmn.Publish].Text.Equals(p.ToDescription()))
                        { 
                            profileTest.Publish = (sbyte)p; 
                            break; 
                        }
                    profileTest.Method = item.SubItems[(int)MtrlgyClmn.Method].Text;
                }
                catch (Exception e)
                {
                    MessageBox.Show($"Unexpected problem: {e.Message}");
                }
            }
        }

        /// <summary>
        /// Opens an editor for the clicked cell when unlocked. With PermMaxError the two limit
        /// columns return before the lock check, so they can never be edited for that profile type.
        /// </summary>
        private void metrologyListViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (LoadedProfile.ProfileType == ProfileType.PermMaxError)
                if (e.SubItem == (int)MtrlgyClmn.ErrLimLo || e.SubItem == (int)MtrlgyClmn.ErrLimHi)
                    return;
            if (unlocked && e.SubItem < (int)MtrlgyClmn.ColumnsCount)
                metrologyListViewEx.StartEditing(metrologyEditors[e.SubItem], e.Item, e.SubItem);
        }

        /// <summary>
        /// Copy-down: after confirmation, the clicked cell's text and back color are copied into
        /// the same column of every row below it.
        /// </summary>
        private void metrologyListViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (!unlocked || e.SubItem >= (int)MtrlgyClmn.ColumnsCount)
                return;
            if (DialogResult.Yes == MessageBox.Show(Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                                                     Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                int ix = e.SubItem;
                string value = null;
                Color color = Color.White;
                // value stays null until the loop reaches the clicked row, so rows above are
                // skipped. Example with rows A, B, C and a right click on B: A is passed over, B
                // supplies text and color, C receives them. Rows with too few subitems for the
                // column are left untouched.
                foreach (ListViewItem item in metrologyListViewEx.Items)
                {
                    if (value != null && item.SubItems.Count > ix)
                    {
                        item.SubItems[ix].Text = value;
                        item.SubItems[ix].BackColor = color;
                    }
                    else if (item == e.Item)
                    {
                        value = item.SubItems[ix].Text;
                        color = item.SubItems[ix].BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Validates a finished edit. A rejection copies the old cell text back into DisplayText
        /// and sets Cancel, so the cell keeps its previous value; each check ends the handler on
        /// failure.
        /// </summary>
        private void metrologyListViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            if (e.SubItem == (int)MtrlgyClmn.Name && !Utils.IsGoodFName(e.DisplayText))
            {
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
                return;
            }

            // "-" is accepted as the no-part marker; any other text must be an integer that
            // Data.IsGoodPartNr accepts.
            if (e.SubItem == (int)MtrlgyClmn.Part)
            {
                if (e.DisplayText.Equals("-"))
                    return;

                if (!int.TryParse(e.DisplayText, out int i) || !Data.IsGoodPartNr(i))
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                    return;
                }
            }

            // Coefficient, temperature and pressure columns must pass TryParseUDouble and the two
            // error-limit columns TryParseSDouble.
            if ((e.SubItem == (int)MtrlgyClmn.CoefQfrom && !Utils.TryParseUDouble(e.DisplayText, out double _)) ||
                (e.SubItem == (int)MtrlgyClmn.CoefQto && !Utils.TryParseUDouble(e.DisplayText, out double _)) ||
                (e.SubItem == (int)MtrlgyClmn.ErrLimLo && !Utils.TryParseSDouble(e.DisplayText, out double _)) ||
                (e.SubItem == (int)MtrlgyClmn.ErrLimHi && !Utils.TryParseSDouble(e.DisplayText, out double _)) ||
                (e.SubItem == (int)MtrlgyClmn.TempLimLo && !Utils.TryParseUDouble(e.DisplayText, out double _)) ||
                (e.SubItem == (int)MtrlgyClmn.TempLimHi && !Utils.TryParseUDouble(e.DisplayText, out double _)) ||
                (e.SubItem == (int)MtrlgyClmn.PressLimLo && !Utils.TryParseUDouble(e.DisplayText, out double _)) ||
                (e.SubItem == (int)MtrlgyClmn.PressLimHi && !Utils.TryParseUDouble(e.DisplayText, out double _)))
            {
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
                return;
            }

            // Publish, Evaluate and Method accept only an item of their own combo, so typed text
            // outside the list is rejected.
            if ((e.SubItem == (int)MtrlgyClmn.Publish || e.SubItem == (int)MtrlgyClmn.Evaluate || e.SubItem == (int)MtrlgyClmn.Method) &&
                !((metrologyEditors[e.SubItem] as ComboBox).Items.Contains(e.DisplayText)))
            {
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Builds the error-flag columns: a text editor for the name, then for each flag from E1 to
        /// E21 a header named after the enum value and a new combo of ErrorFlagsMode descriptions.
        /// n advances with each column and ends at ColumnsCount.
        /// </summary>
        private void PrepareErrorFlags()
        {
            ListViewEx listView = errorFlagsListViewEx;
            errorFlagsEditors = new Control[(int)ErrorFlagsClmn.ColumnsCount];
            int n = 0;

            listView.Columns.Add(new ColumnHeader { Text = Strings.Test_chdr, Width = 70 });
            errorFlagsEditors[n++] = new TextBox();

            for (ErrorFlagsClmn errorFlags = ErrorFlagsClmn.E1; errorFlags <= ErrorFlagsClmn.E21; errorFlags++)
            {
                listView.Columns.Add(new ColumnHeader { Text = errorFlags.ToString(), Width = 50 });
                ComboBox combo = new ComboBox();
                // Modes from Off up to the Count sentinel; IsValidEFlagsMode and String2SByte
                // search the same range.
                for (ErrorFlagsMode mode = ErrorFlagsMode.Off; mode < ErrorFlagsMode.Count; mode++)
                    combo.Items.Add(mode.ToDescription());
                errorFlagsEditors[n++] = combo;
            }

            foreach (Control control in errorFlagsEditors)
                errorFlagsTabPage.Controls.Add(control);
        }

        /// <summary>
        /// Same rebuild-and-reselect pattern as RefreshMetrologyTab, applied to the error-flag
        /// list.
        /// </summary>
        private void RefreshErrorFlagsTab()
        {
            errorFlagsListViewEx.Items.Clear();
            foreach (PTest pTest in LoadedProfile.Tests)
                AddToErrorFlagsTab(pTest);
            if (0 <= SelectedTestIx && SelectedTestIx < errorFlagsListViewEx.Items.Count)
                errorFlagsListViewEx.Items[SelectedTestIx].Selected = true;
        }

        /// <summary>
        /// Each flag sbyte is shown as the description of the ErrorFlagsMode with that value; the
        /// subitem order follows ErrorFlagsClmn.
        /// </summary>
        private void AddToErrorFlagsTab(PTest pTest)
        {
            ListViewItem newItem = new ListViewItem(pTest.Name);
            newItem.Tag = pTest;
            newItem.SubItems.Add(SByte2String(pTest.E1));
            newItem.SubItems.Add(SByte2String(pTest.E2));
            newItem.SubItems.Add(SByte2String(pTest.E3));
            newItem.SubItems.Add(SByte2String(pTest.E4));
            newItem.SubItems.Add(SByte2String(pTest.E5));
            newItem.SubItems.Add(SByte2String(pTest.E6));
            newItem.SubItems.Add(SByte2String(pTest.E7));
            newItem.SubItems.Add(SByte2String(pTest.E8));
            newItem.SubItems.Add(SByte2String(pTest.E9));
            newItem.SubItems.Add(SByte2String(pTest.E10));
            newItem.SubItems.Add(SByte2String(pTest.E11));
            newItem.SubItems.Add(SByte2String(pTest.E12));
            newItem.SubItems.Add(SByte2String(pTest.E13));
            newItem.SubItems.Add(SByte2String(pTest.E14));
            newItem.SubItems.Add(SByte2String(pTest.E15));
            newItem.SubItems.Add(SByte2String(pTest.E16));
            newItem.SubItems.Add(SByte2String(pTest.E21));
            errorFlagsListViewEx.Items.Add(newItem);
        }

        /// <summary>
        /// Writes every row's flags back into its PTest and renumbers ItemNr by row position. Text
        /// matching no mode description is stored as 0 through String2SByte.
        /// </summary>
        private void UpdateFromErrorFlagsTab()
        {
            for (int i = 0; i < errorFlagsListViewEx.Items.Count; i++)
            {
                ListViewItem item = errorFlagsListViewEx.Items[i];
                PTest profileTest = (PTest)item.Tag;
                profileTest.Name = item.Text;
                profileTest.ItemNr = i;
                profileTest.E1 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E1].Text);
                profileTest.E2 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E2].Text);
                profileTest.E3 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E3].Text);
                profileTest.E4 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E4].Text);
                profileTest.E5 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E5].Text);
                profileTest.E6 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E6].Text);
                profileTest.E7 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E7].Text);
                profileTest.E8 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E8].Text);
                profileTest.E9 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E9].Text);
                profileTest.E10 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E10].Text);
                profileTest.E11 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E11].Text);
                profileTest.E12 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E12].Text);
                profileTest.E13 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E13].Text);
                profileTest.E14 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E14].Text);
                profileTest.E15 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E15].Text);
                profileTest.E16 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E16].Text);
                profileTest.E21 = String2SByte(item.SubItems[(int)ErrorFlagsClmn.E21].Text);
            }
        }

        /// <summary>
        /// Opens the column's editor when unlocked and the column index lies within ErrorFlagsClmn.
        /// </summary>
        private void errorFlagsListViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (!unlocked || e.SubItem >= (int)ErrorFlagsClmn.ColumnsCount)
                return;
            errorFlagsListViewEx.StartEditing(errorFlagsEditors[e.SubItem], e.Item, e.SubItem);
        }

        /// <summary>
        /// Same copy-down behavior as the metrology list, applied to the error-flag list.
        /// </summary>
        private void errorFlagsListViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (!unlocked || e.SubItem >= (int)ErrorFlagsClmn.ColumnsCount)
                return;
            if (DialogResult.Yes == MessageBox.Show(Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                                                    Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                int ix = e.SubItem;
                string value = null;
                Color color = Color.White;
                foreach (ListViewItem item in errorFlagsListViewEx.Items)
                {
                    if (value != null && item.SubItems.Count > ix)
                    {
                        item.SubItems[ix].Text = value;
                        item.SubItems[ix].BackColor = color;
                    }
                    else if (item == e.Item)
                    {
                        value = item.SubItems[ix].Text;
                        color = item.SubItems[ix].BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// The name must pass Utils.IsGoodFName and each flag column must match a mode description
        /// exactly; a failure restores the old text and cancels.
        /// </summary>
        private void errorFlagsListViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {

            if (e.SubItem == (int)ErrorFlagsClmn.Name && !Utils.IsGoodFName(e.DisplayText))
            {
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
                return;
            }

            if (e.SubItem >= (int)ErrorFlagsClmn.E1 && e.SubItem <= (int)ErrorFlagsClmn.E21)
            {
                if (!IsValidEFlagsMode(e.DisplayText, out sbyte _))
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Creates fourteen columns from clmTitle, each with a text-box editor. If the title count
        /// differs from ErrorFlags2Clmn.ColumnsCount, the method returns before any column is added
        /// or errorFlags2Editors is created.
        /// </summary>
        private void PrepareErrorFlags2()
        {
            // Titles in ErrorFlags2Clmn order, starting with the name column.
            string[] clmTitle = {
                Strings.Test_chdr,
                "Delta Q [%]", 
                "Delta T [°C]", 
                "max. Abs(Tup - Tdn) [°C]", 
                $"min. {Strings.Test_time} [s]", 
                $"max. {Strings.Test_time} [s]", 
                $"min. {Strings.Air_temperature} [°C]", 
                $"max. {Strings.Air_temperature} [°C]", 
                "Coef.E9", 
                "Coef.E10", 
                "Coef.E11",
                "Coef.E12",
                "Offset E9 [s]",
                "Offset E12 [s]"
            };
            if (clmTitle.Length != (int)ErrorFlags2Clmn.ColumnsCount)
                return;
            ListViewEx listView = errorFlags2ListViewEx;
            errorFlags2Editors = new Control[(int)ErrorFlags2Clmn.ColumnsCount]; 
            int n = 0;

            // n and i advance together, so editor n belongs to column i.
            for (int i = 0; i < (int)ErrorFlags2Clmn.ColumnsCount; i++)
            {
                listView.Columns.Add(new ColumnHeader { Text = clmTitle[i], Width = 70 });
                errorFlags2Editors[n++] = new TextBox();
            }

            foreach (Control control in errorFlags2Editors)
                errorFlags2TabPage.Controls.Add(control);
        }

        /// <summary>
        /// Same rebuild-and-reselect pattern, applied to the details list.
        /// </summary>
        private void RefreshErrorFlags2Tab()
        {
            errorFlags2ListViewEx.Items.Clear();
            foreach (PTest pTest in LoadedProfile.Tests)
                AddToErrorFlags2Tab(pTest);
            if (0 <= SelectedTestIx && SelectedTestIx < errorFlags2ListViewEx.Items.Count)
                errorFlags2ListViewEx.Items[SelectedTestIx].Selected = true;
        }

        /// <summary>
        /// Subitems follow ErrorFlags2Clmn order so UpdateFromErrorFlags2Tab can read them with a
        /// running index.
        /// </summary>
        private void AddToErrorFlags2Tab(PTest pTest)
        {
            ListViewItem newItem = new ListViewItem(pTest.Name);
            newItem.Tag = pTest;
            newItem.SubItems.Add(pTest.Delta_Q_pct.ToString());
            newItem.SubItems.Add(pTest.Delta_T.ToString());
            newItem.SubItems.Add(pTest.Delta_Tup_Tdn.ToString());
            newItem.SubItems.Add(pTest.TestTime_min.ToString());
            newItem.SubItems.Add(pTest.TestTime_max.ToString());
            newItem.SubItems.Add(pTest.AmbTemp_min.ToString());
            newItem.SubItems.Add(pTest.AmbTemp_max.ToString());
            newItem.SubItems.Add(pTest.Coef_E9.ToString());
            newItem.SubItems.Add(pTest.Coef_E10.ToString());
            newItem.SubItems.Add(pTest.Coef_E11.ToString());
            newItem.SubItems.Add(pTest.Coef_E12.ToString());
            newItem.SubItems.Add(pTest.Offset_E9.ToString());
            newItem.SubItems.Add(pTest.Offset_E12.ToString());
            errorFlags2ListViewEx.Items.Add(newItem);
        }

        /// <summary>
        /// Writes every details row back into its PTest and renumbers ItemNr.
        /// </summary>
        private void UpdateFromErrorFlags2Tab()
        {
            for (int i = 0; i < errorFlags2ListViewEx.Items.Count; i++)
            {
                ListViewItem item = errorFlags2ListViewEx.Items[i];
                PTest profileTest = (PTest)item.Tag;
                profileTest.Name = item.Text;
                profileTest.ItemNr = i;
                // j starts at the first value column and advances once per assignment; a new
                // property has to be added at the same position in the enum, in clmTitle and in
                // AddToErrorFlags2Tab.
                int j = (int)ErrorFlags2Clmn.Delta_Q_pct;
                profileTest.Delta_Q_pct = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.Delta_T = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.Delta_Tup_Tdn = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.TestTime_min = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.TestTime_max = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.AmbTemp_min = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.AmbTemp_max = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.Coef_E9 = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.Coef_E10 = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.Coef_E11 = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.Coef_E12 = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.Offset_E9 = Utils.ParseUDouble(item.SubItems[j++].Text);
                profileTest.Offset_E12 = Utils.ParseUDouble(item.SubItems[j++].Text);
            }
        }

        /// <summary>
        /// Opens the column's text editor when unlocked and the column index lies within
        /// ErrorFlags2Clmn.
        /// </summary>
        private void errorFlags2ListViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (!unlocked || e.SubItem >= (int)ErrorFlags2Clmn.ColumnsCount)
                return;
            errorFlags2ListViewEx.StartEditing(errorFlags2Editors[e.SubItem], e.Item, e.SubItem);
        }

        /// <summary>
        /// Copy-down on the details list, working as in the other two lists.
        /// </summary>
        private void errorFlags2ListViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            if (!unlocked || e.SubItem >= (int)ErrorFlags2Clmn.ColumnsCount)
                return;
            if (DialogResult.Yes == MessageBox.Show(Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                                                    Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                int ix = e.SubItem;
                string value = null;
                Color color = Color.White;
                foreach (ListViewItem item in errorFlags2ListViewEx.Items)
                {
                    if (value != null && item.SubItems.Count > ix)
                    {
                        item.SubItems[ix].Text = value;
                        item.SubItems[ix].BackColor = color;
                    }
                    else if (item == e.Item)
                    {
                        value = item.SubItems[ix].Text;
                        color = item.SubItems[ix].BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// The name must pass Utils.IsGoodFName; every value column from Delta_Q_pct to the last
        /// must pass TryParseUDouble.
        /// </summary>
        private void errorFlags2ListViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            if (e.SubItem == (int)ErrorFlags2Clmn.Name && !Utils.IsGoodFName(e.DisplayText))
            {
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
                return;
            }

            if (e.SubItem >= (int)ErrorFlags2Clmn.Delta_Q_pct &&
                e.SubItem < (int)ErrorFlags2Clmn.ColumnsCount)
                if (!Utils.TryParseUDouble(e.DisplayText, out double _))
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                    return;
                }
        }

        /// <summary>
        /// All three lists show the same Tests, so any change to their order or membership rebuilds
        /// all three.
        /// </summary>
        private void RefreshMetrologyAndErrorFlagsTabs()
        {
            RefreshMetrologyTab();
            RefreshErrorFlagsTab();
            RefreshErrorFlags2Tab();
        }

        /// <summary>
        /// Runs for the SharedButtons Unlocked event and from Load when openUnlocked is set.
        /// Setting unlocked lets the list handlers open editors; the General tab name, description
        /// and radio buttons become enabled.
        /// </summary>
        private void Unlocked(object sender, EventArgs e)
        {
            unlocked = true;

            // General Tab
            procNameTextBox.Enabled = true;
            descriptionTextBox.Enabled = true;

            profileTypeRadioButton1.Enabled = true;
            profileTypeRadioButton2.Enabled = true;

            profileTypeRadioButton1.Enabled = true;
            profileTypeRadioButton2.Enabled = true;
            profileTypeRadioButton3.Enabled = true;
            profileTypeRadioButton4.Enabled = true;
            profileTypeRadioButton5.Enabled = true;
            profileTypeRadioButton6.Enabled = true;
            profileTypeRadioButton7.Enabled = true;
            profileTypeRadioButton8.Enabled = true;
            profileTypeRadioButton9.Enabled = true;
            profileTypeRadioButton10.Enabled = true;


            errorCalculationRadioButton1.Enabled = true;
            errorCalculationRadioButton2.Enabled = true;

            // Return focus
            ListViewEx listViewEx = null;
            // When the current tab is a list with exactly one selected row, focus returns to that
            // list and the row is scrolled into view; on the General tab listViewEx stays null and
            // focus is left alone.
            switch (selectedTab)
            {
                case TestProfileTabs.Metrology:
                    listViewEx = metrologyListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags:
                    listViewEx = errorFlagsListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags2:
                    listViewEx = errorFlags2ListViewEx;
                    break;
            }
            if (listViewEx != null)
                if (listViewEx.SelectedItems.Count == 1)
                {
                    int ix = listViewEx.SelectedIndices[0];
                    listViewEx.Focus();
                    listViewEx.Items[ix].Selected = true;
                    listViewEx.Items[ix].EnsureVisible();
                }
        }

        /// <summary>
        /// OK commits only the current tab; any other tab was already committed when it was left,
        /// through tabControl_SelectedIndexChanged.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            switch (selectedTab)
            {
                case TestProfileTabs.General:
                    UpdateFromGeneralTab();
                    break;
                case TestProfileTabs.Metrology:
                    UpdateFromMetrologyTab();
                    break;
                case TestProfileTabs.ErrorFlags:
                    UpdateFromErrorFlagsTab();
                    break;
                case TestProfileTabs.ErrorFlags2:
                    UpdateFromErrorFlags2Tab();
                    break;
            }

            // The name is lower-cased before the lookup, so a match needs usedNames to hold the
            // lower-case form. Example: usedNames containing "flow test" blocks a profile named
            // "Flow Test". On a match the dialog stays open with its edits kept.
            if (usedNames != null && usedNames.Contains(LoadedProfile.Name.ToLower()))
            {
                MessageBox.Show(
                    $"There is already a procedure named '{LoadedProfile.Name}'.{Environment.NewLine}Choose another name please.",
                    Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Window placement is saved before closing with OK.
            SaveUISettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Cancel saves placement and closes; this handler undoes nothing already written into
        /// LoadedProfile by tab switches or by add, remove and move.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            SaveUISettings();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Captures the window placement. When maximized or minimized, Location and Size describe
        /// the changed window, so RestoreBounds supplies the normal bounds, and the maximized flag
        /// is kept separately.
        /// </summary>
        private void SaveUISettings()
        {
            bool maximized = WindowState == FormWindowState.Maximized;
            int left = WindowState == FormWindowState.Normal ? Location.X : RestoreBounds.Left;
            int top = WindowState == FormWindowState.Normal ? Location.Y : RestoreBounds.Top;
            int width = WindowState == FormWindowState.Normal ? Size.Width : RestoreBounds.Width;
            int height = WindowState == FormWindowState.Normal ? Size.Height : RestoreBounds.Height;

            LocalSettings settings = Program.LocalSettings;
            // Settings are written and saved only when at least one value differs from the stored
            // one.
            if (settings != null)
                if (settings.OneProcedureDlgMaximized != maximized ||
                    settings.OneProcedureDlgLeft != left ||
                    settings.OneProcedureDlgTop != top ||
                    settings.OneProcedureDlgWidth != width ||
                    settings.OneProcedureDlgHeight != height)
                {
                    settings.OneProcedureDlgMaximized = maximized;
                    settings.OneProcedureDlgLeft = left;
                    settings.OneProcedureDlgTop = top;
                    settings.OneProcedureDlgWidth = width;
                    settings.OneProcedureDlgHeight = height;
                    settings.Save();
                }
        }

        /// <summary>
        /// Width and height fall back to 800 by 420 when the stored value is not positive; left and
        /// top fall back to 150 when the stored value is 0, so a stored position of exactly 0
        /// counts as unset.
        /// </summary>
        private void LoadUISettings()
        {
            LocalSettings settings = Program.LocalSettings;
            WindowState = settings.OneProcedureDlgMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
            Width = settings.OneProcedureDlgWidth > 0 ? settings.OneProcedureDlgWidth : 800;
            Height = settings.OneProcedureDlgHeight > 0 ? settings.OneProcedureDlgHeight : 420;
            Left = settings.OneProcedureDlgLeft != 0 ? settings.OneProcedureDlgLeft : 150;
            Top = settings.OneProcedureDlgTop != 0 ? settings.OneProcedureDlgTop : 150;
        }

        /// <summary>
        /// selectedTab still names the tab being left, so its edits are committed before
        /// selectedTab is read from SelectedIndex. The new tab is then rebuilt from LoadedProfile,
        /// so changes made on one list appear on the others.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (selectedTab)
            {
                case TestProfileTabs.General:
                    UpdateFromGeneralTab();
                    break;
                case TestProfileTabs.Metrology:
                    UpdateFromMetrologyTab();
                    break;
                case TestProfileTabs.ErrorFlags:
                    UpdateFromErrorFlagsTab();
                    break;
                case TestProfileTabs.ErrorFlags2:
                    UpdateFromErrorFlags2Tab();
                    break;
            }
            selectedTab = (TestProfileTabs)tabControl.SelectedIndex;
            // Add works only on the three list tabs; addButton_Click also returns on any other
            // tab.
            if (selectedTab == TestProfileTabs.Metrology || selectedTab == TestProfileTabs.ErrorFlags || selectedTab == TestProfileTabs.ErrorFlags2)
                sharedButtons.EnableButtons(SharedButtons.Buttons.Add);
            else
                sharedButtons.DisableButtons(SharedButtons.Buttons.Add);

            // Remove starts disabled on each tab; selecting a row lets SelectedIndexChanged enable
            // it again.
            sharedButtons.DisableButtons(SharedButtons.Buttons.Remove);

            ListViewEx listViewEx = null;
            switch (selectedTab)
            {
                case TestProfileTabs.General:
                    RefreshGeneralTab();
                    break;
                case TestProfileTabs.Metrology:
                    RefreshMetrologyTab();
                    listViewEx = metrologyListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags:
                    RefreshErrorFlagsTab();
                    listViewEx = errorFlagsListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags2:
                    RefreshErrorFlags2Tab();
                    listViewEx = errorFlags2ListViewEx;
                    break;
                default:
                    UpdateButtonStates(SelectedItemPos.None);
                    break;
            }
            // The shared SelectedTestIx puts the same test under selection on the new tab, with
            // focus and scrolling.
            if (listViewEx != null && 0 <= SelectedTestIx && SelectedTestIx < listViewEx.Items.Count)
            {
                listViewEx.Focus();
                listViewEx.Items[SelectedTestIx].Selected = true;
                listViewEx.Items[SelectedTestIx].EnsureVisible();
            }
        }

        /// <summary>
        /// Appends a new test. A name is chosen by trying candidates for i = 1, 2, and so on until
        /// one differs from every existing test name; default values are then chosen by the new row
        /// position.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            ListViewEx listViewEx;
            switch (selectedTab)
            {
                case TestProfileTabs.Metrology:
                    listViewEx = metrologyListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags:
                    listViewEx = errorFlagsListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags2:
                    listViewEx = errorFlags2ListViewEx;
                    break;
                default:
                    return;
            }

            int i = 1;
            string newTestName;
            while (true)
            {
                // Past each type's named slots (4, 3, 8 or 6 depending on the type) the candidate
                // becomes Strings.New_test_name followed by i; UncMultiComparisonAbort always uses
                // that form. Example: a Default profile already holding Q4, Q3, Q2 and Q1 fails
                // for i = 1 to 4, so i = 5 gives New_test_name plus "5".
                if ((i > 4 && LoadedProfile.ProfileType == ProfileType.Default) ||
                    (i > 4 && LoadedProfile.ProfileType == ProfileType.UacComparison) ||
                    (i > 4 && LoadedProfile.ProfileType == ProfileType.UacMultiComparison) ||
                    (i > 3 && LoadedProfile.ProfileType == ProfileType.PermMaxError) ||
                    (i > 8 && LoadedProfile.ProfileType == ProfileType.SingleComparison) ||
                    (i > 8 && LoadedProfile.ProfileType == ProfileType.MultiComparison) ||
                    (i > 8 && LoadedProfile.ProfileType == ProfileType.SeriesMaxError) ||
                    (i > 8 && LoadedProfile.ProfileType == ProfileType.AvgQcr) ||
                    (i > 6 && LoadedProfile.ProfileType == ProfileType.UncMultiComparisonStart) ||
                    LoadedProfile.ProfileType == ProfileType.UncMultiComparisonAbort)
                {
                    newTestName = Strings.New_test_name + i.ToString();
                }
                else
                {
                    // Named candidates per type, in the order they are tried. Example for a
                    // Default profile holding Q4 and Q3: i = 1 and 2 collide and i = 3 yields Q2.
                    switch (LoadedProfile.ProfileType)
                    {
                        default:
                            newTestName = i switch
                            {
                                1 => "Q4",
                                2 => "Q3",
                                3 => "Q2",
                                _ => "Q1"
                            };
                            break;
                        case ProfileType.UacComparison:
                        case ProfileType.UacMultiComparison:
                            newTestName = i switch
                            {
                                1 => "Qmax",
                                2 => "Qn",
                                3 => "Qt",
                                _ => "Qmin"
                            };
                            break;
                        case ProfileType.PermMaxError:
                            newTestName = i switch
                            {
                                1 => "qp",
                                2 => "0,1qp",
                                _ => "qi"
                            };
                            break;
                        case ProfileType.SingleComparison:
                            newTestName = i switch
                            {
                                1 => $"Q4{Strings._main}",
                                2 => $"Q3{Strings._main}",
                                3 => $"Q2{Strings._main}",
                                4 => $"Q1{Strings._main}",
                                5 => "Qrise-10%",
                                6 => "Qfall+10%",
                                7 => $"Q2{Strings._aux}",
                                _ => $"Q1{Strings._aux}"
                            };
                            break;
                        case ProfileType.MultiComparison:
                            newTestName = i switch
                            {
                                1 => $"Qmax{Strings._main}",
                                2 => $"Qn{Strings._main}",
                                3 => $"Qt{Strings._main}",
                                4 => $"Qmin{Strings._main}",
                                5 => "Qrise-10%",
                                6 => "Qfall+10%",
                                7 => $"Qt{Strings._aux}",
                                _ => $"Qmin{Strings._aux}"
                            };
                            break;
                        case ProfileType.SeriesMaxError:
                            newTestName = i switch
                            {
                                1 => $"Q4{Strings._main}",
                                2 => $"Q3{Strings._main}",
                                3 => $"Q2{Strings._main}",
                                4 => $"Q1{Strings._main}",
                                5 => "Qrise-10%",
                                6 => "Qfall+10%",
                                7 => $"Qt{Strings._aux}",
                                _ => $"Qmin{Strings._aux}"
                            };
                            break;
                        case ProfileType.AvgQcr:
                            newTestName = i switch
                            {
                                1 => $"Qmax{Strings._main}",
                                2 => $"Qn{Strings._main}",
                                3 => $"Qt{Strings._main}",
                                4 => $"Qmin{Strings._main}",
                                5 => "Qrise-10%",
                                6 => "Qfall+10%",
                                7 => $"Q2{Strings._aux}",
                                _ => $"Q1{Strings._aux}"
                            };
                            break;
                        case ProfileType.UncMultiComparisonStart:
                            newTestName = i switch
                            {
                                1 => "qp_main",
                                2 => "0,1qp_main",
                                3 => "Qrise-10%",
                                4 => "Qfall+10%",
                                5 => "0,1qp_aux",
                                _ => "qi_aux",
                            };
                            break;
                    }
                }
                // The comparison is exact and case-sensitive. The loop ends because candidates
                // past the named range contain i, and the profile holds only finitely many tests.
                bool uniqueName = true;
                foreach (PTest pTest in LoadedProfile.Tests)
                    if (pTest.Name.Equals(newTestName))
                        uniqueName = false;
                if (uniqueName)
                    break;
                i++;
            }

            // The row position picks the defaults independently of the name chosen above. Example:
            // a SingleComparison profile with four rows gets index 4: FlowId Qrise, coefficients
            // 0.825 to 0.91, limits -5 and 5. Index 0 and any index past the listed cases take the
            // default branch, the first flow of that type.
            int index = listViewEx.Items.Count;
            PTest newTest = new PTest(newTestName, index, LoadedProfile);
            switch (LoadedProfile.ProfileType)
            {
                case ProfileType.Default: 
                    switch (index)
                    {
                        case 1: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Q3; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                        case 2: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Q2; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 3: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Q1; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        default: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Q4; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                    }
                    break;
                case ProfileType.UacComparison:
                    switch (index)
                    {
                        case 1: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Qn; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                        case 2: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Qt; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 3: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Qmin; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        default: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Qmax; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                    }
                    break;
                case ProfileType.UacMultiComparison:
                    switch (index)
                    {
                        case 1: newTest.ErrLimLo = -3; newTest.ErrLimHi = 3; newTest.FlowId = FlowId.Qn; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                        case 2: newTest.ErrLimLo = -3; newTest.ErrLimHi = 3; newTest.FlowId = FlowId.Qt; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 3: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Qmin; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        default: newTest.ErrLimLo = -3; newTest.ErrLimHi = 3; newTest.FlowId = FlowId.Qmax; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                    }
                    break;
                // PermMaxError and UncMultiComparisonStart set no error limits here, so those keep
                // whatever the PTest constructor gives them.
                case ProfileType.PermMaxError:
                    switch (index)
                    {
                        case 1: newTest.FlowId = FlowId.q01p; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 2: newTest.FlowId = FlowId.qi; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        default: newTest.FlowId = FlowId.qp; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                    }
                    break;
                case ProfileType.SingleComparison:
                case ProfileType.SeriesMaxError:
                    switch (index)
                    {
                        case 1: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Q3_main; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                        case 2: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Q2_main; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 3: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Q1_main; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 4: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Qrise; newTest.CoefQfrom = 0.825; newTest.CoefQto = 0.91; break;
                        case 5: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Qfall; newTest.CoefQfrom = 1.1; newTest.CoefQto = 1.21; break;
                        case 6: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Q2_aux; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 7: newTest.ErrLimLo = -10; newTest.ErrLimHi = 10; newTest.FlowId = FlowId.Q1_aux; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        default: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Q4_main; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                    }
                    break;
                case ProfileType.MultiComparison:
                case ProfileType.AvgQcr:
                    switch (index)
                    {
                        case 1: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Qn_main; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                        case 2: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Qt_main; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 3: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Qmin_main; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 4: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Qrise; newTest.CoefQfrom = 0.825; newTest.CoefQto = 0.91; break;
                        case 5: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Qfall; newTest.CoefQfrom = 1.1; newTest.CoefQto = 1.21; break;
                        case 6: newTest.ErrLimLo = -5; newTest.ErrLimHi = 5; newTest.FlowId = FlowId.Qt_aux; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 7: newTest.ErrLimLo = -10; newTest.ErrLimHi = 10; newTest.FlowId = FlowId.Qmin_aux; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        default: newTest.ErrLimLo = -2; newTest.ErrLimHi = 2; newTest.FlowId = FlowId.Qmax_main; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                    }
                    break;
                case ProfileType.UncMultiComparisonStart:
                    switch (index)
                    {
                        case 1: newTest.FlowId = FlowId.q01p_main; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 2: newTest.FlowId = FlowId.Qrise; newTest.CoefQfrom = 0.825; newTest.CoefQto = 0.91; break;
                        case 3: newTest.FlowId = FlowId.Qfall; newTest.CoefQfrom = 1.1; newTest.CoefQto = 1.21; break;
                        case 4: newTest.FlowId = FlowId.q01p_aux; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        case 5: newTest.FlowId = FlowId.qi_aux; newTest.CoefQfrom = 1.0; newTest.CoefQto = 1.1; break;
                        default: newTest.FlowId = FlowId.qp_main; newTest.CoefQfrom = 0.9; newTest.CoefQto = 1.0; break;
                    }
                    break;
            }

            // At the Qrise position (index 4, or 2 for UncMultiComparisonStart) the method is
            // preset to the name of StateMachine.QriseDetection when that exists; the Qfall
            // position below works the same way with index 5 or 3.
            if (((LoadedProfile.ProfileType == ProfileType.SingleComparison ||
                  LoadedProfile.ProfileType == ProfileType.MultiComparison ||
                  LoadedProfile.ProfileType == ProfileType.SeriesMaxError ||
                  LoadedProfile.ProfileType == ProfileType.AvgQcr) && index == 4) ||
                (LoadedProfile.ProfileType == ProfileType.UncMultiComparisonStart && index == 2))
            {
                if (StateMachine.QriseDetection != null)
                    newTest.Method = StateMachine.QriseDetection.Name;
            }
            if (((LoadedProfile.ProfileType == ProfileType.SingleComparison ||
                  LoadedProfile.ProfileType == ProfileType.MultiComparison ||
                  LoadedProfile.ProfileType == ProfileType.SeriesMaxError ||
                  LoadedProfile.ProfileType == ProfileType.AvgQcr) && index == 5) ||
                (LoadedProfile.ProfileType == ProfileType.UncMultiComparisonStart && index == 3))
            {
                if (StateMachine.QfallDetection != null)
                    newTest.Method = StateMachine.QfallDetection.Name;
            }

            // The test is added to the model and appended as a new row to all three lists instead
            // of rebuilding them, so uncommitted cell edits on existing rows stay in place; the
            // new last row of the current list is then selected and scrolled into view.
            LoadedProfile.Tests.Add(newTest);
            AddToMetrologyTab(newTest);
            AddToErrorFlagsTab(newTest);
            AddToErrorFlags2Tab(newTest);
            if (listViewEx != null)
            {
                listViewEx.Focus();
                listViewEx.SelectedItems.Clear();
                listViewEx.Items[listViewEx.Items.Count - 1].Selected = true;
                listViewEx.Items[listViewEx.Items.Count - 1].EnsureVisible();
            }
        }

        /// <summary>
        /// Removes the selected test. The current tab is committed first, because the removal
        /// rebuilds every list from the model and would otherwise drop pending cell text.
        /// </summary>
        private void removeButton_Click(object sender, EventArgs e)
        {
            ListViewEx listViewEx;
            switch (selectedTab)
            {
                case TestProfileTabs.Metrology:
                    UpdateFromMetrologyTab();
                    listViewEx = metrologyListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags:
                    UpdateFromErrorFlagsTab();
                    listViewEx = errorFlagsListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags2:
                    UpdateFromErrorFlags2Tab();
                    listViewEx = errorFlags2ListViewEx;
                    break;
                default:
                    return;
            }

            if (listViewEx.SelectedItems.Count != 1)
                return;
            // The selected row index is used directly as the Tests index, which holds because rows
            // are built in Tests order.
            int ix = listViewEx.SelectedIndices[0];
            PTest pTest = LoadedProfile.Tests[ix];
            LoadedProfile.Tests.Remove(pTest);
            // Tests after the removed one move up a place, so their ItemNr drops by one. Example:
            // ItemNr 0, 1, 2, 3 with index 1 removed leaves 0, 1, 2.
            for (int i = ix; i < LoadedProfile.Tests.Count; i++)
                LoadedProfile.Tests[i].ItemNr--;

            RefreshMetrologyAndErrorFlagsTabs();

            // The row that moved into the removed position becomes selected; when the last row was
            // removed nothing is selected and Remove, Up and Down are disabled.
            if (ix < listViewEx.Items.Count)
            {
                listViewEx.Focus();
                listViewEx.Items[ix].Selected = true;
                listViewEx.Items[ix].EnsureVisible();
            }
            else
                UpdateButtonStates(SelectedItemPos.None);
        }

        /// <summary>
        /// Moves the selected test up one place after committing the current tab. Example with
        /// index 2: Tests[1] gets ItemNr 2, Tests[2] gets ItemNr 1, and the latter is taken out at
        /// 2 and inserted at 1.
        /// </summary>
        private void upButton_Click(object sender, EventArgs e)
        {
            ListViewEx listViewEx;
            switch (selectedTab)
            {
                case TestProfileTabs.Metrology:
                    UpdateFromMetrologyTab();
                    listViewEx = metrologyListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags:
                    UpdateFromErrorFlagsTab();
                    listViewEx = errorFlagsListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags2:
                    UpdateFromErrorFlags2Tab();
                    listViewEx = errorFlags2ListViewEx;
                    break;
                default:
                    return;
            }

            if (listViewEx.SelectedItems.Count != 1)
                return;
            int ix = listViewEx.SelectedIndices[0];
            // Row 0 has nothing above it, so the move is ignored.
            if (ix <= 0 || ix >= listViewEx.Items.Count)
                return;

            PTest up = LoadedProfile.Tests[ix - 1];
            PTest down = LoadedProfile.Tests[ix];
            up.ItemNr++;
            down.ItemNr--;
            LoadedProfile.Tests.RemoveAt(ix);
            LoadedProfile.Tests.Insert(ix - 1, down);
            // SelectedTestIx follows the moved test so the rebuilt lists reselect it; it never
            // drops below 0 here.
            if (SelectedTestIx >= 1)
                SelectedTestIx--;

            RefreshMetrologyAndErrorFlagsTabs();

            listViewEx.Focus();
            listViewEx.Items[ix - 1].Selected = true;
            listViewEx.Items[ix - 1].EnsureVisible();
        }

        /// <summary>
        /// Mirror of upButton_Click: the selected test swaps places and ItemNr with the one below
        /// it, after committing the current tab.
        /// </summary>
        private void downButton_Click(object sender, EventArgs e)
        {
            ListViewEx listViewEx;
            switch (selectedTab)
            {
                case TestProfileTabs.Metrology:
                    UpdateFromMetrologyTab();
                    listViewEx = metrologyListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags:
                    UpdateFromErrorFlagsTab();
                    listViewEx = errorFlagsListViewEx;
                    break;
                case TestProfileTabs.ErrorFlags2:
                    UpdateFromErrorFlags2Tab();
                    listViewEx = errorFlags2ListViewEx;
                    break;
                default:
                    return;
            }

            if (listViewEx.SelectedItems.Count != 1)
                return;
            int ix = listViewEx.SelectedIndices[0];
            // The last row has nothing below it, so the move is ignored.
            if (ix < 0 || ix >= listViewEx.Items.Count - 1)
                return;

            PTest up = LoadedProfile.Tests[ix];
            PTest down = LoadedProfile.Tests[ix + 1];
            up.ItemNr++;
            down.ItemNr--;
            LoadedProfile.Tests.RemoveAt(ix + 1);
            LoadedProfile.Tests.Insert(ix, down);
            // SelectedTestIx follows the moved test downward unless it already points at the last
            // row.
            if (SelectedTestIx >= 0 && SelectedTestIx < listViewEx.Items.Count - 1)
                SelectedTestIx++;

            RefreshMetrologyAndErrorFlagsTabs();

            listViewEx.Focus();
            listViewEx.Items[ix + 1].Selected = true;
            listViewEx.Items[ix + 1].EnsureVisible();
        }

        /// <summary>
        /// All three lists share one selection handler.
        /// </summary>
        private void metrologyListViewEx_SelectedIndexChanged(object sender, EventArgs e)
        => SelectedIndexChanged(sender, e);

        private void errorFlagsListViewEx_SelectedIndexChanged(object sender, EventArgs e)
        => SelectedIndexChanged(sender, e);

        private void errorFlags2ListViewEx_SelectedIndexChanged(object sender, EventArgs e)
        => SelectedIndexChanged(sender, e);

        /// <summary>
        /// Records the selected row in SelectedTestIx and turns its position into button states. No
        /// selection, or more than one selected row, resets SelectedTestIx to -1 and disables
        /// Remove, Up and Down. Example: three rows with row 2 selected gives Last, which enables
        /// Remove and Up and disables Down.
        /// </summary>
        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            ListViewEx listViewEx = sender as ListViewEx;
            if (listViewEx == null || listViewEx.SelectedItems.Count != 1)
            {
                UpdateButtonStates(SelectedItemPos.None);
                SelectedTestIx = -1;
                return;
            }
            else
                SelectedTestIx = listViewEx.SelectedIndices[0];

            // A single-row list is tested first, so its only row counts as FirstAndLast rather
            // than First.
            if (listViewEx.Items.Count == 1)
                UpdateButtonStates(SelectedItemPos.FirstAndLast);
            else if (SelectedTestIx == 0)
                UpdateButtonStates(SelectedItemPos.First);
            else if (SelectedTestIx == listViewEx.Items.Count - 1)
                UpdateButtonStates(SelectedItemPos.Last);
            else
                UpdateButtonStates(SelectedItemPos.Middle);
        }

        /// <summary>
        /// Enables or disables Remove, Up and Down for the position of the selected row; Add is set
        /// by tabControl_SelectedIndexChanged instead.
        /// </summary>
        public void UpdateButtonStates(SharedButtons.SelectedItemPos selectedItemPos)
        {
            switch (selectedItemPos)
            {
                case SelectedItemPos.None:
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Remove | 
                                                 SharedButtons.Buttons.Up | 
                                                 SharedButtons.Buttons.Down);
                    break;
                case SelectedItemPos.First:
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove | SharedButtons.Buttons.Down);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up);
                    break;
                case SelectedItemPos.Last:
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove | SharedButtons.Buttons.Up);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Down);
                    break;
                case SelectedItemPos.FirstAndLast:
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                    break;
                default: // Middle
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove |
                                                SharedButtons.Buttons.Up |
                                                SharedButtons.Buttons.Down);
                    break;
            }
        }

        /// <summary>
        /// Casts the stored flag to ErrorFlagsMode and returns its description, the same text the
        /// flag combos list.
        /// </summary>
        private string SByte2String(sbyte e)
        {
            return ((ErrorFlagsMode)e).ToDescription();
        }

        /// <summary>
        /// Searches the mode descriptions for an exact match; on success returns true with that
        /// mode's value, otherwise false with 0.
        /// </summary>
        private bool IsValidEFlagsMode(string str, out sbyte eflags)
        {
            for (ErrorFlagsMode mode = ErrorFlagsMode.Off; mode < ErrorFlagsMode.Count; mode++)
            {
                if (mode.ToDescription() == str)
                {
                    eflags = (sbyte)mode;
                    return true;
                }
            }
            eflags = 0;
            return false;
        }

        /// <summary>
        /// Same search as IsValidEFlagsMode but returns 0 for unmatched text, so an unknown cell is
        /// stored as 0.
        /// </summary>
        private sbyte String2SByte(string str)
        {
            for (ErrorFlagsMode mode = ErrorFlagsMode.Off; mode < ErrorFlagsMode.Count; mode++)
                if (mode.ToDescription() == str)
                    return (sbyte)mode;
            return 0;
        }
    }
}
