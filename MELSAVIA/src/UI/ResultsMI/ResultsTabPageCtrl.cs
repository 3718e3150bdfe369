using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Results;
using Results.Forms;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using WaterMeter = Results.Entities.WaterMeter;

namespace MELSAVIA.UI.ResultsMI
{
    /// <summary>
    /// The results tab: the results of the batch being measured, one panel per water meter
    /// position, with the items and the arrangement chosen in the local settings (for single,
    /// compound and heat meters separately). It is rebuilt when a procedure is selected and its
    /// values are refreshed whenever a test or the procedure is completed. The buttons open the
    /// arrangement dialog and the results of previous batches.
    /// </summary>
    public class ResultsTabPageCtrl : UserControl
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ResultsTabPageCtrl));

        private readonly Panel topPanel;
        private readonly Label batchLabel;
        private readonly Button arrangementButton;
        private readonly Button previousResultsButton;
        private readonly FlowLayoutPanel flowLayoutPanel;

        private IOneWMResultsCtrl[] wmRsltsCtrls = new IOneWMResultsCtrl[0];
        private IList<WaterMeter> shownMeters = new List<WaterMeter>();
        private BatchResults shownResults;

        public ResultsTabPageCtrl()
        {
            SuspendLayout();

            topPanel = new Panel { Dock = DockStyle.Top, Height = 36 };
            batchLabel = new Label { AutoSize = true, Location = new Point(6, 10) };
            previousResultsButton = new Button { Size = new Size(130, 26), UseVisualStyleBackColor = true, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            arrangementButton = new Button { Size = new Size(130, 26), UseVisualStyleBackColor = true, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            previousResultsButton.Click += previousResultsButton_Click;
            arrangementButton.Click += arrangementButton_Click;
            topPanel.Controls.Add(batchLabel);
            topPanel.Controls.Add(previousResultsButton);
            topPanel.Controls.Add(arrangementButton);
            topPanel.Resize += (s, e) => LayoutButtons();

            flowLayoutPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, WrapContents = true };

            Controls.Add(flowLayoutPanel);
            Controls.Add(topPanel);

            previousResultsButton.Text = Strings.Previous_results;
            arrangementButton.Text = Strings.Configuration;

            ResumeLayout(false);

            // Bridge events come from the bench's thread.
            Bridge.ProcedureSelectedHandler += (s, e) => OnUIThread(Rebuild);
            Bridge.TestCompletedHandler += (s, e) => OnUIThread(RefreshValues);
            Bridge.ProcedureCompletedHandler += (s, e) => OnUIThread(RefreshValues);
        }

        private void OnUIThread(Action action)
        {
            if (!IsHandleCreated)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                if (shownResults != ProcessData.BatchRslts)
                {
                    Rebuild();
                }
                else
                {
                    RefreshValues();
                }
            }
        }

        private void LayoutButtons()
        {
            arrangementButton.Location = new Point(topPanel.Width - arrangementButton.Width - 6, 5);
            previousResultsButton.Location = new Point(arrangementButton.Left - previousResultsButton.Width - 6, 5);
        }

        /// <summary>
        /// The kind of meters of the batch: that of its first enabled meter with data.
        /// </summary>
        private static MetersKind GetMetersKind(BatchResults results)
        {
            if (results != null && results.Batch != null && results.Batch.WaterMeters != null)
            {
                foreach (WaterMeter wm in results.Batch.WaterMeters)
                {
                    if (!wm.Disabled && wm.WaterMeterData != null)
                    {
                        return wm.WaterMeterData.Compound ? MetersKind.Compound
                             : wm.WaterMeterData.HeatMeter ? MetersKind.Heat : MetersKind.Single;
                    }
                }
            }
            return MetersKind.Single;
        }

        private static string[] GetItemsStr(MetersKind kind)
        {
            LocalSettings ls = Program.LocalSettings;
            switch (kind)
            {
                case MetersKind.Compound:
                    return ls.RsltItems_Screen_CombinedWM;
                case MetersKind.Heat:
                    return ls.RsltItems_Screen_HeatM;
                default:
                    return ls.RsltItems_Screen_SingleWM;
            }
        }

        private static void SetItemsStr(MetersKind kind, string[] items)
        {
            LocalSettings ls = Program.LocalSettings;
            switch (kind)
            {
                case MetersKind.Compound:
                    ls.RsltItems_Screen_CombinedWM = items;
                    break;
                case MetersKind.Heat:
                    ls.RsltItems_Screen_HeatM = items;
                    break;
                default:
                    ls.RsltItems_Screen_SingleWM = items;
                    break;
            }
        }

        /// <summary>
        /// Makes a panel for every meter position of the current batch (the disabled ones only
        /// when the settings say so) and fills them.
        /// </summary>
        public void Rebuild()
        {
            LocalSettings ls = Program.LocalSettings;
            BatchResults results = ProcessData.BatchRslts;
            shownResults = results;

            flowLayoutPanel.SuspendLayout();
            flowLayoutPanel.Controls.Clear();
            shownMeters = new List<WaterMeter>();

            if (results == null || results.Batch == null || results.Batch.WaterMeters == null || ls == null)
            {
                wmRsltsCtrls = new IOneWMResultsCtrl[0];
                batchLabel.Text = string.Empty;
                flowLayoutPanel.ResumeLayout();
                return;
            }

            batchLabel.Text = string.Format(Strings.Results_of_batch_0, results.Batch.BatchNr);
            IList<WMeterRsltItemSpec> items = WMeterRsltItemSpec.FromStrArray(GetItemsStr(GetMetersKind(results)));

            foreach (WaterMeter wm in results.Batch.WaterMeters)
            {
                if (ls.ShowDisabledPositions || !wm.Disabled)
                {
                    shownMeters.Add(wm);
                }
            }

            int perGroup = Math.Max(1, Math.Min(shownMeters.Count, ls.ResultsConfigMetersInOneGroup));
            int groups = Math.Max(1, (shownMeters.Count + perGroup - 1) / perGroup);
            bool horizontally = ls.ResultsConfigMeters == MetersArrangement.Horizontally;
            flowLayoutPanel.FlowDirection = horizontally ? FlowDirection.LeftToRight : FlowDirection.TopDown;
            int width = horizontally ? Math.Max(ls.ResultsConfigMinWidth, flowLayoutPanel.ClientSize.Width / perGroup - 6)
                                     : Math.Max(ls.ResultsConfigMinWidth, flowLayoutPanel.ClientSize.Width / groups - 6);
            int height = horizontally ? Math.Max(ls.ResultsConfigMinHeight, flowLayoutPanel.ClientSize.Height / groups - 6)
                                      : Math.Max(ls.ResultsConfigMinHeight, flowLayoutPanel.ClientSize.Height / perGroup - 6);

            wmRsltsCtrls = new IOneWMResultsCtrl[shownMeters.Count];
            for (int i = 0; i < shownMeters.Count; i++)
            {
                IOneWMResultsCtrl ctrl = ls.ResultsConfigTests == TestsArrangement.Horizontally
                    ? (IOneWMResultsCtrl)new OneWMResultsColumnsCtrl()
                    : new OneWMResultsRowsCtrl();
                ctrl.Width = width;
                ctrl.Height = height;
                if (!shownMeters[i].Disabled)
                {
                    ctrl.Update(items);
                }
                wmRsltsCtrls[i] = ctrl;
                flowLayoutPanel.Controls.Add((Control)ctrl);
            }
            if (ls.RsltsClmnWidths != null)
            {
                foreach (IOneWMResultsCtrl ctrl in wmRsltsCtrls)
                {
                    ctrl.Update(ls.RsltsClmnWidths);
                }
            }

            flowLayoutPanel.ResumeLayout();
            RefreshValues();
        }

        /// <summary>
        /// Shows the current values of the batch's meters.
        /// </summary>
        public void RefreshValues()
        {
            if (shownResults != ProcessData.BatchRslts)
            {
                Rebuild();
                return;
            }
            for (int i = 0; i < wmRsltsCtrls.Length && i < shownMeters.Count; i++)
            {
                if (!shownMeters[i].Disabled)
                {
                    wmRsltsCtrls[i].Update(shownMeters[i]);
                }
            }
        }

        private void arrangementButton_Click(object sender, EventArgs e)
        {
            LocalSettings ls = Program.LocalSettings;
            MetersKind kind = GetMetersKind(ProcessData.BatchRslts);

            ResultsArrangementDlg dlg = new ResultsArrangementDlg
            {
                TestsArrangement = ls.ResultsConfigTests,
                MetersArrangement = ls.ResultsConfigMeters,
                NrMetersInOneGroup = ls.ResultsConfigMetersInOneGroup,
                ShowDisabledPositions = ls.ShowDisabledPositions,
                MinWidth = ls.ResultsConfigMinWidth,
                MinHeight = ls.ResultsConfigMinHeight,
                MetersKind = kind,
                SelectedItems = WMeterRsltItemSpec.FromStrArray(GetItemsStr(kind))
            };
            if (dlg.ShowDialog() != DialogResult.OK || !dlg.Unlocked)
            {
                return;
            }

            ls.ResultsConfigTests = dlg.TestsArrangement;
            ls.ResultsConfigMeters = dlg.MetersArrangement;
            ls.ResultsConfigMetersInOneGroup = dlg.NrMetersInOneGroup;
            ls.ShowDisabledPositions = dlg.ShowDisabledPositions;
            ls.ResultsConfigMinWidth = dlg.MinWidth;
            ls.ResultsConfigMinHeight = dlg.MinHeight;
            SetItemsStr(kind, WMeterRsltItemSpec.ToStrArray(dlg.SelectedItems));
            if (wmRsltsCtrls.Length > 0)
            {
                ListView.ColumnHeaderCollection columns = wmRsltsCtrls[0].Columns;
                if (columns != null)
                {
                    int[] widths = new int[columns.Count];
                    for (int i = 0; i < columns.Count; i++)
                    {
                        widths[i] = columns[i].Width;
                    }
                    ls.RsltsClmnWidths = widths;
                }
            }
            ls.Save();

            Rebuild();
        }

        private void previousResultsButton_Click(object sender, EventArgs e)
        {
            try
            {
                new PreviousResultsDlg().ShowDialog();
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Previous results failed: {0}", ex);
                MessageBox.Show(ex.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
