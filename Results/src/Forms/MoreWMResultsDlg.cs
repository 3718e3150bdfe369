/*
 * Builds a tabbed dialog for one water meter. The constructor fills the results and chart tabs,
 * then either shows production tracing for the first reference record or removes the tracing tab
 * when no list is passed. The Tabs values are used as indexes into tabControl1.TabPages, so they
 * depend on the pages being added in the order All results, Graphs, Production tracing. Localize
 * runs right after InitializeComponent and before any tab is removed, because it indexes all three
 * pages.
 */
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using SharedDatabase.Entities;
using Results.Entities;
using SharedDatabase;

namespace Results.Forms
{
    public partial class MoreWMResultsDlg : Form
    {
        /// <summary>
        /// Indexes match the order in which the pages are added to tabControl1. Removing a page
        /// shifts the index of every page after it.
        /// </summary>
        private enum Tabs
        {
            Results                                                         = 0,
            Graph                                                           = 1,
            Tracing                                                         = 2
        }

        public MoreWMResultsDlg(WaterMeter wm, IList<ReferenceRecord> refRecords)
        {
            InitializeComponent();
            Localize();

            ShowAllResults(wm);
            ShowChart(wm);

            // A null list removes the tracing tab, while an empty non-null list keeps it and shows
            // the no-records message. Graph is selected first, and Tracing is the last page, so
            // removing it does not disturb that selection.
            if (refRecords == null) {
                tabControl1.SelectTab((int)Tabs.Graph);
                tabControl1.TabPages.RemoveAt((int)Tabs.Tracing);
            }
            else {
                tabControl1.SelectTab((int)Tabs.Tracing);
                ShowTracingResults(wm, refRecords);
            }
        }

        private void Localize()
        {
            Text = Resources.Strings.Water_meter_results;
            tabControl1.TabPages[(int)Tabs.Results].Text                    = Resources.Strings.All_results;
            tabControl1.TabPages[(int)Tabs.Graph  ].Text                    = Resources.Strings.Graphs;
            tabControl1.TabPages[(int)Tabs.Tracing].Text                    = Resources.Strings.Production_tracing_results;
        }

        private void ShowAllResults(WaterMeter wMtr)
        {
        }

        private void ShowChart(WaterMeter wm)
        {
            // Adds the chart control built by Output.WMChart.GetChart for this meter to the Graphs
            // page.
            tabControl1.TabPages[(int)Tabs.Graph].Controls.Add(Output.WMChart.GetChart(wm, false));
        }

        private void ShowTracingResults(WaterMeter wm, IList<ReferenceRecord> refRecords)
        {
            // The ten headers must stay in the same order as the ten strings built in itemData
            // below. Widths are in pixels.
            tracingResultsListView.Columns.Add(Resources.Strings.Name, 100);
            tracingResultsListView.Columns.Add(Resources.Strings.Code, 150);
            tracingResultsListView.Columns.Add(Resources.Strings.Result, 70);
            tracingResultsListView.Columns.Add(Resources.Strings.Note, 100);
            tracingResultsListView.Columns.Add(Resources.Strings.Date_and_time, 110);
            tracingResultsListView.Columns.Add(Resources.Strings.Workstep, 100);
            tracingResultsListView.Columns.Add(Resources.Strings.Workplace, 100);
            tracingResultsListView.Columns.Add(Resources.Strings.User, 100);
            tracingResultsListView.Columns.Add(Resources.Strings.Order, 90);
            tracingResultsListView.Columns.Add(Resources.Strings.Workflow, 450);

            if (refRecords == null || refRecords.Count == 0)
                messageLabel.Text = Resources.Strings.No_records_in_production_tracing_DB;
            else {
                // select only the first record
                ReferenceRecord refRecord   = refRecords[0];
                string workflow             = refRecord.Workflow;

                foreach (Record resultRecord in refRecord.Records) {
                    string[] itemData = {
                        resultRecord.Name != null ? resultRecord.Name : "<none>",
                        resultRecord.Code != null ? resultRecord.Code : "<none>",
                        resultRecord.Result.ToString(),
                        resultRecord.Note != null ? resultRecord.Note : "<none>",
                        resultRecord.StepRecord != null ? resultRecord.StepRecord.Timestamp.ToString("dd.MM.yyyy  HH:mm:ss") : string.Empty,
                        resultRecord.StepRecord != null && resultRecord.StepRecord.Workstep != null ? resultRecord.StepRecord.Workstep : "<none>",
                        resultRecord.StepRecord != null && resultRecord.StepRecord.Workplace != null ? resultRecord.StepRecord.Workplace : "<none>",
                        resultRecord.StepRecord != null && resultRecord.StepRecord.User != null ? resultRecord.StepRecord.User : "<none>",
                        refRecord.POName != null ? refRecord.POName : "<none>",
                        refRecord.Workflow != null ? refRecord.Workflow : "<none>"
                    };

                    tracingResultsListView.Items.Add(new ListViewItem(itemData));
                }
            }
        }
    }
}
