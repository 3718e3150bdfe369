/*
 * Hosts the editor for an endurance cycle. The constructor loads every component from the global
 * database, picks out the built-in valves and places one CycleStepsCtrl on a single tab to edit
 * the given step list. The shared button bar drives that control through seqStepsCtrl: add,
 * remove, move up and move down are forwarded to it. Its selection changes come back through
 * SelectedIndexChanged to enable or disable the up and down buttons. OK calls the control's
 * OkBtnClicked before closing. Both OK and Cancel save the window position and size to local
 * settings, and the caller reads EnduranceCycle after OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Config.Entities;
using NHibernate.Linq;
using MELSAVIA.Rig.Generic;
using GenericDevices = MELSAVIA.Rig.GenericDevices;
using BuiltInDevices = MELSAVIA.Rig.BuiltIn;
using Common.Forms;
using MELSAVIA.UI.Shared;
using Users;
using log4net;

namespace MELSAVIA.Rig.TestMethods.Endurance {
    /// <summary>
    /// Dialog for editing endurance cycle steps
    /// </summary>
    public partial class CycleDlg : Form, IParentOfListViewEx {
        private static readonly ILog log = LogManager.GetLogger(typeof(CycleDlg));

        /// <summary>
        /// Horizontal screen DPI, captured before InitializeComponent; CycleStepsCtrl scales its
        /// column widths by Dpi / 96.
        /// </summary>
        public readonly int Dpi;

        /// <summary>
        /// Only creates an empty cycle; it does not call InitializeComponent, load valves or build
        /// the steps tab.
        /// </summary>
        private CycleDlg() {
            EnduranceCycle = new List<CycleStep>();
        }

        /// <summary>
        /// Loads all knows components from DB. Prepares a list of valves to be used in
        /// CycleStepsCtrl.
        /// </summary>
        public CycleDlg(IList<CycleStep> cycle) {
            Dpi = (int)CreateGraphics().DpiX;
            InitializeComponent();            
            sharedButtons.ParentForm = this;
            sharedButtons.RequiredGroupMembership = new Common.GID[] { Common.GID.Engineer };
            sharedButtons.OptionalButtons = SharedButtons.Buttons.HasAll;
            // Each button event of the shared bar is routed to a handler below that forwards to
            // the active steps control.
            sharedButtons.Unlocked += Unlocked;
            sharedButtons.OKClicked += okButton_Click;
            sharedButtons.CancelClicked += cancelButton_Click;
            sharedButtons.AddClicked += addButton_Click;
            sharedButtons.RemoveClicked += removeButton_Click;
            sharedButtons.UpClicked += upButton_Click;
            sharedButtons.DownClicked += downButton_Click;            
            // Placeholder; AddCycleStepsTab replaces it with the control that is actually placed
            // on the tab.
            seqStepsCtrl = new CycleStepsCtrl();

            // Every component row of the global database, ordered by ItemNr, is turned into a live
            // component so that the valves among them can be found.
            IList<Config.Entities.Component> allBuiltInComponents = DB.CreateSession(DBKind.Global)
                .QueryOver<Config.Entities.Component>()
                .OrderBy(x => x.ItemNr).Asc
                .List<Config.Entities.Component>();

            MelsaviaComponents = Rig.MelsaviaComponents.LoadComponentsFromDB(allBuiltInComponents);
            Valves = new List<GenericDevices.IValve>();
            // Builds Valves in bit-position order 0 to 7, taking for each position the first
            // built-in valve with that BitPosition. A position with no valve is skipped, so the
            // list holds at most eight entries; valves at positions 0, 1 and 3, for example, give
            // a three-entry list in that order.
            for (int pos = 0; pos < 8; pos++) {
                foreach (var component in MelsaviaComponents) {
                    if (component is BuiltInDevices.Valve.Valve && (component as BuiltInDevices.Valve.Valve).BitPosition == pos) {
                        Valves.Add(component as GenericDevices.IValve);
                        break;
                    }
                }
            }

            // A null cycle becomes an empty list, so neither the steps control nor the caller sees
            // null.
            EnduranceCycle = cycle ?? new List<CycleStep>();
            // Must follow the valve scan, because the steps control builds one column per entry in
            // Valves when it is initialized.
            AddCycleStepsTab(EnduranceCycle);            
        }
        
        /// <summary>
        /// The step list being edited; TestMethodCfgCtrl reads it after the dialog returns OK.
        /// </summary>
        public IList<CycleStep> EnduranceCycle;
        public IList<IComponent> MelsaviaComponents;
        /// <summary>
        /// Index i in this list is the bit i that CycleStepsCtrl uses in a step's open and close
        /// masks.
        /// </summary>
        public IList<GenericDevices.IValve> Valves;
        /// <summary>
        /// The steps control on the tab; every button handler checks it for null before forwarding
        /// to it.
        /// </summary>
        ITabWithListViewEx seqStepsCtrl;
        private int slctdTab;

        /// <summary>
        /// Wraps the sequence in a new tab whose Tag is the list and makes the new control the
        /// active one. The control is initialized only after the tab is added, so that
        /// TabPages[Count - 1] is this tab.
        /// </summary>
        private void AddCycleStepsTab(IList<CycleStep> sequence) {
            TabPage tabPage = new TabPage {
                Tag = sequence
            };
            CycleStepsCtrl cycleStepsCtrl = new CycleStepsCtrl();
            seqStepsCtrl = cycleStepsCtrl;
            tabPage.Controls.Add(cycleStepsCtrl);            
            tabControl.TabPages.Add(tabPage);            
            cycleStepsCtrl.Initialize(sequence, this, tabControl.TabPages[tabControl.TabPages.Count - 1]);
            // Selection changes in the list drive the up and down button states.
            cycleStepsCtrl.SelectedIndexChanged += SelectedIndexChanged;
        }
        
        private void CycleDlg_Load(object sender, EventArgs e) {
            Localize();            
            LocalSettings ls = Program.LocalSettings;
            // A stored width or height of zero or less, or a left or top of exactly zero, falls
            // back to 1050 by 360 at 150,150. A window saved at the left screen edge therefore
            // reopens at 150.
            Width = ls.EnduranceDlgWidth > 0 ? ls.EnduranceDlgWidth : 1050;
            Height = ls.EnduranceDlgHeight > 0 ? ls.EnduranceDlgHeight : 360;
            Left = ls.EnduranceDlgLeft != 0 ? ls.EnduranceDlgLeft : 150;
            Top = ls.EnduranceDlgTop != 0 ? ls.EnduranceDlgTop : 150;
            RefreshAllTabs();
        }

        private void Localize() {
            Text = MELSAVIA.Resources.Strings.Endurance_cycle_steps;
        }

        private void RefreshAllTabs() {
            if (seqStepsCtrl != null)
                (seqStepsCtrl as Common.Forms.ListViewEx).Refresh();
        }

        private void Unlocked(object sender, EventArgs e) {
            if (seqStepsCtrl != null)
                seqStepsCtrl.Unlock();
        }

        /// <summary>
        /// Calls the control's OkBtnClicked first, then saves the bounds and closes with OK.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e) {            
            if (seqStepsCtrl != null)
                seqStepsCtrl.OkBtnClicked();
            // store position
            Program.LocalSettings.EnduranceDlgLeft = Location.X;
            Program.LocalSettings.EnduranceDlgTop = Location.Y;
            Program.LocalSettings.EnduranceDlgWidth = Size.Width;
            Program.LocalSettings.EnduranceDlgHeight = Size.Height;
            Program.LocalSettings.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Saves the bounds as OK does, but never calls OkBtnClicked on the control.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e) {
            // store position
            Program.LocalSettings.EnduranceDlgLeft = Location.X;
            Program.LocalSettings.EnduranceDlgTop = Location.Y;
            Program.LocalSettings.EnduranceDlgWidth = Size.Width;
            Program.LocalSettings.EnduranceDlgHeight = Size.Height;
            Program.LocalSettings.Save();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The current control's OkBtnClicked runs before the tab switch is recorded. Add is then
        /// enabled and Remove disabled before the list is refreshed.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e) {
            if (seqStepsCtrl != null)
                seqStepsCtrl.OkBtnClicked();
            slctdTab = tabControl.SelectedIndex;
            sharedButtons.EnableButtons(SharedButtons.Buttons.Add);
            sharedButtons.DisableButtons(SharedButtons.Buttons.Remove);
            RefreshAllTabs();
        }

        private void addButton_Click(object sender, EventArgs e) {
            if (seqStepsCtrl != null)
                seqStepsCtrl.AddOne();
        }

        private void removeButton_Click(object sender, EventArgs e) {
            if (seqStepsCtrl != null)
                seqStepsCtrl.RemoveSelected();
        }

        private void upButton_Click(object sender, EventArgs e) {
            if (seqStepsCtrl != null)
                seqStepsCtrl.MoveUpSelected();
        }

        private void downButton_Click(object sender, EventArgs e) {
            if (seqStepsCtrl != null)
                seqStepsCtrl.MoveDownSelected();
        }
        
        /// <summary>
        /// None and FirstAndLast disable both arrows, First allows only down, Last allows only up,
        /// and any other value, such as Middle, enables both.
        /// </summary>
        public void UpdateButtonStates(SharedButtons.SelectedItemPos selectedItemPos) {
            switch (selectedItemPos) {
                case SharedButtons.SelectedItemPos.None:
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                    break;
                case SharedButtons.SelectedItemPos.First:
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Down);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up);
                    break;
                case SharedButtons.SelectedItemPos.Last:
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Up);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Down);
                    break;
                case SharedButtons.SelectedItemPos.FirstAndLast:
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                    break;
                default:
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                    break;
            }
        }

        /// <summary>
        /// Anything but exactly one selected row counts as None. With three rows and row 2
        /// selected, the index equals Count - 1, so Last enables Up and disables Down; with a
        /// single row the case is FirstAndLast.
        /// </summary>
        private void SelectedIndexChanged(object sender, EventArgs e) {
            ListViewEx listViewEx = sender as ListViewEx;
            if (listViewEx.SelectedItems.Count != 1) {
                UpdateButtonStates(SharedButtons.SelectedItemPos.None); 
            } 
            else {
                if (listViewEx.Items.Count == 1) {
                    UpdateButtonStates(SharedButtons.SelectedItemPos.FirstAndLast);
                }
                else if (listViewEx.SelectedIndices[0] == 0) {
                    UpdateButtonStates(SharedButtons.SelectedItemPos.First);
                }
                else if (listViewEx.SelectedIndices[0] == listViewEx.Items.Count - 1) {
                    UpdateButtonStates(SharedButtons.SelectedItemPos.Last);
                }
                else {
                    UpdateButtonStates(SharedButtons.SelectedItemPos.Middle);
                }
            }
        }

        /// <summary>
        /// When CurrentUser.Restore reports true for this form, the main window is asked to update
        /// its user.
        /// </summary>
        private void CycleDlg_FormClosing(object sender, FormClosingEventArgs e) {
            if (CurrentUser.Restore(this)) {
                Program.MainWnd.UpdateUser();
            }
        }
    } // end class
} // end namespace
