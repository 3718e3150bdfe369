using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common;
using MELSAVIA.Resources;
using Users;
using Users.Forms;

namespace MELSAVIA.UI.Shared
{
    /// <summary>
    /// The column of buttons of the editing dialogs (components, paths, transitions, test
    /// profiles, procedures...). The dialog opens locked: Unlock and Close are offered, and the
    /// optional buttons the dialog chose are shown disabled. Unlock asks for a login of a member
    /// of RequiredGroupMembership (unless the current user is one), then offers OK and Cancel,
    /// enables the optional buttons, and raises Unlocked.
    /// An optional button is enabled when the dialog has not disabled it (EnableButtons,
    /// DisableButtons: usually after the position of the selected item) and the buttons are
    /// unlocked. Each button raises its own ...Clicked event.
    /// </summary>
    public class SharedButtons : UserControl
    {
        /// <summary>
        /// The optional buttons, as flags; the combined values name the sets the dialogs use.
        /// </summary>
        [Flags]
        public enum Buttons
        {
            None = 0,
            Add = 0x0001,
            Remove = 0x0002,
            Up = 0x0004,
            Down = 0x0008,
            Edit = 0x0010,
            Copy = 0x0020,
            Export = 0x0040,
            Import = 0x0080,
            Compare = 0x0100,
            NewTab = 0x0200,
            RenameTab = 0x0400,
            RemoveTab = 0x0800,
            Custom1 = 0x1000,

            /// <summary>The custom button, which shows a message (Custom1Caption).</summary>
            Msg = Custom1,
            UpDown = Up | Down,
            /// <summary>Adding, removing and moving items.</summary>
            HasAll = Add | Remove | Up | Down,
            /// <summary>The buttons for the first item: it can be removed and moved down.</summary>
            DownOnly = Remove | Down,
            /// <summary>The buttons for the last item: it can be removed and moved up.</summary>
            UpOnly = Remove | Up,
            /// <summary>The buttons that need one item selected.</summary>
            RemEdCp = Remove | Edit | Copy,
            /// <summary>The buttons that act on a selected item.</summary>
            AddRemCp = Remove | Up | Down | Edit | Copy,
            /// <summary>Export, import and comparison with a file.</summary>
            Exp = Export | Import | Compare,
            /// <summary>The editing of a list: add, remove, move, edit, copy.</summary>
            Editing = Add | Remove | Up | Down | Edit | Copy,
            /// <summary>The editing of a list, with export and import.</summary>
            AddAll = Editing | Export | Import
        }

        /// <summary>
        /// Where the selected item of a list stands, for the states of the Up and Down buttons.
        /// </summary>
        public enum SelectedItemPos
        {
            None = 0,
            Undefined = None,
            First,
            Middle,
            Last,
            FirstAndLast
        }

        public event EventHandler Unlocked;
        public event EventHandler OKClicked;
        public event EventHandler CancelClicked;
        public event EventHandler AddClicked;
        public event EventHandler RemoveClicked;
        public event EventHandler UpClicked;
        public event EventHandler DownClicked;
        public event EventHandler EditClicked;
        public event EventHandler CopyClicked;
        public event EventHandler ExportClicked;
        public event EventHandler ImportClicked;
        public event EventHandler CompareClicked;
        public event EventHandler NewTabClicked;
        public event EventHandler RenameTabClicked;
        public event EventHandler RemoveTabClicked;
        public event EventHandler Custom1Clicked;

        /// <summary>
        /// The form the login for unlocking is made for (the user logged in is restored when it
        /// closes).
        /// </summary>
        public new Form ParentForm;

        /// <summary>
        /// The groups whose members may unlock.
        /// </summary>
        public GID[] RequiredGroupMembership;

        private Buttons optionalButtons = Buttons.None;
        private Buttons enabledButtons = (Buttons)~0;
        private bool unlocked;

        private readonly Button unlockButton;
        private readonly Button okButton;
        private readonly Button cancelButton;
        private readonly Dictionary<Buttons, Button> buttons = new Dictionary<Buttons, Button>();

        private const int ButtonWidth = 90;
        private const int ButtonHeight = 28;
        private const int Gap = 6;

