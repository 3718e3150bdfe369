/*
 * Lets the user choose the interface language from a list and saves the choice to config.xml. The
 * dialog edits its own copy of the settings, loaded from that file, and leaves the shared
 * Program.LocalSettings alone until OK is pressed. On OK it sets the thread's UI culture, saves
 * the copy and reloads the shared settings from the file. If the culture cannot be created, it
 * falls back to English without saving.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace MELSAVIA.UI.Settings
{
    /// <summary>
    /// Dialog for selecting the user interface language
    /// </summary>
    public class LanguageDlg : Form
    {
        private IContainer components;

        // Visual controls
        private Button okButton;
        private Button cancelButton;
        private ListBox languageListBox;

        private LocalSettings localSettings;
        /// <summary>
        /// LanguageName and LanguageCode are parallel arrays, so the list box index selects the
        /// code. Choosing the fourth entry, index 3, stores "de". Both arrays must keep the same
        /// length and order.
        /// </summary>
        readonly string[] LanguageName = new string[] { "English", "Česky （Czech)",
                "中国 (Chinese simplified)", "Deutch (German)",
                "Español (Spanish)", "Français (French)",
                "Italiano (Italian)", "Polski (Polish)",
                "Română (Romanian)", "Русский (Russion)", "Slovensky (Slovak)"};
        readonly string[] LanguageCode = new string[] {
            "en", "cs", "zh-CN", "de", "es", "fr", "it", "pl", "ro", "ru", "sk"
        };

        /// <summary>
        /// Dialog for selecting language
        /// </summary>
        public LanguageDlg()
        {
            // Writes the shared settings first, so the copy loaded from config.xml starts from
            // their current values.
            Program.LocalSettings.Save();

            // Read settings
            localSettings = LocalSettings.Load("config.xml");
            if (localSettings == null)
            {
                throw new Exception("Cannot load local settings");
            }

            InitializeComponent();
            // add options into languageListBox
            for (int i = 0; i < LanguageName.Length; i++)
            {
                languageListBox.Items.Add(LanguageName[i]);
                // Preselects the entry whose code matches the stored language. If no code matches,
                // nothing is preselected.
                if (localSettings.Language == LanguageCode[i])
                {
                    languageListBox.Text = LanguageName[i];
                }
            }
        }

        private void LanguageDlg_Load(object sender, EventArgs e)
        {
            this.Text = Resources.Strings.Language;
            this.okButton.Text = Resources.Strings.OkBtnText;
            this.cancelButton.Text = Resources.Strings.CancelBtnText;
        }

        private void languageListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            localSettings.Language = LanguageCode[this.languageListBox.SelectedIndex];
        }

        // save and update the language selection
        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Turning '_' into '-' changes a code like "zh_CN" into the culture name "zh-CN".
                // An unknown name makes CultureInfo throw, which sends control to the catch block.
                CultureInfo ci = new CultureInfo(localSettings.Language.Replace('_', '-'));
                Thread.CurrentThread.CurrentUICulture = ci;
                localSettings.Save();
                // Reloads the file just written, so the shared settings match the saved choice.
                Program.LocalSettings = LocalSettings.Load("config.xml");

                MessageBox.Show(Resources.Strings.Restart_To_Apply_Changes);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch
            {
                MessageBox.Show("Selected language not supported.\nUsing English.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The fallback "en" is set only in memory, because nothing in this branch saves
                // it.
                localSettings.Language = "en";
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(localSettings.Language);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LanguageDlg));
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.languageListBox = new ListBox();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // languageListBox
            // 
            this.languageListBox.FormattingEnabled = true;
            resources.ApplyResources(this.languageListBox, "languageListBox");
            this.languageListBox.Name = "languageListBox";
            this.languageListBox.SelectedIndexChanged += new EventHandler(this.languageListBox_SelectedIndexChanged);
            // 
            // LanguageDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.languageListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "PreferencesDlg";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Load += new EventHandler(this.LanguageDlg_Load);
            this.ResumeLayout(false);
        }
    }
}
