/*
 * Shows the not-approved procedures stored in the database in a list view and lets the user
 * filter, add, copy, import, edit, reorder, remove, export and compare them. Initialize opens one
 * NHibernate session and calls ReloadAndRedrawAll, which loads the procedures, copies water-meter
 * values (DN, Qn, class, producer) onto each one and, on the first load only, fills the filter
 * combo boxes. RedrawAll filters AllProcedures into Procedures and rebuilds the rows, so row index
 * i always matches Procedures[i]. Add, copy, import, edit and create-from-profile open a
 * ProcedureDlg and commit right away, while reordering changes memory only until OkBtnClicked or
 * RemoveSelected renumber and save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Common;
using Common.Forms;
using Config.Entities;
using NHibernate;
using NHibernate.Criterion;
using MELSAVIA.Rig;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Procedures.TestWizard;
using CurrentUser = Users.CurrentUser;
using FeedingPath = Config.Entities.FeedingPath;
using BenchPath = Config.Entities.BenchPath;
using OutputPath = Config.Entities.OutputPath;


namespace MELSAVIA.UI.Procedures
{
    public partial class ProceduresCtrl : UserControl
    {
        #region Public members

        /// <summary>
        /// Every loaded not-approved procedure plus the ones added since, in list order.
        /// OkBtnClicked and RemoveSelected write ItemNr from this order, so its order is what the
        /// database ends up with. Each reload replaces it, and a failed load sets it to an empty
        /// list.
        /// </summary>
        public IList<Procedure> AllProcedures = null;
        /// <summary>
        /// Rebuilt by every RedrawAll and extended by DoAddOne; its order is the row order of
        /// listViewEx, which is why the remove and move methods index it with the list view's
        /// selected index.
        /// </summary>
        public IList<Procedure> Procedures = null;              // filtered all procedures
        /// <summary>
        /// Filled by DoRemoveSelected only with procedures already saved (Id not 0), and deleted
        /// then cleared inside the transaction of OkBtnClicked or RemoveSelected.
        /// </summary>
        public IList<Procedure> ToBeRemovedProcedures = null;

        /// <summary>
        /// False until Unlock is called; no method in this class sets it back to false.
        /// </summary>
        public bool Unlocked
        {
            get { return this.unlocked; }
        }

        #endregion


        #region Private members

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ProceduresCtrl));

        /// <summary>
        /// Indexes of the list view columns in the order Initialize adds them, also used as indexes
        /// into SubItems and into the saved ProceduresColumnWidths array.
        /// </summary>
        private enum Column
        {
            ItemNr = 0,
            Name,
            More,

            Count
        }

        /// <summary>
        /// What the third column shows; listViewEx_ColumnClick steps through Description to Profile
        /// and wraps at Count back to Description.
        /// </summary>
        private enum MoreContent
        {
            Description = 0,
            Tests,
            DEAndSequences,
            Writers,
            Printers,
            Profile,

            Count
        }

        // Other use-full fields:
        private bool unlocked;
        /// <summary>
        /// Besides null and a stored AltProcName, it can hold the no_profile or any_profile
        /// resource strings, which RedrawAll treats as "procedures without a profile" and
        /// "procedures with any profile".
        /// </summary>
        private string selectedProfile;                                   // Selected profile (null for 'Any')
        /// <summary>
        /// Compared for exact equality with procedure.DN; UpdateSelectedDN parses only whole
        /// numbers, so "Any" or text that doesn't parse gives 0.
        /// </summary>
        private float selectedDN;                                       // Selected nominal diameter (0 -> no filtering by DN)
        /// <summary>
        /// Set by UpdateSelectedQn through Utils.TryParseUFloat; 0 turns the Qn filter off, and
        /// non-zero values must equal procedure.Qn exactly.
        /// </summary>
        private float selectedQ3;                                       // Selected nominal flow rate Qn (or Q3)
        /// <summary>
        /// Null means "Any"; any other text must equal procedure.MClass exactly, letter case
        /// included.
        /// </summary>
        private string selectedMClass;                                    // Selected metrological class
        /// <summary>
        /// Null means "Any"; otherwise compared with procedure.Producer by exact string equality.
        /// </summary>
        private string selectedProducer;
        /// <summary>
        /// Set by Initialize; it owns every ProcedureDlg opened here and receives Unlock,
        /// UpdateButtonStates and SelectedIndexChanged calls. Until Initialize runs with a non-null
        /// parent it stays null and the list notifies nobody.
        /// </summary>
        ProceduresDlg parent;
        Control parentControl;
        Control[] editors;                                              // NOT USED FOR NOW

        /// <summary>
        /// The single session opened by Initialize and kept for the control's life. All queries and
        /// transactions go through it, so the entities in AllProcedures stay attached to it and
        /// SaveOrUpdate and Delete act on those same objects.
        /// </summary>
        ISession session;
        /// <summary>
        /// The first IWaterMeter among the components ordered by ItemNr, found only on the first
        /// ReloadProcedures. While it is null, procedures get no DN, Qn, class or producer and the
        /// filter combos keep only their fixed entries.
        /// </summary>
        Rig.GenericDevices.IWaterMeter waterMeterCmpnt;                 // To make possible to get the WM's procedop params provider...
        /// <summary>
        /// The first IErrorFlags component, found with waterMeterCmpnt; CreateFromProfile needs it
        /// to set per-test error parameters and skips that step when it is null.
        /// </summary>
        Rig.GenericDevices.IErrorFlags errorFlagsCmpnt;                 // To make possible to get the EF's testop params provider...
        /// <summary>
        /// Current mode of the third column; DrawOne and RedrawMoreColumn read it for every row.
        /// </summary>
        MoreContent moreContent;

        #endregion


        #region 'Structors

        /// <summary>
        /// Builds the designer controls and puts "Any" first in every filter combo and shows it, so
        /// the control starts with no filtering. Nothing touches the database until Initialize.
        /// </summary>
        public ProceduresCtrl()
        {
            InitializeComponent();
            this.session = null;                                        // Set by Initialize()
            this.waterMeterCmpnt = null;                                // Set By ReloadAndRedrawAll()
            this.errorFlagsCmpnt = null;                                // Set By ReloadAndRedrawAll()
            this.ToBeRemovedProcedures = new List<Procedure>();         // Procedures which must be removed when OK is clicked

            this.selectedProfile = null;                                      // Represents 'Any'
            // Three fixed profile entries come first: Any, no profile and any profile;
            // ReloadProcedures appends the stored profile names after them on the first load.
            this.profileComboBox.Items.Add(Resources.Strings.any);
            this.profileComboBox.Items.Add(Resources.Strings.no_profile);
            this.profileComboBox.Items.Add(Resources.Strings.any_profile);
            // Setting Text can raise the combo's TextChanged or SelectedIndexChanged handlers,
            // which call RedrawAll. That is harmless here: AllProcedures is still null, so the
            // list stays empty, and parent is null, so nobody is notified.
            this.profileComboBox.Text = this.profileComboBox.Items[0].ToString();

            this.selectedDN = 0;                                        // Represents 'Any'
            this.dnComboBox.Items.Add(Resources.Strings.any);
            this.dnComboBox.Text = this.dnComboBox.Items[0].ToString();

            this.selectedQ3 = 0;                                        // Represents 'Any'
            this.q3ComboBox.Items.Add(Resources.Strings.any);
            this.q3ComboBox.Text = this.q3ComboBox.Items[0].ToString();

            this.selectedMClass = null;                                     // Represents 'Any'
            this.mclassComboBox.Items.Add(Resources.Strings.any);
            this.mclassComboBox.Text = this.mclassComboBox.Items[0].ToString();

            this.selectedProducer = null;                                   // Represents 'Any'
            this.producerComboBox.Items.Add(Resources.Strings.any);
            this.producerComboBox.Text = this.producerComboBox.Items[0].ToString();

            // Matches the Description header that Initialize gives the third column.
            this.moreContent = MoreContent.Description;
        }

        #endregion


        #region Event handlers for the events sent by parent (ProceduresDlg)

        /// <summary>
        /// Must run once before any other public method, because it sets the session, the parent
        /// and the columns. With a null parent it returns at once and leaves the control without a
        /// session.
        /// </summary>
        public void Initialize(
            ProceduresDlg parent,
            Control parentControl)
        {
            if (parent == null)
                return;

            // Opens the session that every later query and transaction in this control uses.
            this.session = DB.CreateSession(DBKind.OpenMELSAVIA);
            this.parent = parent;
            this.parentControl = parentControl;

            LocalSettings localSettings = Program.LocalSettings;

            // A saved width is used only when the saved column count covers this column; otherwise
            // the default is scaled by the parent's DPI against Constants.Dpi100pct. For example,
            // at 1.5 times the base DPI the 30-pixel default becomes 45.
            listViewEx.Columns.Add(Resources.Strings.Nr, (localSettings.ProceduresColumnCount > 0) ? localSettings.ProceduresColumnWidths[(int)Column.ItemNr] : (30 * parent.Dpi / Constants.Dpi100pct));    // base DPI = 96
            listViewEx.Columns.Add(Resources.Strings.Name, (localSettings.ProceduresColumnCount > 1) ? localSettings.ProceduresColumnWidths[(int)Column.Name] : (100 * parent.Dpi / Constants.Dpi100pct));
            // The third header starts as the description header, to match moreContent being
            // Description.
            listViewEx.Columns.Add(Resources.Strings.DescriptionColHdr, (localSettings.ProceduresColumnCount > 2) ? localSettings.ProceduresColumnWidths[(int)Column.More] : (500 * parent.Dpi / Constants.Dpi100pct));

            // Editors
            this.editors = new Control[3];
            this.editors[0] = new TextBox();
            this.editors[1] = new TextBox();
            this.editors[2] = null;

            for (int i = 0; i < this.editors.Length; i++)
            {
                if (this.editors[i] != null)
                {
                    this.editors[i].Visible = false;
                    parent.Controls.Add(this.editors[i]);
                }
            }

            // First load: this sets AllProcedures, finds the components and fills the filter combo
            // boxes.
            this.ReloadAndRedrawAll();
        }


        /// <summary>
        /// Called from the parent. Besides setting the flag it focuses the control and reselects
        /// the single selected row so the highlight stays visible.
        /// </summary>
        public void Unlock()
        {
            this.unlocked = true;
            // Only a single selection is restored; with several rows selected or none, only the
            // flag changes.
            if (this.listViewEx.SelectedItems.Count == 1)
            {
                int i = this.listViewEx.SelectedIndices[0];
                this.Focus();       // Select the List, otherwise doesn't show in blue text the selected element.
                this.listViewEx.Items[i].Selected = true;       // Ensure the selection isn't lost in case of Revert.
                this.listViewEx.Items[i].EnsureVisible();
            }
        }

        #endregion     // Event handlers for the events sent by parent (ProceduresDlg)


        #region Private auxiliary methods

        /// <summary>
        /// Loads procedures and returns true on success. On any exception it logs, sets
        /// AllProcedures to an empty list and returns false, and ReloadAndRedrawAll then skips the
        /// redraw.
        /// </summary>
        private bool ReloadProcedures()
        {
            // "First" means AllProcedures was never set. A failed load leaves an empty list, so
            // after it no later call searches the components or fills the combos again.
            bool first = (this.AllProcedures == null);
            try
            {
                // Components are loaded in ItemNr order so that the first matching component is
                // the one kept.
                if (first)                                      // Only the first time, we create the IWaterMeter component and save its reference
                {
                    // Get the reference to the water meter component, to get its ProcOp params later
                    foreach (IComponent component in MelsaviaComponents.LoadComponentsFromDB(session.QueryOver<Component>()
                                                                                       .OrderBy(x => x.ItemNr)
                                                                                       .Asc.List()))
                    {
                        // The null checks keep only the first match of each kind, even when the
                        // database holds several.
                        if (this.waterMeterCmpnt == null && component is Rig.GenericDevices.IWaterMeter)
                            this.waterMeterCmpnt = component as Rig.GenericDevices.IWaterMeter;
                        if (this.errorFlagsCmpnt == null && component is Rig.GenericDevices.IErrorFlags)
                            this.errorFlagsCmpnt = component as Rig.GenericDevices.IErrorFlags;
                    }
                }
                // Only NotApproved procedures are loaded, so procedures that editButton_Click has
                // disabled drop out on the next reload. Ordering by ItemNr makes the list order
                // the stored order.
                this.AllProcedures = session.QueryOver<Procedure>()
                                            .Where(x => x.ProcedureState == ProcedureState.NotApproved)
                                            .OrderBy(x => x.ItemNr).Asc.List();

                // Without a water-meter component this copying and the filling of the combos are
                // skipped.
                if (this.waterMeterCmpnt != null)
                {
                    foreach (Procedure dbEntity in this.AllProcedures)
                    {
                        // Procedures whose provider is not a water-meter ProcParams get none of
                        // these values from here.
                        Rig.WaterMeters.WaterMeter.ProcParams procOpParamsProvider = waterMeterCmpnt.Cfg.GetUIProcParamsProvider(dbEntity) as Rig.WaterMeters.WaterMeter.ProcParams;
                        if (procOpParamsProvider != null)
                        {
                            // The values are copied onto the procedure so RedrawAll can filter on
                            // them without asking the component again.
                            dbEntity.DN = procOpParamsProvider.DN;
                            dbEntity.Qn = procOpParamsProvider.Qn;
                            dbEntity.MClass = procOpParamsProvider.MetrologicalClass;
                            dbEntity.Producer = procOpParamsProvider.Producer;
                            // The combos are filled only on the first load, so values that later
                            // additions or edits bring in do not appear in them.
                            if (first)
                            {
                                // Contains compares strings by value, so each profile name, DN,
                                // Qn, class and producer is listed once. Empty profile names are
                                // left out because "no profile" already covers them.
                                if (!String.IsNullOrEmpty(dbEntity.AltProcName) && !this.profileComboBox.Items.Contains(dbEntity.AltProcName))
                                    this.profileComboBox.Items.Add(dbEntity.AltProcName);
                                // DN and Qn are listed as ToString text; UpdateSelectedDN and
                                // UpdateSelectedQn parse that text back to compare as numbers.
                                if (!this.dnComboBox.Items.Contains(procOpParamsProvider.DN.ToString()))
                                    this.dnComboBox.Items.Add(procOpParamsProvider.DN.ToString());
                                if (!this.q3ComboBox.Items.Contains(procOpParamsProvider.Qn.ToString()))
                                    this.q3ComboBox.Items.Add(procOpParamsProvider.Qn.ToString());
                                if (!this.mclassComboBox.Items.Contains(procOpParamsProvider.MetrologicalClass))
                                    this.mclassComboBox.Items.Add(procOpParamsProvider.MetrologicalClass);
                                if (!this.producerComboBox.Items.Contains(procOpParamsProvider.Producer))
                                    this.producerComboBox.Items.Add(procOpParamsProvider.Producer);
                            }
                        }

                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Loading Procedures from DB failed: {0}", ex.Message);
                this.AllProcedures = new List<Procedure>();
                return false;
            }
        }


        /// <summary>
        /// Redraws only after a successful load, so a failed load leaves the rows that were already
        /// shown.
        /// </summary>
        private void ReloadAndRedrawAll()
        {
            if (ReloadProcedures())
                this.RedrawAll();
        }


        /// <summary>
        /// Rebuilds Procedures from AllProcedures and then redraws every row. A procedure is kept
        /// only if all five filters pass, and each filter passes when it is off (null or 0) or its
        /// value matches. For example, with profile set to "no profile" and DN 20, a procedure with
        /// an empty AltProcName and DN 20 is shown, while one with profile "X" is not.
        /// </summary>
        private void RedrawAll()
        {
            // Filter
            this.Procedures = new List<Procedure>();
            if (AllProcedures != null)
            {
                foreach (Procedure procedure in this.AllProcedures)
                {
                    // Four ways to pass the profile filter: Any; "no profile" with an empty name;
                    // "any profile" with a non-empty name; or an exact name match.
                    if ((this.selectedProfile == null) ||
                        (this.selectedProfile == MELSAVIA.Resources.Strings.no_profile && string.IsNullOrEmpty(procedure.AltProcName)) ||
                        (this.selectedProfile == MELSAVIA.Resources.Strings.any_profile && !string.IsNullOrEmpty(procedure.AltProcName))
                         || this.selectedProfile == procedure.AltProcName)
                    {
                        // DN and Qn are compared as floats for exact equality, so 0 can only mean
                        // "no filter".
                        if (this.selectedDN == 0 || this.selectedDN == procedure.DN)
                        {
                            if (this.selectedQ3 == 0 || this.selectedQ3 == procedure.Qn)
                            {
                                if (this.selectedMClass == null || this.selectedMClass == procedure.MClass)
                                {
                                    if (this.selectedProducer == null || this.selectedProducer == procedure.Producer)
                                        Procedures.Add(procedure);
                                }
                            }
                        }
                    }
                }
            }
            // Draw
            this.listViewEx.Items.Clear();
            // Rows are added in Procedures order, which keeps row i matching Procedures[i] for the
            // index-based methods.
            foreach (Procedure one in this.Procedures)
                this.DrawOne(one);
        }


        /// <summary>
        /// The first column shows ItemNr + 1, so ItemNr 0 is shown as "1". Tag keeps the Procedure
        /// itself, and every handler reads the entity back from the selected row's Tag.
        /// </summary>
        private void DrawOne(Procedure procedure)
        {
            ListViewItem lvi = new ListViewItem((procedure.ItemNr + 1).ToString());     // To start from 1
            lvi.Tag = procedure;
            lvi.SubItems.Add(procedure.Name);
            lvi.SubItems.Add(this.GetMoreContent(procedure, this.moreContent));
            listViewEx.Items.Add(lvi);
        }

        #endregion


        #region OK, Cancel, Add one, Remove one, Move up one, Down one...

        /// <summary>
        /// Deletes the queued removals and then saves every procedure in AllProcedures with ItemNr
        /// set to its list position, all in one transaction. On failure it rolls back and warns.
        /// Column widths are saved and the main window's combo box is reloaded whether the save
        /// worked or not.
        /// </summary>
        public void OkBtnClicked()
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                try
                {
                    // 1) First, perform delete operations (including cascade) 
                    foreach (Procedure procedure in this.ToBeRemovedProcedures)
                        session.Delete(procedure);
                    // The queue is emptied before the commit, so after a rollback these deletions
                    // are no longer pending.
                    this.ToBeRemovedProcedures.Clear();

                    // 2) Save or update the procedures, including the list order !!!!
                    int position = 0;
                    foreach (Procedure procedure in this.AllProcedures)
                    {
                        // Numbers are rewritten in list order: procedures with ItemNr 0, 2 and 5
                        // are saved as 0, 1 and 2, including any that a filter hides.
                        procedure.ItemNr = position++;
                        session.SaveOrUpdate(procedure);
                    }
                    // Commit comes first and Flush second; a failure in either goes to the
                    // rollback branch.
                    transaction.Commit();
                    session.Flush();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    log.ErrorFormat("Cannot save changes to DB: {0}", ex.Message);
                    MessageBox.Show(Resources.Strings.Cannot_save_changes, Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            SaveUISettings();
            // Make available in Procedure combo box of the Main Window the new procedures (approved).
            Program.MainWnd.ReloadProcedureComboBoxItems();
        }


        /// <summary>
        /// Does nothing; add, edit, copy, import and remove have already committed their changes by
        /// this point.
        /// </summary>
        public void CancelBtnClicked()
        {
        }


        /// <summary>
        /// Builds a new NotApproved procedure with revision 1 and a free default name, and lets the
        /// user edit it in an unlocked ProcedureDlg. Only after OK is it added to the lists and
        /// saved; on Cancel nothing is kept. Save errors are logged but not shown to the user.
        /// </summary>
        public void AddOne()
        {
            // New name: of the form 'New procedure nnn' 
            string name;
            // Tries suffixes 1, 2, 3 and so on until no shown procedure has the same name in any
            // letter case. If suffixes 1 and 2 are taken, the name gets 3. Only the shown
            // Procedures are checked.
            int n = 1;
            while (true)
            {
                name = Resources.Strings.New_procedure_name + n++.ToString();
                bool isOk = true;
                foreach (Procedure p in this.Procedures)
                {
                    if (p.Name.ToLower().Equals(name.ToLower()))
                    {
                        isOk = false;
                    }
                }
                if (isOk)
                    break;
            }

            // New procedure config enty
            Procedure procedure = new Procedure(name, this.Procedures.Count);
            // Replaces the position given to the constructor with the end of the full list: with 4
            // procedures loaded it gets ItemNr 4 and is shown as 5.
            procedure.ItemNr = this.AllProcedures.Count;
            procedure.ProcedureState = ProcedureState.NotApproved;
            procedure.Revision = 1;
            procedure.PredecessorId = 0;
            procedure.ObtainedByCopy = false;
            procedure.CreationUser = CurrentUser.UserName();
            procedure.CreationTime = DateTime.Now;

            // Let the user edit it...         (eventually 'OK' or 'Cancel' for add operation then 'Cancel' for edit operation...)
            // Don't in the list, nor in the DB...
            if (new ProcedureDlg(procedure, GetUsedNames(false), ProcedureDlg.Mode.Unlocked, this.parent).ShowDialog() == DialogResult.OK)
            {
                // The parent is told before saving so it can pass the unlock back down to its
                // controls.
                this.parent.Unlock();       // We send it upwards, to be sent downwards to save the shared settings...

                using (ITransaction transaction = session.BeginTransaction())
                {
                    try
                    {
                        procedure.LastChgUser = CurrentUser.UserName();
                        procedure.LastChgTime = DateTime.Now;

                        // ... right now, since this is the ProceduresCtrl class.
                        this.DoAddOne(procedure);
                        // DoAddOne runs first, so the row is already in both lists when the save
                        // is attempted.
                        session.SaveOrUpdate(procedure);
                        transaction.Commit();
                        MessageBox.Show(String.Format(MELSAVIA.Resources.Strings.Procedure_0_added, procedure.Name), MELSAVIA.Resources.Strings.Confirmation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception e)
                    {
                        // The transaction is rolled back and the error logged; the user gets no
                        // message here.
                        transaction.Rollback();
                        log.ErrorFormat("Could not save procedure '{0}':", procedure.Name);
                        log.ErrorFormat("Exception: {0}", e.Message);
                        if (e.InnerException != null)
                            log.ErrorFormat("InnerException: {0}", e.InnerException.Message);
                    }
                }
            }
        }


        /// <summary>
        /// Appends to both lists and draws one row without checking the filters, so the new
        /// procedure shows even if it doesn't match them, until the next RedrawAll. It then selects
        /// and scrolls to that last row.
        /// </summary>
        public void DoAddOne(Procedure procedure)
        {
            this.Procedures.Add(procedure);
            this.AllProcedures.Add(procedure);
            this.DrawOne(procedure);

            this.Focus();       // Select the List, otherwise doesn't show in blue text the selected element.
            // The old selection is cleared first so that only the new row ends up selected.
            this.listViewEx.SelectedItems.Clear();       // Ensure the selection isn't lost in case of Revert.
            this.listViewEx.Items[this.listViewEx.Items.Count - 1].Selected = true;
            this.listViewEx.Items[this.listViewEx.Items.Count - 1].EnsureVisible();
        }


        /// <summary>
        /// After the user confirms, the selected procedure is removed from the lists and the
        /// deletion plus a full renumbering are committed at once, in the same steps as
        /// OkBtnClicked. The transaction runs even when nothing was removed; it then only rewrites
        /// ItemNr values.
        /// </summary>
        public void RemoveSelected()
        {
            if (MessageBox.Show(Resources.Strings.Do_you_want_to_delete_the_procedure,
                                    Resources.Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // DoRemoveSelected returns true only when no row is left at the removed index, so
                // the parent is told to show the state for no selection.
                if (this.DoRemoveSelected() && this.parent != null)
                {
                    this.parent.UpdateButtonStates(Shared.SharedButtons.SelectedItemPos.None);
                }

                using (ITransaction transaction = session.BeginTransaction())
                {
                    try
                    {
                        // 1) First, perform delete operations (including cascade) 
                        foreach (Procedure procedure in this.ToBeRemovedProcedures)
                            session.Delete(procedure);
                        this.ToBeRemovedProcedures.Clear();

                        // 2) Save the procedures, including the list order !!!!
                        int position = 0;
                        // As in OkBtnClicked, every loaded procedure is renumbered, including
                        // those hidden by a filter.
                        foreach (Procedure procedure in this.AllProcedures)
                        {
                            procedure.ItemNr = position++;
                            session.SaveOrUpdate(procedure);
                        }
                        transaction.Commit();
                        session.Flush();
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        log.ErrorFormat("Cannot save changes to DB: {0}", ex.Message);
                        MessageBox.Show(Resources.Strings.Cannot_save_changes, Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }


        /// <summary>
        /// Needs exactly one selected row. It queues the procedure for deletion if it was saved
        /// before, removes it from both lists, redraws, and selects the row that moved into its
        /// place. Returns true only when there is no such row: with 5 rows, removing index 4
        /// returns true, while removing index 1 selects the former index 2 and returns false.
        /// </summary>
        public bool DoRemoveSelected()
        {
            if (listViewEx.SelectedItems.Count != 1)
                return false;

            int selectedIndex = listViewEx.SelectedIndices[0];
            if (selectedIndex < 0)
                return false;

            Procedure procedure = listViewEx.SelectedItems[0].Tag as Procedure;
            // Id 0 marks a procedure that was never saved; it is only dropped from the lists.
            if (procedure.Id != 0)
                this.ToBeRemovedProcedures.Add(procedure);
            // AllProcedures is searched by reference, while Procedures is trimmed by row index,
            // which works because rows follow Procedures order.
            this.AllProcedures.Remove(procedure);
            this.Procedures.RemoveAt(selectedIndex);
            // Only the shown procedures after the removed one are shifted down by one. The saved
            // numbering is recomputed from list order anyway when the queue is committed.
            for (int i = selectedIndex; i < this.Procedures.Count; i++)
                this.Procedures[i].ItemNr--;

            this.RedrawAll();

            if (selectedIndex < this.listViewEx.Items.Count)
            {
                this.Focus();       // Select the List, otherwise doesn't show in blue text the selected element.
                this.listViewEx.Items[selectedIndex].Selected = true;       // Ensure the selection isn't lost in case of Revert.
                this.listViewEx.Items[selectedIndex].EnsureVisible();
                return false;
            }
            return true;
        }


        /// <summary>
        /// Swaps the selected procedure with the one above it, in memory only; the new order
        /// reaches the database on the next OkBtnClicked or RemoveSelected. The selection then
        /// follows the procedure to its new row.
        /// </summary>
        public void MoveUpSelected()
        {
            if (this.listViewEx.SelectedItems.Count != 1)
                return;

            // Allowed only when no filter hides anything, because the row index is then also the
            // index in AllProcedures, which is rearranged with the same index.
            if (this.Procedures.Count != this.AllProcedures.Count)
                return;

            // Move one up is allowed ?
            int position = this.listViewEx.SelectedIndices[0];
            // The first row cannot move up.
            if (position <= 0 || position >= this.Procedures.Count)
                return;

            // OK, do it !
            Procedure procedureUp = this.listViewEx.Items[position - 1].Tag as Procedure;
            Procedure procedureDn = this.listViewEx.Items[position].Tag as Procedure;

            // Update the DB key, since it holds the DB index (initialized by LoadConfigFromDB())
            int positionUp = procedureUp.ItemNr;
            procedureUp.ItemNr = positionUp + 1;
            procedureDn.ItemNr--;

            // Now update the List Items, which are arranged as per DB key order;
            this.Procedures.RemoveAt(position);
            this.Procedures.Insert(position - 1, procedureDn);
            this.AllProcedures.RemoveAt(position);
            this.AllProcedures.Insert(position - 1, procedureDn);

            // Finally redraw the whole list
            this.RedrawAll();
            this.listViewEx.Focus(); // Select the List, otherwise doesn't show in blue text the selected element.
            this.listViewEx.Items[position - 1].Selected = true;       // Ensure the selection isn't lost in case of Revert.
            this.listViewEx.Items[position - 1].EnsureVisible();
        }


        /// <summary>
        /// Swaps the selected procedure with the one below it, in memory only, under the same rules
        /// as MoveUpSelected: no active filter and exactly one selected row. The selection then
        /// follows the procedure to position + 1.
        /// </summary>
        public void MoveDownSelected()
        {
            if (this.listViewEx.SelectedItems.Count != 1)
                return;

            if (this.Procedures.Count != this.AllProcedures.Count)
                return;

            // Move one down is allowed ?
            int position = this.listViewEx.SelectedIndices[0];
            // The last row, at Count - 1, cannot move down.
            if (position < 0 || position >= (this.Procedures.Count - 1))
                return;

            // OK, do it !
            Procedure procedureUp = this.listViewEx.Items[position].Tag as Procedure;
            Procedure procedureDn = this.listViewEx.Items[position + 1].Tag as Procedure;

            // Update the DB key, since it holds the DB index (initialized by LoadConfigFromDB())
            int positionUp = procedureUp.ItemNr;
            procedureUp.ItemNr = positionUp + 1;
            procedureDn.ItemNr--;

            // Now update the List Items, which are arranged as per DB key order
            this.Procedures.RemoveAt(position + 1);
            this.Procedures.Insert(position, procedureDn);
            this.AllProcedures.RemoveAt(position + 1);
            this.AllProcedures.Insert(position, procedureDn);

            // Finally redraw the whole list
            this.RedrawAll();
            this.listViewEx.Focus(); // Select the List, otherwise doesn't show in blue text the selected element.
            this.listViewEx.Items[position + 1].Selected = true;       // Ensure the selection isn't lost.
            this.listViewEx.Items[position + 1].EnsureVisible();
        }


        #endregion


        #region Save ColumnWidth and other ListView UI settings

        /// <summary>
        /// Writes the column widths to the local settings only if the column count or any width
        /// differs from what is saved. Widths are stored by column index, the same index Initialize
        /// uses to read them back.
        /// </summary>
        private void SaveUISettings()
        {
            LocalSettings localSettings = Program.LocalSettings;
            bool changed = false;

            // Update 'ColumnWidth' if needed.
            if (this.listViewEx.Columns.Count != localSettings.ProceduresColumnCount)
                changed = true;
            else
                for (int col = 0; col < this.listViewEx.Columns.Count; col++)
                {
                    if (this.listViewEx.Columns[col].Width != localSettings.ProceduresColumnWidths[col])
                    {
                        changed = true;
                        break;
                    }
                }

            if (changed)
            {
                localSettings.ProceduresColumnWidths = new int[this.listViewEx.Columns.Count];
                for (int col = 0; col < this.listViewEx.Columns.Count; col++)
                    localSettings.ProceduresColumnWidths[col] = this.listViewEx.Columns[col].Width;

                localSettings.Save();
            }
        }

        #endregion


        #region Event handlers for the three buttons

        /// <summary>
        /// A double click on a row does the same as the Edit button.
        /// </summary>
        private void listViewEx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.editButton_Click(sender, e);
        }


        /// <summary>
        /// Editing makes a new revision: the selected procedure is cloned with Revision + 1 and
        /// edited in a Locked dialog. On OK the original is set to Disabled and both are saved in
        /// one transaction. The list is always reloaded afterwards, even after Cancel, so the
        /// disabled original drops out and the new revision appears.
        /// </summary>
        public void editButton_Click(object sender, EventArgs e)
        {
            // Current selection allowed check
            // 'Edit' is only possible if a single procedure is selected. MultiSelection does not allow it (by design);
            if (this.listViewEx.SelectedItems.Count != 1)
                return;

            // Get the item
            Procedure procedure = this.listViewEx.SelectedItems[0].Tag as Procedure;

            // Clone it to edit it
            Procedure cloned = procedure.Clone();
            cloned.Revision = procedure.Revision + 1;
            cloned.ObtainedByCopy = false;

            // Edit the cloned...
            IList<string> usedNames = GetUsedNames(false);
            // GetUsedNames(false) returns lower-case names, so the procedure's own name is removed
            // in lower case as well; keeping the current name is then not treated as a clash.
            usedNames.Remove(procedure.Name.ToLower());
            if (new ProcedureDlg(cloned, usedNames, ProcedureDlg.Mode.Locked, this.parent).ShowDialog() == DialogResult.OK)
            {
                this.parent.Unlock();       // We send it upwards, to be sent downwards to save the shared settings...
                using (ITransaction transaction = session.BeginTransaction())
                {
                    try
                    {
                        // Current one becomes 'Disabled'. Not needed to update any TestPointID...
                        procedure.ProcedureState = ProcedureState.Disabled;

                        // Update new one's LastChgUser, LastChgTime   (CreationXXX properties remain unchanged)
                        cloned.LastChgUser = CurrentUser.UserName();
                        cloned.LastChgTime = DateTime.Now;

                        // Save both
                        session.SaveOrUpdate(procedure);
                        session.SaveOrUpdate(cloned);

                        // Flush comes before Commit, so both entities are written inside the
                        // transaction.
                        session.Flush();
                        transaction.Commit();

                        // Update list
                        this.listViewEx.SelectedItems[0].Tag = cloned;
                        // The message shows the clone's list number (ItemNr + 1) and its name.
                        MessageBox.Show(String.Format(MELSAVIA.Resources.Strings.Procedure_0_modified, String.Format(" {0}  '{1}' ", cloned.ItemNr + 1, cloned.Name)), MELSAVIA.Resources.Strings.Confirmation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("Could not save procedure '{0}':", cloned.Name);
                        log.ErrorFormat("Exception: {0}", ex.Message);
                        if (ex.InnerException != null)
                            log.ErrorFormat("InnerException: {0}", ex.InnerException.Message);

                        // Rollback alone leaves the changed objects in the session; the Clear
                        // below drops them, and the reload at the end queries fresh entities into
                        // AllProcedures.
                        transaction.Rollback();
                        // The session still holds the original as Disabled and the unsaved copy;
                        // the next commit would write them.
                        session.Clear();
                    }
                }
            }

            // Redraw all, since revert asks to reload from DB...
            this.ReloadAndRedrawAll();
        }


        /// <summary>
        /// Creates a new procedure from the selected one: revision 1, NotApproved, PredecessorId
        /// set to the source's Id, marked as obtained by copy and not protected. The copy's name is
        /// the source name plus the copy suffix. After the user confirms in an unlocked dialog, it
        /// is added to the end of the lists and saved.
        /// </summary>
        public void copyButton_Click(object sender, EventArgs e)
        {
            // Current selection allowed check
            if (this.listViewEx.SelectedItems.Count != 1)
                return;

            // Get the item
            Procedure procedure = this.listViewEx.SelectedItems[0].Tag as Procedure;

            // Clone it to edit it
            Procedure cloned = procedure.Clone();
            cloned.Name = procedure.Name + Resources.Strings.New_name_copy;
            // Placed after every loaded procedure: with 6 loaded it gets ItemNr 6.
            cloned.ItemNr = this.AllProcedures.Count;
            cloned.ProcedureState = ProcedureState.NotApproved;
            cloned.Revision = 1;
            cloned.PredecessorId = procedure.Id;
            cloned.ObtainedByCopy = true;
            // The creation fields are set to the current user and time before the dialog opens.
            cloned.CreationUser = CurrentUser.UserName();
            cloned.CreationTime = DateTime.Now;
            cloned.Protected = false;

            // Let the user edit it...(eventually 'OK' or 'Cancel' for add operation then 'Cancel' for edit operation...)
            if (new ProcedureDlg(cloned, GetUsedNames(false), ProcedureDlg.Mode.Unlocked, this.parent).ShowDialog() == DialogResult.OK)
            {
                this.parent.Unlock();       // We send it upwards, to be sent downwards to save the shared settings...

                using (ITransaction transaction = session.BeginTransaction())
                {
                    // Update LastChgUser, LastChgTime            (CreationXXX remain the same of the original copied...)
                    cloned.LastChgUser = CurrentUser.UserName();
                    cloned.LastChgTime = DateTime.Now;

                    // ... right now, since this is the ProceduresCtrl class.
                    this.DoAddOne(cloned);
                    session.SaveOrUpdate(cloned);
                    transaction.Commit();
                    MessageBox.Show(string.Format(MELSAVIA.Resources.Strings.Procedure_0_added, cloned.Name), MELSAVIA.Resources.Strings.Confirmation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }


        /// <summary>
        /// Writes the selected procedure to the chosen file as UTF-8, replacing any existing
        /// content; Procedure.Export decides the format.
        /// </summary>
        public void exportButton_Click(object sender, EventArgs e)
        {
            // Current selection allowed check
            if (this.listViewEx.SelectedItems.Count != 1)
                return;

            // Get the item
            Procedure procedure = this.listViewEx.SelectedItems[0].Tag as Procedure;

            SaveFileDialog dlg = new SaveFileDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
                procedure.Export(new StreamWriter(dlg.FileName, false, Encoding.UTF8));
        }


        /// <summary>
        /// Reads a procedure with Procedure.Import, adds " imported" to its name and resets it as a
        /// new NotApproved revision 1. It is saved only after the user confirms in an unlocked
        /// ProcedureDlg.
        /// </summary>
        public void importButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            Procedure procedure = Procedure.Import(new StreamReader(dlg.FileName, Encoding.UTF8));
            procedure.Name = procedure.Name + " imported";
            // Uses the count of shown procedures; OkBtnClicked and RemoveSelected later renumber
            // everything by list position anyway.
            procedure.ItemNr = this.Procedures.Count;
            procedure.ProcedureState = ProcedureState.NotApproved;
            procedure.Revision = 1;
            procedure.PredecessorId = 0;
            procedure.ObtainedByCopy = false;
            procedure.CreationUser = CurrentUser.UserName();
            procedure.CreationTime = DateTime.Now;

            // Let the user edit it...(eventually 'OK' or 'Cancel' for add operation then 'Cancel' for edit operation...)
            if (new ProcedureDlg(procedure, GetUsedNames(false), ProcedureDlg.Mode.Unlocked, this.parent).ShowDialog() == DialogResult.OK)
            {
                this.parent.Unlock();       // We send it upwards, to be sent downwards to save the shared settings...

                using (ITransaction transaction = session.BeginTransaction())
                {
                    // Update LastChgUser, LastChgTime            (CreationXXX remain the same of the original copied...)
                    procedure.LastChgUser = CurrentUser.UserName();
                    procedure.LastChgTime = DateTime.Now;

                    // ... right now, since this is the ProceduresCtrl class.
                    this.DoAddOne(procedure);
                    session.SaveOrUpdate(procedure);
                    transaction.Commit();
                    MessageBox.Show(string.Format(MELSAVIA.Resources.Strings.Procedure_0_added, procedure.Name), MELSAVIA.Resources.Strings.Confirmation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }


        /// <summary>
        /// Compares the selected procedure with a file through Procedure.Compare and shows the text
        /// it returns. A null or empty result is reported as no differences.
        /// </summary>
        public void compareButton_Click(object sender, EventArgs e)
        {
            // Current selection allowed check
            if (this.listViewEx.SelectedItems.Count != 1)
                return;

            // Get the item
            Procedure procedure = this.listViewEx.SelectedItems[0].Tag as Procedure;

            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                var differences = procedure.Compare(new StreamReader(dlg.FileName, Encoding.UTF8));
                if (!string.IsNullOrEmpty(differences))
                    MessageBox.Show(differences, "Differences", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show("No differences found", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion


        #region Other auxiliary methods

        /// <summary>
        /// Builds a procedure from a test profile. It loads profiles and paths for the wizard,
        /// picks a free default name, sets water-meter parameters from the wizard's flow and class
        /// values, and adds the chosen tests with their error limits. After the user confirms in
        /// ProcedureDlg, the procedure and the entities behind the parameter providers are saved in
        /// one transaction.
        /// </summary>
        public void CreateFromProfile()
        {
            IList<Profile> profiles;
            IList<FeedingPath> feedingPaths;
            IList<BenchPath> benchPaths;
            IList<OutputPath> outputPaths;

            // Get all the information we need for the combo box in the test profile creator
            try
            {
                // All four lists are read in one try block, so any failure stops here, before the
                // wizard opens.
                profiles = session.QueryOver<Profile>().OrderBy(x => x.ItemNr).Asc.List();
                feedingPaths = session.QueryOver<FeedingPath>().OrderBy(x => x.ItemNr).Asc.List();
                benchPaths = session.QueryOver<BenchPath>().OrderBy(x => x.ItemNr).Asc.List();
                outputPaths = session.QueryOver<OutputPath>().OrderBy(x => x.ItemNr).Asc.List();
            }
            catch (Exception)
            {
                log.Error("Reading Profiles failed");
                MessageBox.Show("Reading Profiles failed");
                return;
            }

            // Test Profile selection.
            var swizard = new TestProfileSelection(profiles, feedingPaths, benchPaths, outputPaths);
            // Cancelling the wizard returns without creating anything.
            if (swizard.ShowDialog() != DialogResult.OK)
                return;

            // Default name for the new procedure: of the form 'New procedure nnn' -> ALWAYS a new one from the Profile selection...
            string name;
            // Same free-name search as AddOne: the first suffix, from 1 up, whose name no shown
            // procedure has in any letter case.
            int n = 1;
            while (true)
            {
                name = Resources.Strings.New_procedure_name + n++.ToString();
                bool isOk = true;
                foreach (Procedure p in this.Procedures)
                {
                    if (p.Name.ToLower().Equals(name.ToLower()))
                    {
                        isOk = false;
                    }
                }
                if (isOk)
                    break;
            }

            // Create the test profile (i.e. a procedure of the wizard's selected type) with all the pre-determined settings.
            ProfileType type = swizard.SelectedProfile.ProfileType;
            Procedure procedure = new Procedure(name, this.Procedures.Count);

            // Compound is chosen when the profile type comes after LowFlow in the enum, up to and
            // including LowFlowAux; LowFlow itself gives Normal.
            if (type > ProfileType.LowFlow && type <= ProfileType.LowFlowAux)
                procedure.MetersKind = MetersKind.Compound;
            else
                procedure.MetersKind = MetersKind.Normal;

            // Only the Hot profile type gives hot water; every other type uses Cold.
            Medium waterTemp = type == ProfileType.Hot ? Medium.Hot : Medium.Cold;

            // The providers are collected so their entities can be written after the procedure,
            // inside the save transaction.
            var procedureParamsProviders = new List<IParamsProvider>();
            var testParamsProviders = new List<IParamsProvider>();

            // Update Procedur params. of WMs (and compound WMs).
            IList<IComponent> components = MelsaviaComponents.LoadComponentsFromDB(session.QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List());
            // The number of water-meter providers to set. Compound needs two per meter (main and
            // auxiliary), so 3 compound meters give 6. Only Normal or Compound are assigned above,
            // so the CompoundDifferent case is not reached from here.
            int max;
            switch (procedure.MetersKind)
            {
                default:
                case MetersKind.Normal:
                    max = Data.WMsCount;
                    break;
                case MetersKind.Compound:
                    max = 2 * Data.CompoundWMsCount;
                    break;
                case MetersKind.CompoundDifferent:
                    max = 2 * Data.WMsCount;
                    break;
            }
            // Counts the water-meter providers handled so far; in compound mode an even index is a
            // main meter and an odd index its auxiliary.
            int index = 0;
            foreach (IComponent component in components)
            {
                // Components are matched by their ClassName text, not by interface.
                if (component.ClassName == "WaterMeter")
                {
                    IParamsProvider paramsProvider = component.Cfg.GetUIProcParamsProvider(procedure);
                    Rig.WaterMeters.WaterMeter.ProcParams wmParams = paramsProvider as Rig.WaterMeters.WaterMeter.ProcParams;
                    if (wmParams != null)
                    {
                        // In Normal mode every meter gets the main values; in Compound mode only
                        // the even indexes do.
                        if (procedure.MetersKind == MetersKind.Normal || (procedure.MetersKind == MetersKind.Compound && index % 2 == 0))
                        {
                            wmParams.Qnames = Common.Utils.ProfileType2FlowNames(type, false);
                            // The Error profile sets every limit flow to 0; other types compute
                            // Qmax from Qn, class and water temperature through Formulas.
                            wmParams.Qmax = type == ProfileType.Error ? 0 : Formulas.GetQ4Qmax(swizard.Qn, swizard.MetroClass, waterTemp, 0);
                            wmParams.Qn = swizard.Qn;
                            // For LowFlow, Qt is 0.1 × Qn (Qn 2.5 gives 0.25) and Qmin is Qn /
                            // QpQiRatio (2.5 / 100 gives 0.025); other types use the Formulas
                            // methods.
                            wmParams.Qt = type == ProfileType.Error ? 0 : type == ProfileType.LowFlow ? 0.1 * swizard.Qn : Formulas.GetQ2Qt(swizard.Qn, swizard.MetroClass, waterTemp, 0);
                            wmParams.Qmin = type == ProfileType.Error ? 0 : type == ProfileType.LowFlow ? swizard.Qn / swizard.QpQiRatio : Formulas.GetQ1Qmin(swizard.Qn, swizard.MetroClass, waterTemp, 0);
                            wmParams.MetrologicalClass = swizard.MetroClass;
                            wmParams.WaterTemp = waterTemp;
                        }
                        else if (procedure.MetersKind == MetersKind.Compound && index % 2 == 1)
                        {
                            // The auxiliary meter of a compound pair gets the auxiliary flow names
                            // and the auxiliary Qn and class.
                            wmParams.Qnames = Common.Utils.ProfileType2FlowNames(type, true);
                            wmParams.Qmax = type == ProfileType.Error ? 0 : Formulas.GetQ4Qmax(swizard.QnAux, swizard.MetroClassAux, waterTemp, 0);
                            wmParams.Qn = swizard.QnAux;
                            // For LowFlowAux, Qt and Qmin are taken from the wizard's main Qn (0.1
                            // × Qn and Qn / QpQiRatio); other types feed QnAux and the auxiliary
                            // class to the formulas.
                            wmParams.Qt = type == ProfileType.Error ? 0 : type == ProfileType.LowFlowAux ? 0.1 * swizard.Qn : Formulas.GetQ2Qt(swizard.QnAux, swizard.MetroClassAux, waterTemp, 0);
                            wmParams.Qmin = type == ProfileType.Error ? 0 : type == ProfileType.LowFlowAux ? swizard.Qn / swizard.QpQiRatio : Formulas.GetQ1Qmin(swizard.QnAux, swizard.MetroClassAux, waterTemp, 0);
                            wmParams.MetrologicalClass = swizard.MetroClassAux;
                            wmParams.WaterTemp = waterTemp;
                        }

                        // Each provider found is kept and counted whether or not a branch above
                        // changed it.
                        procedureParamsProviders.Add(paramsProvider);
                        index++;
                        // Stops once max providers are collected, even if more water-meter
                        // components follow.
                        if (index >= max)
                            break;
                    }
                }
            }

            // Create the Tests selected
            for (int i = 0; i < swizard.SelectedTests.Count; i++)
            {
                // The tests come from the wizard and are linked back to the procedure. Index i
                // also reads SelectedProfile.Tests[i], so both lists must be in the same order and
                // the profile must have at least as many tests.
                Test test = swizard.SelectedTests[i];
                test.Procedure = procedure;
                procedure.Tests.Add(test);

                // Update PARAMETERS per TEST, using EF component.
                if (this.errorFlagsCmpnt != null)
                {
                    // The error-flags component supplies the test's parameter provider; without
                    // that component the tests get no limits here.
                    IParamsProvider paramsProvider = this.errorFlagsCmpnt.Cfg.GetUITestParamsProvider(test);
                    Rig.Various.ErrorFlags.TestParams testParams = paramsProvider as Rig.Various.ErrorFlags.TestParams;
                    if (testParams != null)
                    {
                        // The error limits E1 to E16 and E21 are copied one by one from the
                        // matching profile test.
                        testParams.E1 = swizard.SelectedProfile.Tests[i].E1;
                        testParams.E2 = swizard.SelectedProfile.Tests[i].E2;
                        testParams.E3 = swizard.SelectedProfile.Tests[i].E3;
                        testParams.E4 = swizard.SelectedProfile.Tests[i].E4;
                        testParams.E5 = swizard.SelectedProfile.Tests[i].E5;
                        testParams.E6 = swizard.SelectedProfile.Tests[i].E6;
                        testParams.E7 = swizard.SelectedProfile.Tests[i].E7;
                        testParams.E8 = swizard.SelectedProfile.Tests[i].E8;
                        testParams.E9 = swizard.SelectedProfile.Tests[i].E9;
                        testParams.E10 = swizard.SelectedProfile.Tests[i].E10;
                        testParams.E11 = swizard.SelectedProfile.Tests[i].E11;
                        testParams.E12 = swizard.SelectedProfile.Tests[i].E12;
                        testParams.E13 = swizard.SelectedProfile.Tests[i].E13;
                        testParams.E14 = swizard.SelectedProfile.Tests[i].E14;
                        testParams.E15 = swizard.SelectedProfile.Tests[i].E15;
                        testParams.E16 = swizard.SelectedProfile.Tests[i].E16;
                        testParams.E21 = swizard.SelectedProfile.Tests[i].E21;
                        testParams.Delta_Q_pct = swizard.SelectedProfile.Tests[i].Delta_Q_pct;
                        testParams.Delta_T = swizard.SelectedProfile.Tests[i].Delta_T;
                        testParams.Delta_Tup_Tdn = swizard.SelectedProfile.Tests[i].Delta_Tup_Tdn;
                        testParams.TestTime_min = swizard.SelectedProfile.Tests[i].TestTime_min;
                        testParams.TestTime_max = swizard.SelectedProfile.Tests[i].TestTime_max;
                        testParams.AmbTemp_min = swizard.SelectedProfile.Tests[i].AmbTemp_min;
                        testParams.AmbTemp_max = swizard.SelectedProfile.Tests[i].AmbTemp_max;
                        // The profile's PressLimLo and PressLimHi become the pressure minimum and
                        // maximum.
                        testParams.Pressure_min = swizard.SelectedProfile.Tests[i].PressLimLo;
                        testParams.Pressure_max = swizard.SelectedProfile.Tests[i].PressLimHi;
                        testParams.Coef_E9 = swizard.SelectedProfile.Tests[i].Coef_E9;
                        testParams.Coef_E10 = swizard.SelectedProfile.Tests[i].Coef_E10;
                        testParams.Coef_E11 = swizard.SelectedProfile.Tests[i].Coef_E11;
                        testParams.Coef_E12 = swizard.SelectedProfile.Tests[i].Coef_E12;
                        testParams.Offset_E9 = swizard.SelectedProfile.Tests[i].Offset_E9;
                        testParams.Offset_E12 = swizard.SelectedProfile.Tests[i].Offset_E12;
                    }
                    // The provider is kept even if it is not a TestParams, and its
                    // UpdateEmbeddedDbEntity is still called when saving.
                    testParamsProviders.Add(paramsProvider);
                }
            }

            // Save the Alt Name =  Profile file name to file to be able to retrieve profile measured values later on
            procedure.AltProcName = swizard.SelectedProfile.Name;
            // AltProcName, set just above, is the profile name; it is what the profile filter and
            // the Profile column show.
            procedure.ProcedureState = ProcedureState.NotApproved;
            procedure.Revision = 1;
            procedure.PredecessorId = 0;
            procedure.ObtainedByCopy = false;
            procedure.CreationUser = CurrentUser.UserName();
            procedure.CreationTime = DateTime.Now;
            // The results printer also starts as the profile name, so the field is not empty.
            procedure.ResultsPrinter = swizard.SelectedProfile.Name;      // To start not-void

            // Let the user edit it...
            if (new ProcedureDlg(procedure, GetUsedNames(false), ProcedureDlg.Mode.Unlocked, this.parent).ShowDialog() == DialogResult.OK)
            {
                this.parent.Unlock();       // We send it upwards, to be sent downwards to save the shared settings...

                // and save it will all embedded entities
                using (ITransaction transaction = session.BeginTransaction())
                {
                    try
                    {
                        // LastChgUser, LastChgTime, Add procedure/test after create test with compound orientation.
                        // (CreationXXX remain unchanged)
                        procedure.LastChgUser = CurrentUser.UserName();
                        procedure.LastChgTime = DateTime.Now;

                        // The procedure is added to the lists and saved first, and then each
                        // provider writes its embedded entity. The flush before the commit sends
                        // all of them in the same transaction.
                        this.DoAddOne(procedure);
                        session.SaveOrUpdate(procedure);


                        // Save all the other embedded entities
                        foreach (IParamsProvider provider in procedureParamsProviders)
                        {
                            provider.UpdateEmbeddedDbEntity();
                        }
                        foreach (IParamsProvider provider in testParamsProviders)
                        {
                            provider.UpdateEmbeddedDbEntity();
                        }
                        session.Flush();
                        transaction.Commit();
                        MessageBox.Show(string.Format(MELSAVIA.Resources.Strings.Procedure_0_added, procedure.Name), MELSAVIA.Resources.Strings.Confirmation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception e)
                    {
                        // On failure the transaction is rolled back and the error logged, but the
                        // row DoAddOne added stays in the lists.
                        transaction.Rollback();
                        log.ErrorFormat("Could not save procedure '{0}':", procedure.Name);
                        log.ErrorFormat("Exception: {0}", e.Message);
                        if (e.InnerException != null)
                            log.ErrorFormat("InnerException: {0}", e.InnerException.Message);
                    }
                }
            }
        }


        // Note: caseSensitive is true by default. For checking if a procedure already exists, must be added a param. succeeding
        // both caseSensitive and also case insensitive.
        public IList<string> GetUsedNames(bool caseSensitive = true)
        {
            // Collects the names of the shown Procedures only, in lower case when caseSensitive is
            // false, as every caller here passes. Before the first RedrawAll the list is empty.
            IList<string> names = new List<string>();

            if (this.Procedures != null)
            {
                if (caseSensitive)
                    foreach (Procedure p in this.Procedures)
                        names.Add(p.Name);
                else
                    foreach (Procedure p in this.Procedures)
                        names.Add(p.Name.ToLower());
            }

            return names;
        }

        #endregion


        #region Event handlers for the Controls management

        /// <summary>
        /// Selecting an item and typing both end in UpdateSelectedProfile, so one change can redraw
        /// more than once.
        /// </summary>
        private void profileComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.UpdateSelectedProfile();
        }


        private void profileComboBox_TextChanged(object sender, System.EventArgs e)
        {
            this.UpdateSelectedProfile();
        }


        /// <summary>
        /// Any text other than "Any", typed text included, becomes the profile filter: typing "abc"
        /// shows only procedures whose AltProcName is "abc".
        /// </summary>
        private void UpdateSelectedProfile()
        {
            if (this.profileComboBox.Text != Resources.Strings.any)
                this.selectedProfile = this.profileComboBox.Text;
            else
                this.selectedProfile = null;

            this.RedrawAll();
            // The parent is told about the selection again so its buttons match the redrawn rows.
            this.listViewEx_SelectedIndexChanged(null, null);
        }


        private void dnComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.UpdateSelectedDN();
        }


        private void dnComboBox_TextChanged(object sender, System.EventArgs e)
        {
            this.UpdateSelectedDN();
        }


        private void UpdateSelectedDN()
        {
            // Only whole numbers count: "20" filters on DN 20, while "Any", "15.5" or an empty box
            // give 0 and turn the DN filter off.
            this.selectedDN = (uint)(uint.TryParse(this.dnComboBox.Text, out uint n) ? n : 0);

            this.RedrawAll();
            this.listViewEx_SelectedIndexChanged(null, null);   // Update the side shelf buttons
        }


        private void q3ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.UpdateSelectedQn();
        }


        private void q3ComboBox_TextChanged(object sender, System.EventArgs e)
        {
            this.UpdateSelectedQn();
        }


        private void UpdateSelectedQn()
        {
            // Text that Utils.TryParseUFloat rejects, "Any" included, gives 0 and turns the Qn
            // filter off.
            this.selectedQ3 = Utils.TryParseUFloat(this.q3ComboBox.Text, out var q) ? q : 0;

            this.RedrawAll();
            this.listViewEx_SelectedIndexChanged(null, null);   // Update the side shelf buttons
        }


        private void mclassComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.UpdateSelectedMClass();
        }


        private void mclassComboBox_TextChanged(object sender, System.EventArgs e)
        {
            this.UpdateSelectedMClass();
        }


        private void UpdateSelectedMClass()
        {
            // "Any" becomes null; any other text, typed or selected, must match the class exactly.
            this.selectedMClass = this.mclassComboBox.Text != Resources.Strings.any ? mclassComboBox.Text : null;

            this.RedrawAll();
            this.listViewEx_SelectedIndexChanged(null, null);   // Update the side shelf buttons
        }


        private void producerComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.UpdateSelectedProducer();
        }


        private void producerComboBox_TextChanged(object sender, System.EventArgs e)
        {
            this.UpdateSelectedProducer();
        }


        private void UpdateSelectedProducer()
        {
            // "Any" becomes null; any other text must match the producer exactly.
            this.selectedProducer = this.producerComboBox.Text != Resources.Strings.any ? this.producerComboBox.Text : null;

            this.RedrawAll();
            this.listViewEx_SelectedIndexChanged(null, null);   // Update the side shelf buttons
        }


        /// <summary>
        /// allItems is true only when all five filters are off; the parent uses it together with
        /// the list to decide its button states.
        /// </summary>
        private void listViewEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool allItems = this.selectedProfile == null && this.selectedDN == 0 && this.selectedQ3 == 0 && this.selectedMClass == null && this.selectedProducer == null;
            if (this.parent != null)
                this.parent.SelectedIndexChanged(this.listViewEx, allItems);
        }


        #endregion

        /// <summary>
        /// Only a click on the third column does anything: it moves to the next content mode,
        /// changes the header and refills that column.
        /// </summary>
        private void listViewEx_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == (int)Column.More)
            {
                // Adding one to the enum moves to the next mode; from Profile the result is Count,
                // which wraps back to Description.
                this.moreContent = (MoreContent)(++this.moreContent);
                if (this.moreContent == MoreContent.Count)
                    this.moreContent = MoreContent.Description;

                switch (this.moreContent)
                {
                    case MoreContent.Description:
                        this.listViewEx.Columns[(int)Column.More].Text = Resources.Strings.DescriptionColHdr;
                        break;
                    case MoreContent.Tests:
                        this.listViewEx.Columns[(int)Column.More].Text = Resources.Strings.Test;
                        break;
                    case MoreContent.DEAndSequences:
                        this.listViewEx.Columns[(int)Column.More].Text = "Data entry and purge sequences";
                        break;
                    case MoreContent.Writers:
                        this.listViewEx.Columns[(int)Column.More].Text = "Writers";
                        break;
                    case MoreContent.Printers:
                        this.listViewEx.Columns[(int)Column.More].Text = "Printers";
                        break;
                    case MoreContent.Profile:
                        this.listViewEx.Columns[(int)Column.More].Text = "Profile";
                        break;
                    default:
                        this.listViewEx.Columns[(int)Column.More].Text = string.Empty;
                        break;
                }
                this.RedrawMoreColumn();
            }
        }


        /// <summary>
        /// Only the third sub-item of each row is rewritten; the rows are not rebuilt, so the
        /// selection and the row order stay.
        /// </summary>
        private void RedrawMoreColumn()
        {
            foreach (ListViewItem listViewItem in listViewEx.Items)
                listViewItem.SubItems[(int)Column.More].Text = GetMoreContent(listViewItem.Tag as Procedure, this.moreContent);
        }


        /// <summary>
        /// Returns the third-column text for one procedure in the given mode, and an empty string
        /// for a null procedure. Description, data entry and Profile return at once; Tests, Writers
        /// and Printers build their text in sbResult.
        /// </summary>
        private string GetMoreContent(Procedure procedure, MoreContent content)
        {
            if (procedure == null)
                return string.Empty;

            StringBuilder sbResult = new StringBuilder();

            switch (content)
            {
                case MoreContent.Description:
                    if (!string.IsNullOrEmpty(procedure.Description))
                        return procedure.Description;
                    else
                        return string.Empty;

                case MoreContent.Tests:
                    // Test names are quoted and joined with ", ": tests A and B give 'A', 'B', and
                    // no tests give an empty string.
                    for (int i = 0; i < procedure.Tests.Count; i++)
                    {
                        sbResult.Append("'"); sbResult.Append(procedure.Tests[i].Name); sbResult.Append("'");
                        if (i < procedure.Tests.Count - 1)
                            sbResult.Append(", ");
                    }
                    break;

                case MoreContent.DEAndSequences:
                    return string.Format("DE='{0}', Start='{1}', End='{2}'",
                        string.IsNullOrEmpty(procedure.DataEntry) ? "<none>" : procedure.DataEntry,
                        string.IsNullOrEmpty(procedure.TransitionStart) ? "<none>" : procedure.TransitionStart,
                        string.IsNullOrEmpty(procedure.TransitionEnd) ? "<none>" : procedure.TransitionEnd);

                case MoreContent.Writers:
                    if (!string.IsNullOrEmpty(procedure.ResultsWriter))
                    {
                        // The writer list is split on '~', sorted, and each entry is followed by
                        // two spaces: "b~a" is shown as "a  b  ".
                        string[] parts = procedure.ResultsWriter.Split(new char[] { '~' });
                        Array.Sort(parts);
                        foreach (string part in parts)
                        {
                            sbResult.Append(part);
                            sbResult.Append("  ");
                        }
                    }
                    break;

                case MoreContent.Printers:
                    if (!string.IsNullOrEmpty(procedure.ResultsPrinter))
                    {
                        // Same format as Writers: split on '~', sorted, and each entry followed by
                        // two spaces.
                        string[] parts = procedure.ResultsPrinter.Split(new char[] { '~' });
                        Array.Sort(parts);
                        foreach (string part in parts)
                        {
                            sbResult.Append(part);
                            sbResult.Append("  ");
                        }
                    }
                    break;

                case MoreContent.Profile:
                    // Shows the profile name stored in AltProcName, the same value the profile
                    // filter matches.
                    if (!string.IsNullOrEmpty(procedure.AltProcName))
                        return procedure.AltProcName;
                    else
                        return string.Empty;
            }

            // Reached only for Tests, Writers and Printers; it is empty when they have nothing to
            // list.
            return sbResult.ToString();
        }
    }
}