        public SharedButtons()
        {
            SuspendLayout();

            unlockButton = MakeButton("unlockButton", (s, e) => unlockButton_Click());
            okButton = MakeButton("okButton", (s, e) => Raise(OKClicked));
            cancelButton = MakeButton("cancelButton", (s, e) => Raise(CancelClicked));

            AddOptional(Buttons.Add, "addButton", () => AddClicked);
            AddOptional(Buttons.Remove, "removeButton", () => RemoveClicked);
            AddOptional(Buttons.Up, "upButton", () => UpClicked);
            AddOptional(Buttons.Down, "downButton", () => DownClicked);
            AddOptional(Buttons.Edit, "editButton", () => EditClicked);
            AddOptional(Buttons.Copy, "copyButton", () => CopyClicked);
            AddOptional(Buttons.Export, "exportButton", () => ExportClicked);
            AddOptional(Buttons.Import, "importButton", () => ImportClicked);
            AddOptional(Buttons.Compare, "compareButton", () => CompareClicked);
            AddOptional(Buttons.NewTab, "newTabButton", () => NewTabClicked);
            AddOptional(Buttons.RenameTab, "renameTabButton", () => RenameTabClicked);
            AddOptional(Buttons.RemoveTab, "removeTabButton", () => RemoveTabClicked);
            AddOptional(Buttons.Custom1, "custom1Button", () => Custom1Clicked);

            Localize();
            Size = new Size(ButtonWidth + 2 * Gap, 600);
            ResumeLayout(false);

            UpdateButtons();
        }

        private Button MakeButton(string name, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Size = new Size(ButtonWidth, ButtonHeight);
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        private void AddOptional(Buttons flag, string name, Func<EventHandler> handler)
        {
            buttons.Add(flag, MakeButton(name, (s, e) => Raise(handler())));
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void Localize()
        {
            unlockButton.Text = Strings.UnlockBtnText;
            cancelButton.Text = Strings.CancelBtnText;
            buttons[Buttons.Add].Text = Strings.AddBtnText;
            buttons[Buttons.Remove].Text = Strings.RemoveBtnText;
            buttons[Buttons.Up].Text = Strings.UpBtnText;
            buttons[Buttons.Down].Text = Strings.DownBtnText;
            buttons[Buttons.Edit].Text = Strings.EditBtnText;
            buttons[Buttons.Copy].Text = Strings.CopyBtnText;
            buttons[Buttons.Export].Text = Strings.Export;
            buttons[Buttons.Import].Text = Strings.Import;
            buttons[Buttons.Compare].Text = Strings.Compare;
            buttons[Buttons.NewTab].Text = Strings.NewTabBtnText;
            buttons[Buttons.RenameTab].Text = Strings.RenameTabBtnText;
            buttons[Buttons.RemoveTab].Text = Strings.RemoveTabBtnText;
        }

        /// <summary>
        /// The optional buttons this dialog offers.
        /// </summary>
        public Buttons OptionalButtons
        {
            get { return optionalButtons; }
            set
            {
                optionalButtons = value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// The text of the custom button (may have line breaks).
        /// </summary>
        public string Custom1Caption
        {
            get { return buttons[Buttons.Custom1].Text; }
            set
            {
                buttons[Buttons.Custom1].Text = value;
                buttons[Buttons.Custom1].Height = (value != null && value.Contains("\n")) ? 2 * ButtonHeight - 8 : ButtonHeight;
                UpdateButtons();
            }
        }

        public bool IsUnlocked
        {
            get { return unlocked; }
        }

        public void EnableButtons(Buttons which)
        {
            enabledButtons |= which;
            UpdateButtons();
        }

        public void DisableButtons(Buttons which)
        {
            enabledButtons &= ~which;
            UpdateButtons();
        }

        /// <summary>
        /// Unlocks the buttons without a login and without raising Unlocked (the dialog unlocks
        /// itself).
        /// </summary>
        public void UnlockButtons()
        {
            unlocked = true;
            UpdateButtons();
        }

        private void unlockButton_Click()
        {
            if (unlocked)
            {
                return;
            }

            if (!CurrentUser.IsMemberOf(RequiredGroupMembership))
            {
                LoginDlg dlg = new LoginDlg(RequiredGroupMembership, ParentForm);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (Program.MainWnd != null)
                {
                    Program.MainWnd.UpdateUser();
                }
            }

            UnlockButtons();
            Raise(Unlocked);
        }

        /// <summary>
        /// Shows the buttons for the state: locked - Unlock and Close; unlocked - OK, Cancel and
        /// the optional buttons enabled as the dialog set them. The buttons shown are stacked
        /// from the top.
        /// </summary>
        private void UpdateButtons()
        {
            SuspendLayout();

            okButton.Text = unlocked ? Strings.OkBtnText : Strings.CloseBtnText;
            unlockButton.Visible = !unlocked;
            cancelButton.Visible = unlocked;

            int y = Gap;
            foreach (Button button in new Button[] { unlockButton, okButton, cancelButton })
            {
                if (button.Visible)
                {
                    button.Location = new Point(Gap, y);
                    y += button.Height + Gap;
                }
            }

            y += 2 * Gap;
            foreach (KeyValuePair<Buttons, Button> pair in buttons)
            {
                bool offered = (optionalButtons & pair.Key) != 0;
                pair.Value.Visible = offered;
                pair.Value.Enabled = unlocked && (enabledButtons & pair.Key) != 0;
                if (pair.Value.Visible)
                {
                    pair.Value.Location = new Point(Gap, y);
                    y += pair.Value.Height + Gap;
                }
            }

            ResumeLayout(false);
        }
    }
}
