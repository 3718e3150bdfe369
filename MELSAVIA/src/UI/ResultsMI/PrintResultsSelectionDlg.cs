/*
 * Lets the user pick one results printer from a list the caller supplies. The constructor fills
 * the combo box with each printer's Name. OK maps the chosen name back to a printer object, stores
 * it in SelectedPrinter and returns DialogResult.OK. Cancel returns DialogResult.Cancel and leaves
 * SelectedPrinter unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Resources;

namespace MELSAVIA.UI.ResultsMI
{
    public partial class PrintResultsSelectionDlg : Form
    {
        private readonly IList<IResultsPrinter> printers;
        public IResultsPrinter SelectedPrinter;

        /// <summary>
        /// A null list leaves the combo box empty, so OK can only show the error message.
        /// </summary>
        public PrintResultsSelectionDlg(IList<IResultsPrinter> printers)
        {
            this.printers = printers;
            InitializeComponent();
            Localize();

            if (printers != null)
                foreach (IResultsPrinter prn in printers)
                    printersComboBox.Items.Add(prn.Name);
        }
        private void Localize()
        {
            Text = MELSAVIA.Resources.Strings.Printer_selection;
            printerLabel.Text = MELSAVIA.Resources.Strings.Printer;
            okButton.Text = MELSAVIA.Resources.Strings.OkBtnText;
            cancelButton.Text = MELSAVIA.Resources.Strings.CancelBtnText;
        }
        private void okButton_Click(object sender, EventArgs e)
        {
            // Printers are matched by name, so if two printers share a name, the first one in the
            // list is chosen.
            if (printersComboBox.SelectedItem != null)
                SelectedPrinter = printers.FirstOrDefault(x => x.Name == printersComboBox.SelectedItem.ToString());

            if (SelectedPrinter == null)
            {
                MessageBox.Show("Invalid selection");
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
