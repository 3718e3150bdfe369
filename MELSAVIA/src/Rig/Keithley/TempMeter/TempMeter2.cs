/*
 * Configures a temperature measurement taken from one channel of a multimeter component, together
 * with its calibration record and its placement on the schematic drawing. TempMeterCfg stores the
 * channel, numeric parameters and drawing data. TempMeterCfgCtrl edits the name, parent and
 * channel inside a ComponentParametersDlg, and offers only multimeter components as parents.
 * VerifyCfg is meant to run before UpdateCfg, because UpdateCfg parses the channel text without
 * checking it. Factory builds a TempMeter from a configuration and the component list.
 */
using System;
using System.Collections.Generic;
using Common;
using Config.Entities;
using NHibernate;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Bench.Components;
using Component = Config.Entities.Component;

namespace MELSAVIA.Rig.Keithley.TempMeter
{
    /// <summary>
    /// Saved and loaded through the shared XmlSerializer; GNodes is left out of that serialization.
    /// </summary>
    public class TempMeterCfg : ComponentCfgBase, IChildComponentCfg, IComponentCfg, ICalibInfoCfg, SchematicDrawing.IDrawingItemWithMeasuredVal, SchematicDrawing.IDrawingItem
    {
        public static System.Xml.Serialization.XmlSerializer Serializer =
             System.Xml.Serialization.XmlSerializer.FromTypes(new[] { typeof(TempMeterCfg) })
                 [0];
        /// <summary>
        /// Multimeter channel to read. Only VerifyCfg in the editor enforces the range 1..5.
        /// </summary>
        public int Channel;
        public bool UseITS90;

        public override System.Xml.Serialization.XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new TempMeterCfgCtrl();
        }

        #region IComponentCfg Members

        /// <summary>
        /// Calibration certificate details.
        /// </summary>
        public string CalibCertificateNr { get; set; }
        public string CertPath { get; set; }
        public DateTime CalibDate { get; set; }
        public DateTime CalibValidDate { get; set; }

        public double R001C;
        public double a7;
        public double b7;
        public double c7;

        public double R0;
        public double A;
        public double B;

        #region Shape implementation

        public SchematicDrawing.Shape Shape { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public SchematicDrawing.Sz Sz { get; set; }
        public SchematicDrawing.Orient Orient { get; set; }
        public bool Flip { get; set; }
        public int LblX { get; set; }
        public int LblY { get; set; }
        public SchematicDrawing.Orient LblOrient { get; set; }
        public int MsrdX { get; set; }
        public int MsrdY { get; set; }
        public SchematicDrawing.Orient MsrdOrient { get; set; }
        public Unit MsrdUnit { get; set; }
        public string MsrdFormat { get; set; }
        public double MsrdValLimLo { get; set; }
        public double MsrdValLimHi { get; set; }
        /// <summary>
        /// Not serialized. The private constructor sets it to an empty list, so both constructors
        /// leave it non-null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.IList<SchematicDrawing.GNode> GNodes { get; set; }

        private TempMeterCfg()
        {
            GNodes = new System.Collections.Generic.List<SchematicDrawing.GNode>();
        }

        /// <summary>
        /// Defaults: channel 1 and ITS-90 off. ParentName is set to the multimeter factory's
        /// ClassName, which is also that factory's default component name.
        /// </summary>
        public TempMeterCfg(string name, IComponentFactory factory)
            : this()
        {
            Shape = SchematicDrawing.Shape.TempM;
            Sz = SchematicDrawing.Sz.S;
            MsrdUnit = Unit.DegreesCelcius;
            // Shows one decimal place: for example, 23.46 is shown as "23.5 °C".
            MsrdFormat = "{0:F1} °C";
            Name = name;
            Factory = factory;
            ParentName = "Keithley.Multimeter_2010_RS232";
            Channel = 1;
            UseITS90 = false;
            // R0, A and B get fixed defaults here; the other numeric fields stay 0.
            R0 = 100.0;
            A = 0.0039083;
            B = -0.000000577500;
        }
        #endregion
        /// <summary>
        /// An empty ParentName is shown as "-".
        /// </summary>
        public string ToString(int i)
        {
            return $"Name={Name}, Parent={(string.IsNullOrEmpty(ParentName) ? "-" : ParentName)}, Channel={Channel}, ITS-90={UseITS90}";
        }
        
        #endregion
    }

