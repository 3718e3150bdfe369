/*
 * Holds the settings for one iPerl head and provides the WinForms control that shows and edits
 * them. IperlHeadCfg keeps the communication settings as public fields written by its shared
 * XmlSerializer: opto data over TCP/IP or a serial port, the RFID port, the mux board and the
 * group. It also owns a ProcParams object that is kept out of that XML. IperlHeadCfgCtrl receives
 * the config through its Config setter, copies the fields into text boxes and radio buttons in
 * Redraw, and stays read-only until Unlock is called. Edits go back through VerifyCfg, which
 * collects range errors, and then UpdateCfg, which parses the text boxes into the config.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    public class IperlHeadCfg : ComponentCfgBase, IComponentCfg
    {
        #region Fields
        /// <summary>
        /// Built once from the type and returned by GetSerializer, so every instance shares one
        /// serializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(IperlHeadCfg) })[0];
        #endregion

        #region Properties
        /// <summary>Opto-data comm using TCP/IP or serial port</summary>
        public bool UseTcpIP;
        /// <summary>TCP/IP address</summary>
        public string OptoIPAddress;
        /// <summary>TCP/IP port nr</summary>
        public ushort OptoTcpipPortNr;
        /// <summary>Com port # for opto-data</summary>    
        public int OptoComPortNr;
        /// <summary>Com port # for Rfid</summary>
        public int RfidComPortNr;
        /// <summary>Mux. Board #</summary>    
        public int MuxBoardNr;
        /// <summary>Group #</summary>
        public int Group;

        /// <summary>
        /// Not written to this class's XML; the constructor fills it with a ProcParams holding
        /// InitializeAll defaults, and GetRuntimeProcParamsProvider returns this same instance.
        /// </summary>
        [XmlIgnore] public ProcParams ProcParams;
        #endregion

        #region Constructor

        // default constructor
        private IperlHeadCfg()
        {
            Name = "iPerl";
            ParentName = string.Empty;

            // UseTcpIP stays false, so serial opto data on port 10 is the starting setup. Group
            // stays 0, outside the 1..10 range VerifyCfg accepts, so it must be set before the
            // form validates.
            OptoComPortNr = 10;
            RfidComPortNr = 0;  // the default is the Mux. board
            MuxBoardNr = 1;    // default is mux. board #1, no mux board port used by default

            // CreateProcParamsProvider returns a new ProcParams(true), so this cast yields a
            // ProcParams with defaults already set.
            ProcParams = CreateProcParamsProvider() as ProcParams;
        }

        // constructor using factory
        public IperlHeadCfg(IComponentFactory factory)
            : this()
        {
            // The parameterless constructor runs first, so all defaults are in place before the
            // factory is stored.
            Factory = factory;
        }

        #endregion

        #region ComponentCfgBase Overrides
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public override IParamsProvider GetRuntimeProcParamsProvider()
        {
            return ProcParams;
        }

        public override IParamsProvider CreateProcParamsProvider()
        {
            // Passing true makes ProcParams run InitializeAll: AutoDetect meter type, factor
            // limits 1000 and 8000, and Counting.Both.
            return new ProcParams(true);
        }
        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new IperlHeadCfgCtrl();
        }

        #endregion

        #region IComponentCfg Members

        public string ToString(int i)
        {
            // With the constructor defaults this gives "iPerl  Group1 (mux#)=1, Group2=0,
            // Opto=Com10, RFID=Com0"; the opto part shows the COM port whatever UseTcpIP holds.
            return string.Format("{0}  Group1 (mux#)={1}, Group2={2}, Opto=Com{3}, RFID=Com{4}", Name, MuxBoardNr, Group, OptoComPortNr, RfidComPortNr);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Returns AutoDetect when ProcParams is null; being XmlIgnore, it is derived each time and
        /// never stored.
        /// </summary>
        [XmlIgnore]
        public MeterType MeterType => ProcParams == null ? MeterType.AutoDetect : ProcParams.MeterType;

        #endregion
    }

    public class IperlHeadCfgCtrl : UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// Set only through Config; it is null when nothing, or a config of another type, has been
        /// assigned.
        /// </summary>
        private IperlHeadCfg config;

        #region Auto generated code
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.TextBox optoSerialPortTextBox;
        private System.Windows.Forms.Label optoSerialPortLabel;
        private System.Windows.Forms.TextBox muxBoardNrTextBox;
        private System.Windows.Forms.Label muxBoardNrLabel;
        private System.Windows.Forms.TextBox groupTextBox;
        private System.Windows.Forms.Label groupLabel;
        private System.Windows.Forms.TextBox rfidPortNrTextBox;
        private System.Windows.Forms.Label rfidSerialPortNrLabel;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.GroupBox optoDataGroupBox;
        private System.Windows.Forms.Label tcpipPortLabel;
        private System.Windows.Forms.TextBox tcpipPortTextBox;
        private System.Windows.Forms.Label ipAddressLabel;
        private System.Windows.Forms.TextBox ipAddressTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private Label label3;
        private Label label4;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every input starts disabled, so values are shown read-only until Unlock enables them.
        /// The hint labels "1 .. 4" and "1 .. 10" match the ranges VerifyCfg checks for the two
        /// group boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.optoSerialPortTextBox = new System.Windows.Forms.TextBox();
            this.optoSerialPortLabel = new System.Windows.Forms.Label();
            this.muxBoardNrTextBox = new System.Windows.Forms.TextBox();
            this.muxBoardNrLabel = new System.Windows.Forms.Label();
            this.groupTextBox = new System.Windows.Forms.TextBox();
            this.groupLabel = new System.Windows.Forms.Label();
            this.rfidPortNrTextBox = new System.Windows.Forms.TextBox();
            this.rfidSerialPortNrLabel = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.optoDataGroupBox = new System.Windows.Forms.GroupBox();
            this.tcpipPortLabel = new System.Windows.Forms.Label();
            this.tcpipPortTextBox = new System.Windows.Forms.TextBox();
            this.ipAddressLabel = new System.Windows.Forms.Label();
            this.ipAddressTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.optoDataGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(135, 40);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(121, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(25, 43);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(132, 16);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(60, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ClassName";
            // 
            // optoSerialPortTextBox
            // 
            this.optoSerialPortTextBox.Enabled = false;
            this.optoSerialPortTextBox.Location = new System.Drawing.Point(329, 42);
            this.optoSerialPortTextBox.Name = "optoSerialPortTextBox";
            this.optoSerialPortTextBox.Size = new System.Drawing.Size(34, 20);
            this.optoSerialPortTextBox.TabIndex = 7;
            // 
            // optoSerialPortLabel
            // 
            this.optoSerialPortLabel.AutoSize = true;
            this.optoSerialPortLabel.Location = new System.Drawing.Point(241, 45);
            this.optoSerialPortLabel.Name = "optoSerialPortLabel";
            this.optoSerialPortLabel.Size = new System.Drawing.Size(72, 13);
            this.optoSerialPortLabel.TabIndex = 6;
            this.optoSerialPortLabel.Text = "Serial port nr.:";
            // 
            // muxBoardNrTextBox
            // 
            this.muxBoardNrTextBox.Enabled = false;
            this.muxBoardNrTextBox.Location = new System.Drawing.Point(135, 63);
            this.muxBoardNrTextBox.Name = "muxBoardNrTextBox";
            this.muxBoardNrTextBox.Size = new System.Drawing.Size(34, 20);
            this.muxBoardNrTextBox.TabIndex = 9;
            // 
            // muxBoardNrLabel
            // 
            this.muxBoardNrLabel.AutoSize = true;
            this.muxBoardNrLabel.Location = new System.Drawing.Point(25, 66);
            this.muxBoardNrLabel.Name = "muxBoardNrLabel";
            this.muxBoardNrLabel.Size = new System.Drawing.Size(106, 13);
            this.muxBoardNrLabel.TabIndex = 8;
            this.muxBoardNrLabel.Text = "Group 1 (mux. board)";
            // 
            // groupTextBox
            // 
            this.groupTextBox.Enabled = false;
            this.groupTextBox.Location = new System.Drawing.Point(135, 86);
            this.groupTextBox.Name = "groupTextBox";
            this.groupTextBox.Size = new System.Drawing.Size(34, 20);
            this.groupTextBox.TabIndex = 11;
            // 
            // groupLabel
            // 
            this.groupLabel.AutoSize = true;
            this.groupLabel.Location = new System.Drawing.Point(25, 89);
            this.groupLabel.Name = "groupLabel";
            this.groupLabel.Size = new System.Drawing.Size(45, 13);
            this.groupLabel.TabIndex = 10;
            this.groupLabel.Text = "Group 2";
            // 
            // rfidPortNrTextBox
            // 
            this.rfidPortNrTextBox.Enabled = false;
            this.rfidPortNrTextBox.Location = new System.Drawing.Point(329, 21);
            this.rfidPortNrTextBox.Name = "rfidPortNrTextBox";
            this.rfidPortNrTextBox.Size = new System.Drawing.Size(34, 20);
            this.rfidPortNrTextBox.TabIndex = 7;
            // 
            // rfidSerialPortNrLabel
            // 
            this.rfidSerialPortNrLabel.AutoSize = true;
            this.rfidSerialPortNrLabel.Location = new System.Drawing.Point(241, 24);
            this.rfidSerialPortNrLabel.Name = "rfidSerialPortNrLabel";
            this.rfidSerialPortNrLabel.Size = new System.Drawing.Size(72, 13);
            this.rfidSerialPortNrLabel.TabIndex = 6;
            this.rfidSerialPortNrLabel.Text = "Serial port nr.:";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Enabled = false;
            this.radioButton1.Location = new System.Drawing.Point(22, 19);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(83, 17);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Use TCP/IP";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Enabled = false;
            this.radioButton2.Location = new System.Drawing.Point(234, 19);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(92, 17);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "Use serial port";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // optoDataGroupBox
            // 
            this.optoDataGroupBox.Controls.Add(this.tcpipPortLabel);
            this.optoDataGroupBox.Controls.Add(this.tcpipPortTextBox);
            this.optoDataGroupBox.Controls.Add(this.ipAddressLabel);
            this.optoDataGroupBox.Controls.Add(this.ipAddressTextBox);
            this.optoDataGroupBox.Controls.Add(this.radioButton1);
            this.optoDataGroupBox.Controls.Add(this.radioButton2);
            this.optoDataGroupBox.Controls.Add(this.optoSerialPortLabel);
            this.optoDataGroupBox.Controls.Add(this.optoSerialPortTextBox);
            this.optoDataGroupBox.Location = new System.Drawing.Point(28, 114);
            this.optoDataGroupBox.Name = "optoDataGroupBox";
            this.optoDataGroupBox.Size = new System.Drawing.Size(414, 97);
            this.optoDataGroupBox.TabIndex = 5;
            this.optoDataGroupBox.TabStop = false;
            this.optoDataGroupBox.Text = "Opto-data";
            // 
            // tcpipPortLabel
            // 
            this.tcpipPortLabel.AutoSize = true;
            this.tcpipPortLabel.Location = new System.Drawing.Point(31, 71);
            this.tcpipPortLabel.Name = "tcpipPortLabel";
            this.tcpipPortLabel.Size = new System.Drawing.Size(47, 13);
            this.tcpipPortLabel.TabIndex = 4;
            this.tcpipPortLabel.Text = "Port nr..:";
            // 
            // tcpipPortTextBox
            // 
            this.tcpipPortTextBox.Enabled = false;
            this.tcpipPortTextBox.Location = new System.Drawing.Point(107, 68);
            this.tcpipPortTextBox.Name = "tcpipPortTextBox";
            this.tcpipPortTextBox.Size = new System.Drawing.Size(39, 20);
            this.tcpipPortTextBox.TabIndex = 5;
            // 
            // ipAddressLabel
            // 
            this.ipAddressLabel.AutoSize = true;
            this.ipAddressLabel.Location = new System.Drawing.Point(31, 48);
            this.ipAddressLabel.Name = "ipAddressLabel";
            this.ipAddressLabel.Size = new System.Drawing.Size(63, 13);
            this.ipAddressLabel.TabIndex = 2;
            this.ipAddressLabel.Text = "IP address.:";
            // 
            // ipAddressTextBox
            // 
            this.ipAddressTextBox.Enabled = false;
            this.ipAddressTextBox.Location = new System.Drawing.Point(107, 45);
            this.ipAddressTextBox.Name = "ipAddressTextBox";
            this.ipAddressTextBox.Size = new System.Drawing.Size(98, 20);
            this.ipAddressTextBox.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rfidPortNrTextBox);
            this.groupBox1.Controls.Add(this.rfidSerialPortNrLabel);
            this.groupBox1.Location = new System.Drawing.Point(28, 218);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(414, 55);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "RFID communication (in case mux. board is not used)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(176, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "1 .. 4";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(176, 89);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "1 .. 10";
            // 
            // IperlHeadCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.optoDataGroupBox);
            this.Controls.Add(this.groupTextBox);
            this.Controls.Add(this.groupLabel);
            this.Controls.Add(this.muxBoardNrTextBox);
            this.Controls.Add(this.muxBoardNrLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "WaterMeterCfgCtrl";
            this.Size = new System.Drawing.Size(500, 300);
            this.Load += new System.EventHandler(this.WaterMeterCfgCtrl_Load);
            this.optoDataGroupBox.ResumeLayout(false);
            this.optoDataGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region IComponentCfgCtrl Members

        public bool ShowMore
        {
            get { return false; }
        }

        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                // A config of another type casts to null, and Redraw then leaves the controls as
                // they are.
                config = value as IperlHeadCfg;
                Redraw();
            }
        }

        #endregion

        #region Constructor
        public IperlHeadCfgCtrl()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods

        private void WaterMeterCfgCtrl_Load(object sender, EventArgs e)
        {
            nameLabel.Text = Strings.Name;
            // Reads config.Factory, so Config must be assigned before the control loads.
            classNameLabel.Text = config.Factory.ClassName;
            Redraw();
        }

        public void Closing()
        {

        }

        private void Redraw()
        {
            // Covers the case where Config has not been set yet or was given a config of another
            // type.
            if (config == null)
                return;

            nameTextBox.Text = config.Name;

            radioButton1.Checked = config.UseTcpIP;
            // Both radio buttons sit in the opto group box, so they exclude each other and
            // together mirror UseTcpIP.
            radioButton2.Checked = !config.UseTcpIP;

            ipAddressTextBox.Text = config.OptoIPAddress != null ? config.OptoIPAddress : "0.0.0.0";
            tcpipPortTextBox.Text = config.OptoTcpipPortNr.ToString();

            optoSerialPortTextBox.Text = config.OptoComPortNr.ToString();
            rfidPortNrTextBox.Text = config.RfidComPortNr.ToString();
            muxBoardNrTextBox.Text = config.MuxBoardNr.ToString();
            groupTextBox.Text = config.Group.ToString();
        }

        public void Unlock()
        {
            nameTextBox.Enabled = true;

            radioButton1.Enabled = true;
            radioButton2.Enabled = true;

            ipAddressTextBox.Enabled = true;
            tcpipPortTextBox.Enabled = true;

            optoSerialPortTextBox.Enabled = true;
            rfidPortNrTextBox.Enabled = true;
            muxBoardNrTextBox.Enabled = true;
            groupTextBox.Enabled = true;
        }

        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // Each failing check ORs in ValidationError and appends a new line to the caller's
            // message, so all bad fields are reported together. A zero result means every check
            // passed.
            CfgUpdateFlags flag = 0;
            int i;

            // Only the selected opto mode is checked; the boxes of the other mode may hold any
            // text.
            if (radioButton1.Checked)
            {
                IPAddress ipAddress;
                if (!IPAddress.TryParse(ipAddressTextBox.Text, out ipAddress))
                {
                    flag = flag | CfgUpdateFlags.ValidationError;
                    message = message + Environment.NewLine + "'IP address' is not valid";
                }

                ushort tcpipPortNr;
                // Parsing as ushort limits the port to 0..65535; for example, "70000" fails.
                if (!ushort.TryParse(tcpipPortTextBox.Text, out tcpipPortNr))
                {
                    flag = flag | CfgUpdateFlags.ValidationError;
                    message = message + Environment.NewLine + "'TCP/IP port nr.' is not valid";
                }
            }
            else if (!int.TryParse(optoSerialPortTextBox.Text, out i) || i < 1 || i > 999)
            {
                flag = flag | CfgUpdateFlags.ValidationError;
                message = message + Environment.NewLine + "'Opto serial port nr.' is not valid";
            }

            // 0 is accepted here, unlike the opto port's lower bound of 1; the constructor uses 0
            // for RFID through the mux board.
            if (!int.TryParse(rfidPortNrTextBox.Text, out i) || i < 0 || i > 999)
            {
                flag = flag | CfgUpdateFlags.ValidationError;
                message = message + Environment.NewLine + "'RFID serial port nr.' is not valid";
            }

            // For example, "5" parses but fails i > 4, and the message is built from the label
            // text "Group 1 (mux. board)".
            if (!int.TryParse(muxBoardNrTextBox.Text, out i) || i <1 || i>4)
            {
                flag = flag | CfgUpdateFlags.ValidationError;
                message = message + Environment.NewLine + string.Format(Strings.Invalid_0, muxBoardNrLabel.Text);
            }
          

            if (!int.TryParse(groupTextBox.Text, out i) || i < 1 || i > 10)
              {
                flag = flag | CfgUpdateFlags.ValidationError;
                message = message + Environment.NewLine + string.Format(Strings.Invalid_0, groupLabel.Text);
              }
            return flag;
        }

        public CfgUpdateFlags UpdateCfg()
        {
            // Success always reports Modified; ValidationError comes back only when no config is
            // attached.
            CfgUpdateFlags flag = CfgUpdateFlags.Modified;
            if (config == null)
                return CfgUpdateFlags.ValidationError;

            config.Name = nameTextBox.Text;

            // Only the chosen mode's fields are written, so the inactive mode keeps its earlier
            // values in the config.
            if (radioButton1.Checked)
            {
                config.UseTcpIP = true;
                config.OptoIPAddress = ipAddressTextBox.Text;
                config.OptoTcpipPortNr = ushort.Parse(tcpipPortTextBox.Text);
            }
            else
            {
                config.UseTcpIP = false;
                config.OptoComPortNr = int.Parse(optoSerialPortTextBox.Text);
            }

            // int.Parse and ushort.Parse throw FormatException or OverflowException on bad text,
            // so VerifyCfg must pass before this runs.
            config.RfidComPortNr = int.Parse(rfidPortNrTextBox.Text);
            config.MuxBoardNr = int.Parse(muxBoardNrTextBox.Text);
            config.Group = int.Parse(groupTextBox.Text);

            return flag;
        }

        #endregion
    }
}
