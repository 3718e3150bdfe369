/*
 * A modal dialog that maintains the list of test bench database settings kept in the local
 * settings. The constructor saves the program-wide settings, then reloads a working copy from
 * config.xml and fills the list box from its TestBenches array. Add, copy, edit and remove change
 * that working copy and keep the list box in step with it. Only OK assigns the array back to
 * Program.LocalSettings and saves it. CurrentDBChanged collects the flag reported by every
 * DatabaseSettingsDlg opened here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELSAVIA.UI.Settings
{
    public class BenchesDlg : Form
    {
        #region Variables
        private LocalSettings localSettings;
        /// <summary>
        /// Becomes true once any child dialog reports a change, whether or not that dialog was
        /// confirmed, and stays true for the rest of the session.
        /// </summary>
        public bool CurrentDBChanged = false;
        private IContainer components;
        private Button okButton;
        private Button cancelButton;
        private ListBox testBenchesListBox;
        private Label label1;
        private Button editButton;
        private Button addButton;
        private Button removeButton;
        private Button copyButton;
        #endregion
        #region CSConstructor
        public BenchesDlg()
        {
            // Saving first puts the in-memory settings into config.xml, so the working copy loaded
            // next starts from them, and the edits below act on that copy.
            Program.LocalSettings.Save();
            localSettings = LocalSettings.Load("config.xml");
            // A null load ends construction with an exception, so the dialog is never shown
            // without settings to edit.
            if (localSettings == null)
            {
                throw new Exception("Cannot load local settings");
            }

            InitializeComponent();
            RedrawTestBenchesListBox();
            CurrentDBChanged = false;
        }
        #endregion

        #region CSEvents
        /// <summary>
        /// Replaces the texts that the designer resources applied with the localized strings.
        /// </summary>
        private void BenchesDlg_Load(object sender, EventArgs e)
        {
            Text = Resources.Strings.Database_Settings;
            label1.Text = Resources.Strings.Test_Benches_;
            addButton.Text = Resources.Strings.AddBtnText;
            copyButton.Text = Resources.Strings.CopyBtnText;
            editButton.Text = Resources.Strings.EditBtnText;
            removeButton.Text = Resources.Strings.RemoveBtnText;
            okButton.Text = Resources.Strings.OkBtnText;
            cancelButton.Text = Resources.Strings.CancelBtnText;
        }
        #endregion

        #region RedrawTestBenchesListBox
        /// <summary>
        /// Rebuilds the whole list so that item i always shows bench i, which the handlers rely on
        /// when they index by SelectedIndex; a null array leaves the list empty.
        /// </summary>
        private void RedrawTestBenchesListBox()
        {
            testBenchesListBox.Items.Clear();
            if (localSettings.TestBenches != null)
            {
                int n = localSettings.TestBenches.GetLength(0);
                for (int i = 0; i < n; i++)
                {
                    testBenchesListBox.Items.Add(localSettings.TestBenches[i].BenchName);
                }
            }
        }
        #endregion

        #region CSEventHandler
        private void addButton_Click(object sender, EventArgs e)
        {
            var databaseSettings = new Common.DatabaseSettings();
            // The child dialog edits the fresh settings object and also receives the current
            // bench's three connection strings, passed as null when DB.CurrentBench is null.
            DatabaseSettingsDlg dlg = new DatabaseSettingsDlg(databaseSettings, DB.CurrentBench?.ProceduresDBSettings.ConnectionString, DB.CurrentBench?.WaterMetersDBSettings.ConnectionString, DB.CurrentBench?.EventsDBSettings.ConnectionString );
            DialogResult result = dlg.ShowDialog();
            // The OR keeps the flag once it is set, so a later dialog reporting false cannot clear
            // it; it is merged even when the child was cancelled.
            this.CurrentDBChanged = this.CurrentDBChanged || dlg.CurrentDBChanged;
            if (result == DialogResult.OK)
            {
                // The array grows by copying into a new one of length n + 1; with 2 benches, the
                // new settings land at index 2, matching the item appended to the list box.
                int n = (localSettings.TestBenches == null) ? 0 : localSettings.TestBenches.GetLength(0);
                if (n == 0)
                {
                    localSettings.TestBenches = new Common.DatabaseSettings[1];
                    localSettings.TestBenches[0] = databaseSettings;
                }
                else
                {
                    Common.DatabaseSettings[] testBenches_new = new Common.DatabaseSettings[n + 1];
                    for (int i = 0; i < n; i++)
                    {
                        testBenches_new[i] = localSettings.TestBenches[i];
                    }
                    testBenches_new[n] = databaseSettings;
                    localSettings.TestBenches = testBenches_new;
                }
                testBenchesListBox.Items.Add(databaseSettings.BenchName);
            }
        }
        private void copyButton_Click(object sender, EventArgs e)
        {
            if (testBenchesListBox.SelectedIndex >= 0)
            {
                // Cloning lets the dialog change a copy and leaves the source bench as it was; on
                // cancel the clone is dropped.
                var databaseSettings = (Common.DatabaseSettings)localSettings.TestBenches[testBenchesListBox.SelectedIndex].Clone();
                DatabaseSettingsDlg dlg = new DatabaseSettingsDlg(databaseSettings, DB.CurrentBench?.ProceduresDBSettings.ConnectionString, DB.CurrentBench?.WaterMetersDBSettings.ConnectionString, DB.CurrentBench?.EventsDBSettings.ConnectionString );
                DialogResult result = dlg.ShowDialog();
                this.CurrentDBChanged = this.CurrentDBChanged || dlg.CurrentDBChanged;
                if (result == DialogResult.OK)
                {
                    int n = (localSettings.TestBenches == null) ? 0 : localSettings.TestBenches.GetLength(0);
                    Common.DatabaseSettings[] testBenches_new = new Common.DatabaseSettings[n + 1];
                    for (int i = 0; i < n; i++)
                    {
                        testBenches_new[i] = localSettings.TestBenches[i];
                    }
                    testBenches_new[n] = databaseSettings;
                    localSettings.TestBenches = testBenches_new;
                    testBenchesListBox.Items.Add(databaseSettings.BenchName);
                }
            }
        }
        private void editButton_Click(object sender, EventArgs e)
        {
            if (testBenchesListBox.SelectedIndex >= 0)
            {
                // The selected bench object itself is passed, so the dialog's edits land directly
                // in the working array, and on OK only the shown name needs refreshing.
                DatabaseSettingsDlg dlg = new DatabaseSettingsDlg(localSettings.TestBenches[testBenchesListBox.SelectedIndex], DB.CurrentBench?.ProceduresDBSettings.ConnectionString, DB.CurrentBench?.WaterMetersDBSettings.ConnectionString, DB.CurrentBench?.EventsDBSettings.ConnectionString);
                DialogResult result = dlg.ShowDialog();
                this.CurrentDBChanged = this.CurrentDBChanged || dlg.CurrentDBChanged;
                if (result == DialogResult.OK)
                {
                    testBenchesListBox.Items[testBenchesListBox.SelectedIndex] = localSettings.TestBenches[testBenchesListBox.SelectedIndex].BenchName;
                }
            }
        }
        private void removeButton_Click(object sender, EventArgs e)
        {
            int selected = testBenchesListBox.SelectedIndex;
            if (selected >= 0)
            {
                // Removing the last bench sets the array to null rather than making it empty,
                // which the redraw and add paths treat as having no benches.
                int n = (localSettings.TestBenches == null) ? 0 : localSettings.TestBenches.GetLength(0);
                if (n == 1)
                {
                    localSettings.TestBenches = null;
                }
                else
                {
                    // With n = 4 and selected = 1, index 0 is copied as is and indexes 2 and 3
                    // shift down to 1 and 2, leaving 3 benches.
                    Common.DatabaseSettings[] testBenches_new = new Common.DatabaseSettings[n - 1];
                    for (int i = 0; i < selected; i++)
                    {
                        testBenches_new[i] = localSettings.TestBenches[i];
                    }
                    for (int i = selected + 1; i < n; i++)
                    {
                        testBenches_new[i - 1] = localSettings.TestBenches[i];
                    }
                    localSettings.TestBenches = testBenches_new;
                }
                // A full redraw re-aligns list indexes with the shortened array.
                RedrawTestBenchesListBox();
            }
        }
        private void okButton_Click(object sender, EventArgs e)
        {
            // Commits the session by handing the working array to the program-wide settings and
            // saving them.
            Program.LocalSettings.TestBenches = localSettings.TestBenches;
            Program.LocalSettings.Save();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Double-clicking an item takes the same path as the Edit button.
        /// </summary>
        private void testBenchesListBox_DoubleClick(object sender, EventArgs e)
        {
            editButton_Click(sender, e);
        }
        #endregion

        #region Designer
        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls from the form's resource file and wires each handler;
        /// the button and label texts applied here are replaced later in BenchesDlg_Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BenchesDlg));
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.testBenchesListBox = new ListBox();
            this.label1 = new Label();
            this.editButton = new Button();
            this.addButton = new Button();
            this.removeButton = new Button();
            this.copyButton = new Button();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.ImageKey = Resources.Strings.Closing_the_tank;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.ImageKey = Resources.Strings.Closing_the_tank;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // testBenchesListBox
            // 
            this.testBenchesListBox.FormattingEnabled = true;
            resources.ApplyResources(this.testBenchesListBox, "testBenchesListBox");
            this.testBenchesListBox.Name = "testBenchesListBox";
            this.testBenchesListBox.DoubleClick += new EventHandler(this.testBenchesListBox_DoubleClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = Resources.Strings.Closing_the_tank;
            this.label1.Name = "label1";
            // 
            // editButton
            // 
            resources.ApplyResources(this.editButton, "editButton");
            this.editButton.Name = "editButton";
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new EventHandler(this.editButton_Click);
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            resources.ApplyResources(this.removeButton, "removeButton");
            this.removeButton.Name = "removeButton";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new EventHandler(this.removeButton_Click);
            // 
            // copyButton
            // 
            resources.ApplyResources(this.copyButton, "copyButton");
            this.copyButton.Name = "copyButton";
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new EventHandler(this.copyButton_Click);
            // 
            // BenchesDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.testBenchesListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "BenchesDlg";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Load += new EventHandler(this.BenchesDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