    /// <summary>
    /// Editor for a TempMeterCfg, hosted in a component parameters dialog.
    /// </summary>
    public class TempMeterCfgCtrl : System.Windows.Forms.UserControl, IComponentCfgCtrl
    {
        private MELSAVIA.UI.Bench.Components.ComponentParametersDlg parent;
        private TempMeterCfg config;

        #region Designer stuff

        public bool ShowMore
        {
            get { return false; }
        }

        public IComponentCfg Config
        {
            get { return config; }

            set
            {
                // A value of any other type gives null, and Redraw then does nothing.
                config = value as TempMeterCfg;
                Redraw();
            }
        }

        public TempMeterCfgCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parent list is filled only when the control sits in a ComponentParametersDlg. It
        /// lists the names of components whose factory is the multimeter factory.
        /// </summary>
        private void TempMeterCfgCtrl_Load(object sender, EventArgs e)
        {
            Localize();

            parent = ParentForm as MELSAVIA.UI.Bench.Components.ComponentParametersDlg;
            if (parent == null)
                return;

            if (parent.CmpntEntities != null)
                foreach (Component entity in parent.CmpntEntities)
                    if (MelsaviaComponents.CmpntFactoryFromClassName(entity.ClassName) is
                        Multimeter_2010_RS232.Factory)
                        parentNameComboBox.Items.Add(entity.Name);

            // Runs after the list is filled, so the parent box can show the configured name.
            Redraw();
        }

        private void Localize()
        {
            nameLabel.Text = MELSAVIA.Resources.Strings.Name;
            parentNameLabel.Text = MELSAVIA.Resources.Strings.Parent_name;
            // Matches the multimeter's ChannelFrom..ChannelTo, which is 1..5.
            channelLabel.Text = $"{MELSAVIA.Resources.Strings.Channel} (1..5)";
        }

        #endregion

        public void Closing()
        {

        }

        /// <summary>
        /// An empty ParentName is shown as "---"; UpdateCfg turns that back into an empty string.
        /// </summary>
        private void Redraw()
        {
            if (config == null) return;
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            parentNameComboBox.Text = string.IsNullOrEmpty(config.ParentName) ? "---" : config.ParentName;
            channelTextBox.Text = config.Channel.ToString();
        }

        /// <summary>
        /// The three editors start disabled in the designer and become editable only through this
        /// call.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            parentNameComboBox.Enabled = true;
            channelTextBox.Enabled = true;
        }

        /// <summary>
        /// Each failed check adds the InvalidConfig flag and appends a message on a new line. "---"
        /// is never added to the parent list, so a config with no parent fails here.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            var retVal = CfgUpdateFlags.OK;

            if (!parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                retVal |= CfgUpdateFlags.InvalidConfig;
                message += Environment.NewLine + string.Format(MELSAVIA.Resources.Strings.Invalid_0, MELSAVIA.Resources.Strings.Parent_name);
            }

            int chnl;
            // For example, "0", "6" or "x" fails this check.
            if ((!int.TryParse(channelTextBox.Text, out chnl)) || (chnl < 1) || (chnl > 5))
            {
                retVal |= CfgUpdateFlags.InvalidConfig;
                message += Environment.NewLine + "'Channel' should be in the range 1 .. 5";
            }

