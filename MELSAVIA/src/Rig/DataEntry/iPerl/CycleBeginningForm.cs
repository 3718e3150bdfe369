/*
 * Lets the operator pick a purchase order at the start of a test cycle, in a top-most tool window
 * that EntryForm shows modelessly. On load it gathers orders from Oracle and/or the tracing
 * database, depending on the configured order mode. It picks a preselected order and fills the
 * combo box, and it chooses a flow-direction picture from the bench side and the configured
 * direction. The OK button validates the text, resolves it to ProcessData.OrderInfo (plus
 * WorkflowSummary for tracing-database orders) and records it in the history. It then sets
 * Completed and closes. A static bridge event, subscribed in the constructor and removed in
 * Dispose, lets other threads close the window with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using log4net;
using Common;
using SharedDatabase;
using SharedDatabase.Entities;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.DataContainer.iPerlBenchInfo;
using MELSAVIA.Rig.Output.DB.AlrenoOracle;

namespace MELSAVIA.Rig.DataEntry.iPerl
{
    /// <summary>
    /// Callers such as EntryForm.Run poll Completed to learn when the operator has confirmed an
    /// order, and then read PurchaseOrder.
    /// </summary>
    public class CycleBeginningForm : Form, GenericDevices.IHasCompleted
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CycleBeginningForm));

        /// <summary>
        /// Set only by the parameterised constructor, and zero otherwise. EntryForm copies the
        /// order to at most this many water meters.
        /// </summary>
        public readonly int WaterMetersCount;        
        private readonly EntryFormCfg cfg;       

        /// <summary>
        /// Created in the Load handler, so it is null until the form has loaded. okButton_Click
        /// checks for that null.
        /// </summary>
        private IList<IOrderInfo> listOfOrders;

        /// <summary>
        /// Constructor-supplied order name. Null or empty means the most recent history entry is
        /// tried instead.
        /// </summary>
        private string preselectedOrder;

        /// <summary>
        /// Stays null unless OK passes validation. EntryForm skips water meters when this is null.
        /// </summary>
        public string PurchaseOrder;
        public String[] SNText;
        public Boolean[] Disabled;
        
        /// <summary>
        /// Becomes true only in okButton_Click. A forced close leaves it false.
        /// </summary>
        private bool completed;


        public bool Completed
        {
            get { return completed; }
        }

        /// <summary>
        /// Hiding the control box leaves OK and the force-close event as the only ways to close the
        /// window. The subscription made here is removed in Dispose.
        /// </summary>
        public CycleBeginningForm()
        {
            InitializeComponent();


            ControlBox = false;

            preselectedOrder = null;

            completed = false;
            StartForceCloseHandler();
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent and the force-close subscription before the
        /// fields are assigned.
        /// </summary>
        public CycleBeginningForm(int waterMetersCount, EntryFormCfg cfg, string preselectedOrder = null)
            : this()
        {
            WaterMetersCount = waterMetersCount;
            this.cfg = cfg;
            this.preselectedOrder = preselectedOrder;
            SNText = null;
            Disabled = null;
        }

        private void CycleBeginningForm_Load(object sender, EventArgs e)
        {
            this.Text = MELSAVIA.Resources.Strings.Data;            

            orderGroupBox.Text = MELSAVIA.Resources.Strings.Purchase_order;
            okButton.Text = MELSAVIA.Resources.Strings.OkBtnText;
           

            listOfOrders = new List<IOrderInfo>();

            // Oracle orders are read only in the two Oracle-based modes, and only when an Oracle
            // connection exists. Otherwise the list gets nothing from that source.
            if (cfg.Orders == Orders.FromOracle || cfg.Orders == Orders.CombinedAndFromOracle)
            {
                if (ProcessData.OracleDB != null)
                {
                    foreach (OrderDetails order in ProcessData.OracleDB.ReadOrders())
                        listOfOrders.Add(order);
                }
            }

            if (cfg.Orders == Orders.FromTracingDB || cfg.Orders == Orders.CombinedAndFromTracingDB)
            {
                // Tracing-database orders are loaded only when its DebugLevel is None.
                if (ProcessData.TracingDB != null && ProcessData.TracingDB.DebugLevel == DebugMode.None)
                {
                    foreach (OrderInfo order in ProcessData.TracingDB.ReadOrders())
                        listOfOrders.Add(order);
                }
            }

            // This local shadows the field. A non-empty constructor value wins even if no fetched
            // order has that name. Otherwise history entry 0 is used only if some fetched order
            // has exactly that POName. Example: history[0] is "X" and no fetched order is named
            // "X", so nothing is preselected.
            string preselectedOrder = null;
            if (!string.IsNullOrEmpty(this.preselectedOrder))
            {
                preselectedOrder = this.preselectedOrder;
            }
            else if (Program.LocalSettings.PurchaseOrderHistoryCount > 0)
            {
                foreach (var lo in listOfOrders)
                    if (lo.POName == Program.LocalSettings.PurchaseOrderHistory[0])
                    {
                        preselectedOrder = lo.POName;
                        break;
                    }
            }

            // In Arbitrary mode only the history fills the list and any text may be typed. In the
            // other modes okButton_Click later requires the text to be one of the items added
            // here.
            switch (cfg.Orders)
            {
                case Orders.Arbitrary:
                    PrepareOrderCombo(orderComboBox);
                    break;

                case Orders.FromOracle:
                case Orders.FromTracingDB:
                    // The preselected name goes first and is shown as the current text. The loop
                    // below skips it so it is not listed twice.
                    if (preselectedOrder != null)
                    {
                        orderComboBox.Items.Add(preselectedOrder);
                        orderComboBox.Text = preselectedOrder;
                    }
                    foreach (var lo in listOfOrders)
                        if (lo.POName != preselectedOrder)
                            orderComboBox.Items.Add(lo.POName);
                    break;

                case Orders.CombinedAndFromOracle:
                case Orders.CombinedAndFromTracingDB:
                    if (preselectedOrder != null)
                    {
                        orderComboBox.Items.Add(preselectedOrder);
                        orderComboBox.Text = preselectedOrder;
                    }
                    // These fixed names are always offered in the combined modes, after any
                    // preselected order and before the fetched orders. None of them resolves to an
                    // order object in okButton_Click.
                    orderComboBox.Items.Add("BBAAMMXX");
                    orderComboBox.Items.Add("BBAAOMXX");
                    orderComboBox.Items.Add("BBAAQMXX");
                    orderComboBox.Items.Add("BBAATMFR");
                    orderComboBox.Items.Add("BBAATMXX");
                    
                    orderComboBox.Items.Add("CCAAMMXX");
                    orderComboBox.Items.Add("CCAAOMXX");
                    orderComboBox.Items.Add("CCAAQMXX");
                    orderComboBox.Items.Add("CCAATMFR");
                    orderComboBox.Items.Add("CCAATMXX");

                    orderComboBox.Items.Add("DDAAMMXX");
                    orderComboBox.Items.Add("DDAAOMXX");
                    orderComboBox.Items.Add("DDAAQMXX");
                    orderComboBox.Items.Add("DDAATMXX");

                    orderComboBox.Items.Add("DEAAMMXX");
                    orderComboBox.Items.Add("DEAAOMXX");
                    orderComboBox.Items.Add("DEAAQMXX");
                    orderComboBox.Items.Add("DEAATMXX");

                    orderComboBox.Items.Add("EEAAMMXX");
                    orderComboBox.Items.Add("EEAAOMXX");
                    orderComboBox.Items.Add("EEAAQMXX");
                    orderComboBox.Items.Add("EEAATMFR");
                    orderComboBox.Items.Add("EEAATMXX");

                    orderComboBox.Items.Add("FFAAMMXX");
                    orderComboBox.Items.Add("FFAAOMXX");
                    orderComboBox.Items.Add("FFAAQMXX");
                    orderComboBox.Items.Add("FFAATMFR");
                    orderComboBox.Items.Add("FFAATMXX");

                    orderComboBox.Items.Add("GFAAMMXX");
                    orderComboBox.Items.Add("GFAAOMXX");
                    orderComboBox.Items.Add("GFAAQMXX");
                    orderComboBox.Items.Add("GFAATMXX");

                    foreach (var lo in listOfOrders)
                        if (lo.POName != preselectedOrder)
                            orderComboBox.Items.Add(lo.POName);
                    break;
            }            

            Side side = ProcessData.BenchInfo is DataContainer.iPerlBenchInfo.Component ? (ProcessData.BenchInfo as DataContainer.iPerlBenchInfo.Component).Side : Side.Left;  // problem with restarting after previous crash: cmpnt might have been initialized on other side
            // Reversed_LR picks a reversed-direction picture for the bench side, and every other
            // direction picks a forward picture. Image.FromFile throws if the file under the
            // executable's Pictures folder is missing.
            if (cfg.Direction == Direction.Reversed_LR && side == Side.Left)
                this.pictureBox.Image = Image.FromFile(string.Format(@"{0}\Pictures\reversed_dir_left.jpg", Program.ExecutableDir, true));
            else if (cfg.Direction == Direction.Reversed_LR && side == Side.Right)
                this.pictureBox.Image = Image.FromFile(string.Format(@"{0}\Pictures\reversed_dir_right.jpg", Program.ExecutableDir, true));
            else if (side == Side.Right)
                this.pictureBox.Image = Image.FromFile(string.Format(@"{0}\Pictures\forward_dir_right.jpg", Program.ExecutableDir, true));
            else
                this.pictureBox.Image = Image.FromFile(string.Format(@"{0}\Pictures\forward_dir_left.jpg", Program.ExecutableDir, true));
        }
        
        /// <summary>
        /// Lists every history entry in stored order and shows entry 0, the same entry Load treats
        /// as the most recent. With an empty history the text stays blank.
        /// </summary>
        private void PrepareOrderCombo(ComboBox orderComboBox)
        {
            for (int k = 0; k < Program.LocalSettings.PurchaseOrderHistoryCount; k++)
            {
                orderComboBox.Items.Add(Program.LocalSettings.PurchaseOrderHistory[k]);
            }
            if (orderComboBox.Items.Count > 0)
            {
                orderComboBox.Text = orderComboBox.Items[0].ToString();
            }
        }


        private void okButton_Click(object sender, EventArgs e)
        {
            // Texts longer than 8 characters are rejected in every mode. Outside Arbitrary mode
            // the text must also equal a listed item exactly. Example: typing "ABC" in FromOracle
            // mode when no item is "ABC" shows the warning and keeps the form open. An empty text
            // passes in Arbitrary mode.
            if (orderComboBox.Text.Length > 8 ||
                (cfg.Orders != Orders.Arbitrary &&
                !orderComboBox.Items.Contains(orderComboBox.Text)))
            {
                MessageBox.Show(MELSAVIA.Resources.Strings.Invalid_order_number, MELSAVIA.Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The first order whose POName equals the text is used. Arbitrary text and the fixed
            // names give null, and then neither branch runs, so ProcessData.OrderInfo keeps its
            // earlier value.
            IOrderInfo newOrder = listOfOrders == null ? null : listOfOrders.FirstOrDefault(x => x.POName == orderComboBox.Text);
            if (newOrder is OrderDetails) ProcessData.OrderInfo = newOrder;
            else if (newOrder is OrderInfo && ProcessData.TracingDB != null)
            {
                try
                {
                    // The order is re-read in its own session, and WorkflowSummary is read in that
                    // same session. When the name does not match exactly one row, OrderInfo
                    // becomes null and WorkflowSummary is read with a null workflow.
                    using (var session = ProcessData.TracingDB.SessionFactory.OpenSession())
                    {
                        // The order is taken only when exactly one row matches.
                        var orders = session.QueryOver<OrderInfo>().Where(x => x.POName == newOrder.POName).List();
                        ProcessData.OrderInfo = orders.Count == 1 ? orders[0] : null;
                        ProcessData.WorkflowSummary = WorkflowSummary.ReadFromDB(orders.Count == 1 ? orders[0].Workflow : null, "test", session);
                        session.Close();
                    }
                }
                catch (Exception exc)
                {
                    // Both values are cleared so that no order or workflow from an earlier
                    // selection remains. The form still records the text and closes.
                    log.ErrorFormat("Unable to load an order, workflow or workstep: {0}", exc);
                    ProcessData.OrderInfo = null;
                    ProcessData.WorkflowSummary = null;
                }
            }
            PurchaseOrder = orderComboBox.Text;
            // Passes the confirmed text and a limit of 10 to the history update. Load and
            // PrepareOrderCombo read this history the next time the form opens.
            Program.LocalSettings.UpdateHistory(orderComboBox.Text, ref Program.LocalSettings.PurchaseOrderHistory, 10);

            // The flag is set before Close so that a poller never sees a closed form that is not
            // yet marked complete.
            completed = true;

            Close();
        }

        public void StartForceCloseHandler()
        {
            MELSAVIA.UiBridge.Bridge.CloseModelessFormHandler += ForceCloseRequested; // force shutdown after test finish check
        }

        /// <summary>
        /// The bridge event can be raised on a non-UI thread. Invoke runs the close on the form's
        /// thread and blocks until it finishes.
        /// </summary>
        private void ForceCloseRequested(object sender, EventArgs args)
        {
            if (this.InvokeRequired) 
                this.Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
            else 
                OnForceClose(sender, args);
        }

        private void OnForceClose(object sender, EventArgs args)
        {
            // A Cancel result with Completed still false tells a forced close apart from a
            // confirmed order.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Windows form code
        
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Unsubscribing from the static event comes first. Otherwise the event would keep
        /// referencing this disposed form and later raises would call into it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            MELSAVIA.UiBridge.Bridge.CloseModelessFormHandler -= ForceCloseRequested;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Layout comes from the form's resources. The Load handler wired here does all data
        /// filling, so lists and pictures are built when the form first shows, not at construction.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CycleBeginningForm));
            this.okButton = new System.Windows.Forms.Button();
            this.orderGroupBox = new System.Windows.Forms.GroupBox();
            this.orderComboBox = new System.Windows.Forms.ComboBox();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.orderGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // orderGroupBox
            // 
            this.orderGroupBox.Controls.Add(this.orderComboBox);
            resources.ApplyResources(this.orderGroupBox, "orderGroupBox");
            this.orderGroupBox.ForeColor = System.Drawing.Color.Black;
            this.orderGroupBox.Name = "orderGroupBox";
            this.orderGroupBox.TabStop = false;
            // 
            // orderComboBox
            // 
            this.orderComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.orderComboBox, "orderComboBox");
            this.orderComboBox.Name = "orderComboBox";
            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // CycleBeginningForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.orderGroupBox);
            this.Controls.Add(this.okButton);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CycleBeginningForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CycleBeginningForm_Load);
            this.orderGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        private Button okButton;
        private GroupBox orderGroupBox;
        private ComboBox orderComboBox;
        private PictureBox pictureBox;        
        
        #endregion
    }
}
