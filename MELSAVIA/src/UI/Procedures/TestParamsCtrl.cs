/*
 * Shows one list row per test of the parent dialog's loaded procedure, with a column per parameter
 * from that test's provider, and lets an unlocked user edit cells in place. Initialize must run
 * once after the full constructor: it builds the columns and one hidden editor per parameter,
 * subscribes the list events and draws the rows. Clicking a cell opens its editor, and ending the
 * edit validates the value and stores it in the row's provider. Right-clicking copies a value down
 * the column, and UpdateAll asks each provider to write back into its database entity.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Common;
using Common.Forms;
using Config.Entities;
using MELSAVIA.Rig.Various.ErrorFlags;
using MELSAVIA.Resources;
using Test = Config.Entities.Test;

namespace MELSAVIA.UI.Procedures
{
    public partial class TestParamsCtrl : UserControl
    {
        private ProcedureDlg parent;
        /// <summary>
        /// When true, column 0 holds the test name, so each parameter column sits one place to the
        /// right of its parameter index.
        /// </summary>
        private bool showTestsColumn;
        private MELSAVIA.Rig.Generic.IComponent cmpnt;
        /// <summary>
        /// Parallel to the procedure's tests, with a null entry where a test has no provider.
        /// </summary>
        private IList<IParamsProvider> testParamsProviders;
        /// <summary>
        /// Parameter count of the widest provider; every drawn row gets this many parameter cells.
        /// </summary>
        private int paramsCount;
        /// <summary>
        /// One editor per parameter, indexed by parameter index rather than by list column.
        /// </summary>
        private Control[] editors;
        private bool unlocked;

        public void Unlock()
        {
            unlocked = true;
        }

        public ListViewEx LVEx
        {
            get { return listViewEx; }
        }

        public TestParamsCtrl()
        {
            InitializeComponent();
            testParamsProviders = new List<IParamsProvider>();
        }

        public TestParamsCtrl(ProcedureDlg parent, MELSAVIA.Rig.Generic.IComponent cmpnt, bool showTestsColumn)
            : this()
        {
            this.parent = parent;
            this.showTestsColumn = showTestsColumn;

            this.cmpnt = cmpnt;

            this.unlocked = false;

            SuspendLayout();

            this.Dock = DockStyle.Fill;
            this.listViewEx.Dock = DockStyle.Fill;
            this.listViewEx.AllowColumnReorder = false;
            this.listViewEx.DoubleClickActivation = false;
            this.listViewEx.FullRowSelect = true;
            this.listViewEx.GridLines = true;
            this.listViewEx.Location = new System.Drawing.Point(0, 0);
            this.listViewEx.TabIndex = 0;
            this.listViewEx.UseCompatibleStateImageBehavior = false;
            this.listViewEx.View = View.Details;

            ResumeLayout(false);
        }

        public void Initialize()
        {
            IParamsProvider sampleToCreateHeader;
            testParamsProviders = GetTestParamsProviders(parent.LoadedProcedure.Tests, out sampleToCreateHeader);

            // When no test has a provider, no columns or editors are created and paramsCount stays
            // zero.
            if (sampleToCreateHeader != null)
            {
                if (showTestsColumn)
                {
                    listViewEx.Columns.Add(Strings.Test, 70);
                }

                paramsCount = sampleToCreateHeader.ParamsCount();

                editors = new Control[paramsCount];
                for (int i = 0; i < paramsCount; ++i)
                {
                    listViewEx.Columns.Add(sampleToCreateHeader.ParamName(i), 90);
                    ICollection<string> propValues = sampleToCreateHeader.ParamValues(i);

                    // A null value list means free text; otherwise the editor is a combo box
                    // offering exactly those values.
                    if (propValues == null)
                    {
                        this.editors[i] = new TextBox();
                    }
                    else
                    {
                        ComboBox cb = new ComboBox();
                        foreach (string propValue in propValues)
                        {
                            cb.Items.Add(propValue);
                        }

                        this.editors[i] = cb;
                    }

                    // Editors start hidden inside this control until StartEditing is handed one
                    // for a clicked cell.
                    this.editors[i].Visible = false;
                    this.Controls.Add(this.editors[i]);
                }
            }

            // Subscribed here rather than in the constructor, so calling Initialize twice would
            // add the columns and handlers twice.
            listViewEx.SubItemClicked += new SubItemEventHandler(listViewEx_SubItemClicked);
            listViewEx.SubItemRightClicked += new SubItemEventHandler(listViewEx_SubItemRightClicked);
            listViewEx.SubItemEndEditing += new SubItemEndEditingEventHandler(listViewEx_SubItemEndEditing);

            RedrawAll();
        }

        /// <summary>
        /// Returns one entry per test, in order and nulls included, and picks as header sample the
        /// first provider with the strictly largest count: counts 3, 5, 5 choose the second test's
        /// provider.
        /// </summary>
        private IList<IParamsProvider> GetTestParamsProviders(IList<Test> tests, out IParamsProvider sampleToCreateHeader)
        {
            IList<IParamsProvider> result = new List<IParamsProvider>();
            sampleToCreateHeader = null;

            foreach (Test test in tests)
            {
                IParamsProvider item = cmpnt.Cfg.GetUITestParamsProvider(test);
                if (item != null)
                {
                    if (sampleToCreateHeader == null || item.ParamsCount() > sampleToCreateHeader.ParamsCount())
                        sampleToCreateHeader = item;
                }
                result.Add(item);
            }

            return result;
        }

        private void listViewEx_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // Converts the list column to a parameter index; with the tests column shown, clicking
            // column 0 gives -1 and is ignored. Rows whose Tag is null cannot be edited.
            int ix = showTestsColumn ? e.SubItem - 1 : e.SubItem;
            if (unlocked && e.Item.Tag != null
                && ix < editors.Length
                && ix >= 0)
            {
                listViewEx.StartEditing(editors[ix], e.Item, e.SubItem);
            }
        }

        /// <summary>
        /// After confirmation, rows are walked top to bottom. Rows above the clicked one are passed
        /// over, and the clicked row supplies the text and background colour. Each row below takes
        /// them if it has that column and its provider accepts the value, and rows without a
        /// provider are left alone.
        /// </summary>
        private void listViewEx_SubItemRightClicked(object sender, SubItemEventArgs e)
        {
            int ix = showTestsColumn ? e.SubItem - 1 : e.SubItem;
            if (unlocked && e.Item.Tag != null
                && ix < editors.Length
                && ix >= 0)
            {
                if (MessageBox.Show(Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell,
                        Strings.Confirmation,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    int col = e.SubItem;

                    string text = null;
                    Color backColor = Color.White;

                    foreach (ListViewItem item in listViewEx.Items)
                    {
                        if (text != null)
                        {
                            if (item.SubItems.Count > col)
                            {
                                string valueNotValidMessage;
                                IParamsProvider provider = item.Tag as IParamsProvider;
                                // A provider is updated only when it accepts the value; otherwise
                                // the cell keeps its old text.
                                if (provider != null && provider.ValidateParam(ix, text, out valueNotValidMessage))
                                {
                                    provider.UpdateParam(ix, text);
                                    item.SubItems[col].Text = text;
                                    item.SubItems[col].BackColor = backColor;
                                }
                            }
                        }
                        else if (item == e.Item)
                        {
                            text = item.SubItems[col].Text;
                            backColor = item.SubItems[col].BackColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reached only for rows with a provider, since editing starts only when Tag is set. A
        /// rejected value shows the provider's message, restores the cell's previous text and
        /// cancels the edit.
        /// </summary>
        private void listViewEx_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            string valueNotValidMessage;

            int ix = showTestsColumn ? e.SubItem - 1 : e.SubItem;

            if ((e.Item.Tag as IParamsProvider).ValidateParam(ix, e.DisplayText, out valueNotValidMessage))
            {
                (e.Item.Tag as IParamsProvider).UpdateParam(ix, e.DisplayText);
                return;
            }
            else
            {
                MessageBox.Show(valueNotValidMessage);
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Fetches the providers again from the current tests and rebuilds all rows; the columns
        /// stay as Initialize created them.
        /// </summary>
        public void RedrawAll()
        {
            IParamsProvider sampleToCreateHeader;
            testParamsProviders = GetTestParamsProviders(parent.LoadedProcedure.Tests, out sampleToCreateHeader);

            listViewEx.Items.Clear();
            for (int i = 0; i < testParamsProviders.Count && i < parent.LoadedProcedure.Tests.Count; ++i)
            {
                DrawOne(testParamsProviders[i], parent.LoadedProcedure.Tests[i]);
            }
        }

        private void DrawOne(IParamsProvider item, Test test)
        {
            // A test without a provider still gets an empty row, so row positions keep matching
            // test positions.
            if (item == null)
            {
                this.listViewEx.Items.Add(new ListViewItem());
                return;
            }

            ListViewItem listViewItem;
            if (showTestsColumn)
            {
                listViewItem = new ListViewItem(test.Name);
                listViewItem.SubItems.Add(item.ToString(0));
            }
            else
            {
                listViewItem = new ListViewItem(item.ToString(0));
            }

            for (int i = 1; i < paramsCount; ++i)
            {
                listViewItem.SubItems.Add(item.ToString(i));
            }
            // Plain TestParams on a test with profile VERBOSE or higher get no Tag, which makes
            // the row read-only to clicks, copy-down and UpdateAll.
            listViewItem.Tag = (item is TestParams && test.Profile >= TestProfiles.VERBOSE ? null : item);
            this.listViewEx.Items.Add(listViewItem);
        }

        /// <summary>
        /// Appends a row for a newly added test. A test whose Method equals the component config's
        /// Name gets a fresh provider, serialized to text and attached through a new ComponentTest.
        /// Any other test gets a null entry and an empty row.
        /// </summary>
        public void AddOne(Test test)
        {
            if (test.Method == cmpnt.Cfg.Name)
            {
                IParamsProvider item = cmpnt.Cfg.CreateTestParamsProvider();

                if (item != null)
                {
                    StringWriter sw = new StringWriter();
                    item.GetSerializer().Serialize(sw, item);

                    new ComponentTest(test.Method, sw.ToString(), test).SetParamsProvider(item);
                    // The provider takes its own entity in the test, which UpdateAll writes back.
                    (item as MELSAVIA.Rig.Generic.ITestParams).FromDbEntity(test.Method, test);

                    testParamsProviders.Add(item);
                }
                DrawOne(item, test);
            }
            else
            {
                testParamsProviders.Add(null);
                DrawOne(null, null);
            }
        }

        /// <summary>
        /// Returns false when locked, or at the first provider whose UpdateEmbeddedDbEntity fails,
        /// leaving the providers processed before it updated. Rows without a provider are skipped,
        /// and an empty list gives true.
        /// </summary>
        public bool UpdateAll()
        {
            bool result = false;

            if (unlocked)
            {
                foreach (ListViewItem item in listViewEx.Items)
                {
                    if (item.Tag is IParamsProvider)
                    {
                        if (!(item.Tag as IParamsProvider).UpdateEmbeddedDbEntity())
                            return result;
                    }
                }

                result = true;
            }

            return result;
        }
    }
}
