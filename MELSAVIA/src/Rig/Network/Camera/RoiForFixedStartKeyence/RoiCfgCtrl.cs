/*
 * Edits a RoiCfg inside the component parameters dialog. The Config setter stores the config, and
 * Redraw copies its class name, name, parent and trigger into the controls. The Load handler fills
 * the parent list from the host dialog's component entities and the trigger list from valves in
 * the config database, then redraws. Unlock enables the inputs, VerifyCfg checks that both combo
 * texts are listed entries, and UpdateCfg writes the values back and returns flags that say what
 * changed. When a listed valve is selected, UpdateCfg also raises Roi.OnCfgChange so that running
 * Roi components take the new trigger.
 */
using log4net;
using System;
using MELSAVIA.Rig.Generic;
using System.Windows.Forms;
using MELSAVIA.Rig.BuiltIn;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Criterion;
using System.Linq.Expressions;
using Config.Entities;
using MELSAVIA.UI.Bench.Components;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence
{
    /// <summary>
    /// Editor panel for RoiCfg. It offers only cameras of the KeyenceIV3G120 factory as parents,
    /// and only valves loaded from the config database as triggers.
    /// </summary>
    public class RoiCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Used only by OnCmdResponse to log exceptions thrown by handlers.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RoiCfgCtrl));
        /// <summary>
        /// Set in the Load handler; it stays null when the panel is not hosted in a
        /// ComponentParametersDlg.
        /// </summary>
        private ComponentParametersDlg parent;
        /// <summary>
        /// Valves from the config database, filled on Load. UpdateCfg accepts a trigger name only
        /// when some valve has exactly that name.
        /// </summary>
        private IList<IValve> allValves;
        /// <summary>
        /// The config being edited. It is null when Config was given anything other than a RoiCfg;
        /// Redraw then does nothing and UpdateCfg returns Failed.
        /// </summary>
        private RoiCfg config;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label parentNameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.ComboBox parentNameComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ComboBox triggerValveComboBox;
        private System.Windows.Forms.Label imageRotationLabel;

        public bool ShowMore
        {
            get { return false; }
        }
        public IComponentCfg Config
        {
            get
            {
                return this.config;
            }
            set
            {
                // The as cast turns any other config type into null instead of throwing.
                this.config = value as RoiCfg;
                this.Redraw();
            }
        }

        public RoiCfgCtrl()
        {
            this.InitializeComponent();
        }
        private void RoiCfgCtrl_Load(object sender, EventArgs e)
        {
            // The lists fill only when the panel is hosted in a ComponentParametersDlg. Otherwise
            // allValves stays null, and UpdateCfg would throw when it reads it.
            parent = this.ParentForm as ComponentParametersDlg;
            if (parent == null)
            {
                return;
            }

            //Show camera names in the parentName combo box
            if (parent.CmpntEntities != null)
            {
                foreach (Component entity in parent.CmpntEntities)
                {
                    if (MelsaviaComponents.CmpntFactoryFromClassName(entity.ClassName) is KeyenceIV3G120.Factory)
                    {
                        this.parentNameComboBox.Items.Add(entity.Name);
                    }
                }
            }

            //Get all valves for the valve combo box
            allValves = InitAllValves();

            foreach (IValve valve in allValves)
            {
                this.triggerValveComboBox.Items.Add(valve.Name);
            }

            // Redraw runs again after the lists are filled, because the Config setter may have run
            // before loading.
            this.Redraw();
        }

        private IList<IValve> InitAllValves()
        {
            // Opens a config session, loads every component entity in ascending ItemNr order and
            // builds components from them. ValveBase.AllValves keeps the valves, and the combo box
            // lists them in the order it returns.
            var all = MelsaviaComponents.LoadComponentsFromDB(DB.CreateSession(Common.DBKind.Config).QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List());

            return global::MELSAVIA.Rig.BuiltIn.ValveBase.AllValves(all);
        }

        public void Closing()
        {
        }
        private void Redraw()
        {
            if (this.config == null)
                return;
            // Shows the config factory's class name as the read-only type label.
            this.classNameLabel.Text = this.config.Factory.ClassName;
            this.nameTextBox.Text = this.config.Name;
            // "---" stands for an empty parent name. UpdateCfg turns it back into an empty string.
            this.parentNameComboBox.Text = string.IsNullOrEmpty(this.config.ParentName) ? "---" : this.config.ParentName;
            // A trigger name that is not in the list still appears as typed text, and VerifyCfg
            // rejects it later.
            this.triggerValveComboBox.Text = this.config.TriggerName;
        }
        public void Unlock()
        {
            // All three inputs are created disabled in InitializeComponent, so nothing can be
            // edited before Unlock runs.
            this.nameTextBox.Enabled = true;
            this.parentNameComboBox.Enabled = true;
            this.triggerValveComboBox.Enabled = true;
        }
        public Common.CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Failures accumulate in the flags, so a bad parent and a bad trigger are both
            // reported in one call. Each failure appends its own line to message, and earlier text
            // in message is kept.
            Common.CfgUpdateFlags cfgUpdateFlags = Common.CfgUpdateFlags.None;

            // The entered text must match a listed entry exactly. A blank or "---" parent
            // therefore fails here too.
            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                cfgUpdateFlags |= Common.CfgUpdateFlags.Failed;
                message += Environment.NewLine + string.Format(Strings.Invalid_0, this.parentNameLabel.Text);
            }
            if (!this.triggerValveComboBox.Items.Contains(this.triggerValveComboBox.Text))
            {
                cfgUpdateFlags |= Common.CfgUpdateFlags.Failed;
                // The message uses the trigger valve label, whose visible text is "Trigger valve".
                message += Environment.NewLine + string.Format(Strings.Invalid_0, this.imageRotationLabel.Text);
            }

            return cfgUpdateFlags;
        }
        public Common.CfgUpdateFlags UpdateCfg()
        {
            Common.CfgUpdateFlags cfgUpdateFlags = Common.CfgUpdateFlags.None;

            if (this.config == null)
                return Common.CfgUpdateFlags.Failed;

            // A changed name sets the Name and ToDB flags. The caller uses them to rename and save
            // the component.
            if (this.config.Name != this.nameTextBox.Text)
            {
                this.config.Name = this.nameTextBox.Text;
                cfgUpdateFlags = cfgUpdateFlags | Common.CfgUpdateFlags.Name | Common.CfgUpdateFlags.ToDB;
            }

            // Example: the text "---" becomes an empty string. A config whose ParentName is empty
            // then compares equal, so no flag is set.
            string parentName = this.parentNameComboBox.Text.Equals("---") ? string.Empty : this.parentNameComboBox.Text;
            if (this.config.ParentName != parentName)
            {
                this.config.ParentName = parentName;
                cfgUpdateFlags = cfgUpdateFlags | Common.CfgUpdateFlags.Name | Common.CfgUpdateFlags.ToDB;
            }
            // A listed valve name always sets CfgData, even when it equals the current trigger.
            // Saving therefore always raises a config change when a valid valve is selected.
            if (allValves.Any(valve => valve.Name == triggerValveComboBox.Text))
            {
                this.config.TriggerName = this.triggerValveComboBox.Text;
                cfgUpdateFlags = cfgUpdateFlags | Common.CfgUpdateFlags.CfgData | Common.CfgUpdateFlags.ToDB;
            }
            // Only trigger changes are pushed to running Roi instances. Name and parent changes go
            // to the database only.
            if ((cfgUpdateFlags & Common.CfgUpdateFlags.CfgData) == Common.CfgUpdateFlags.CfgData)
            {
                // The sender is this panel and the args carry the edited config. Each Roi handler
                // compares the config's Name with its own and copies only TriggerName.
                Roi.OnCfgChange(this, new CfgChangeArgs(CfgChangeCmd.CfgChange, this.config));
            }
            return cfgUpdateFlags;
        }
        public static event EventHandler<CmdResponseArgs> CmdResponseHandler;
        /// <summary>
        /// Static, so it is shared by every panel. The handler list is copied to a local before the
        /// null check, and a handler's exception is logged instead of rethrown.
        /// </summary>
        public static void OnCmdResponse(object sender, CmdResponseArgs args)
        {
            EventHandler<CmdResponseArgs> key = CmdResponseHandler;
            if (key == null)
                return;
            try
            {
                key(sender, args);
            }
            catch (Exception ex)
            {
                log.Error("CmdResponseHandler(...) failed", ex);
            }
        }
        /// <summary>
        /// StartResponseHandler and StopResponseHandler do nothing here; this panel subscribes to
        /// no command responses.
        /// </summary>
        public void StartResponseHandler()
        {
        }
        public void StopResponseHandler()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls, with the name, parent and trigger inputs disabled, and
        /// wires the Load event to RoiCfgCtrl_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.parentNameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.parentNameComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.triggerValveComboBox = new System.Windows.Forms.ComboBox();
            this.imageRotationLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // parentNameLabel
            // 
            this.parentNameLabel.AutoSize = true;
            this.parentNameLabel.Location = new System.Drawing.Point(30, 118);
            this.parentNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.parentNameLabel.Name = "parentNameLabel";
            this.parentNameLabel.Size = new System.Drawing.Size(65, 20);
            this.parentNameLabel.TabIndex = 3;
            this.parentNameLabel.Text = "Camera";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(208, 75);
            this.nameTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(340, 26);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(30, 80);
            this.nameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(51, 20);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(204, 40);
            this.classNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(173, 20);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComponentClassName";
            // 
            // parentNameComboBox
            // 
            this.parentNameComboBox.Enabled = false;
            this.parentNameComboBox.FormattingEnabled = true;
            this.parentNameComboBox.Location = new System.Drawing.Point(208, 114);
            this.parentNameComboBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.parentNameComboBox.Name = "parentNameComboBox";
            this.parentNameComboBox.Size = new System.Drawing.Size(340, 28);
            this.parentNameComboBox.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-316, -226);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "Arguments";
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(-188, -231);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(556, 26);
            this.textBox1.TabIndex = 6;
            // 
            // triggerValveComboBox
            // 
            this.triggerValveComboBox.Enabled = false;
            this.triggerValveComboBox.FormattingEnabled = true;
            this.triggerValveComboBox.Location = new System.Drawing.Point(208, 155);
            this.triggerValveComboBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.triggerValveComboBox.Name = "triggerValveComboBox";
            this.triggerValveComboBox.Size = new System.Drawing.Size(340, 28);
            this.triggerValveComboBox.TabIndex = 8;
            // 
            // imageRotationLabel
            // 
            this.imageRotationLabel.AutoSize = true;
            this.imageRotationLabel.Location = new System.Drawing.Point(30, 160);
            this.imageRotationLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.imageRotationLabel.Name = "imageRotationLabel";
            this.imageRotationLabel.Size = new System.Drawing.Size(97, 20);
            this.imageRotationLabel.TabIndex = 7;
            this.imageRotationLabel.Text = "Trigger valve";
            // 
            // RoiCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.triggerValveComboBox);
            this.Controls.Add(this.imageRotationLabel);
            this.Controls.Add(this.parentNameComboBox);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.parentNameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "RoiCfgCtrl";
            this.Size = new System.Drawing.Size(750, 462);
            this.Load += new System.EventHandler(this.RoiCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