            return retVal;
        }

        /// <summary>
        /// Always reports CfgChanged when a config is present. int.Parse throws on text that is not
        /// a number, so this relies on VerifyCfg passing first.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            var retVal = CfgUpdateFlags.CfgChanged;
            if (config == null)
                return CfgUpdateFlags.InvalidConfig;
            config.Name = nameTextBox.Text;
            config.ParentName = parentNameComboBox.Text.Equals("---") ? string.Empty : parentNameComboBox.Text;
            config.Channel = int.Parse(channelTextBox.Text);
            return retVal;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            channelTextBox = new System.Windows.Forms.TextBox();
            channelLabel = new System.Windows.Forms.Label();
            parentNameLabel = new System.Windows.Forms.Label();
            nameTextBox = new System.Windows.Forms.TextBox();
            nameLabel = new System.Windows.Forms.Label();
            classNameLabel = new System.Windows.Forms.Label();
            parentNameComboBox = new System.Windows.Forms.ComboBox();
            SuspendLayout();
            //
            // channelTextBox
            //
            channelTextBox.Enabled = false;
            channelTextBox.Location = new System.Drawing.Point(125, 88);
            channelTextBox.Name = "channelTextBox";
            channelTextBox.Size = new System.Drawing.Size(46, 20);
            channelTextBox.TabIndex = 6;
            //
            // channelLabel
            //
            channelLabel.AutoSize = true;
            channelLabel.Location = new System.Drawing.Point(30, 91);
            channelLabel.Name = "channelLabel";
            channelLabel.Size = new System.Drawing.Size(73, 13);
            channelLabel.TabIndex = 5;
            channelLabel.Text = "Channel (1..5)";
            //
            // parentNameLabel
            //
            parentNameLabel.AutoSize = true;
            parentNameLabel.Location = new System.Drawing.Point(30, 67);
            parentNameLabel.Name = "parentNameLabel";
            parentNameLabel.Size = new System.Drawing.Size(69, 13);
            parentNameLabel.TabIndex = 3;
            parentNameLabel.Text = "Parent Name";
            //
            // nameTextBox
            //
            nameTextBox.Enabled = false;
            nameTextBox.Location = new System.Drawing.Point(125, 40);
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Size = new System.Drawing.Size(130, 20);
            nameTextBox.TabIndex = 2;
            //
            // nameLabel
            //
            nameLabel.AutoSize = true;
            nameLabel.Location = new System.Drawing.Point(30, 43);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new System.Drawing.Size(35, 13);
            nameLabel.TabIndex = 1;
            nameLabel.Text = "Name";
            //
            // classNameLabel
            //
            classNameLabel.AutoSize = true;
            classNameLabel.Location = new System.Drawing.Point(122, 16);
            classNameLabel.Name = "classNameLabel";
            classNameLabel.Size = new System.Drawing.Size(83, 13);
            classNameLabel.TabIndex = 0;
            classNameLabel.Text = "ComonentName";
            //
            // parentNameComboBox
            //
            parentNameComboBox.Enabled = false;
            parentNameComboBox.FormattingEnabled = true;
            parentNameComboBox.Location = new System.Drawing.Point(125, 64);
            parentNameComboBox.Name = "parentNameComboBox";
            parentNameComboBox.Size = new System.Drawing.Size(130, 21);
            parentNameComboBox.TabIndex = 4;
            //
            // TempMeterCfgCtrl
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(parentNameComboBox);
            Controls.Add(channelTextBox);
            Controls.Add(channelLabel);
            Controls.Add(parentNameLabel);
            Controls.Add(nameTextBox);
            Controls.Add(nameLabel);
            Controls.Add(classNameLabel);
            Name = "TempMeterCfgCtrl";
            Size = new System.Drawing.Size(300, 240);
            Load += new System.EventHandler(TempMeterCfgCtrl_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        private System.Windows.Forms.TextBox channelTextBox;
        private System.Windows.Forms.Label channelLabel;
        private System.Windows.Forms.Label parentNameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.ComboBox parentNameComboBox;
        private System.ComponentModel.IContainer components;

        #endregion
    }

    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops "MELSAVIA.Rig." from the namespace: "MELSAVIA.Rig.Keithley.TempMeter" gives
        /// "Keithley.TempMeter". DefaultConfig also uses this as the default name.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
        public override string ToString()
        {
            return ClassName;
        }

        #region IComponentType Members

        public IComponent DummyComponent()
        {
            return new TempMeter();
        }

        public IComponent GetComponent(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components)
        {
            // Unlike the multimeter factory, this one passes the component list to the new
            // TempMeter.
            return new TempMeter(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            // The default component name is the same string as ClassName.
            return new TempMeterCfg(GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TempMeterCfg.Serializer, component, this);
        }
        #endregion
    }
}
