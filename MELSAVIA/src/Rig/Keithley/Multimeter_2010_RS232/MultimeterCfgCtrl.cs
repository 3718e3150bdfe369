/*
 * A WinForms panel that shows a MultimeterCfg and writes edits back to it. The constructor fills
 * the combo boxes with the allowed baud rates and data bits and with every Parity, StopBits and
 * Handshake name. Assigning Config redraws the inputs from the config. The expected sequence is
 * Unlock to enable editing, then VerifyCfg to check the text and collect messages, then UpdateCfg
 * to parse the text into the config.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Keithley.Multimeter_2010_RS232
{
    /// <summary>
    /// Edit panel for the multimeter's name and serial port settings. The inputs start disabled
    /// and become editable only after Unlock.
    /// </summary>
    public class MultimeterCfgCtrl : System.Windows.Forms.UserControl, IComponentCfgCtrl
    {
        /// <summary>
        /// VerifyCfg only accepts text found in the list built from this array, so a rate outside
        /// it cannot be saved.
        /// </summary>
        private static readonly int[] AllBaudRates =
            { 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };

        private static readonly int[] AllDataBits = { 7, 8 };

        /// <summary>
        /// This is null when Config is given something other than a MultimeterCfg. Redraw then
        /// leaves the inputs as they are, and UpdateCfg returns InvalidConfig.
        /// </summary>
        private MultimeterCfg config;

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
                config = value as MultimeterCfg;
                // Redrawing on every assignment makes the inputs match the new config at once.
                Redraw();
            }
        }

        public MultimeterCfgCtrl()
        {
            InitializeComponent();

            // Items are added as strings so that VerifyCfg's Items.Contains, which compares the
            // combo text, can match. A boxed int 9600 would never equal the text "9600".
            foreach (int baudRate in AllBaudRates)
                baudRateComboBox.Items.Add(baudRate.ToString());
            foreach (int dataBits in AllDataBits)
                dataBitsComboBox.Items.Add(dataBits.ToString());
            // Enum names such as "Even" are listed so that Enum.Parse in UpdateCfg can turn the
            // selected text back into the value.
            foreach (Parity parity in Enum.GetValues(typeof(Parity)))
                parityComboBox.Items.Add(parity.ToString());
            foreach (StopBits stopBits in Enum.GetValues(typeof(StopBits)))
                stopBitsComboBox.Items.Add(stopBits.ToString());
            foreach (Handshake handshake in Enum.GetValues(typeof(Handshake)))
                handshakeComboBox.Items.Add(handshake.ToString());
        }

        #endregion

        public void Closing()
        {
        }

        private void Redraw()
        {
            if (config == null) return;
            // The header label shows the factory's ClassName, which is not editable here.
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            comPortTextBox.Text = config.ComPortNr.ToString();
            baudRateComboBox.Text = config.BaudRate.ToString();
            dataBitsComboBox.Text = config.DataBits.ToString();
            parityComboBox.Text = config.Parity.ToString();
            stopBitsComboBox.Text = config.StopBits.ToString();
            handshakeComboBox.Text = config.Handshake.ToString();
        }

        public void Unlock()
        {
            // These are the seven inputs that InitializeComponent creates disabled. Nothing here
            // disables them again.
            nameTextBox.Enabled = true;
            comPortTextBox.Enabled = true;
            baudRateComboBox.Enabled = true;
            dataBitsComboBox.Enabled = true;
            parityComboBox.Enabled = true;
            stopBitsComboBox.Enabled = true;
            handshakeComboBox.Enabled = true;
        }

        /// <summary>
        /// Each failed check ORs in InvalidConfig and appends a line that starts with a newline.
        /// All faults are therefore reported together, and the result stays OK only if every check
        /// passes. The message is extended, never replaced.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            var retVal = CfgUpdateFlags.OK;

            // Examples: "3" passes, while "COM3", "0" and "1000" fail.
            int comPortNr;
            // COM1 to COM999
            if (!int.TryParse(comPortTextBox.Text, out comPortNr) || comPortNr < 1 || comPortNr > 999)
            {
                retVal |= CfgUpdateFlags.InvalidConfig;
                message += Environment.NewLine + "'COM port number' should be in the range 1 .. 999";
            }
            // With the DropDownList style the text is normally one of the items. Empty text, as
            // when nothing is selected, fails this check.
            if (!baudRateComboBox.Items.Contains(baudRateComboBox.Text))
            {
                retVal |= CfgUpdateFlags.InvalidConfig;
                message += Environment.NewLine + "Invalid 'Baud rate'";
            }
            if (!dataBitsComboBox.Items.Contains(dataBitsComboBox.Text))
            {
                retVal |= CfgUpdateFlags.InvalidConfig;
                message += Environment.NewLine + "Invalid 'Data bits'";
            }
            if (!parityComboBox.Items.Contains(parityComboBox.Text))
            {
                retVal |= CfgUpdateFlags.InvalidConfig;
                message += Environment.NewLine + "Invalid 'Parity'";
            }
            // SerialPort rejects StopBits.None.
            if (!stopBitsComboBox.Items.Contains(stopBitsComboBox.Text) || stopBitsComboBox.Text == StopBits.None.ToString())
            {
                retVal |= CfgUpdateFlags.InvalidConfig;
                message += Environment.NewLine + "Invalid 'Stop bits'";
            }
            if (!handshakeComboBox.Items.Contains(handshakeComboBox.Text))
            {
                retVal |= CfgUpdateFlags.InvalidConfig;
                message += Environment.NewLine + "Invalid 'Handshake'";
            }

            return retVal;
        }

        /// <summary>
        /// Expects VerifyCfg to have passed, since int.Parse and Enum.Parse throw on other text.
        /// Returns CfgChanged whenever config is set, even if nothing changed.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            var retVal = CfgUpdateFlags.CfgChanged;
            if (config == null)
                return CfgUpdateFlags.InvalidConfig;
            // VerifyCfg does not check the name, so any text, including empty text, is stored.
            config.Name = nameTextBox.Text;
            config.ComPortNr = int.Parse(comPortTextBox.Text);
            config.BaudRate = int.Parse(baudRateComboBox.Text);
            config.DataBits = int.Parse(dataBitsComboBox.Text);
            config.Parity = (Parity)Enum.Parse(typeof(Parity), parityComboBox.Text);
            config.StopBits = (StopBits)Enum.Parse(typeof(StopBits), stopBitsComboBox.Text);
            config.Handshake = (Handshake)Enum.Parse(typeof(Handshake), handshakeComboBox.Text);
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
            classNameLabel = new System.Windows.Forms.Label();
            nameLabel = new System.Windows.Forms.Label();
            nameTextBox = new System.Windows.Forms.TextBox();
            comPortLabel = new System.Windows.Forms.Label();
            comPortTextBox = new System.Windows.Forms.TextBox();
            baudRateLabel = new System.Windows.Forms.Label();
            baudRateComboBox = new System.Windows.Forms.ComboBox();
            dataBitsLabel = new System.Windows.Forms.Label();
            dataBitsComboBox = new System.Windows.Forms.ComboBox();
            parityLabel = new System.Windows.Forms.Label();
            parityComboBox = new System.Windows.Forms.ComboBox();
            stopBitsLabel = new System.Windows.Forms.Label();
            stopBitsComboBox = new System.Windows.Forms.ComboBox();
            handshakeLabel = new System.Windows.Forms.Label();
            handshakeComboBox = new System.Windows.Forms.ComboBox();
            SuspendLayout();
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
            // nameLabel
            //
            nameLabel.AutoSize = true;
            nameLabel.Location = new System.Drawing.Point(30, 43);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new System.Drawing.Size(35, 13);
            nameLabel.TabIndex = 1;
            nameLabel.Text = "Name";
            //
            // nameTextBox
            //
            nameTextBox.Enabled = false;
            nameTextBox.Location = new System.Drawing.Point(125, 40);
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Size = new System.Drawing.Size(130, 20);
            nameTextBox.TabIndex = 2;
            //
            // comPortLabel
            //
            comPortLabel.AutoSize = true;
            comPortLabel.Location = new System.Drawing.Point(30, 67);
            comPortLabel.Name = "comPortLabel";
            comPortLabel.Size = new System.Drawing.Size(80, 13);
            comPortLabel.TabIndex = 3;
            comPortLabel.Text = "COM port number";
            //
            // comPortTextBox
            //
            comPortTextBox.Enabled = false;
            comPortTextBox.Location = new System.Drawing.Point(125, 64);
            comPortTextBox.Name = "comPortTextBox";
            comPortTextBox.Size = new System.Drawing.Size(46, 20);
            comPortTextBox.TabIndex = 4;
            //
            // baudRateLabel
            //
            baudRateLabel.AutoSize = true;
            baudRateLabel.Location = new System.Drawing.Point(30, 91);
            baudRateLabel.Name = "baudRateLabel";
            baudRateLabel.Size = new System.Drawing.Size(80, 13);
            baudRateLabel.TabIndex = 5;
            baudRateLabel.Text = "Baud rate";
            //
            // baudRateComboBox
            //
            baudRateComboBox.Enabled = false;
            baudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            baudRateComboBox.Location = new System.Drawing.Point(125, 88);
            baudRateComboBox.Name = "baudRateComboBox";
            baudRateComboBox.Size = new System.Drawing.Size(90, 21);
            baudRateComboBox.TabIndex = 6;
            //
            // dataBitsLabel
            //
            dataBitsLabel.AutoSize = true;
            dataBitsLabel.Location = new System.Drawing.Point(30, 115);
            dataBitsLabel.Name = "dataBitsLabel";
            dataBitsLabel.Size = new System.Drawing.Size(80, 13);
            dataBitsLabel.TabIndex = 7;
            dataBitsLabel.Text = "Data bits";
            //
            // dataBitsComboBox
            //
            dataBitsComboBox.Enabled = false;
            dataBitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            dataBitsComboBox.Location = new System.Drawing.Point(125, 112);
            dataBitsComboBox.Name = "dataBitsComboBox";
            dataBitsComboBox.Size = new System.Drawing.Size(90, 21);
            dataBitsComboBox.TabIndex = 8;
            //
            // parityLabel
            //
            parityLabel.AutoSize = true;
            parityLabel.Location = new System.Drawing.Point(30, 139);
            parityLabel.Name = "parityLabel";
            parityLabel.Size = new System.Drawing.Size(80, 13);
            parityLabel.TabIndex = 9;
            parityLabel.Text = "Parity";
            //
            // parityComboBox
            //
            parityComboBox.Enabled = false;
            parityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            parityComboBox.Location = new System.Drawing.Point(125, 136);
            parityComboBox.Name = "parityComboBox";
            parityComboBox.Size = new System.Drawing.Size(90, 21);
            parityComboBox.TabIndex = 10;
            //
            // stopBitsLabel
            //
            stopBitsLabel.AutoSize = true;
            stopBitsLabel.Location = new System.Drawing.Point(30, 163);
            stopBitsLabel.Name = "stopBitsLabel";
            stopBitsLabel.Size = new System.Drawing.Size(80, 13);
            stopBitsLabel.TabIndex = 11;
            stopBitsLabel.Text = "Stop bits";
            //
            // stopBitsComboBox
            //
            stopBitsComboBox.Enabled = false;
            stopBitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            stopBitsComboBox.Location = new System.Drawing.Point(125, 160);
            stopBitsComboBox.Name = "stopBitsComboBox";
            stopBitsComboBox.Size = new System.Drawing.Size(90, 21);
            stopBitsComboBox.TabIndex = 12;
            //
            // handshakeLabel
            //
            handshakeLabel.AutoSize = true;
            handshakeLabel.Location = new System.Drawing.Point(30, 187);
            handshakeLabel.Name = "handshakeLabel";
            handshakeLabel.Size = new System.Drawing.Size(80, 13);
            handshakeLabel.TabIndex = 13;
            handshakeLabel.Text = "Handshake";
            //
            // handshakeComboBox
            //
            handshakeComboBox.Enabled = false;
            handshakeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            handshakeComboBox.Location = new System.Drawing.Point(125, 184);
            handshakeComboBox.Name = "handshakeComboBox";
            handshakeComboBox.Size = new System.Drawing.Size(130, 21);
            handshakeComboBox.TabIndex = 14;
            Controls.Add(comPortTextBox);
            Controls.Add(comPortLabel);
            Controls.Add(baudRateComboBox);
            Controls.Add(baudRateLabel);
            Controls.Add(dataBitsComboBox);
            Controls.Add(dataBitsLabel);
            Controls.Add(parityComboBox);
            Controls.Add(parityLabel);
            Controls.Add(stopBitsComboBox);
            Controls.Add(stopBitsLabel);
            Controls.Add(handshakeComboBox);
            Controls.Add(handshakeLabel);
            //
            // MultimeterCfgCtrl
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(nameTextBox);
            Controls.Add(nameLabel);
            Controls.Add(classNameLabel);
            Name = "MultimeterCfgCtrl";
            Size = new System.Drawing.Size(300, 228);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// All of these controls are created in InitializeComponent. The input controls start with
        /// Enabled set to false.
        /// </summary>
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label comPortLabel;
        private System.Windows.Forms.TextBox comPortTextBox;
        private System.Windows.Forms.Label baudRateLabel;
        private System.Windows.Forms.ComboBox baudRateComboBox;
        private System.Windows.Forms.Label dataBitsLabel;
        private System.Windows.Forms.ComboBox dataBitsComboBox;
        private System.Windows.Forms.Label parityLabel;
        private System.Windows.Forms.ComboBox parityComboBox;
        private System.Windows.Forms.Label stopBitsLabel;
        private System.Windows.Forms.ComboBox stopBitsComboBox;
        private System.Windows.Forms.Label handshakeLabel;
        private System.Windows.Forms.ComboBox handshakeComboBox;
        private System.ComponentModel.IContainer components;

        #endregion
    }
}
