/*
 * Builds and runs a modal editor for the rig's transition sequences and virtual bench sequences,
 * with one tab per sequence. The constructor opens a replica NHibernate session and loads
 * components, valves, sequences, tests and procedures from it. Tab pages and the step controls in
 * seqStepsCtrls are kept in the same order, and the shared button bar forwards Add, Remove, Up and
 * Down to the control at slctdTab. Tabs that are removed or renamed change only in memory until
 * OK. OK then warns about tests and procedures that refer to those sequences by name, and writes
 * all changes in one transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Common.Forms;
using Config.Entities;
using NHibernate;
using NHibernate.Criterion;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Shared;
using MELSAVIA.Resources;
using CurrentUser = Users.CurrentUser;

namespace MELSAVIA.UI.Bench.Transitions
{
  public partial class TransitionsDlg : Form, IParentOfListViewEx
  {
    /// <summary>
    /// Screen horizontal DPI, read in the constructor before InitializeComponent runs.
    /// </summary>
    public readonly int Dpi;
    /// <summary>
    /// Session opened in the constructor against the replica database; it does the loading and
    /// every write made in okButton_Click.
    /// </summary>
    public ISession Session;
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private IList<Procedure> procedures;
    private IList<Test> tests;
    /// <summary>
    /// Filled by GetWarningsBeforeSaving: the key is a sequence's loaded name, and the value is its
    /// new name, or an empty string if the sequence was deleted.
    /// </summary>
    private Dictionary<string, string> renameInfo;
    public IList<TransitionSequence> TransitionSequences;
    /// <summary>
    /// Sequences the user removed from the tabs; they stay in memory here and are deleted from the
    /// database only when OK saves successfully.
    /// </summary>
    public IList<TransitionSequence> RemovedTransitionSequences;
    public IList<VirtualBenchSequence> VirtualBenchSequences;
    public IList<VirtualBenchSequence> RemovedVirtualBenchSequences;
    public IList<IComponent> MelsaviaComponents;
    public IList<IValve> Valves;
    public IList<IRegValve> RegulValves;
    /// <summary>
    /// Holds one steps control per tab page, in the same order as tabControl.TabPages, so a tab
    /// index also works as an index into this list.
    /// </summary>
    private IList<ITabWithListViewEx> seqStepsCtrls;
    /// <summary>
    /// Index of the tab whose control gets edits and button actions; it is updated only in
    /// tabControl_SelectedIndexChanged, so it starts at 0.
    /// </summary>
    int slctdTab;

    public TransitionsDlg()
    {
      // CreateGraphics forces the window handle to exist so the DPI can be read this early.
      Dpi = (int)CreateGraphics().DpiX;
      InitializeComponent();

      sharedButtons.ParentForm = this;
      sharedButtons.RequiredGroupMembership = new[] { Common.GID.MELSAVIA_001_Engineer };
      sharedButtons.OptionalButtons = SharedButtons.Buttons.Add | SharedButtons.Buttons.Remove | SharedButtons.Buttons.Up | SharedButtons.Buttons.Down |
                                      SharedButtons.Buttons.Export | SharedButtons.Buttons.Import | SharedButtons.Buttons.Compare |
                                      SharedButtons.Buttons.NewTab | SharedButtons.Buttons.RenameTab | SharedButtons.Buttons.RemoveTab;

      sharedButtons.Unlocked    += Unlocked;
      sharedButtons.OKClicked   += okButton_Click;
      sharedButtons.CancelClicked += cancelButton_Click;
      sharedButtons.AddClicked  += addButton_Click;
      sharedButtons.RemoveClicked += removeButton_Click;
      sharedButtons.UpClicked   += upButton_Click;
      sharedButtons.DownClicked += downButton_Click;
      sharedButtons.ExportClicked += exportButton_Click;
      sharedButtons.ImportClicked += importButton_Click;
      sharedButtons.CompareClicked += compareButton_Click;
      sharedButtons.NewTabClicked += newTabButton_Click;
      sharedButtons.RenameTabClicked += renameTabButton_Click;
      sharedButtons.RemoveTabClicked += removeTabButton_Click;

      seqStepsCtrls = new List<ITabWithListViewEx>();

      Session = DB.CreateSession(DBKind.Replica);

      // Components are read in ItemNr order and turned into rig objects; Valves and RegulValves
      // are both taken from this list.
      IList<Component> components =
        Session.QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List();

      MelsaviaComponents = Rig.MelsaviaComponents.LoadComponentsFromDB(components);
      Valves = Rig.BuiltIn.ValveBase.GetMasterValves(MelsaviaComponents);

      RegulValves = new List<IRegValve>();
      foreach (IComponent cmp in MelsaviaComponents)
      {
        // Tandem regulating valves implement IRegValve but are left out of RegulValves.
        if (cmp is IRegValve && !(cmp is Rig.Uni.RegValveTandem.RegValveTandem))
          RegulValves.Add(cmp as IRegValve);
      }

      TransitionSequences =
        Session.QueryOver<TransitionSequence>().OrderBy(x => x.ItemNr).Asc.List();

      VirtualBenchSequences =
        Session.QueryOver<VirtualBenchSequence>().OrderBy(x => x.ItemNr).Asc.List();

      // Tests and procedures are loaded once and used only to count name references in
      // GetWarningsBeforeSaving; the update on OK queries them again.
      procedures = Session.QueryOver<Procedure>().List<Procedure>();
      tests = Session.QueryOver<Test>().List<Test>();

      RemovedTransitionSequences = new List<TransitionSequence>();
      RemovedVirtualBenchSequences = new List<VirtualBenchSequence>();

      // OriName records the loaded name so renames can be detected at save time. Transition tabs
      // are added before virtual bench tabs, so at load tab i matches seqStepsCtrls[i].
      foreach (TransitionSequence seq in TransitionSequences)
      {
        seq.OriName = seq.Name;
        AddTransitionSeqTab(seq);
      }

      foreach (VirtualBenchSequence seq in VirtualBenchSequences)
      {
        seq.OriName = seq.Name;
        AddVirtualBenchSeqTab(seq);
      }
    }

    /// <summary>
    /// Adds a tab whose Tag is the sequence; the rename, remove and export handlers read it back
    /// with "as". The control is appended to seqStepsCtrls in step with the tab page to keep both
    /// lists parallel.
    /// </summary>
    private void AddTransitionSeqTab(TransitionSequence sequence)
    {
      TabPage tabPage            = new TabPage(sequence.Name);
      tabPage.Tag                = sequence;
      TransitionStepsCtrl listView = new TransitionStepsCtrl();
      seqStepsCtrls.Add(listView);
      tabPage.Controls.Add(listView);
      tabControl.TabPages.Add(tabPage);
      // After the Add, the last tab page is the one just created.
      listView.Initialize(sequence, this, tabControl.TabPages[tabControl.TabPages.Count - 1]);
      // Any selection change in the list updates the Remove/Up/Down buttons through
      // SelectedIndexChanged.
      listView.SelectedIndexChanged += SelectedIndexChanged;
    }

    /// <summary>
    /// Virtual bench counterpart of AddTransitionSeqTab, with the same Tag and list-order rules.
    /// </summary>
    private void AddVirtualBenchSeqTab(VirtualBenchSequence sequence)
    {
      TabPage tabPage = new TabPage(sequence.Name);
      tabPage.Tag = sequence;
      VirtualBenchStepsCtrl listView = new VirtualBenchStepsCtrl();
      seqStepsCtrls.Add(listView);
      tabPage.Controls.Add(listView);
      tabControl.TabPages.Add(tabPage);
      listView.Initialize(sequence, this, tabControl.TabPages[tabControl.TabPages.Count - 1]);
      listView.SelectedIndexChanged += SelectedIndexChanged;
    }

    /// <summary>
    /// Settings are applied on Load rather than in the constructor, so the stored size and position
    /// replace the ones from the resources.
    /// </summary>
    private void TransitionsDlg_Load(object sender, EventArgs e)
    {
      Localize();

      LoadUISettings();

      RefreshAllTabs();
    }

    private void Localize()
    {
      Text = Strings.Transitions;
    }

    private void RefreshAllTabs()
    {
      // Each steps control is both an ITabWithListViewEx and a ListViewEx, so the cast lets its
      // list view be redrawn.
      foreach (ITabWithListViewEx seqCtrl in seqStepsCtrls)
      {
        (seqCtrl as ListViewEx).Refresh();
      }
    }

    /// <summary>
    /// Raised by the shared buttons; it makes every existing tab editable.
    /// </summary>
    private void Unlocked(object sender, EventArgs e)
    {
      foreach (ITabWithListViewEx ctrl in seqStepsCtrls)
        ctrl.Unlock();
    }

    private void newTabButton_Click(object sender, EventArgs e)
    {
      // Before the new sequence is added, totalCount equals the number of tabs and of controls, so
      // it is both the new ItemNr and the index of the new tab.
      int totalCount = TransitionSequences.Count + VirtualBenchSequences.Count;

      // generate new unique name
      bool found;
      TabNameDlg newTabForm;
      // Repeats until the user picks a name that no transition sequence uses, or cancels the name
      // dialog.
      do
      {
        int i = 1;
        string newName;
        // Proposes the first free name of the form "Tr" + number: if Tr1 and Tr2 exist, it offers
        // Tr3. Only TransitionSequences are searched.
        while (true)
        {
          newName = "Tr" + i;
          found = false;
          foreach (TransitionSequence seq in TransitionSequences)
            if (seq.Name.Equals(newName))
              found = true;
          if (!found)
            break;
          ++i;
        }

        newTabForm             = new TabNameDlg();
        newTabForm.TabNameLabel = Strings.New_transition_name;
        newTabForm.TabName     = newName;
        if (DialogResult.OK != newTabForm.ShowDialog())
          return;

        // look to verify that the name is unique
        foreach (TransitionSequence seq in TransitionSequences)
          if (seq.Name.Equals(newTabForm.TabName))
            found = true;
        // found is false when the dialog returns, so here it is true only if the typed name
        // clashes with a transition sequence, which starts another round.
        if (found)
          MessageBox.Show(Strings.Please_choose_another_transition_sequence_name,
            Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      } while (found);


      if (newTabForm.IsVirtualBenchSeq)
      {
        VirtualBenchSequence newSeq = new VirtualBenchSequence(newTabForm.TabName, totalCount);
        VirtualBenchSequences.Add(newSeq);
        AddVirtualBenchSeqTab(newSeq);
        // The new tab is unlocked at once so it can be edited right away.
        seqStepsCtrls[totalCount].Unlock();
      }
      else
      {
        TransitionSequence newSeq = new TransitionSequence(newTabForm.TabName, totalCount);
        TransitionSequences.Add(newSeq);
        AddTransitionSeqTab(newSeq);
        seqStepsCtrls[totalCount].Unlock();
      }
      // The new tab becomes the selected tab, so tabControl_SelectedIndexChanged runs and slctdTab
      // moves to it.
      tabControl.SelectTab(totalCount);
    }

    private void renameTabButton_Click(object sender, EventArgs e)
    {
      TabPage             page = tabControl.SelectedTab;
      TransitionSequence  seq  = page.Tag as TransitionSequence;
      VirtualBenchSequence vbs = page.Tag as VirtualBenchSequence;

      TabNameDlg renameTabForm = new TabNameDlg(true);
      renameTabForm.TabNameLabel = Strings.New_transition_name;
      // The dialog starts with the current name of whichever sequence kind the tab holds.
      renameTabForm.TabName = (page.Tag is TransitionSequence) ? (page.Tag as TransitionSequence).Name :
        (page.Tag is VirtualBenchSequence) ? (page.Tag as VirtualBenchSequence).Name : string.Empty;
      if (renameTabForm.ShowDialog() == DialogResult.OK)
      {
        // look to verify that the name is unique
        bool isUnique = false;
        // isUnique is set to true when another sequence of either kind, other than the one being
        // renamed, already has the typed name; in that case the rename is abandoned and not asked
        // again.
        foreach (TransitionSequence tr in TransitionSequences)
          if (tr != seq && tr.Name == renameTabForm.TabName)
            isUnique = true;
        foreach (VirtualBenchSequence vb in VirtualBenchSequences)
          if (vb != vbs && vb.Name == renameTabForm.TabName)
            isUnique = true;
        if (isUnique)
        {
          MessageBox.Show(Strings.Please_choose_another_transition_sequence_name, 
            Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return;
        }

        // Only the in-memory name and the tab caption change here; OriName keeps the loaded name,
        // so the rename shows up at save time.
        if (seq != null)
        {
          seq.Name = renameTabForm.TabName;
          page.Text = renameTabForm.TabName;
        }
        else if (vbs != null)
        {
          vbs.Name = renameTabForm.TabName;
          page.Text = renameTabForm.TabName;
        }
      }
    }

    private void removeTabButton_Click(object sender, EventArgs e)
    {
      TabPage             page = tabControl.SelectedTab;
      TransitionSequence  seq  = page.Tag as TransitionSequence;
      VirtualBenchSequence vbs = page.Tag as VirtualBenchSequence;
      // The index is read before the page is removed, so the steps control at the same position
      // can be dropped and the two lists stay parallel.
      int pageIndex = tabControl.TabPages.IndexOf(page);

      if (DialogResult.Yes == MessageBox.Show(string.Format(Strings.Do_you_really_want_to_delete_sequence_0, page.Text), Strings.Warning,
        MessageBoxButtons.YesNo, MessageBoxIcon.Question))
      {
        if (seq != null)
        {
          // The sequence moves to the removed list; its database rows are deleted only when OK
          // saves.
          RemovedTransitionSequences.Add(seq);
          TransitionSequences.Remove(seq);
          tabControl.TabPages.Remove(page);
          seqStepsCtrls.RemoveAt(pageIndex);
        }
        else if (vbs != null)
        {
          RemovedVirtualBenchSequences.Add(vbs);
          VirtualBenchSequences.Remove(vbs);
          tabControl.TabPages.Remove(page);
          seqStepsCtrls.RemoveAt(pageIndex);
        }
      }
    }

    /// <summary>
    /// Passes the pending edits of the current tab's control into its sequence, as a tab switch
    /// does, so they are included when saving.
    /// </summary>
    private void RetrieveData()
    {
      if (seqStepsCtrls.Count > slctdTab)
        seqStepsCtrls[slctdTab].OkBtnClicked();
    }

    /// <returns>Returns a string description of all tests and procedures that are affected the rename or deletion</returns>
    private string GetWarningsBeforeSaving(ref Dictionary<string, string> renmInfo)
    {
      string text = string.Empty;
      renmInfo = new Dictionary<string, string>(); // original name in key, new name or string.Empty in value -> to be handled later

      foreach (TransitionSequence deleted in RemovedTransitionSequences)
      {
        if (!string.IsNullOrEmpty(deleted.OriName))
        {
          int cnt = 0;
          foreach (Test tst in tests)
          {
            if (!string.IsNullOrEmpty(tst.TransBefore) && tst.TransBefore == deleted.OriName)
              cnt++;
            if (!string.IsNullOrEmpty(tst.TransAfter) && tst.TransAfter == deleted.OriName)
              cnt++;
          }

          foreach (Procedure proc in procedures)
          {
            if (!string.IsNullOrEmpty(proc.TransitionStart) && proc.TransitionStart == deleted.OriName)
              cnt++;
            if (!string.IsNullOrEmpty(proc.TransitionEnd) && proc.TransitionEnd == deleted.OriName)
              cnt++;
          }

          if (cnt > 0)
          {
            text += $"Deleting transition sequence {deleted.OriName} used in {cnt} tests and procedures{Environment.NewLine}";
            renmInfo.Add(deleted.OriName, string.Empty);
          }
        }
      }


      foreach (VirtualBenchSequence deleted in RemovedVirtualBenchSequences)
      {
        if (!string.IsNullOrEmpty(deleted.OriName))
        {
          int cnt = 0;
          foreach (Test tst in tests)
          {
            if (!string.IsNullOrEmpty(tst.TransBefore) && tst.TransBefore == deleted.OriName)
              cnt++;
            if (!string.IsNullOrEmpty(tst.TransAfter) && tst.TransAfter == deleted.OriName)
              cnt++;
          }

          foreach (Procedure proc in procedures)
          {
            if (!string.IsNullOrEmpty(proc.TransitionStart) && proc.TransitionStart == deleted.OriName)
              cnt++;
            if (!string.IsNullOrEmpty(proc.TransitionEnd) && proc.TransitionEnd == deleted.OriName)
              cnt++;
          }

          if (cnt > 0)
          {
            text += $"Deleting virtual bench sequence {deleted.OriName} used in {cnt} tests and procedures{Environment.NewLine}";
            renmInfo.Add(deleted.OriName, string.Empty);
          }
        }
      }

      // A sequence counts as renamed when its current name differs from OriName. For example,
      // "Tr1" renamed to "Warmup" adds the entry Tr1 -> Warmup.
      foreach (TransitionSequence seq in TransitionSequences)
      {
        if (!string.IsNullOrEmpty(seq.OriName) && seq.OriName != seq.Name)
        {
          int cnt = 0;
          foreach (Test tst in tests)
          {
            if (!string.IsNullOrEmpty(tst.TransBefore) && tst.TransBefore == seq.OriName)
              cnt++;
            if (!string.IsNullOrEmpty(tst.TransAfter) && tst.TransAfter == seq.OriName)
              cnt++;
          }

          foreach (Procedure proc in procedures)
          {
            if (!string.IsNullOrEmpty(proc.TransitionStart) && proc.TransitionStart == seq.OriName)
              cnt++;
            if (!string.IsNullOrEmpty(proc.TransitionEnd) && proc.TransitionEnd == seq.OriName)
              cnt++;
          }

          if (cnt > 0)
          {
            text += $"Renaming transition sequence {seq.OriName} used in {cnt} tests and procedures{Environment.NewLine}";
            renmInfo.Add(seq.OriName, seq.Name);
          }
        }
      }

      foreach (VirtualBenchSequence seq in VirtualBenchSequences)
      {
        if (!string.IsNullOrEmpty(seq.OriName) && seq.OriName != seq.Name)
        {
          int cnt = 0;
          foreach (Test tst in tests)
          {
            if (!string.IsNullOrEmpty(tst.TransBefore) && tst.TransBefore == seq.OriName)
              cnt++;
            if (!string.IsNullOrEmpty(tst.TransAfter) && tst.TransAfter == seq.OriName)
              cnt++;
          }

          foreach (Procedure proc in procedures)
          {
            if (!string.IsNullOrEmpty(proc.TransitionStart) && proc.TransitionStart == seq.OriName)
              cnt++;
            if (!string.IsNullOrEmpty(proc.TransitionEnd) && proc.TransitionEnd == seq.OriName)
              cnt++;
          }

          if (cnt > 0)
          {
            text += $"Renaming virtual bench sequence {seq.OriName} used in {cnt} tests and procedures{Environment.NewLine}";
            renmInfo.Add(seq.OriName, seq.Name);
          }
        }
      }

      // An empty result means no reference is affected, and okButton_Click then saves without
      // asking.
      return text;
    }

    private void okButton_Click(object sender, EventArgs e)
    {
      // The current tab's edits must reach its sequence before the warnings are built and the
      // sequences are saved.
      RetrieveData();

      string text = GetWarningsBeforeSaving(ref renameInfo);
      bool update = false;
      if (!string.IsNullOrEmpty(text))
      {
        // Yes saves and rewrites the references, No saves and leaves the references as they are,
        // and Cancel ends with DialogResult.Cancel and saves nothing.
        DialogResult res = MessageBox.Show(string.Format("{0}{1}{2}", text, Environment.NewLine, Strings.Do_you_want_to_update_related_tests_and_procedures),
          Strings.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
        if (res == DialogResult.Cancel)
        {
          DialogResult = DialogResult.Cancel;
          return;
        }

        if (res == DialogResult.Yes)
          update = true;
      }

      Cursor.Current = Cursors.WaitCursor;

      using (ITransaction transaction = Session.BeginTransaction())
      {
        try
        {
          // Each renameInfo entry sets every matching test or procedure field to the new name, or
          // to an empty string for a deleted sequence. These rows are queried again from the
          // session, not taken from the in-memory lists.
          if (update)
          {
            foreach (KeyValuePair<string, string> ri in renameInfo)
            {
              foreach (Test tst in Session.QueryOver<Test>().Where(x => x.TransBefore == ri.Key).List<Test>())
              {
                tst.TransBefore = ri.Value;
                Session.Update(tst);
              }
              foreach (Test tst in Session.QueryOver<Test>().Where(x => x.TransAfter == ri.Key).List<Test>())
              {
                tst.TransAfter = ri.Value;
                Session.Update(tst);
              }
              foreach (Procedure proc in Session.QueryOver<Procedure>().Where(x => x.TransitionStart == ri.Key).List<Procedure>())
              {
                proc.TransitionStart = ri.Value;
                Session.Update(proc);
              }
              foreach (Procedure proc in Session.QueryOver<Procedure>().Where(x => x.TransitionEnd == ri.Key).List<Procedure>())
              {
                proc.TransitionEnd = ri.Value;
                Session.Update(proc);
              }
            }
          }

          // Steps are deleted before the sequence that owns them.
          foreach (TransitionSequence seq in RemovedTransitionSequences)
          {
            foreach (TransitionStep step in seq.TransitionSteps)
              Session.Delete(step);
            Session.Delete(seq);
          }

          foreach (VirtualBenchSequence seq in RemovedVirtualBenchSequences)
          {
            foreach (VirtualBenchStep step in seq.VirtualBenchSteps)
              Session.Delete(step);
            Session.Delete(seq);
          }

          // ItemNr is renumbered from 0 in list order, separately for each kind, which saves the
          // order shown in the tabs. For example, three transition sequences get 0, 1 and 2
          // whatever ItemNr they had before.
          int i = 0;
          foreach (TransitionSequence seq in TransitionSequences)
          {
            seq.ItemNr = i++;
            Session.SaveOrUpdate(seq);
          }

          i = 0;
          foreach (VirtualBenchSequence seq in VirtualBenchSequences)
          {
            seq.ItemNr = i++;
            Session.SaveOrUpdate(seq);
          }

          transaction.Commit();
        }
        catch (Exception ex)
        {
          // On any failure the whole transaction is rolled back, the error is shown and logged,
          // and the dialog stays open with its edits so the user can try again or cancel.
          transaction.Rollback();
          Cursor.Current = Cursors.Default;
          MessageBox.Show(Strings.Cannot_save_changes, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          log.ErrorFormat("Update of sequences in the database failed: {0}", ex.Message);
          return;
        }
      }

      // The dialog closes with OK only after a successful save.
      Cursor.Current = Cursors.Default;

      SaveUISettings();
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Discards the edits by closing without a transaction; only the window layout is saved.
    /// </summary>
    private void cancelButton_Click(object sender, EventArgs e)
    {
      SaveUISettings();
      DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// When the window is maximized or minimized, RestoreBounds supplies its normal bounds, so a
    /// later restore brings back the normal size and place. The settings file is written only if a
    /// value has changed.
    /// </summary>
    private void SaveUISettings()
    {
      bool   maximized = WindowState == FormWindowState.Maximized;
      int    left      = WindowState == FormWindowState.Normal ? Location.X  : RestoreBounds.Left;
      int    top       = WindowState == FormWindowState.Normal ? Location.Y  : RestoreBounds.Top;
      int    width     = WindowState == FormWindowState.Normal ? Size.Width  : RestoreBounds.Width;
      int    height    = WindowState == FormWindowState.Normal ? Size.Height : RestoreBounds.Height;

      LocalSettings set = Program.LocalSettings;
      if (set != null)
      {
        if (set.TransitionsDlgMaximized != maximized ||
            set.TransitionsDlgLeft      != left      ||
            set.TransitionsDlgTop       != top       ||
            set.TransitionsDlgWidth     != width     ||
            set.TransitionsDlgHeight    != height)
        {
          set.TransitionsDlgMaximized = maximized;
          set.TransitionsDlgLeft      = left;
          set.TransitionsDlgTop       = top;
          set.TransitionsDlgWidth     = width;
          set.TransitionsDlgHeight    = height;

          set.Save();
        }
      }
    }

    /// <summary>
    /// Stored values of zero count as unset: the width and height fall back to 1050 x 650, and a
    /// left or top of exactly 0 falls back to 100.
    /// </summary>
    private void LoadUISettings()
    {
      LocalSettings set = Program.LocalSettings;

      WindowState = set.TransitionsDlgMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
      Width       = set.TransitionsDlgWidth     > 0 ? set.TransitionsDlgWidth     : 1050;
      Height      = set.TransitionsDlgHeight    > 0 ? set.TransitionsDlgHeight    : 650;
      Left        = set.TransitionsDlgLeft      != 0 ? set.TransitionsDlgLeft     : 100;
      Top         = set.TransitionsDlgTop       != 0 ? set.TransitionsDlgTop      : 100;
    }

    /// <summary>
    /// Before slctdTab moves to the new tab, the old tab's edits are passed to its sequence. The
    /// Count check covers the case where slctdTab is no longer a valid index after a tab was
    /// removed.
    /// </summary>
    private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (seqStepsCtrls.Count > slctdTab)
        seqStepsCtrls[slctdTab].OkBtnClicked();
      slctdTab = tabControl.SelectedIndex;

      // Remove is disabled after the switch, before any item is selected in the newly shown list.
      sharedButtons.EnableButtons(SharedButtons.Buttons.Add);
      sharedButtons.DisableButtons(SharedButtons.Buttons.Remove);

      RefreshAllTabs();
    }

    private void addButton_Click(object sender, EventArgs e)
    {
      // Each list command goes to the control of the current tab, and does nothing if slctdTab is
      // beyond the control list.
      if (seqStepsCtrls.Count > slctdTab)
        seqStepsCtrls[slctdTab].AddOne();
    }

    private void removeButton_Click(object sender, EventArgs e)
    {
      if (seqStepsCtrls.Count > slctdTab)
        seqStepsCtrls[slctdTab].RemoveSelected();
    }

    private void upButton_Click(object sender, EventArgs e)
    {
      if (seqStepsCtrls.Count > slctdTab)
        seqStepsCtrls[slctdTab].MoveUpSelected();
    }

    private void downButton_Click(object sender, EventArgs e)
    {
      if (seqStepsCtrls.Count > slctdTab)
        seqStepsCtrls[slctdTab].MoveDownSelected();
    }

    /// <summary>
    /// Called by this form's list handler and public, so other code can set the Remove/Up/Down
    /// states from an item position. Add is never changed here.
    /// </summary>
    public void UpdateButtonStates(SharedButtons.SelectedItemPos selectedItemPos)
    {
      if (selectedItemPos == SharedButtons.SelectedItemPos.None)
      {
        sharedButtons.DisableButtons(SharedButtons.Buttons.Remove | SharedButtons.Buttons.Up
                                    | SharedButtons.Buttons.Down);
      }
      else if (selectedItemPos == SharedButtons.SelectedItemPos.First)
      {
        sharedButtons.EnableButtons(SharedButtons.Buttons.Remove | SharedButtons.Buttons.Down);
        sharedButtons.DisableButtons(SharedButtons.Buttons.Up);
      }
      else if (selectedItemPos == SharedButtons.SelectedItemPos.Last)
      {
        sharedButtons.EnableButtons(SharedButtons.Buttons.Remove | SharedButtons.Buttons.Up);
        sharedButtons.DisableButtons(SharedButtons.Buttons.Down);
      }
      else if (selectedItemPos == SharedButtons.SelectedItemPos.FirstAndLast)
      {
        sharedButtons.EnableButtons(SharedButtons.Buttons.Remove);
        sharedButtons.DisableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
      }
      else // Middle
        sharedButtons.EnableButtons(SharedButtons.Buttons.Remove
                                    | SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
    }

    /// <summary>
    /// Turns the list's selection into a position: no item or several items give None, and a single
    /// item alone in the list gives FirstAndLast. Otherwise the first and last index give First or
    /// Last; for example, index 4 of 5 items gives Last, which enables Remove and Up and disables
    /// Down.
    /// </summary>
    private void SelectedIndexChanged(object sender, EventArgs e)
    {
      ListViewEx lv = sender as ListViewEx;
      if (lv.SelectedItems.Count != 1)
      {
        UpdateButtonStates(SharedButtons.SelectedItemPos.None);
      }
      else if (lv.Items.Count == 1)
      {
        UpdateButtonStates(SharedButtons.SelectedItemPos.FirstAndLast);
      }
      else if (lv.SelectedIndices[0] == 0)
      {
        UpdateButtonStates(SharedButtons.SelectedItemPos.First);
      }
      else if (lv.SelectedIndices[0] == lv.Items.Count - 1)
      {
        UpdateButtonStates(SharedButtons.SelectedItemPos.Last);
      }
      else
      {
        UpdateButtonStates(SharedButtons.SelectedItemPos.Middle);
      }
    }


    /// <summary>
    /// Writes the selected tab's sequence as UTF-8 to the chosen file, replacing any existing
    /// content.
    /// </summary>
    private void exportButton_Click(object sender, EventArgs e)
    {
      TabPage             page = tabControl.SelectedTab;
      TransitionSequence  seq  = page.Tag as TransitionSequence;
      VirtualBenchSequence vbs = page.Tag as VirtualBenchSequence;

      // user selects file
      SaveFileDialog dlg = new SaveFileDialog();
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        if (seq != null)
          seq.Export(new StreamWriter(dlg.FileName, false, System.Text.Encoding.UTF8));
        else if (vbs != null)
          vbs.Export(new StreamWriter(dlg.FileName, false, System.Text.Encoding.UTF8));
      }
    }

    private void importButton_Click(object sender, EventArgs e)
    {
      // prompt for file
      OpenFileDialog fd = new OpenFileDialog();
      if (fd.ShowDialog() != DialogResult.OK)
        return;

      // The imported sequence is appended as a new last tab, and totalCount is both its ItemNr and
      // its index in seqStepsCtrls.
      int totalCount = TransitionSequences.Count + VirtualBenchSequences.Count;

      // Import always creates a TransitionSequence, never a virtual bench sequence.
      TransitionSequence seq = TransitionSequence.Import(new StreamReader(fd.FileName, System.Text.Encoding.UTF8));
      seq.ItemNr = totalCount;

      // generate new unique name
      string name;
      bool found;
      int i = 1;
      // Tries "<name> imported", then "<name> imported(2)", "(3)" and so on. For example, if
      // "Warmup imported" exists, the sequence becomes "Warmup imported(2)". Only transition
      // sequence names are checked.
      while (true)
      {
        name = string.Format("{0} imported{1}", seq.Name, i == 1 ? string.Empty : string.Format("({0})", i));
        found = false;
        foreach (TransitionSequence seq1 in TransitionSequences)
          if (seq1.Name.Equals(name))
            found = true;
        if (!found)
          break;
        ++i;
      }

      seq.Name = name;

      TransitionSequences.Add(seq);
      AddTransitionSeqTab(seq);
      seqStepsCtrls[totalCount].Unlock();
      tabControl.SelectTab(totalCount);
    }

    private void compareButton_Click(object sender, EventArgs e)
    {
      MessageBox.Show("Comparing sequences in not implemented yet");
    }

    /// <summary>
    /// Runs however the dialog closes. When CurrentUser.Restore returns true, the main window
    /// refreshes its user display.
    /// </summary>
    private void TransitionsDlg_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (CurrentUser.Restore(this))
        Program.MainWnd.UpdateUser();
    }
  }
}
