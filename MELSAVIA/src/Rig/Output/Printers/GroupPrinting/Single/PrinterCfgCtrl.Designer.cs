using System.Windows.Forms;
namespace MELSAVIA.Rig.Output.Printers.GroupPrinting.Single
{
    partial class PrinterCfgCtrl
    {
        #region Appearance
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label classNameLabel;
        private System.Windows.Forms.ComboBox printerComboBox;
        private System.Windows.Forms.Button selectPrinterButton;
        private System.Windows.Forms.Label printerLabel;
        private Common.Forms.ListViewEx listViewEx;
        private System.Windows.Forms.ColumnHeader columnItem;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.Button btListAdd;
        private System.Windows.Forms.Button btListRemove;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btMoveUp;
        private System.Windows.Forms.Button btMoveDown;

        #endregion

        #region Component Designer...
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
			this.printerComboBox = new System.Windows.Forms.ComboBox();
			this.selectPrinterButton = new System.Windows.Forms.Button();
			this.printerLabel = new System.Windows.Forms.Label();
            this.listViewEx = new Common.Forms.ListViewEx();
            this.columnItem = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.btListAdd = new System.Windows.Forms.Button();
            this.btListRemove = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btMoveUp = new System.Windows.Forms.Button();
            this.btMoveDown = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(183, 63);
            this.nameTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(340, 26);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 68);
            this.nameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(51, 20);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(178, 26);
            this.classNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(92, 20);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "Class name";
           
            // printerComboBox
            // 
            this.printerComboBox.Enabled = false;
            this.printerComboBox.FormattingEnabled = true;
            this.printerComboBox.Location = new System.Drawing.Point(183, 98);
            this.printerComboBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.printerComboBox.Name = "printerComboBox";
            this.printerComboBox.Size = new System.Drawing.Size(340, 28);
            this.printerComboBox.TabIndex = 59;
            //
            // selectPrinterButton
            // 
            this.selectPrinterButton.Enabled = false;
            this.selectPrinterButton.Location = new System.Drawing.Point(105, 97);
            this.selectPrinterButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.selectPrinterButton.Name = "selectPrinterButton";
            this.selectPrinterButton.Size = new System.Drawing.Size(75, 34);
            this.selectPrinterButton.TabIndex = 58;
            this.selectPrinterButton.Text = "Select";
            this.selectPrinterButton.UseVisualStyleBackColor = true;
            this.selectPrinterButton.Click += new System.EventHandler(this.selectPrinterButton_Click);
            // 
            // printerLabel
            // 
            this.printerLabel.AutoSize = true;
            this.printerLabel.Location = new System.Drawing.Point(12, 103);
            this.printerLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.printerLabel.Name = "printerLabel";
            this.printerLabel.Size = new System.Drawing.Size(55, 20);
            this.printerLabel.TabIndex = 57;
            this.printerLabel.Text = "Printer";
            // 
            // listViewEx
            //
            this.listViewEx.AllowColumnReorder = true;
            this.listViewEx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnItem,
            this.columnName});
            this.listViewEx.DoubleClickActivation = false;
            this.listViewEx.FullRowSelect = true;
            this.listViewEx.HideSelection = false;
            this.listViewEx.Location = new System.Drawing.Point(183, 136);
            this.listViewEx.Name = "listViewEx";
            this.listViewEx.Size = new System.Drawing.Size(340, 344);
            this.listViewEx.TabIndex = 60;
            this.listViewEx.UseCompatibleStateImageBehavior = false;
            this.listViewEx.View = System.Windows.Forms.View.Details;
            //
            // columnItem
            //
            this.columnItem.Text = "No";
            this.columnItem.Width = 40;
            //
            // columnName
            // 
            this.columnName.Text = "Name";
            this.columnName.Width = 321;
            // 
            // btListAdd
            // 
            this.btListAdd.Location = new System.Drawing.Point(24, 165);
            this.btListAdd.Name = "btListAdd";
            this.btListAdd.Size = new System.Drawing.Size(115, 30);
            this.btListAdd.TabIndex = 61;
            this.btListAdd.Text = "Add";
            this.btListAdd.UseVisualStyleBackColor = true;
            this.btListAdd.Click += new System.EventHandler(this.btListAdd_Click);
            // 
            // btListRemove
            // 
            this.btListRemove.Location = new System.Drawing.Point(24, 201);
            this.btListRemove.Name = "btListRemove";
            this.btListRemove.Size = new System.Drawing.Size(115, 30);
            this.btListRemove.TabIndex = 62;
            this.btListRemove.Text = "Remove";
            this.btListRemove.UseVisualStyleBackColor = true;
            this.btListRemove.Click += new System.EventHandler(this.btListRemove_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(166, 26);
            this.label3.TabIndex = 63;
            this.label3.Text = "List of Print Assembly";

            // 
            // btMoveUp
            // 
            this.btMoveUp.Location = new System.Drawing.Point(24, 237);
            this.btMoveUp.Name = "btMoveUp";
            this.btMoveUp.Size = new System.Drawing.Size(115, 30);
            this.btMoveUp.TabIndex = 64;
            this.btMoveUp.Text = "Move Up";
            this.btMoveUp.UseVisualStyleBackColor = true;
            this.btMoveUp.Click += new System.EventHandler(this.btMoveUp_Click);
            // 
            // btMoveDown
            // 
            this.btMoveDown.Location = new System.Drawing.Point(24, 273);
            this.btMoveDown.Name = "btMoveDown";
            this.btMoveDown.Size = new System.Drawing.Size(115, 30);
            this.btMoveDown.TabIndex = 65;
            this.btMoveDown.Text = "Move Down";
            this.btMoveDown.UseVisualStyleBackColor = true;
            this.btMoveDown.Click += new System.EventHandler(this.btMoveDown_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btMoveDown);
            this.Controls.Add(this.btMoveUp);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btListRemove);
            this.Controls.Add(this.btListAdd);
            this.Controls.Add(this.listViewEx);
            this.Controls.Add(this.printerComboBox);
            this.Controls.Add(this.selectPrinterButton);
            this.Controls.Add(this.printerLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "PrinterCfgCtrl";
            this.Size = new System.Drawing.Size(558, 593);
            this.Load += new System.EventHandler(this.PrinterCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
