using System.Drawing;
using System.Windows.Forms;

namespace MELSAVIA.Rig.DataEntry.Standard6
{
    partial class EntryFormCfgCtrl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.classNameLabel = new System.Windows.Forms.Label();
            this.showEndStateFormCheckBox = new System.Windows.Forms.CheckBox();
            this.enterSNsAtTheEndCheckBox = new System.Windows.Forms.CheckBox();
            this.alrenoExtensionsCheckBox = new System.Windows.Forms.CheckBox();
            this.remarkEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Enabled = false;
            this.nameTextBox.Location = new System.Drawing.Point(99, 57);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(130, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(35, 60);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name";
            // 
            // classNameLabel
            // 
            this.classNameLabel.AutoSize = true;
            this.classNameLabel.Location = new System.Drawing.Point(96, 33);
            this.classNameLabel.Name = "classNameLabel";
            this.classNameLabel.Size = new System.Drawing.Size(83, 13);
            this.classNameLabel.TabIndex = 0;
            this.classNameLabel.Text = "ComonentName";
            // 
            // showEndStateFormCheckBox
            // 
            this.showEndStateFormCheckBox.AutoSize = true;
            this.showEndStateFormCheckBox.Enabled = false;
            this.showEndStateFormCheckBox.Location = new System.Drawing.Point(99, 112);
            this.showEndStateFormCheckBox.Name = "showEndStateFormCheckBox";
            this.showEndStateFormCheckBox.Size = new System.Drawing.Size(151, 17);
            this.showEndStateFormCheckBox.TabIndex = 4;
            this.showEndStateFormCheckBox.Text = "Watermeter end state form";
            this.showEndStateFormCheckBox.UseVisualStyleBackColor = true;
            // 
            // enterSNsAtTheEndCheckBox
            // 
            this.enterSNsAtTheEndCheckBox.AutoSize = true;
            this.enterSNsAtTheEndCheckBox.Enabled = false;
            this.enterSNsAtTheEndCheckBox.Location = new System.Drawing.Point(99, 89);
            this.enterSNsAtTheEndCheckBox.Name = "enterSNsAtTheEndCheckBox";
            this.enterSNsAtTheEndCheckBox.Size = new System.Drawing.Size(167, 17);
            this.enterSNsAtTheEndCheckBox.TabIndex = 3;
            this.enterSNsAtTheEndCheckBox.Text = "Enter serial number at the end";
            this.enterSNsAtTheEndCheckBox.UseVisualStyleBackColor = true;
            // 
            // alrenoExtensionsCheckBox
            // 
            this.alrenoExtensionsCheckBox.AutoSize = true;
            this.alrenoExtensionsCheckBox.Enabled = false;
            this.alrenoExtensionsCheckBox.Location = new System.Drawing.Point(99, 158);
            this.alrenoExtensionsCheckBox.Name = "alrenoExtensionsCheckBox";
            this.alrenoExtensionsCheckBox.Size = new System.Drawing.Size(167, 17);
            this.alrenoExtensionsCheckBox.TabIndex = 6;
            this.alrenoExtensionsCheckBox.Text = "Alreno production extensions";
            this.alrenoExtensionsCheckBox.UseVisualStyleBackColor = true;
            // 
            // remarkEnabledCheckBox
            // 
            this.remarkEnabledCheckBox.AutoSize = true;
            this.remarkEnabledCheckBox.Enabled = false;
            this.remarkEnabledCheckBox.Location = new System.Drawing.Point(99, 135);
            this.remarkEnabledCheckBox.Name = "remarkEnabledCheckBox";
            this.remarkEnabledCheckBox.Size = new System.Drawing.Size(99, 17);
            this.remarkEnabledCheckBox.TabIndex = 5;
            this.remarkEnabledCheckBox.Text = "Enable remarks";
            this.remarkEnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // EntryFormCfgCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.remarkEnabledCheckBox);
            this.Controls.Add(this.alrenoExtensionsCheckBox);
            this.Controls.Add(this.enterSNsAtTheEndCheckBox);
            this.Controls.Add(this.showEndStateFormCheckBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.classNameLabel);
            this.Name = "EntryFormCfgCtrl";
            this.Size = new System.Drawing.Size(450, 300);
            this.Load += new System.EventHandler(this.EntryFormCfgCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox nameTextBox;
        private Label nameLabel;
        private Label classNameLabel;
        private CheckBox showEndStateFormCheckBox;
        private CheckBox enterSNsAtTheEndCheckBox;
        private CheckBox alrenoExtensionsCheckBox;
        private CheckBox remarkEnabledCheckBox;
    }
}
