/*
 * Hosts a procedures editing control beside a shared button strip. It turns button clicks into
 * calls on the control and keeps the strip's Up, Down and Remove states in step with the list
 * selection. The constructor wires the button events, and Load restores the saved window geometry
 * and initializes the control. Each closing path chooses between the control's OK and cancel
 * handling, then writes the geometry back to local settings.
 */
using System;
using System.Windows.Forms;
using Common.Forms;
using MELSAVIA.UI.Shared;

namespace MELSAVIA.UI.Procedures
{
    public partial class ProceduresDlg : Form
    {
        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ProceduresDlg));

        /// <summary>
        /// Horizontal screen resolution in dots per inch, read once from a graphics object of this
        /// form before the designer layout runs.
        /// </summary>
        public readonly int Dpi;

        public ProceduresDlg()
        {
            Dpi = (int)CreateGraphics().DpiX;
            InitializeComponent();

            sharedButtons.ParentForm = this;
            sharedButtons.RequiredGroupMembership = new Common.GID[] { Common.GID.ENGINEERS, Common.GID.ADMINISTRATORS };
            // Editing, messaging and export buttons are added to the strip, and the custom button
            // caption spans two lines through Environment.NewLine.
            sharedButtons.OptionalButtons = SharedButtons.Buttons.Editing |
                SharedButtons.Buttons.Msg | SharedButtons.Buttons.Exp;
            sharedButtons.Custom1Caption = string.Format("Create from{0}test profiles", Environment.NewLine);
            sharedButtons.Custom1Clicked += new EventHandler(custom1Button_Click);

            sharedButtons.Unlocked += new EventHandler(Unlocked);
            sharedButtons.OKClicked += new EventHandler(okButton_Click);
            sharedButtons.CancelClicked += new EventHandler(cancelButton_Click);

            sharedButtons.AddClicked += new EventHandler(addButton_Click);
            sharedButtons.RemoveClicked += new EventHandler(removeButton_Click);
            sharedButtons.UpClicked += new EventHandler(upButton_Click);
            sharedButtons.DownClicked += new EventHandler(downButton_Click);

            // These five handlers go straight to the control, while add, remove, move and custom
            // clicks pass through wrappers on this form.
            sharedButtons.EditClicked += new EventHandler(proceduresCtrl.editButton_Click);
            sharedButtons.CopyClicked += new EventHandler(proceduresCtrl.copyButton_Click);
            sharedButtons.ExportClicked += new EventHandler(proceduresCtrl.exportButton_Click);
            sharedButtons.ImportClicked += new EventHandler(proceduresCtrl.importButton_Click);
            sharedButtons.CompareClicked += new EventHandler(proceduresCtrl.compareButton_Click);
        }

        private void ProceduresDlg_Load(object sender, EventArgs e)
        {
            LoadUISettings();

            Text = MELSAVIA.Resources.Strings.Procedures;

            // The control is given the splitter's left panel as its host, after the saved geometry
            // has been applied.
            proceduresCtrl.Initialize(this, splitContainer.Panel1);
        }

        /// <summary>
        /// Unlocks both the strip and the control; the Unlocked handler below reaches only the
        /// control, since that event is raised by the strip itself.
        /// </summary>
        public void Unlock()
        {
            sharedButtons.UnlockButtons();
            proceduresCtrl.Unlock();
        }

        private void Unlocked(object sender, EventArgs e)
        {
            proceduresCtrl.Unlock();
        }

        /// <summary>
        /// Runs the closing logic with null event arguments, which takes the OK branch whatever
        /// DialogResult holds, then marks the result OK and closes.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            ProceduresDlg_FormClosed(sender, null);

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// A non-null argument with any result other than OK, for instance after the window's close
        /// box, cancels the control's changes; a null argument or an OK result commits them.
        /// Geometry is saved in both cases.
        /// </summary>
        private void ProceduresDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (e != null && DialogResult != DialogResult.OK)
                proceduresCtrl.CancelBtnClicked();
            else
                proceduresCtrl.OkBtnClicked();
            SaveUISettings();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            proceduresCtrl.CancelBtnClicked();
            SaveUISettings();

            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// When the window is maximized or minimized, RestoreBounds supplies the normal-state
        /// rectangle, so the last normal size is kept. Settings are written and saved only if one
        /// of the five values differs, and nothing happens without local settings.
        /// </summary>
        private void SaveUISettings()
        {
            bool maximized = WindowState == FormWindowState.Maximized;
            int left = WindowState == FormWindowState.Normal ? Location.X : RestoreBounds.Left;
            int top = WindowState == FormWindowState.Normal ? Location.Y : RestoreBounds.Top;
            int width = WindowState == FormWindowState.Normal ? Size.Width : RestoreBounds.Width;
            int height = WindowState == FormWindowState.Normal ? Size.Height : RestoreBounds.Height;

            LocalSettings lSettings = Program.LocalSettings;

            if (lSettings != null)
            {
                if (lSettings.ProceduresDlgMaximized != maximized ||
                    lSettings.ProceduresDlgLeft != left ||
                    lSettings.ProceduresDlgTop != top ||
                    lSettings.ProceduresDlgWidth != width ||
                    lSettings.ProceduresDlgHeight != height)
                {
                    lSettings.ProceduresDlgMaximized = maximized;
                    lSettings.ProceduresDlgLeft = left;
                    lSettings.ProceduresDlgTop = top;
                    lSettings.ProceduresDlgWidth = width;
                    lSettings.ProceduresDlgHeight = height;
                    lSettings.Save();
                }
            }
        }

        /// <summary>
        /// A zero or negative size falls back to 600 by 500. A position of exactly zero falls back
        /// to 200 and 100, so a window saved at the left or top edge reopens offset; negative
        /// positions are kept.
        /// </summary>
        private void LoadUISettings()
        {
            LocalSettings lSettings = Program.LocalSettings;

            WindowState = lSettings.ProceduresDlgMaximized ?
                FormWindowState.Maximized : FormWindowState.Normal;
            Width = lSettings.ProceduresDlgWidth > 0 ?
                lSettings.ProceduresDlgWidth : 600;
            Height = lSettings.ProceduresDlgHeight > 0 ?
                lSettings.ProceduresDlgHeight : 500;
            Left = lSettings.ProceduresDlgLeft != 0 ?
                lSettings.ProceduresDlgLeft : 200;
            Top = lSettings.ProceduresDlgTop != 0 ?
                lSettings.ProceduresDlgTop : 100;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            proceduresCtrl.AddOne();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            proceduresCtrl.RemoveSelected();
        }

        private void upButton_Click(object sender, EventArgs e)
        {
            proceduresCtrl.MoveUpSelected();
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            proceduresCtrl.MoveDownSelected();
        }

        private void custom1Button_Click(object sender, EventArgs e)
        {
            proceduresCtrl.CreateFromProfile();
        }

        /// <summary>
        /// Remove is enabled only with exactly one selected item, and Up or Down only when
        /// isFilterAny is true and the item has a neighbour that way. With five items, the last
        /// selected and isFilterAny true, Up and Remove are enabled and Down disabled; with
        /// isFilterAny false only Remove is.
        /// </summary>
        public void SelectedIndexChanged(ListView sender, bool isFilterAny)
        {
            // The sender is expected to be a ListViewEx; any other ListView gives null here.
            ListViewEx filteredListView = sender as ListViewEx;

            if (filteredListView.SelectedItems.Count != 1)
            {
                sharedButtons.DisableButtons(
                    SharedButtons.Buttons.Up | SharedButtons.Buttons.Down |
                    SharedButtons.Buttons.Remove);
            }
            else if (filteredListView.Items.Count == 1)
            {
                sharedButtons.EnableButtons(SharedButtons.Buttons.Remove);
                sharedButtons.DisableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
            }
            else if (filteredListView.SelectedIndices[0] == 0)
            {
                if (isFilterAny)
                {
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Down | SharedButtons.Buttons.Remove);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up);
                }
                else
                {
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                }
            }
            else if (filteredListView.SelectedIndices[0] == filteredListView.Items.Count - 1)
            {
                if (isFilterAny)
                {
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Remove);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Down);
                }
                else
                {
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                }
            }
            else
            {
                if (isFilterAny)
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down | SharedButtons.Buttons.Remove);
                else
                {
                    sharedButtons.EnableButtons(SharedButtons.Buttons.Remove);
                    sharedButtons.DisableButtons(SharedButtons.Buttons.Up | SharedButtons.Buttons.Down);
                }
            }
        }

        /// <summary>
        /// Only the Undefined position changes anything; every other position leaves the buttons as
        /// they are.
        /// </summary>
        public void UpdateButtonStates(SharedButtons.SelectedItemPos selectedItemPos)
        {
            switch (selectedItemPos)
            {
                case SharedButtons.SelectedItemPos.Undefined:
                    sharedButtons.DisableButtons(
                        SharedButtons.Buttons.Up | SharedButtons.Buttons.Down |
                        SharedButtons.Buttons.Remove);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// When restoring the current user for this form returns true, the main window's UpdateUser
        /// is called.
        /// </summary>
        private void ProceduresDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Users.CurrentUser.Restore(this))
                Program.MainWnd.UpdateUser();
        }
    }
}
