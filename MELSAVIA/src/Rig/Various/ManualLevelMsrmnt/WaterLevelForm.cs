/*
 * A small top-most dialog where the operator types a water level in millimetres. The OK button is
 * enabled only while the text parses through TryParseUDouble. Clicking it stores the value in
 * Level_mm, sets Completed and closes the form. The controlling component polls Completed, and to
 * close the form from another thread it calls OnCloseThisForm, whose handler, registered in the
 * constructor, moves the close onto the form's own thread.
 */
namespace MELSAVIA.Rig.Various.ManualLevelMsrmnt
{
    using System;
    using System.Windows.Forms;
    using Resources;

    public partial class WaterLevelForm : Form
    {
        private bool completed;
        public double Level_mm;

        public bool Completed { get { return completed; } }

        public WaterLevelForm()
        {
            InitializeComponent();

            // Hides the title-bar buttons, which leaves OK as the visible way to finish.
            this.ControlBox = false;
            this.Level_mm = 0.0;
            this.completed = false;

            StartForceCloseHandler();
        }

        private void WaterLevelForm_Load(object sender, EventArgs e)
        {
            Localize();
        }

        private void Localize()
        {
            this.Text = Strings.Water_level_in_mm;
            waterLevelGroupBox.Text = Strings.Water_level_in_mm;
            okButton.Text = Strings.OkBtnText;
        }

        private void waterLevelTextBox_TextChanged(object sender, EventArgs e)
        {
            double val;
            // Empty text, or any text that TryParseUDouble rejects, keeps OK disabled.
            okButton.Enabled = Utils.TryParseUDouble(waterLevelTextBox.Text, out val);
        }

        private void okButton_Click(object sender, EventArgs eArgs)
        {
            log.Debug("okButton_Click(..)");

            try
            {
                // If parsing fails the form stays open and Completed stays false.
                this.Level_mm = Utils.ParseUDouble(waterLevelTextBox.Text);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Exception: {0}", ex.Message);
                return;
            }

            this.completed = true;
            this.Close();
        }

        // Implementation - CloseThisForm event
        public void OnCloseThisForm(object sender, EventArgs args)
        {
            // Without subscribers there is nothing to run; the constructor normally adds one.
            if (null == CloseThisFormHandler)
            {
                return;
            }

            try
            {
                // Exceptions from the handler are logged rather than thrown to the caller.
                CloseThisFormHandler(sender, null);
            }
            catch (Exception ex)
            {
                log.Error("CloseThisFormHandler(...) failed", ex);
            }
        }
        public event EventHandler<EventArgs> CloseThisFormHandler;
        public void StartForceCloseHandler()
        {
            CloseThisFormHandler += delegate (object sender, EventArgs args)
            {
                // Prevent use of invoked method from another thread
                if (this.InvokeRequired)
                {
                    // Invoke waits for OnForceClose to finish on the UI thread, so the form is
                    // closed by the time the handler returns.
                    this.Invoke(new EventHandler<EventArgs>(OnForceClose), sender, args);
                    return;
                }
                OnForceClose(sender, args);
            };
        }
        private void OnForceClose(object sender, EventArgs args)
        {
            // Closing this way leaves Completed false, unlike the OK path.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private static readonly log4net.ILog log =
            log4net.LogManager.GetLogger(typeof(WaterLevelForm));
    }
}
