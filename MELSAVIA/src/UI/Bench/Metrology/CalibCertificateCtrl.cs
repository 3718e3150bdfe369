/*
 * Shows the calibration certificate data of one configuration in a captioned four-row grid and
 * copies the edits back. The configuration is either a single-certificate configuration or one
 * slot of a multi-range configuration. Values come in through Refresh, which passes them through
 * ShowValues to turn null text into empty text and replace dates the pickers can't hold. They go
 * out through Update, which writes back every control's current content with the time of day
 * removed. Browse and open work only on the path text box, so a chosen file reaches the
 * configuration only on the next Update.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.UI.Bench.Metrology
{
    /// <summary>
    /// The calibration certificate of a measuring device on a metrology tab: its number, the file
    /// with the certificate (which can be chosen and opened), the date of the calibration and the
    /// date it is valid until. Refresh shows the values of a configuration, Update writes the
    /// edited values back to it; the fields can be edited after Unlock.
    /// A device with several calibration ranges has a certificate per range (rangeIx1, 1-based).
    /// </summary>
    public class CalibCertificateCtrl : UserControl
    {
        private readonly GroupBox groupBox;
        private readonly Label certificateLabel;
        private readonly TextBox certificateTextBox;
        private readonly Label pathLabel;
        private readonly TextBox pathTextBox;
        private readonly Button browseButton;
        private readonly Button openButton;
        private readonly Label calibDateLabel;
        private readonly DateTimePicker calibDatePicker;
        private readonly Label validDateLabel;
        private readonly DateTimePicker validDatePicker;

        public CalibCertificateCtrl()
        {
            // Layout is held back while the children are added; ResumeLayout(false) below lets the
            // pending layout run on the next layout pass instead of forcing one at once.
            SuspendLayout();

            groupBox = new GroupBox();
            groupBox.Dock = DockStyle.Fill;
            groupBox.Text = Strings.Calibration_certificate;

            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            // Column 0 holds the auto-sized labels and column 1 takes all remaining width. Columns
            // 2 and 3 are sized to the two small buttons of the path row.
            table.ColumnCount = 4;
            table.RowCount = 4;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            // Four equal rows of 25 percent each, so the rows share whatever height the group box
            // gets.
            for (int i = 0; i < 4; i++)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 25));
            }

            certificateLabel = MakeLabel(Strings.Certificate);
            // Every input starts disabled. No method of this control disables them again once
            // Unlock has enabled them.
            certificateTextBox = new TextBox { Dock = DockStyle.Fill, Enabled = false };
            pathLabel = MakeLabel(Strings.Paths);
            pathTextBox = new TextBox { Dock = DockStyle.Fill, Enabled = false };
            browseButton = new Button { Text = "...", Width = 28, Enabled = false, UseVisualStyleBackColor = true };
            browseButton.Click += browseButton_Click;
            // The open button is never disabled, so a certificate file can be opened while the
            // control is still locked.
            openButton = new Button { Text = ">", Width = 28, UseVisualStyleBackColor = true };
            openButton.Click += openButton_Click;
            calibDateLabel = MakeLabel(Strings.Date);
            calibDatePicker = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Short, Enabled = false };
            validDateLabel = MakeLabel(Strings.Valid_until);
            validDatePicker = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Short, Enabled = false };

            table.Controls.Add(certificateLabel, 0, 0);
            table.Controls.Add(certificateTextBox, 1, 0);
            // Spanning columns 1 to 3 makes the text box reach the right edge, as far as the path
            // row with its two buttons.
            table.SetColumnSpan(certificateTextBox, 3);
            table.Controls.Add(pathLabel, 0, 1);
            table.Controls.Add(pathTextBox, 1, 1);
            table.Controls.Add(browseButton, 2, 1);
            table.Controls.Add(openButton, 3, 1);
            table.Controls.Add(calibDateLabel, 0, 2);
            table.Controls.Add(calibDatePicker, 1, 2);
            table.SetColumnSpan(calibDatePicker, 3);
            table.Controls.Add(validDateLabel, 0, 3);
            table.Controls.Add(validDatePicker, 1, 3);
            table.SetColumnSpan(validDatePicker, 3);

            groupBox.Controls.Add(table);
            Controls.Add(groupBox);
            Size = new Size(240, 100);

            ResumeLayout(false);
        }

        private static Label MakeLabel(string text)
        {
            // In a table cell, anchoring only to the left keeps the auto-sized label at its text
            // width, on the left of the cell and centred vertically.
            return new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left };
        }

        /// <summary>
        /// Enables every input except the open button, which is always enabled.
        /// </summary>
        public void Unlock()
        {
            certificateTextBox.Enabled = true;
            pathTextBox.Enabled = true;
            browseButton.Enabled = true;
            calibDatePicker.Enabled = true;
            validDatePicker.Enabled = true;
        }

        /// <summary>
        /// These Refresh and Update overloads take a configuration argument. Called with no
        /// argument, Refresh and Update resolve to the Control repaint methods instead. A null
        /// configuration leaves the controls unchanged.
        /// </summary>
        public void Refresh(ICalibInfoCfg cfg)
        {
            if (cfg == null)
            {
                return;
            }
            ShowValues(cfg.CalibCertificateNr, cfg.CertPath, cfg.CalibDate, cfg.CalibValidDate);
        }

        /// <summary>
        /// rangeIx1 is handed unchanged to each of the four getters; this control neither checks
        /// nor shifts it.
        /// </summary>
        public void Refresh(ICalibRangesCfg cfg, int rangeIx1)
        {
            if (cfg == null)
            {
                return;
            }
            ShowValues(cfg.GetCalibCertificate(rangeIx1), cfg.GetCertPath(rangeIx1), cfg.GetCalibDate(rangeIx1), cfg.GetCalibValidDate(rangeIx1));
        }

        /// <summary>
        /// All four values are written, changed or not. A null configuration is ignored, as in
        /// Refresh.
        /// </summary>
        public void Update(ICalibInfoCfg cfg)
        {
            if (cfg == null)
            {
                return;
            }
            cfg.CalibCertificateNr = certificateTextBox.Text;
            cfg.CertPath = pathTextBox.Text;
            // .Date writes midnight of the chosen day. A picker set to today by ToPickerDate
            // therefore gives today's date here, so a refresh-then-update round trip turns an
            // unset date into today.
            cfg.CalibDate = calibDatePicker.Value.Date;
            cfg.CalibValidDate = validDatePicker.Value.Date;
        }

        public void Update(ICalibRangesCfg cfg, int rangeIx1)
        {
            if (cfg == null)
            {
                return;
            }
            // The same four values go to the slot named by rangeIx1, in the same order as the
            // single-certificate overload.
            cfg.SetCalibCertificate(rangeIx1, certificateTextBox.Text);
            cfg.SetCertPath(rangeIx1, pathTextBox.Text);
            cfg.SetCalibDate(rangeIx1, calibDatePicker.Value.Date);
            cfg.SetCalibValidDate(rangeIx1, validDatePicker.Value.Date);
        }

        /// <summary>
        /// A date the picker cannot show (an unset DateTime.MinValue) shows as today.
        /// </summary>
        private void ShowValues(string certificate, string path, DateTime calibDate, DateTime validDate)
        {
            // Null text is shown as empty, so a following Update writes an empty string where the
            // configuration held null.
            certificateTextBox.Text = certificate ?? string.Empty;
            pathTextBox.Text = path ?? string.Empty;
            calibDatePicker.Value = ToPickerDate(calibDate);
            validDatePicker.Value = ToPickerDate(validDate);
        }

        private static DateTime ToPickerDate(DateTime date)
        {
            // Setting a DateTimePicker's Value outside its MinimumDateTime to MaximumDateTime
            // range throws ArgumentOutOfRangeException. Mapping such a date to today lets every
            // configuration be shown.
            if (date < DateTimePicker.MinimumDateTime || date > DateTimePicker.MaximumDateTime)
            {
                return DateTime.Today;
            }
            return date;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog however the handler leaves.
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // With a current path, the dialog starts in that folder with that file name filled
                // in.
                if (!string.IsNullOrEmpty(pathTextBox.Text))
                {
                    try
                    {
                        // Path.GetDirectoryName and Path.GetFileName can throw ArgumentException
                        // for a path with characters not allowed in a path.
                        dlg.InitialDirectory = Path.GetDirectoryName(pathTextBox.Text);
                        dlg.FileName = Path.GetFileName(pathTextBox.Text);
                    }
                    catch (ArgumentException)
                    {
                        // Not a valid path: the dialog starts where it wants.
                    }
                }
                // Cancel leaves the text box as it was.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    pathTextBox.Text = dlg.FileName;
                }
            }
        }

        private void openButton_Click(object sender, EventArgs e)
        {
            // An empty path or one naming no existing file does nothing and shows no message.
            if (string.IsNullOrEmpty(pathTextBox.Text) || !File.Exists(pathTextBox.Text))
            {
                return;
            }
            try
            {
                // The path goes to Process.Start. Any exception it throws is shown in an error box
                // instead of leaving the click handler.
                System.Diagnostics.Process.Start(pathTextBox.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
