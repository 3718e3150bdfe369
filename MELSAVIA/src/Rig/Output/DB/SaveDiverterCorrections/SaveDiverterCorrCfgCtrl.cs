/*
 * Edits one diverter-corrections step config through a fixed form of text boxes and six diverter
 * combo boxes. When the form loads, the six lists are filled from the components of the hosting
 * parameters dialog, and then the current config is drawn into the controls. Setting Config also
 * redraws, so the config and the load can come in either order. The host calls VerifyCfg to
 * collect error lines without changing anything, then UpdateCfg to copy the control values into
 * the config and get back change flags. Redraw and UpdateCfg share the config field, and neither
 * does anything useful while it is null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Config;
using Config.Entities;
using NHibernate;
using Dirichlet.Numerics;
using Common;
using Results;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Uni.Diverter;

namespace MELSAVIA.Rig.Output.DB.SaveDiverterCorrections
{
    /// <summary>
    /// Settings panel for the diverter-corrections output step. It offers six diverter slots filled
    /// from the bench's diverter components, plus test patterns, the short-test diversion count, a
    /// certificate format and validity days. Controls start disabled until Unlock is called.
    /// </summary>
    public class SaveDiverterCorrCfgCtrl : ConfigCtrlUtils, IComponentCfgCtrl
    {
        /// <summary>
        /// Always false, whatever the config holds.
        /// </summary>
        public bool ShowMore { get { return false; } }

        /// <summary>
        /// Setting a config of any other type leaves the field null, and Redraw then does nothing.
        /// </summary>
        public IComponentCfg Config { get { return config; } set { config = value as SaveDiverterCorrCfg; Redraw(); } }

        /// <summary>
        /// Set in the Load handler from ParentForm. Stays null when the form is hosted by anything
        /// other than a ComponentParametersDlg, and its CmpntEntities supply the diverter names.
        /// </summary>
        private MELSAVIA.UI.Bench.Components.ComponentParametersDlg parent;
        /// <summary>
        /// The config being edited. Redraw reads it and UpdateCfg writes it, and it is null until
        /// Config is given a SaveDiverterCorrCfg.
        /// </summary>
        private SaveDiverterCorrCfg config;
        /// <summary>
        /// Only used by Dispose, which disposes it when it is not null.
        /// </summary>
        private IContainer components;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;
        /// <summary>
        /// The label texts double as field names in VerifyCfg messages; for example, a bad first
        /// slot adds the line "Invalid Diverter 1".
        /// </summary>
        private Label diverter1Label;
        private ComboBox diverter1ComboBox;
        private ComboBox diverter2ComboBox;
        private Label diverter2Label;
        private ComboBox diverter3ComboBox;
        private Label diverter3Label;
        private ComboBox diverter4ComboBox;
        private Label diverter4Label;
        private ComboBox diverter5ComboBox;
        private Label diverter5Label;
        private ComboBox diverter6ComboBox;
        private Label diverter6Label;
        private TextBox certificateTextBox;
        private Label certificateLabel;
        private TextBox validityTextBox;
        private Label validityLabel;
        private Label patternShortLabel;
        private TextBox patternShortTextBox;
        private TextBox patternLongTextBox;
        private Label patternLongLabel;
        /// <summary>
        /// Its text names the count field in the VerifyCfg error line, giving "Invalid Short test
        /// diversions count".
        /// </summary>
        private Label diversionsCountLabel;
        private Label longDiversionsCountLabel;
        private TextBox diversionsCountTextBox;
        private TextBox longDiversionsCountTextBox;

        /// <summary>
        /// The combo lists are empty after construction and are only filled when Load fires.
        /// </summary>
        public SaveDiverterCorrCfgCtrl()
        {
            // Creates every child control and subscribes the Load handler, so the Config setter
            // can call Redraw any time after the constructor returns.
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the form first loads, through the handler added at the end of
        /// InitializeComponent.
        /// </summary>
        private void SaveDiverterCorrCfgCtrl_Load(object sender, EventArgs e)
        {
            // The parent dialog is absent when the control is hosted by the designer, so the combo
            // lists stay empty.
            parent = ParentForm as MELSAVIA.UI.Bench.Components.ComponentParametersDlg;
            // check for designer
            if (parent == null)
            {
                // Leaves without calling Redraw, so the controls keep whatever an earlier Config
                // assignment drew.
                return;
            }

            // iterate over all components that are diverters
            if (parent.CmpntEntities != null)
            {
                // "---" is the first item in every list, so an unset diverter shows as "---" and
                // still passes the membership check in VerifyCfg.
                diverter1ComboBox.Items.Add("---");
                diverter2ComboBox.Items.Add("---");
                diverter3ComboBox.Items.Add("---");
                diverter4ComboBox.Items.Add("---");
                diverter5ComboBox.Items.Add("---");
                diverter6ComboBox.Items.Add("---");
                // Items appear in the order of CmpntEntities, after the leading "---".
                foreach (Config.Entities.Component comp in parent.CmpntEntities)
                {
                    // Only components whose factory is the diverter factory are listed. All six
                    // lists get the same names, so one diverter can be chosen in several slots.
                    IComponentFactory factory = MelsaviaComponents.CmpntFactoryFromClassName(comp.ClassName);
                    // The is test is also false for a null factory, so class names with no known
                    // factory are skipped rather than failing.
                    if (factory is MELSAVIA.Rig.Uni.Diverter.Factory)
                    {
                        diverter1ComboBox.Items.Add(comp.Name);
                        diverter2ComboBox.Items.Add(comp.Name);
                        diverter3ComboBox.Items.Add(comp.Name);
                        diverter4ComboBox.Items.Add(comp.Name);
                        diverter5ComboBox.Items.Add(comp.Name);
                        diverter6ComboBox.Items.Add(comp.Name);
                    }
                }
            }

            // Redraw runs after the lists are filled, so each combo text set from the config can
            // be matched against its items.
            Redraw();
        }

        /// <summary>
        /// Empty: closing neither saves nor discards anything, and values only reach the config
        /// through UpdateCfg.
        /// </summary>
        public void Closing()
        {
        }

        /// <summary>
        /// Copies the config into the controls in one direction only. With a null config it returns
        /// before touching any control, so the previous values stay on screen.
        /// </summary>
        private void Redraw()
        {
            if (config == null)
            {
                return;
            }

            // Replaces the placeholder text that InitializeComponent puts in this label.
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            
            // A null or empty diverter shows as "---". UpdateCfg then writes "---" back rather
            // than the empty value.
            diverter1ComboBox.Text = string.IsNullOrEmpty(config.Diverter1) ? "---" : config.Diverter1;
            diverter2ComboBox.Text = string.IsNullOrEmpty(config.Diverter2) ? "---" : config.Diverter2;
            diverter3ComboBox.Text = string.IsNullOrEmpty(config.Diverter3) ? "---" : config.Diverter3;
            diverter4ComboBox.Text = string.IsNullOrEmpty(config.Diverter4) ? "---" : config.Diverter4;
            diverter5ComboBox.Text = string.IsNullOrEmpty(config.Diverter5) ? "---" : config.Diverter5;
            diverter6ComboBox.Text = string.IsNullOrEmpty(config.Diverter6) ? "---" : config.Diverter6;
            patternShortTextBox.Text = config.PatternForShortTests;
            patternLongTextBox.Text = config.PatternForLongTests;
            // The count and the validity days are shown as text, and VerifyCfg parses them back
            // with int.TryParse.
            diversionsCountTextBox.Text = config.ShortTestDiversionsCount.ToString();
            
            certificateTextBox.Text = config.CertificateFmt;
            validityTextBox.Text = config.ValidityDays.ToString();
        }

        /// <summary>
        /// Enables the inputs that Redraw fills and UpdateCfg reads. Nothing in this control
        /// disables them again.
        /// </summary>
        public void Unlock()
        {
            nameTextBox.Enabled = true;
            diverter1ComboBox.Enabled = true;
            diverter2ComboBox.Enabled = true;
            diverter3ComboBox.Enabled = true;
            diverter4ComboBox.Enabled = true;
            diverter5ComboBox.Enabled = true;
            diverter6ComboBox.Enabled = true;
            patternShortTextBox.Enabled = true;
            patternLongTextBox.Enabled = true;
            diversionsCountTextBox.Enabled = true;
            certificateTextBox.Enabled = true;
            validityTextBox.Enabled = true;
        }

        /// <summary>
        /// Appends one line per bad field to the message and returns InvalidCfg if any check fails.
        /// Nothing is written to the config here.
        /// </summary>
        public CfgUpdateFlags VerifyCfg(ref string message)
        {
            // An empty result means every check passed. Each failing check ORs in InvalidCfg, so
            // several failures still give the single flag, with one message line each.
            CfgUpdateFlags ret = 0x0;
            // Typed text must match a listed item exactly, so a diverter name that is no longer on
            // the bench fails on reload.
            if (!diverter1ComboBox.Items.Contains(diverter1ComboBox.Text))
            {
                ret |= CfgUpdateFlags.InvalidCfg;
                // Each failure starts with a newline, so the first error line is also set off from
                // any text the caller already put in message.
                message += Environment.NewLine + string.Format("Invalid {0}", diverter1Label.Text);
            }
            if (!diverter2ComboBox.Items.Contains(diverter2ComboBox.Text))
            {
                ret |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + string.Format("Invalid {0}", diverter2Label.Text);
            }
            if (!diverter3ComboBox.Items.Contains(diverter3ComboBox.Text))
            {
                ret |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + string.Format("Invalid {0}", diverter3Label.Text);
            }
            if (!diverter4ComboBox.Items.Contains(diverter4ComboBox.Text))
            {
                ret |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + string.Format("Invalid {0}", diverter4Label.Text);
            }
            if (!diverter5ComboBox.Items.Contains(diverter5ComboBox.Text))
            {
                ret |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + string.Format("Invalid {0}", diverter5Label.Text);
            }
            if (!diverter6ComboBox.Items.Contains(diverter6ComboBox.Text))
            {
                ret |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + string.Format("Invalid {0}", diverter6Label.Text);
            }
            // One variable holds the result of both parses, because each check only needs its own
            // value.
            int count;
            // The short-test diversion count must be an integer of at least 3. For example, 2 is
            // rejected and 3 is accepted.
            if (!int.TryParse(diversionsCountTextBox.Text, out count) || count <= 2)
            {
                ret |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + string.Format("Invalid {0}", diversionsCountLabel.Text);
            }
            // Zero validity days is accepted. Only negative or non-numeric values are rejected.
            if (!int.TryParse(validityTextBox.Text, out count) || count < 0)
            {
                ret |= CfgUpdateFlags.InvalidCfg;
                message += Environment.NewLine + string.Format("Invalid {0}", validityLabel.Text);
            }
            return ret;
        }

        /// <summary>
        /// Copies the control values into the config and ORs together the change flags of every
        /// field that differs. Returns InvalidCfg with nothing written when no config is set.
        /// </summary>
        public CfgUpdateFlags UpdateCfg()
        {
            // Stays empty when no field differs, which tells the caller nothing changed.
            CfgUpdateFlags ret = 0x0;
            if (config == null)
            {
                return CfgUpdateFlags.InvalidCfg;
            }

            if (config.Name != nameTextBox.Text)
            {
                config.Name = nameTextBox.Text;
                // A name change raises both NameChange and ClassNameChange, the same flags that
                // every other field raises.
                ret |= CfgUpdateFlags.ClassNameChange | CfgUpdateFlags.NameChange;
            }
            // Passing config.Diverter1 by ref lets the helper assign the config member directly.
            // This works only because these members are fields, since C# does not allow properties
            // as ref arguments.
            ret |= UpdateDifferent(ref config.Diverter1, diverter1ComboBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);
            ret |= UpdateDifferent(ref config.Diverter2, diverter2ComboBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);
            ret |= UpdateDifferent(ref config.Diverter3, diverter3ComboBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);
            ret |= UpdateDifferent(ref config.Diverter4, diverter4ComboBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);
            ret |= UpdateDifferent(ref config.Diverter5, diverter5ComboBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);
            ret |= UpdateDifferent(ref config.Diverter6, diverter6ComboBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);
            ret |= UpdateDifferent(ref config.PatternForShortTests, patternShortTextBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);
            ret |= UpdateDifferent(ref config.PatternForLongTests, patternLongTextBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);
            // Text goes in for numeric fields as well, so UpdateDifferent converts it. VerifyCfg
            // should pass first, so the text parses.
            ret |= UpdateDifferent(ref config.ShortTestDiversionsCount, diversionsCountTextBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);
            ret |= UpdateDifferent(ref config.CertificateFmt, certificateTextBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);
            // The validity text goes through the same path as the count text, so it depends on
            // VerifyCfg having passed first.
            ret |= UpdateDifferent(ref config.ValidityDays, validityTextBox.Text, CfgUpdateFlags.NameChange | CfgUpdateFlags.ClassNameChange);

            return ret;
        }

        /// <summary>
        /// Standard WinForms disposal: the child controls go with the base Control, and the
        /// components container only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, places and sizes every control. All inputs start disabled, the long-test count
        /// box starts with the text "1", and the Load handler is subscribed last. Tab indexes run
        /// down the form from the name box through the six diverters, the patterns, the certificate
        /// and the validity.
        /// </summary>
        private void InitializeComponent()
        {
            nameTextBox = new TextBox();
            nameLabel = new Label();
            classNameLabel = new Label();
            diverter1Label = new Label();
            diverter1ComboBox = new ComboBox();
            diverter2ComboBox = new ComboBox();
            diverter2Label = new Label();
            diverter3ComboBox = new ComboBox();
            diverter3Label = new Label();
            diverter4ComboBox = new ComboBox();
            diverter4Label = new Label();
            diverter5ComboBox = new ComboBox();
            diverter5Label = new Label();
            diverter6ComboBox = new ComboBox();
            diverter6Label = new Label();
            certificateTextBox = new TextBox();
            certificateLabel = new Label();
            validityTextBox = new TextBox();
            validityLabel = new Label();
            patternShortLabel = new Label();
            patternShortTextBox = new TextBox();
            patternLongTextBox = new TextBox();
            patternLongLabel = new Label();
            diversionsCountLabel = new Label();
            longDiversionsCountLabel = new Label();
            diversionsCountTextBox = new TextBox();
            longDiversionsCountTextBox = new TextBox();
            SuspendLayout();
            // 
            // nameTextBox
            // 
            nameTextBox.Enabled = false;
            nameTextBox.Location = new Point(124, 31);
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Size = new Size(285, 20);
            nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            nameLabel.AutoSize = true;
            nameLabel.Location = new Point(15, 34);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new Size(35, 13);
            nameLabel.TabIndex = 1;
            nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            classNameLabel.AutoSize = true;
            classNameLabel.Location = new Point(136,9);
            classNameLabel.Name = "classNameLabel";
            classNameLabel.Size = new Size(83, 13);
            classNameLabel.TabIndex = 0;
            classNameLabel.Text = "ComonentName";
            // 
            // diverter1Label
            // 
            diverter1Label.AutoSize = true;
            diverter1Label.Location = new Point(15, 57);
            diverter1Label.Name = "diverter1Label";
            diverter1Label.Size = new Size(53, 13);
            diverter1Label.TabIndex = 3;
            diverter1Label.Text = "Diverter 1";
            // 
            // diverter1ComboBox
            // 
            diverter1ComboBox.Enabled = false;
            diverter1ComboBox.FormattingEnabled = true;
            diverter1ComboBox.Location = new Point(124, 54);
            diverter1ComboBox.Name = "diverter1ComboBox";
            diverter1ComboBox.Size = new Size(69, 21);
            diverter1ComboBox.TabIndex = 4;
            // 
            // diverter2ComboBox
            // 
            diverter2ComboBox.Enabled = false;
            diverter2ComboBox.FormattingEnabled = true;
            diverter2ComboBox.Location = new Point(124, 78);
            diverter2ComboBox.Name = "diverter2ComboBox";
            diverter2ComboBox.Size = new Size(69, 21);
            diverter2ComboBox.TabIndex = 6;
            // 
            // diverter2Label
            // 
            diverter2Label.AutoSize = true;
            diverter2Label.Location = new Point(15, 81);
            diverter2Label.Name = "diverter2Label";
            diverter2Label.Size = new Size(53, 13);
            diverter2Label.TabIndex = 5;
            diverter2Label.Text = "Diverter 2";
            // 
            // diverter3ComboBox
            // 
            diverter3ComboBox.Enabled = false;
            diverter3ComboBox.FormattingEnabled = true;
            diverter3ComboBox.Location = new Point(124, 102);
            diverter3ComboBox.Name = "diverter3ComboBox";
            diverter3ComboBox.Size = new Size(69, 21);
            diverter3ComboBox.TabIndex = 8;
            // 
            // diverter3Label
            // 
            diverter3Label.AutoSize = true;
            diverter3Label.Location = new Point(15, 105);
            diverter3Label.Name = "diverter3Label";
            diverter3Label.Size = new Size(53, 13);
            diverter3Label.TabIndex = 7;
            diverter3Label.Text = "Diverter 3";
            // 
            // diverter4ComboBox
            // 
            diverter4ComboBox.Enabled = false;
            diverter4ComboBox.FormattingEnabled = true;
            diverter4ComboBox.Location = new Point(124, 126);
            diverter4ComboBox.Name = "diverter4ComboBox";
            diverter4ComboBox.Size = new Size(69, 21);
            diverter4ComboBox.TabIndex = 10;
            // 
            // diverter4Label
            // 
            diverter4Label.AutoSize = true;
            diverter4Label.Location = new Point(15, 129);
            diverter4Label.Name = "diverter4Label";
            diverter4Label.Size = new Size(53, 13);
            diverter4Label.TabIndex = 9;
            diverter4Label.Text = "Diverter 4";
            // 
            // diverter5ComboBox
            // 
            diverter5ComboBox.Enabled = false;
            diverter5ComboBox.FormattingEnabled = true;
            diverter5ComboBox.Location = new Point(124, 150);
            diverter5ComboBox.Name = "diverter5ComboBox";
            diverter5ComboBox.Size = new Size(69, 21);
            diverter5ComboBox.TabIndex = 12;
            // 
            // diverter5Label
            // 
            diverter5Label.AutoSize = true;
            diverter5Label.Location = new Point(15, 153);
            diverter5Label.Name = "diverter5Label";
            diverter5Label.Size = new Size(53, 13);
            diverter5Label.TabIndex = 11;
            diverter5Label.Text = "Diverter 5";
            // 
            // diverter6ComboBox
            // 
            diverter6ComboBox.Enabled = false;
            diverter6ComboBox.FormattingEnabled = true;
            diverter6ComboBox.Location = new Point(124, 174);
            diverter6ComboBox.Name = "diverter6ComboBox";
            diverter6ComboBox.Size = new Size(69, 21);
            diverter6ComboBox.TabIndex = 14;
            // 
            // diverter6Label
            // 
            diverter6Label.AutoSize = true;
            diverter6Label.Location = new Point(15, 177);
            diverter6Label.Name = "diverter6Label";
            diverter6Label.Size = new Size(53, 13);
            diverter6Label.TabIndex = 13;
            diverter6Label.Text = "Diverter 6";
            // 
            // certificateTextBox
            // 
            certificateTextBox.Enabled = false;
            certificateTextBox.Location = new Point(124, 244);
            certificateTextBox.Name = "certificateTextBox";
            certificateTextBox.Size = new Size(285, 20);
            certificateTextBox.TabIndex = 20;
            // 
            // certificateLabel
            // 
            certificateLabel.AutoSize = true;
            certificateLabel.Location = new Point(15, 247);
            certificateLabel.Name = "certificateLabel";
            certificateLabel.Size = new Size(54, 13);
            certificateLabel.TabIndex = 19;
            certificateLabel.Text = "Certificate";
            // 
            // validityTextBox
            // 
            validityTextBox.Enabled = false;
            validityTextBox.Location = new Point(124, 267);
            validityTextBox.Name = "validityTextBox";
            validityTextBox.Size = new Size(43, 20);
            validityTextBox.TabIndex = 22;
            // 
            // validityLabel
            // 
            validityLabel.AutoSize = true;
            validityLabel.Location = new Point(15, 270);
            validityLabel.Name = "validityLabel";
            validityLabel.Size = new Size(71, 13);
            validityLabel.TabIndex = 21;
            validityLabel.Text = "Validity (days)";
            // 
            // patternShortLabel
            // 
            patternShortLabel.AutoSize = true;
            patternShortLabel.Location = new Point(15, 201);
            patternShortLabel.Name = "patternShortLabel";
            patternShortLabel.Size = new Size(107, 13);
            patternShortLabel.TabIndex = 15;
            patternShortLabel.Text = "Pattern for short tests";
            // 
            // patternShortTextBox
            // 
            patternShortTextBox.Enabled = false;
            patternShortTextBox.Location = new Point(124, 198);
            patternShortTextBox.Name = "patternShortTextBox";
            patternShortTextBox.Size = new Size(107, 20);
            patternShortTextBox.TabIndex = 16;
            // 
            // patternLongTextBox
            // 
            patternLongTextBox.Enabled = false;
            patternLongTextBox.Location = new Point(124, 221);
            patternLongTextBox.Name = "patternLongTextBox";
            patternLongTextBox.Size = new Size(107, 20);
            patternLongTextBox.TabIndex = 18;
            // 
            // patternLongLabel
            // 
            patternLongLabel.AutoSize = true;
            patternLongLabel.Location = new Point(15, 224);
            patternLongLabel.Name = "patternLongLabel";
            patternLongLabel.Size = new Size(104, 13);
            patternLongLabel.TabIndex = 17;
            patternLongLabel.Text = "Pattern for long tests";
            // 
            // diversionsCountLabel
            // 
            diversionsCountLabel.AutoSize = true;
            diversionsCountLabel.Location = new Point(245, 201);
            diversionsCountLabel.Name = "diversionsCountLabel";
            diversionsCountLabel.Size = new Size(132, 13);
            diversionsCountLabel.TabIndex = 23;
            diversionsCountLabel.Text = "Short test diversions count";
            // 
            // longDiversionsCountLabel
            // 
            longDiversionsCountLabel.AutoSize = true;
            longDiversionsCountLabel.Location = new Point(245, 224);
            longDiversionsCountLabel.Name = "longDiversionsCountLabel";
            longDiversionsCountLabel.Size = new Size(131, 13);
            longDiversionsCountLabel.TabIndex = 24;
            longDiversionsCountLabel.Text = "Long test diversions count";
            // 
            // diversionsCountTextBox
            // 
            diversionsCountTextBox.Enabled = false;
            diversionsCountTextBox.Location = new Point(378, 198);
            diversionsCountTextBox.Name = "diversionsCountTextBox";
            diversionsCountTextBox.Size = new Size(31, 20);
            diversionsCountTextBox.TabIndex = 25;
            // 
            // longDiversionsCountTextBox
            // 
            longDiversionsCountTextBox.Enabled = false;
            longDiversionsCountTextBox.Location = new Point(378, 221);
            longDiversionsCountTextBox.Name = "longDiversionsCountTextBox";
            longDiversionsCountTextBox.Size = new Size(31, 20);
            longDiversionsCountTextBox.TabIndex = 26;
            longDiversionsCountTextBox.Text = "1";
            // 
            // SaveDiverterCorrCfgCtrl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(longDiversionsCountTextBox);
            Controls.Add(diversionsCountTextBox);
            Controls.Add(longDiversionsCountLabel);
            Controls.Add(diversionsCountLabel);
            Controls.Add(patternLongLabel);
            Controls.Add(patternLongTextBox);
            Controls.Add(patternShortTextBox);
            Controls.Add(patternShortLabel);
            Controls.Add(validityTextBox);
            Controls.Add(validityLabel);
            Controls.Add(certificateTextBox);
            Controls.Add(certificateLabel);
            Controls.Add(diverter6ComboBox);
            Controls.Add(diverter6Label);
            Controls.Add(diverter5ComboBox);
            Controls.Add(diverter5Label);
            Controls.Add(diverter4ComboBox);
            Controls.Add(diverter4Label);
            Controls.Add(diverter3ComboBox);
            Controls.Add(diverter3Label);
            Controls.Add(diverter2ComboBox);
            Controls.Add(diverter2Label);
            Controls.Add(diverter1ComboBox);
            Controls.Add(diverter1Label);
            Controls.Add(nameTextBox);
            Controls.Add(nameLabel);
            Controls.Add(classNameLabel);
            Name = "SaveDiverterCorrCfgCtrl";
            Size = new Size(450, 300);
            Load += new EventHandler(SaveDiverterCorrCfgCtrl_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
