/*
 * Editor control for a group printer: its name, its target printer and an ordered list of member
 * components. On load it fills the printer choices, locks editing and resolves the stored
 * ItemsToPrint strings into Component entities through GroupPrinterUtils. Unlock enables editing.
 * The Add, Remove and Move buttons edit cmpntEntities and redraw the list view, whose rows match
 * cmpntEntities index for index. UpdateCfg writes the name, the printer and the list back into the
 * config and returns the flags that apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using log4net;

using Common;
using Common.Forms;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs;

using Config.Entities;

using NHibernate;

namespace MELSAVIA.Rig.Output.Printers.GroupPrinting.Single {
    public partial class PrinterCfgCtrl : ConfigCtrlUtils, IComponentCfgCtrl {
        private static readonly ILog log 
            = LogManager.GetLogger(typeof(PrinterCfgCtrl));

        public static event EventHandler<CmdResponseArgs> CmdResponseHandler;
        public bool ShowMore { get { return false; } }

        /// <summary>
        /// Member components in print order, loaded from the config when the control loads.
        /// </summary>
        IList<Component> cmpntEntities;
        /// <summary>
        /// Session that the loaded entities belong to, as returned by GetCorrespondedEntities.
        /// </summary>
        ISession session;

        PrinterCfg config;
        List<String> itemsToPrint;

        public IComponentCfg Config {
            get { return config; }
            // Redraw repaints the name, class name and printer; the member list is built only on
            // load.
            set {
                config = value as PrinterCfg;
                Redraw();
            }
        }

        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PrinterCfgCtrl() {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void PrinterCfgCtrl_Load(object sender, System.EventArgs e) {
            // The first entry stands for the system default printer and maps to an empty
            // PrinterName.
            printerComboBox.Items.Add(Resources.Strings.default_printer);
            foreach (String printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters) {
                printerComboBox.Items.Add(printer);
            }

            EnableEdit(false);
            InitComponents();
            Redraw();
        }

        void Localize() {
        }

        public void Closing() {
        }

        private void InitComponents() {

            // An existing list object is reused because GetCorrespondedEntities clears and refills
            // it in place.
            cmpntEntities = cmpntEntities ?? new List<Component>();
            itemsToPrint = config.ItemsToPrint == null ? null : config.ItemsToPrint.ToList();

            session = GroupPrinterUtils.GetCorrespondedEntities(in cmpntEntities, in itemsToPrint);

            RedrawAll();
        }

        private void Redraw() {
            // The setter's cast yields null for configs that are not PrinterCfg, and nothing is
            // drawn then.
            if (config == null) { return; }
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            printerComboBox.Text = ((String.IsNullOrEmpty(config.PrinterName)) ?
                                    Resources.Strings.default_printer : config.PrinterName);
        }

        public void Unlock() {
            EnableEdit(true);
        }

        void EnableEdit(Boolean bEnable) {
            nameTextBox.Enabled = bEnable;
            printerComboBox.Enabled = bEnable;
            selectPrinterButton.Enabled = bEnable;

            btListAdd.Enabled = bEnable;
            btListRemove.Enabled = bEnable;
            btMoveUp.Enabled = bEnable;
            btMoveDown.Enabled = bEnable;
            listViewEx.Enabled = bEnable;

        }

        /// <summary>
        /// No checks are made, so no flags are returned.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref String message) {
            CfgUpdateFlags updateFlags = 0;
            return updateFlags;
        }

        public CfgUpdateFlags UpdateCfg() {
            CfgUpdateFlags updateFlags = 0;
            if (config == null) { return CfgUpdateFlags.SuccessError; }
            if (config.Name != nameTextBox.Text) {
                config.Name = nameTextBox.Text;
                updateFlags |= (CfgUpdateFlags.SuccessUpdate | CfgUpdateFlags.SaveRequired);
            }
            // The default entry is stored as an empty string, which Printer treats as "keep the
            // default printer".
            String printerName = ((printerComboBox.Text == Resources.Strings.default_printer)
                                  ? String.Empty : printerComboBox.Text);
            if (config.PrinterName != printerName) {
                config.PrinterName = printerName;
                updateFlags |= (CfgUpdateFlags.SuccessUpdate | CfgUpdateFlags.SaveRequired);
            }
            if ((updateFlags & CfgUpdateFlags.ReconnectRequired) != 0) {
                Printer.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, config));
            }
            // ItemsToPrint is rebuilt from the current list. A null stored array counts as empty,
            // and because SequenceEqual is order-sensitive, reordering alone counts as a change.
            List<string> cmpntEntityPrints = new List<string>();
            foreach( var entity in cmpntEntities ) {
                cmpntEntityPrints.Add( PrinterDef.fromComponent( entity ).ToString() );
            }
            String[] newItemsToPrint = cmpntEntityPrints.ToArray<string>();
            if (!(config.ItemsToPrint ?? Enumerable.Empty<string>()).SequenceEqual(newItemsToPrint)) {
                updateFlags |= (CfgUpdateFlags.SuccessUpdate | CfgUpdateFlags.SaveRequired);
            }
            config.ItemsToPrint = newItemsToPrint;
            return updateFlags;
        }

        public static void OnCmdResponse(object sender, CmdResponseArgs args) {
            if (CmdResponseHandler == null) { return; }
            try {
                CmdResponseHandler(sender, args);
            } catch (Exception e) {
                log.Error("CmdResponseHandler(...) failed", e);
            }
        }

        public void StartResponseHandler() {
        }

        public void StopResponseHandler() {
        }

        void selectPrinterButton_Click(object sender, EventArgs e) {
            var dlg = new PrintDialog();

            if (dlg.ShowDialog() == DialogResult.OK) {
                printerComboBox.Text = dlg.PrinterSettings.PrinterName;
            }
        }

        void btListAdd_Click(object sender, EventArgs e) {
            PrinterTestBenchComponentSelectorDlg dlg = new PrinterTestBenchComponentSelectorDlg();
            if( dlg.ShowDialog() == DialogResult.OK) {
                if(cmpntEntities == null) {
                    cmpntEntities = new List<Component>();
                }
                // Duplicates are detected by ItemNr only.
                if(cmpntEntities.Any(com => (com.ItemNr == dlg.SelectedComponent.ItemNr) )) {
                    MessageBox.Show("Item is in list included already!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                cmpntEntities.Add(dlg.SelectedComponent);
                RedrawAll();
            }
        }

        private void RedrawAll() {
            listViewEx.Items.Clear();
            foreach(var entity in cmpntEntities) {
                DrawOne(entity);
            }
        }

        /// <summary>
        /// The row shows ItemNr, with Name as a sub-item; Tag keeps the entity.
        /// </summary>
        private void DrawOne(Component cmpnt) {
            var listViewItem = new ListViewItem(cmpnt.ItemNr.ToString());
            listViewItem.Tag = cmpnt;
            listViewItem.SubItems.Add(cmpnt.Name);
            listViewEx.Items.Add(listViewItem);
        }

        void btListRemove_Click(object sender, EventArgs e) {
            if(listViewEx.SelectedItems.Count > 0) {
                // The list view index picks from cmpntEntities, which relies on both lists having
                // the same order.
                Int32 selIdx = listViewEx.SelectedIndices[0];
                Component cmpntData = cmpntEntities[selIdx];
                if(MessageBox.Show("Do you want remove "  + cmpntData.Name + " from list?", "Remove Action",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.Yes ) {
                    cmpntEntities.Remove(cmpntData);
                    listViewEx.Items.RemoveAt(selIdx);
                }
            }
        }

        private void btMoveUp_Click(object sender, EventArgs e) {
            if(listViewEx.SelectedItems.Count > 0) {
                Int32 selIdx = listViewEx.SelectedIndices[0];
                if(selIdx > 0) {
                    Int32 newIdx = selIdx - 1;
                    Component entity = cmpntEntities[selIdx];
                    // The entity is inserted before the old entry is removed. For example, [A,B,C]
                    // with C at 2 becomes [A,C,B,C] after the insert at 1; removing index 3 leaves
                    // [A,C,B].
                    cmpntEntities.Insert(newIdx, entity);
                    cmpntEntities.RemoveAt(selIdx + 1);
                    RedrawAll();
                    listViewEx.Items[newIdx].Selected = true;
                }
            }
        }

        private void btMoveDown_Click(object sender, EventArgs e) {
            if(listViewEx.SelectedItems.Count > 0) {
                Int32 selIdx = listViewEx.SelectedIndices[0];
                if(selIdx < (listViewEx.Items.Count - 1)) {
                    Component entity = cmpntEntities[selIdx];
                    // The target is two ahead because the original still sits at selIdx. For
                    // example, [A,B,C] with B at 1 becomes [A,B,C,B]; removing index 1 gives
                    // [A,C,B], so B ends at newIdx - 1 = 2.
                    Int32 newIdx = selIdx + 2;
                    cmpntEntities.Insert(newIdx, entity );
                    cmpntEntities.RemoveAt(selIdx);
                    RedrawAll();
                    listViewEx.Items[newIdx - 1].Selected = true;
                }
            }
        }
    }
}
