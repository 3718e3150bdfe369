/*
 * Shows the test results of a batch's water meters in a dialog, with one results control per shown
 * meter laid out in a flow panel. The caller sets the public fields before showing the form. On
 * load, the form restores its saved bounds, builds the controls, applies the column widths and
 * then fills in each meter's results. A one-second timer resizes the controls once the panel has
 * stopped changing size. Clicking a meter's control opens a detail dialog, loading reference
 * records from the tracing database when it is available. On closing, the form writes its bounds
 * back into the Popup fields so the caller can read them.
 */
using Common;
using log4net;
using NHibernate.Criterion;
using Results.Entities;
using SharedDatabase;
using SharedDatabase.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Results.Forms
{
    /// <summary>
    /// Shows the one or more water meters results in columns
    /// </summary>
    public partial class BatchResultsDlg : Form
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(BatchResultsDlg));

        /// <summary>
        /// Public configuration that the caller fills in before the form loads. The four Popup
        /// fields are also written back when the form closes.
        /// </summary>
        public BatchResults Results;
        public IList<WMeterRsltItemSpec> Items;
        public MetersArrangement MetersArrangement;
        public TestsArrangement TestsArrangement;
        /// <summary>
        /// Requested number of meters per row or column. It is clamped to between 1 and the number
        /// of shown meters when the controls are built.
        /// </summary>
        public int NrMetersInOneGroup;
        public bool ShowDisabledPositions;
        public int MinWidth;
        public int MinHeight;
        public int PopupResultsLeft;
        public int PopupResultsTop;
        public int PopupResultsWidth;
        public int PopupResultsHeight;
        /// <summary>
        /// Column widths passed to every results control after the controls are created.
        /// </summary>
        public int[] RsltsClmnWidths;
        /// <summary>
        /// When null, meters are not filtered by serial number. Otherwise only meters whose
        /// SerialNr is in this list are shown.
        /// </summary>
        public IList<string> SerialNrs;

        /// <summary>
        /// Holds one control per shown meter, in batch order. UpdateResults depends on this order
        /// to pair each control with its meter. The field stays null until the form loads.
        /// </summary>
        private IOneWMResultsCtrl[] wmRsltsCtrl;
        private IOneWMResultsCtrl firstEnabledControl;
        /// <summary>
        /// lastRedraw and lastSizeChange are compared by OnTimer to decide whether the controls
        /// need resizing.
        /// </summary>
        private DateTime lastRedraw;
        private DateTime lastSizeChange;
        /// <summary>
        /// The constructor starts both of these at 1 so the timer's divisions cannot divide by zero
        /// before the controls are built.
        /// </summary>
        private int metersInOneGroup;
        private int nrGroups;

        private Timer timer;
        public BatchResultsDlg()
        {
            InitializeComponent();

            firstEnabledControl = null;
            lastSizeChange = DateTime.Now;
            nrGroups = 1;
            metersInOneGroup = 1;

            // The timer ticks every 1000 ms and is disposed together with the form.
            timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += OnTimer;
            timer.Start();
            this.Disposed += (s, args) => timer.Dispose();
        }

        private void BatchResultsDlg_Load(object sender, EventArgs e)
        {
            // A value of 0 means nothing was saved, so a window saved at exactly Left 0 or Top 0
            // keeps its default position.
            if (PopupResultsLeft != 0)
                this.Left = PopupResultsLeft;
            if (PopupResultsTop != 0)
                this.Top = PopupResultsTop;
            if (PopupResultsWidth != 0)
                this.Width = PopupResultsWidth;
            if (PopupResultsHeight != 0)
                this.Height = PopupResultsHeight;

            // The controls must exist before column widths and results are applied to them.
            CreateControlsAndFillPanel(Results);

            UpdateColumnWidths(RsltsClmnWidths);

            UpdateResults(Results);
        }

        void OnDoubleClick(object sender, WaterMeterEventArgs args)
        {
            int position = args.WMPosition;

            // Picks the first enabled meter at the clicked position. A position of 0 or less, or
            // one held only by disabled meters, shows the no-meter message.
            if (position > 0)
            {
                foreach (var meter in Results.Batch.WaterMeters)
                {
                    if (!meter.Disabled && meter.WMPosition == position)
                    {
                        ShowMoreWMResults(meter);
                        return;
                    }
                }
            }

            MessageBox.Show(global::Results.Resources.Strings.No_water_meter);
        }

        private void UpdateColumnWidths(int[] columnWidths)
        {
            foreach (var ctl in wmRsltsCtrl)
                ctl.Update(columnWidths);
        }

        private void UpdateScrollpositions(int scrollStart)
        {
        }


        private void CreateControlsAndFillPanel(BatchResults results)
        {
            // With no results, the array is set to empty rather than null so later loops over it
            // do nothing.
            if (results == null || results.WMPositionsCount == 0)
            {
                flowLayoutPanel.Controls.Clear();
                wmRsltsCtrl = new OneWMResultsRowsCtrl[0];
                firstEnabledControl = null;
                return;
            }

            int nrMeters = 0;
            // This filter must match the one in the build loop and in UpdateResults. Otherwise the
            // number of controls and the pairing of controls to meters would drift apart.
            for (int i = 0; i < results.Batch.WaterMeters.Count; i++)
            {
                if ((ShowDisabledPositions || !results.Batch.WaterMeters[i].Disabled)
                     && ((SerialNrs == null) || (SerialNrs.Contains(results.Batch.WaterMeters[i].SerialNr))))
                {
                    nrMeters++;
                }
            }

            // Example: with 10 shown meters and NrMetersInOneGroup of 4, metersInOneGroup is 4 and
            // nrGroups is (10+3)/4 = 3. A setting of 0 gives 1 meter per group and 10 groups.
            metersInOneGroup = Math.Max(1, Math.Min(nrMeters, NrMetersInOneGroup));
            nrGroups = Math.Max(1, (nrMeters + metersInOneGroup - 1) / metersInOneGroup);

            int wmRsltsWidth = 0;
            int wmRsltsHeight = 0;

            if (MetersArrangement == MetersArrangement.HorizontalInFunctionOfWMPosition)
            {
                flowLayoutPanel.FlowDirection = FlowDirection.LeftToRight;

                // Example: a 1058×721 panel with 4 meters per row and 3 rows gives a width of
                // 1058/4−6 = 258 and a height of 721/3−6 = 234, unless MinWidth or MinHeight is
                // larger.
                wmRsltsWidth = Math.Max(MinWidth, flowLayoutPanel.Width / metersInOneGroup - 6);
                wmRsltsHeight = Math.Max(MinHeight, flowLayoutPanel.Height / nrGroups - 6);
            }
            else
            {
                flowLayoutPanel.FlowDirection = FlowDirection.TopDown;

                wmRsltsWidth = Math.Max(MinWidth, flowLayoutPanel.Width / nrGroups - 6);
                wmRsltsHeight = Math.Max(MinHeight, flowLayoutPanel.Height / metersInOneGroup - 6);
            }

            flowLayoutPanel.SuspendLayout();

            flowLayoutPanel.Controls.Clear();
            flowLayoutPanel.WrapContents = true;
            flowLayoutPanel.AutoScroll = true;

            wmRsltsCtrl = new IOneWMResultsCtrl[nrMeters];
            int nr = 0;
            firstEnabledControl = null;

            for (int i = 0; i < results.Batch.WaterMeters.Count; i++)
            {
                if ((ShowDisabledPositions || !results.Batch.WaterMeters[i].Disabled)
                     && ((SerialNrs == null) || (SerialNrs.Contains( results.Batch.WaterMeters[i].SerialNr))))
                {
                    if (TestsArrangement == TestsArrangement.HorizontalInFunctionOfWMPosition)
                    {
                        wmRsltsCtrl[nr] = new OneWMResultsColumnsCtrl();
                    }
                    else
                    {
                        wmRsltsCtrl[nr] = new OneWMResultsRowsCtrl();
                    }
                    wmRsltsCtrl[nr].Width = wmRsltsWidth;
                    wmRsltsCtrl[nr].Height = wmRsltsHeight;
                    // When disabled positions are shown, their controls get a size but no items
                    // and no click handler, and they cannot become firstEnabledControl.
                    if (!results.Batch.WaterMeters[i].Disabled)
                    {
                        if (firstEnabledControl == null && !results.Batch.WaterMeters[i].Disabled)
                        {
                            firstEnabledControl = wmRsltsCtrl[nr];
                        }

                        wmRsltsCtrl[nr].Update(Items);
                        wmRsltsCtrl[nr].WMResultsClickedHandler += (s, args) =>
                        {
                            // The click can be raised off the UI thread, so it is marshalled
                            // through Invoke before OnDoubleClick touches the form or opens
                            // dialogs.
                            if (this.InvokeRequired)
                                this.Invoke(new EventHandler<WaterMeterEventArgs>(OnDoubleClick), s, args);
                            else
                                OnDoubleClick(s, args);
                        };
                    }
                    flowLayoutPanel.Controls.Add(wmRsltsCtrl[nr] as UserControl);

                    nr++;
                }
            }

            flowLayoutPanel.ResumeLayout();

            // Marks the build time. OnTimer treats only size changes after this moment as pending.
            lastRedraw = DateTime.Now;
        }

        /// <summary>
        /// Fills the table with test results.
        /// </summary>
        /// <param name="results"></param>
        private void UpdateResults(BatchResults results)
        {
            if (results != null && results.Batch != null && results.Batch.WaterMeters != null)
            {
                // nr advances only for meters that pass the filter, so the nth control receives
                // the nth shown meter. The bound check stops it at the array's end.
                int nr = 0;
                for (int i = 0; i < results.Batch.WaterMeters.Count; i++)
                {
                    if ((ShowDisabledPositions || !results.Batch.WaterMeters[i].Disabled)
                        && ((SerialNrs == null) || (SerialNrs.Contains(results.Batch.WaterMeters[i].SerialNr))))
                    {
                       if (nr < wmRsltsCtrl.Length)
                            wmRsltsCtrl[nr++].Update(results.Batch.WaterMeters[i]);
                    }
                }
            }
        }

        /// <summary>
        /// To Show all information.
        /// </summary>
        /// <param name="wm"></param>
        private void ShowMoreWMResults(WaterMeter wm)
        {
            // Without a session factory or a serial number, the detail dialog opens with a null
            // reference list instead of querying.
            if ((SharedDatabase.TracingDB.SessionFactory == null) || String.IsNullOrEmpty(wm.SerialNr))
            {
                new MoreWMResultsDlg(wm, null).ShowDialog();
                return;
            }

            using (var session = SharedDatabase.TracingDB.SessionFactory.OpenSession())
            {
                // Loads reference records whose Code1 equals the meter's serial number, newest
                // first. The dialog opens inside the using block, so the session stays open while
                // the dialog is shown.
                IList<ReferenceRecord> referenceList =
                    session.QueryOver<ReferenceRecord>()
                        .Where(x => x.Code1 == wm.SerialNr)
                        .OrderBy(x => x.Timestamp).Desc
                        .List();

                new MoreWMResultsDlg(wm, referenceList).ShowDialog();
            }
        }

        private void BatchResultsDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the current bounds so the caller can pass them back in on the next opening.
            PopupResultsLeft = this.Left;
            PopupResultsTop = this.Top;
            PopupResultsWidth = this.Width;
            PopupResultsHeight = this.Height;
        }

        private void flowLayoutPanel_SizeChanged(object sender, EventArgs e)
        {
            lastSizeChange = DateTime.Now;
        }

        private void OnTimer(System.Object source, EventArgs e)
        {
            // Acts only if the panel changed size after the last build.
            if (DateTime.Compare(lastSizeChange, lastRedraw) > 0)
            {
                // The timer can still tick while the form is being torn down, so a disposed panel
                // is skipped.
                if(!flowLayoutPanel.IsDisposed)
                { 

                DateTime now = DateTime.Now;

                // Waits until more than one second has passed since the last size change, so a
                // drag-resize triggers no work until it settles.
                if (DateTime.Compare(lastSizeChange + new TimeSpan(0, 0, 1), now) < 0)
                { 
                    
                    int wmRsltsWidth = 0;
                    int wmRsltsHeight = 0;

                    // Uses the same size formula as CreateControlsAndFillPanel, with the group
                    // counts from the last build.
                    if (MetersArrangement == MetersArrangement.HorizontalInFunctionOfWMPosition)
                    {
                        flowLayoutPanel.FlowDirection = FlowDirection.LeftToRight;

                        wmRsltsWidth = Math.Max(MinWidth, flowLayoutPanel.Width / metersInOneGroup - 6);
                        wmRsltsHeight = Math.Max(MinHeight, flowLayoutPanel.Height / nrGroups - 6);
                    }
                    else
                    {
                        flowLayoutPanel.FlowDirection = FlowDirection.TopDown;

                        wmRsltsWidth = Math.Max(MinWidth, flowLayoutPanel.Width / nrGroups - 6);
                        wmRsltsHeight = Math.Max(MinHeight, flowLayoutPanel.Height / metersInOneGroup - 6);
                    }

                    if (wmRsltsCtrl != null)
                    {
                        flowLayoutPanel.SuspendLayout();

                        foreach (var ctrl in wmRsltsCtrl)
                        {
                            ctrl.Width = wmRsltsWidth;
                            ctrl.Height = wmRsltsHeight;
                        }

                        flowLayoutPanel.ResumeLayout();
                    }
                }
            }
        }
        }

    }
}
