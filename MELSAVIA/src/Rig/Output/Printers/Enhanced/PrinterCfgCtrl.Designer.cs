namespace MELSAVIA.Rig.Output.Printers.Enhanced
{
    partial class PrinterCfgCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.supressPrintingCheckBox = new System.Windows.Forms.CheckBox();
            this.orientationLabel = new System.Windows.Forms.Label();
            this.orientationComboBox = new System.Windows.Forms.ComboBox();
            this.topMarginTextBox = new System.Windows.Forms.TextBox();
            this.topMarginLabel = new System.Windows.Forms.Label();
            this.leftMarginTextBox = new System.Windows.Forms.TextBox();
            this.bottomMarginTextBox = new System.Windows.Forms.TextBox();
            this.cultureComboBox = new System.Windows.Forms.ComboBox();
            this.cultureLabel = new System.Windows.Forms.Label();
            this.commonItemsButton = new System.Windows.Forms.Button();
            this.footerButton = new System.Windows.Forms.Button();
            this.headerButton = new System.Windows.Forms.Button();
            this.testItemsButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.docNameTextBox = new System.Windows.Forms.TextBox();
            this.docNameLabel = new System.Windows.Forms.Label();
            this.goodOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.footerItalicCheckBox = new System.Windows.Forms.CheckBox();
            this.footerBoldCheckBox = new System.Windows.Forms.CheckBox();
            this.footerFontSizeTextBox = new System.Windows.Forms.TextBox();
            this.footerFontFamilyComboBox = new System.Windows.Forms.ComboBox();
            this.footerFontLabel = new System.Windows.Forms.Label();
            this.bodyItalicCheckBox = new System.Windows.Forms.CheckBox();
            this.bodyBoldCheckBox = new System.Windows.Forms.CheckBox();
            this.headerItalicCheckBox = new System.Windows.Forms.CheckBox();
            this.headerBoldCheckBox = new System.Windows.Forms.CheckBox();
            this.titleItalicCheckBox = new System.Windows.Forms.CheckBox();
            this.titleBoldCheckBox = new System.Windows.Forms.CheckBox();
            this.bodyFontSizeTextBox = new System.Windows.Forms.TextBox();
            this.headerFontSizeTextBox = new System.Windows.Forms.TextBox();
            this.titleFontSizeTextBox = new System.Windows.Forms.TextBox();
            this.bodyFontFamilyComboBox = new System.Windows.Forms.ComboBox();
            this.bodyFontLabel = new System.Windows.Forms.Label();
            this.headerFontFamilyComboBox = new System.Windows.Forms.ComboBox();
            this.titleFontFamilyComboBox = new System.Windows.Forms.ComboBox();
            this.titleFontLabel = new System.Windows.Forms.Label();
            this.headerFontLabel = new System.Windows.Forms.Label();
            this.templateTextBox = new System.Windows.Forms.TextBox();
            this.templateLabel = new System.Windows.Forms.Label();
            this.nrOfCopiesTextBox = new System.Windows.Forms.TextBox();
            this.nrOfCopiesLabel = new System.Windows.Forms.Label();
            this.barcodeTypeComboBox = new System.Windows.Forms.ComboBox();
            this.barcodeLabel = new System.Windows.Forms.Label();
            this.barcodeWidthTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.barcodeHeightTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.printerLabel = new System.Windows.Forms.Label();
            this.selectPrinterButton = new System.Windows.Forms.Button();
            this.printerComboBox = new System.Windows.Forms.ComboBox();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(142, 20);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(218, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(16, 23);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // supressPrintingCheckBox
            // 
            this.supressPrintingCheckBox.AutoSize = true;
            this.supressPrintingCheckBox.Enabled = false;
            this.supressPrintingCheckBox.Location = new System.Drawing.Point(91, 307);
            this.supressPrintingCheckBox.Name = "supressPrintingCheckBox";
            this.supressPrintingCheckBox.Size = new System.Drawing.Size(101, 17);
            this.supressPrintingCheckBox.TabIndex = 33;
            this.supressPrintingCheckBox.Text = "Supress printing";
            this.supressPrintingCheckBox.UseVisualStyleBackColor = true;
            // 
            // orientationLabel
            // 
            this.orientationLabel.AutoSize = true;
            this.orientationLabel.Location = new System.Drawing.Point(16, 87);
            this.orientationLabel.Name = "orientationLabel";
            this.orientationLabel.Size = new System.Drawing.Size(84, 13);
            this.orientationLabel.TabIndex = 5;
            this.orientationLabel.Text = "Page orientation";
            // 
            // orientationComboBox
            // 
            this.orientationComboBox.Enabled = false;
            this.orientationComboBox.FormattingEnabled = true;
            this.orientationComboBox.Location = new System.Drawing.Point(142, 84);
            this.orientationComboBox.Name = "orientationComboBox";
            this.orientationComboBox.Size = new System.Drawing.Size(146, 21);
            this.orientationComboBox.TabIndex = 6;
            // 
            // topMarginTextBox
            // 
            this.topMarginTextBox.Enabled = false;
            this.topMarginTextBox.Location = new System.Drawing.Point(142, 106);
            this.topMarginTextBox.Name = "topMarginTextBox";
            this.topMarginTextBox.Size = new System.Drawing.Size(44, 20);
            this.topMarginTextBox.TabIndex = 8;
            // 
            // topMarginLabel
            // 
            this.topMarginLabel.AutoSize = true;
            this.topMarginLabel.Location = new System.Drawing.Point(16, 109);
            this.topMarginLabel.Name = "topMarginLabel";
            this.topMarginLabel.Size = new System.Drawing.Size(116, 13);
            this.topMarginLabel.TabIndex = 7;
            this.topMarginLabel.Text = "Top/bottom/left margin";
            // 
            // leftMarginTextBox
            // 
            this.leftMarginTextBox.Enabled = false;
            this.leftMarginTextBox.Location = new System.Drawing.Point(244, 106);
            this.leftMarginTextBox.Name = "leftMarginTextBox";
            this.leftMarginTextBox.Size = new System.Drawing.Size(44, 20);
            this.leftMarginTextBox.TabIndex = 10;
            // 
            // bottomMarginTextBox
            // 
            this.bottomMarginTextBox.Enabled = false;
            this.bottomMarginTextBox.Location = new System.Drawing.Point(193, 106);
            this.bottomMarginTextBox.Name = "bottomMarginTextBox";
            this.bottomMarginTextBox.Size = new System.Drawing.Size(44, 20);
            this.bottomMarginTextBox.TabIndex = 9;
            // 
            // cultureComboBox
            // 
            this.cultureComboBox.Enabled = false;
            this.cultureComboBox.FormattingEnabled = true;
            this.cultureComboBox.Location = new System.Drawing.Point(142, 215);
            this.cultureComboBox.Name = "cultureComboBox";
            this.cultureComboBox.Size = new System.Drawing.Size(218, 21);
            this.cultureComboBox.TabIndex = 32;
            // 
            // cultureLabel
            // 
            this.cultureLabel.AutoSize = true;
            this.cultureLabel.Location = new System.Drawing.Point(16, 218);
            this.cultureLabel.Name = "cultureLabel";
            this.cultureLabel.Size = new System.Drawing.Size(42, 13);
            this.cultureLabel.TabIndex = 31;
            this.cultureLabel.Text = "Cullture";
            // 
            // commonItemsButton
            // 
            this.commonItemsButton.Enabled = false;
            this.commonItemsButton.Location = new System.Drawing.Point(193, 259);
            this.commonItemsButton.Name = "commonItemsButton";
            this.commonItemsButton.Size = new System.Drawing.Size(167, 23);
            this.commonItemsButton.TabIndex = 36;
            this.commonItemsButton.Text = "Common items";
            this.commonItemsButton.UseVisualStyleBackColor = true;
            this.commonItemsButton.Click += new System.EventHandler(this.commonItemsButton_Click);
            // 
            // footerButton
            // 
            this.footerButton.Enabled = false;
            this.footerButton.Location = new System.Drawing.Point(193, 303);
            this.footerButton.Name = "footerButton";
            this.footerButton.Size = new System.Drawing.Size(167, 23);
            this.footerButton.TabIndex = 38;
            this.footerButton.Text = "Footer";
            this.footerButton.UseVisualStyleBackColor = true;
            this.footerButton.Click += new System.EventHandler(this.footerButton_Click);
            // 
            // headerButton
            // 
            this.headerButton.Enabled = false;
            this.headerButton.Location = new System.Drawing.Point(193, 237);
            this.headerButton.Name = "headerButton";
            this.headerButton.Size = new System.Drawing.Size(167, 23);
            this.headerButton.TabIndex = 35;
            this.headerButton.Text = "Title";
            this.headerButton.UseVisualStyleBackColor = true;
            this.headerButton.Click += new System.EventHandler(this.headerButton_Click);
            // 
            // testItemsButton
            // 
            this.testItemsButton.Enabled = false;
            this.testItemsButton.Location = new System.Drawing.Point(193, 281);
            this.testItemsButton.Name = "testItemsButton";
            this.testItemsButton.Size = new System.Drawing.Size(167, 23);
            this.testItemsButton.TabIndex = 37;
            this.testItemsButton.Text = "Test items";
            this.testItemsButton.UseVisualStyleBackColor = true;
            this.testItemsButton.Click += new System.EventHandler(this.testItemsButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(296, 114);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 41;
            this.label1.Text = "Bold";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(330, 114);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 42;
            this.label2.Text = "Ital.";
            // 
            // docNameTextBox
            // 
            this.docNameTextBox.Enabled = false;
            this.docNameTextBox.Location = new System.Drawing.Point(193, 328);
            this.docNameTextBox.Name = "docNameTextBox";
            this.docNameTextBox.Size = new System.Drawing.Size(167, 20);
            this.docNameTextBox.TabIndex = 40;
            // 
            // docNameLabel
            // 
            this.docNameLabel.AutoSize = true;
            this.docNameLabel.Location = new System.Drawing.Point(16, 331);
            this.docNameLabel.Name = "docNameLabel";
            this.docNameLabel.Size = new System.Drawing.Size(175, 13);
            this.docNameLabel.TabIndex = 39;
            this.docNameLabel.Text = "Doc.name (0=start 1-end, 2=batch):";
            // 
            // goodOnlyCheckBox
            // 
            this.goodOnlyCheckBox.AutoSize = true;
            this.goodOnlyCheckBox.Enabled = false;
            this.goodOnlyCheckBox.Location = new System.Drawing.Point(15, 307);
            this.goodOnlyCheckBox.Name = "goodOnlyCheckBox";
            this.goodOnlyCheckBox.Size = new System.Drawing.Size(74, 17);
            this.goodOnlyCheckBox.TabIndex = 34;
            this.goodOnlyCheckBox.Text = "Good only";
            this.goodOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // footerItalicCheckBox
            // 
            this.footerItalicCheckBox.AutoSize = true;
            this.footerItalicCheckBox.Enabled = false;
            this.footerItalicCheckBox.Location = new System.Drawing.Point(334, 196);
            this.footerItalicCheckBox.Name = "footerItalicCheckBox";
            this.footerItalicCheckBox.Size = new System.Drawing.Size(15, 14);
            this.footerItalicCheckBox.TabIndex = 30;
            this.footerItalicCheckBox.UseVisualStyleBackColor = true;
            // 
            // footerBoldCheckBox
            // 
            this.footerBoldCheckBox.AutoSize = true;
            this.footerBoldCheckBox.Enabled = false;
            this.footerBoldCheckBox.Location = new System.Drawing.Point(306, 196);
            this.footerBoldCheckBox.Name = "footerBoldCheckBox";
            this.footerBoldCheckBox.Size = new System.Drawing.Size(15, 14);
            this.footerBoldCheckBox.TabIndex = 29;
            this.footerBoldCheckBox.UseVisualStyleBackColor = true;
            // 
            // footerFontSizeTextBox
            // 
            this.footerFontSizeTextBox.Enabled = false;
            this.footerFontSizeTextBox.Location = new System.Drawing.Point(258, 193);
            this.footerFontSizeTextBox.Name = "footerFontSizeTextBox";
            this.footerFontSizeTextBox.Size = new System.Drawing.Size(29, 20);
            this.footerFontSizeTextBox.TabIndex = 28;
            // 
            // footerFontFamilyComboBox
            // 
            this.footerFontFamilyComboBox.Enabled = false;
            this.footerFontFamilyComboBox.FormattingEnabled = true;
            this.footerFontFamilyComboBox.Location = new System.Drawing.Point(142, 193);
            this.footerFontFamilyComboBox.Name = "footerFontFamilyComboBox";
            this.footerFontFamilyComboBox.Size = new System.Drawing.Size(110, 21);
            this.footerFontFamilyComboBox.TabIndex = 27;
            // 
            // footerFontLabel
            // 
            this.footerFontLabel.AutoSize = true;
            this.footerFontLabel.Location = new System.Drawing.Point(16, 196);
            this.footerFontLabel.Name = "footerFontLabel";
            this.footerFontLabel.Size = new System.Drawing.Size(107, 13);
            this.footerFontLabel.TabIndex = 26;
            this.footerFontLabel.Text = "Footer font/size/style";
            // 
            // bodyItalicCheckBox
            // 
            this.bodyItalicCheckBox.AutoSize = true;
            this.bodyItalicCheckBox.Enabled = false;
            this.bodyItalicCheckBox.Location = new System.Drawing.Point(334, 174);
            this.bodyItalicCheckBox.Name = "bodyItalicCheckBox";
            this.bodyItalicCheckBox.Size = new System.Drawing.Size(15, 14);
            this.bodyItalicCheckBox.TabIndex = 25;
            this.bodyItalicCheckBox.UseVisualStyleBackColor = true;
            // 
            // bodyBoldCheckBox
            // 
            this.bodyBoldCheckBox.AutoSize = true;
            this.bodyBoldCheckBox.Enabled = false;
            this.bodyBoldCheckBox.Location = new System.Drawing.Point(306, 174);
            this.bodyBoldCheckBox.Name = "bodyBoldCheckBox";
            this.bodyBoldCheckBox.Size = new System.Drawing.Size(15, 14);
            this.bodyBoldCheckBox.TabIndex = 24;
            this.bodyBoldCheckBox.UseVisualStyleBackColor = true;
            // 
            // headerItalicCheckBox
            // 
            this.headerItalicCheckBox.AutoSize = true;
            this.headerItalicCheckBox.Enabled = false;
            this.headerItalicCheckBox.Location = new System.Drawing.Point(334, 152);
            this.headerItalicCheckBox.Name = "headerItalicCheckBox";
            this.headerItalicCheckBox.Size = new System.Drawing.Size(15, 14);
            this.headerItalicCheckBox.TabIndex = 20;
            this.headerItalicCheckBox.UseVisualStyleBackColor = true;
            // 
            // headerBoldCheckBox
            // 
            this.headerBoldCheckBox.AutoSize = true;
            this.headerBoldCheckBox.Enabled = false;
            this.headerBoldCheckBox.Location = new System.Drawing.Point(306, 152);
            this.headerBoldCheckBox.Name = "headerBoldCheckBox";
            this.headerBoldCheckBox.Size = new System.Drawing.Size(15, 14);
            this.headerBoldCheckBox.TabIndex = 19;
            this.headerBoldCheckBox.UseVisualStyleBackColor = true;
            // 
            // titleItalicCheckBox
            // 
            this.titleItalicCheckBox.AutoSize = true;
            this.titleItalicCheckBox.Enabled = false;
            this.titleItalicCheckBox.Location = new System.Drawing.Point(334, 130);
            this.titleItalicCheckBox.Name = "titleItalicCheckBox";
            this.titleItalicCheckBox.Size = new System.Drawing.Size(15, 14);
            this.titleItalicCheckBox.TabIndex = 15;
            this.titleItalicCheckBox.UseVisualStyleBackColor = true;
            // 
            // titleBoldCheckBox
            // 
            this.titleBoldCheckBox.AutoSize = true;
            this.titleBoldCheckBox.Enabled = false;
            this.titleBoldCheckBox.Location = new System.Drawing.Point(306, 130);
            this.titleBoldCheckBox.Name = "titleBoldCheckBox";
            this.titleBoldCheckBox.Size = new System.Drawing.Size(15, 14);
            this.titleBoldCheckBox.TabIndex = 14;
            this.titleBoldCheckBox.UseVisualStyleBackColor = true;
            // 
            // bodyFontSizeTextBox
            // 
            this.bodyFontSizeTextBox.Enabled = false;
            this.bodyFontSizeTextBox.Location = new System.Drawing.Point(258, 171);
            this.bodyFontSizeTextBox.Name = "bodyFontSizeTextBox";
            this.bodyFontSizeTextBox.Size = new System.Drawing.Size(29, 20);
            this.bodyFontSizeTextBox.TabIndex = 23;
            // 
            // headerFontSizeTextBox
            // 
            this.headerFontSizeTextBox.Enabled = false;
            this.headerFontSizeTextBox.Location = new System.Drawing.Point(258, 149);
            this.headerFontSizeTextBox.Name = "headerFontSizeTextBox";
            this.headerFontSizeTextBox.Size = new System.Drawing.Size(30, 20);
            this.headerFontSizeTextBox.TabIndex = 18;
            // 
            // titleFontSizeTextBox
            // 
            this.titleFontSizeTextBox.Enabled = false;
            this.titleFontSizeTextBox.Location = new System.Drawing.Point(258, 127);
            this.titleFontSizeTextBox.Name = "titleFontSizeTextBox";
            this.titleFontSizeTextBox.Size = new System.Drawing.Size(30, 20);
            this.titleFontSizeTextBox.TabIndex = 13;
            // 
            // bodyFontFamilyComboBox
            // 
            this.bodyFontFamilyComboBox.Enabled = false;
            this.bodyFontFamilyComboBox.FormattingEnabled = true;
            this.bodyFontFamilyComboBox.Location = new System.Drawing.Point(142, 171);
            this.bodyFontFamilyComboBox.Name = "bodyFontFamilyComboBox";
            this.bodyFontFamilyComboBox.Size = new System.Drawing.Size(110, 21);
            this.bodyFontFamilyComboBox.TabIndex = 22;
            // 
            // bodyFontLabel
            // 
            this.bodyFontLabel.AutoSize = true;
            this.bodyFontLabel.Location = new System.Drawing.Point(16, 174);
            this.bodyFontLabel.Name = "bodyFontLabel";
            this.bodyFontLabel.Size = new System.Drawing.Size(101, 13);
            this.bodyFontLabel.TabIndex = 21;
            this.bodyFontLabel.Text = "Body font/size/style";
            // 
            // headerFontFamilyComboBox
            // 
            this.headerFontFamilyComboBox.Enabled = false;
            this.headerFontFamilyComboBox.FormattingEnabled = true;
            this.headerFontFamilyComboBox.Location = new System.Drawing.Point(142, 149);
            this.headerFontFamilyComboBox.Name = "headerFontFamilyComboBox";
            this.headerFontFamilyComboBox.Size = new System.Drawing.Size(110, 21);
            this.headerFontFamilyComboBox.TabIndex = 17;
            // 
            // titleFontFamilyComboBox
            // 
            this.titleFontFamilyComboBox.Enabled = false;
            this.titleFontFamilyComboBox.FormattingEnabled = true;
            this.titleFontFamilyComboBox.Location = new System.Drawing.Point(142, 127);
            this.titleFontFamilyComboBox.Name = "titleFontFamilyComboBox";
            this.titleFontFamilyComboBox.Size = new System.Drawing.Size(110, 21);
            this.titleFontFamilyComboBox.TabIndex = 12;
            // 
            // titleFontLabel
            // 
            this.titleFontLabel.AutoSize = true;
            this.titleFontLabel.Location = new System.Drawing.Point(16, 130);
            this.titleFontLabel.Name = "titleFontLabel";
            this.titleFontLabel.Size = new System.Drawing.Size(97, 13);
            this.titleFontLabel.TabIndex = 11;
            this.titleFontLabel.Text = "Title font/size/style";
            // 
            // headerFontLabel
            // 
            this.headerFontLabel.AutoSize = true;
            this.headerFontLabel.Location = new System.Drawing.Point(16, 152);
            this.headerFontLabel.Name = "headerFontLabel";
            this.headerFontLabel.Size = new System.Drawing.Size(112, 13);
            this.headerFontLabel.TabIndex = 16;
            this.headerFontLabel.Text = "Header font/size/style";
            // 
            // templateTextBox
            // 
            this.templateTextBox.Enabled = false;
            this.templateTextBox.Location = new System.Drawing.Point(142, 63);
            this.templateTextBox.Name = "templateTextBox";
            this.templateTextBox.Size = new System.Drawing.Size(218, 20);
            this.templateTextBox.TabIndex = 4;
            // 
            // templateLabel
            // 
            this.templateLabel.AutoSize = true;
            this.templateLabel.Location = new System.Drawing.Point(16, 66);
            this.templateLabel.Name = "templateLabel";
            this.templateLabel.Size = new System.Drawing.Size(51, 13);
            this.templateLabel.TabIndex = 3;
            this.templateLabel.Text = "Template";
            // 
            // nrOfCopiesTextBox
            // 
            this.nrOfCopiesTextBox.Enabled = false;
            this.nrOfCopiesTextBox.Location = new System.Drawing.Point(340, 84);
            this.nrOfCopiesTextBox.Name = "nrOfCopiesTextBox";
            this.nrOfCopiesTextBox.Size = new System.Drawing.Size(20, 20);
            this.nrOfCopiesTextBox.TabIndex = 43;
            // 
            // nrOfCopiesLabel
            // 
            this.nrOfCopiesLabel.AutoSize = true;
            this.nrOfCopiesLabel.Location = new System.Drawing.Point(291, 87);
            this.nrOfCopiesLabel.Name = "nrOfCopiesLabel";
            this.nrOfCopiesLabel.Size = new System.Drawing.Size(48, 13);
            this.nrOfCopiesLabel.TabIndex = 44;
            this.nrOfCopiesLabel.Text = "# copies";
            // 
            // barcodeTypeComboBox
            // 
            this.barcodeTypeComboBox.Enabled = false;
            this.barcodeTypeComboBox.FormattingEnabled = true;
            this.barcodeTypeComboBox.Location = new System.Drawing.Point(19, 257);
            this.barcodeTypeComboBox.Name = "barcodeTypeComboBox";
            this.barcodeTypeComboBox.Size = new System.Drawing.Size(167, 21);
            this.barcodeTypeComboBox.TabIndex = 45;
            // 
            // barcodeLabel
            // 
            this.barcodeLabel.AutoSize = true;
            this.barcodeLabel.Location = new System.Drawing.Point(16, 241);
            this.barcodeLabel.Name = "barcodeLabel";
            this.barcodeLabel.Size = new System.Drawing.Size(47, 13);
            this.barcodeLabel.TabIndex = 46;
            this.barcodeLabel.Text = "Barcode";
            // 
            // barcodeWidthTextBox
            // 
            this.barcodeWidthTextBox.Enabled = false;
            this.barcodeWidthTextBox.Location = new System.Drawing.Point(79, 281);
            this.barcodeWidthTextBox.Name = "barcodeWidthTextBox";
            this.barcodeWidthTextBox.Size = new System.Drawing.Size(31, 20);
            this.barcodeWidthTextBox.TabIndex = 14;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(42, 285);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Width";
            // 
            // barcodeHeightTextBox
            // 
            this.barcodeHeightTextBox.Enabled = false;
            this.barcodeHeightTextBox.Location = new System.Drawing.Point(156, 281);
            this.barcodeHeightTextBox.Name = "barcodeHeightTextBox";
            this.barcodeHeightTextBox.Size = new System.Drawing.Size(30, 20);
            this.barcodeHeightTextBox.TabIndex = 17;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(116, 285);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(38, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "Height";
            // 
            // printerLabel
            // 
            this.printerLabel.AutoSize = true;
            this.printerLabel.Location = new System.Drawing.Point(16, 44);
            this.printerLabel.Name = "printerLabel";
            this.printerLabel.Size = new System.Drawing.Size(37, 13);
            this.printerLabel.TabIndex = 47;
            this.printerLabel.Text = "Printer";
            // 
            // selectPrinterButton
            // 
            this.selectPrinterButton.Enabled = false;
            this.selectPrinterButton.Location = new System.Drawing.Point(90, 40);
            this.selectPrinterButton.Name = "selectPrinterButton";
            this.selectPrinterButton.Size = new System.Drawing.Size(50, 22);
            this.selectPrinterButton.TabIndex = 49;
            this.selectPrinterButton.Text = "Select";
            this.selectPrinterButton.UseVisualStyleBackColor = true;
            this.selectPrinterButton.Click += new System.EventHandler(this.selectPrinterButton_Click);
            // 
            // printerComboBox
            // 
            this.printerComboBox.Enabled = false;
            this.printerComboBox.FormattingEnabled = true;
            this.printerComboBox.Location = new System.Drawing.Point(142, 41);
            this.printerComboBox.Name = "printerComboBox";
            this.printerComboBox.Size = new System.Drawing.Size(218, 21);
            this.printerComboBox.TabIndex = 50;
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(139, 4);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(117, 13);
            this.classNameLabel.TabIndex = 51;
            this.classNameLabel.Text = "Component class name";
            // 
            // PrinterCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.classNameLabel);
            this.Controls.Add(this.printerComboBox);
            this.Controls.Add(this.selectPrinterButton);
            this.Controls.Add(this.printerLabel);
            this.Controls.Add(this.barcodeLabel);
            this.Controls.Add(this.barcodeTypeComboBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nrOfCopiesLabel);
            this.Controls.Add(this.nrOfCopiesTextBox);
            this.Controls.Add(this.barcodeHeightTextBox);
            this.Controls.Add(this.templateTextBox);
            this.Controls.Add(this.templateLabel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.footerItalicCheckBox);
            this.Controls.Add(this.footerBoldCheckBox);
            this.Controls.Add(this.barcodeWidthTextBox);
            this.Controls.Add(this.footerFontSizeTextBox);
            this.Controls.Add(this.footerFontFamilyComboBox);
            this.Controls.Add(this.footerFontLabel);
            this.Controls.Add(this.bodyItalicCheckBox);
            this.Controls.Add(this.bodyBoldCheckBox);
            this.Controls.Add(this.headerItalicCheckBox);
            this.Controls.Add(this.headerBoldCheckBox);
            this.Controls.Add(this.titleItalicCheckBox);
            this.Controls.Add(this.titleBoldCheckBox);
            this.Controls.Add(this.bodyFontSizeTextBox);
            this.Controls.Add(this.headerFontSizeTextBox);
            this.Controls.Add(this.titleFontSizeTextBox);
            this.Controls.Add(this.bodyFontFamilyComboBox);
            this.Controls.Add(this.bodyFontLabel);
            this.Controls.Add(this.headerFontFamilyComboBox);
            this.Controls.Add(this.titleFontFamilyComboBox);
            this.Controls.Add(this.titleFontLabel);
            this.Controls.Add(this.headerFontLabel);
            this.Controls.Add(this.goodOnlyCheckBox);
            this.Controls.Add(this.docNameTextBox);
            this.Controls.Add(this.docNameLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cultureComboBox);
            this.Controls.Add(this.cultureLabel);
            this.Controls.Add(this.commonItemsButton);
            this.Controls.Add(this.footerButton);
            this.Controls.Add(this.headerButton);
            this.Controls.Add(this.testItemsButton);
            this.Controls.Add(this.bottomMarginTextBox);
            this.Controls.Add(this.leftMarginTextBox);
            this.Controls.Add(this.topMarginTextBox);
            this.Controls.Add(this.topMarginLabel);
            this.Controls.Add(this.orientationComboBox);
            this.Controls.Add(this.orientationLabel);
            this.Controls.Add(this.supressPrintingCheckBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Name = "PrinterCfgCtrl";
            this.Size = new System.Drawing.Size(400, 350);
            this.Load += new System.EventHandler(this.PrinterCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.CheckBox supressPrintingCheckBox;
        private System.Windows.Forms.Label orientationLabel;
        private System.Windows.Forms.ComboBox orientationComboBox;
        private System.Windows.Forms.TextBox topMarginTextBox;
        private System.Windows.Forms.Label topMarginLabel;
        private System.Windows.Forms.TextBox leftMarginTextBox;
        private System.Windows.Forms.TextBox bottomMarginTextBox;
        private System.Windows.Forms.ComboBox cultureComboBox;
        private System.Windows.Forms.Label cultureLabel;
        private System.Windows.Forms.Button commonItemsButton;
        private System.Windows.Forms.Button footerButton;
        private System.Windows.Forms.Button headerButton;
        private System.Windows.Forms.Button testItemsButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox docNameTextBox;
        private System.Windows.Forms.Label docNameLabel;
        private System.Windows.Forms.CheckBox goodOnlyCheckBox;
        private System.Windows.Forms.CheckBox footerItalicCheckBox;
        private System.Windows.Forms.CheckBox footerBoldCheckBox;
        private System.Windows.Forms.TextBox footerFontSizeTextBox;
        private System.Windows.Forms.ComboBox footerFontFamilyComboBox;
        private System.Windows.Forms.Label footerFontLabel;
        private System.Windows.Forms.CheckBox bodyItalicCheckBox;
        private System.Windows.Forms.CheckBox bodyBoldCheckBox;
        private System.Windows.Forms.CheckBox headerItalicCheckBox;
        private System.Windows.Forms.CheckBox headerBoldCheckBox;
        private System.Windows.Forms.CheckBox titleItalicCheckBox;
        private System.Windows.Forms.CheckBox titleBoldCheckBox;
        private System.Windows.Forms.TextBox bodyFontSizeTextBox;
        private System.Windows.Forms.TextBox headerFontSizeTextBox;
        private System.Windows.Forms.TextBox titleFontSizeTextBox;
        private System.Windows.Forms.ComboBox bodyFontFamilyComboBox;
        private System.Windows.Forms.Label bodyFontLabel;
        private System.Windows.Forms.ComboBox headerFontFamilyComboBox;
        private System.Windows.Forms.ComboBox titleFontFamilyComboBox;
        private System.Windows.Forms.Label titleFontLabel;
        private System.Windows.Forms.Label headerFontLabel;
        private System.Windows.Forms.TextBox templateTextBox;
        private System.Windows.Forms.Label templateLabel;
        private System.Windows.Forms.TextBox nrOfCopiesTextBox;
        private System.Windows.Forms.Label nrOfCopiesLabel;
        private System.Windows.Forms.ComboBox barcodeTypeComboBox;
        private System.Windows.Forms.Label barcodeLabel;
        private System.Windows.Forms.TextBox barcodeWidthTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox barcodeHeightTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label printerLabel;
        private System.Windows.Forms.Button selectPrinterButton;
        private System.Windows.Forms.ComboBox printerComboBox;
        private System.Windows.Forms.Label classNameLabel;
    }
}
