/*
 * Shows a dialog that collects a purchase order, a tester and two print filter flags, prefilling
 * them from Program.LocalSettings and writing the choices back when Print is clicked. On load it
 * localizes the captions, restores the saved window position and fills both combo boxes from the
 * stored histories. Callers read the public fields after the dialog closes and should check
 * DialogResult, because Cancel only clears the two strings.
 */
using System;
using System.Windows.Forms;

namespace MELSAVIA.UI.Shared
{
    public partial class PrintOrderForm : Form
    {
        public string PurchaseOrder;
        public string Tester;
        public bool OnlyGoodResults;
        public bool OnlyLastResult;

        public PrintOrderForm()
        {
            InitializeComponent();
        }

        private void PrintOrderForm_Load(object sender, EventArgs e)
        {
            Localize();
            LocalSettings localSettings = Program.LocalSettings;

            // A stored coordinate of zero counts as unset, so a window saved at exactly X=0
            // reopens at X=200.
            Left = localSettings.PrintOrderLeft != 0 ? localSettings.PrintOrderLeft : 200;
            Top = localSettings.PrintOrderTop != 0 ? localSettings.PrintOrderTop : 100;

            // The check boxes and the public flags start from the saved settings; onlyGoodCheckBox
            // is hidden by the designer but still carries the saved value.
            onlyGoodCheckBox.Checked = OnlyGoodResults = Program.LocalSettings.PrintOrderOnlyGoodResult;
            onlyLastCheckBox.Checked = OnlyLastResult = Program.LocalSettings.PrintOrderOnlyLastResult;

            PrepareOrderCombo(purchaseOrderComboBox);
            PrepareTesterCombo(testerComboBox);
        }

        private void Localize()
        {
            Text = Resources.Strings.Print_watermeter_results;
            purchaseOrderGroupBox.Text = Resources.Strings.Purchase_order;
            testerGroupBox.Text = Resources.Strings.Tester;
            onlyGoodCheckBox.Text = Resources.Strings.Print_only_good_results;
            onlyLastCheckBox.Text = Resources.Strings.Print_only_the_last_measurement;
            printButton.Text = Resources.Strings.PrintBtnText;
            cancelButton.Text = Resources.Strings.CancelBtnText;
        }

        /// <summary>
        /// Items keep the stored history order, and entry 0 becomes the default text; with an empty
        /// history the box stays blank.
        /// </summary>
        private void PrepareOrderCombo(ComboBox orderComboBox)
        {
            for (int i = 0; i < Program.LocalSettings.PurchaseOrderHistoryCount; i++)
            {
                orderComboBox.Items.Add(Program.LocalSettings.PurchaseOrderHistory[i]);
            }

            if (orderComboBox.Items.Count > 0)
            {
                orderComboBox.Text = orderComboBox.Items[0].ToString();
            }
        }

        private void PrepareTesterCombo(ComboBox testerComboBox)
        {
            for (int i = 0; i < Program.LocalSettings.TesterHistoryCount; i++)
            {
                testerComboBox.Items.Add(Program.LocalSettings.TesterHistory[i]);
            }

            if (testerComboBox.Items.Count > 0)
            {
                testerComboBox.Text = testerComboBox.Items[0].ToString();
            }
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            PurchaseOrder = purchaseOrderComboBox.Text;
            Tester = testerComboBox.Text;

            Program.LocalSettings.PrintOrderOnlyGoodResult = OnlyGoodResults = onlyGoodCheckBox.Checked;
            Program.LocalSettings.PrintOrderOnlyLastResult = OnlyLastResult = onlyLastCheckBox.Checked;

            Program.LocalSettings.PrintOrderLeft = Location.X;
            Program.LocalSettings.PrintOrderTop = Location.Y;

            // Each history is updated with a limit of 10 entries.
            bool tester = Program.LocalSettings.UpdateHistory(testerComboBox.Text, ref Program.LocalSettings.TesterHistory, 10);
            bool order = Program.LocalSettings.UpdateHistory(purchaseOrderComboBox.Text, ref Program.LocalSettings.PurchaseOrderHistory, 10);

            // Settings are saved here only when both UpdateHistory calls return false.
            if (!tester && !order)
            {
                Program.LocalSettings.Save();
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The flags and the saved settings are left as they were; only the two strings are
            // cleared.
            PurchaseOrder = string.Empty;
            Tester = string.Empty;

            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
