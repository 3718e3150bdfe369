/*
 * Lists the component factories in Rig.MelsaviaComponents.Factories whose ClassName starts with an
 * optional prefix, and lets the user pick one. The OK button, a double-click or Enter store the
 * selected factory in SlctdCmpntFactory and close the dialog with OK. A right-click on an item
 * also stores that factory, then offers a file dialog whose chosen path goes into
 * SelectedScriptName, and closes with OK even if the file dialog was cancelled. Cancel clears the
 * factory.
 */
using System;
using System.Windows.Forms;

using MELSAVIA.Resources;

namespace MELSAVIA.UI.Bench.Components
{
	/// <summary>
	/// Modal picker over Rig.MelsaviaComponents.Factories; the caller reads SlctdCmpntFactory and
	/// SelectedScriptName after it closes with DialogResult.OK.
	/// </summary>
	public class SelectComponentClassDlg : Form
	{

		public Rig.Generic.IComponentFactory SlctdCmpntFactory = null;

        public string SelectedScriptName;

        /// <summary>
        /// -1 means no preselection; Load applies it only when it lies in range, and only MouseUp
        /// assigns it, just before closing.
        /// </summary>
        int selectedIndex = -1;
		string classNamePrefix;

		private System.ComponentModel.IContainer components = null;
		private ListBox availCmpntsLstBox;
		private Label availableComponentsLabel;
		private Button cancelButton;
		private Button okButton;

		public SelectComponentClassDlg(string prefix = null)
		{
			InitializeComponent();
			// A null prefix becomes empty, so StartsWith matches every class name and all
			// factories are listed.
			classNamePrefix = (prefix == null ? string.Empty : prefix);
			foreach (Rig.Generic.IComponentFactory cf in Rig.MelsaviaComponents.Factories)
				if (cf.ClassName.StartsWith(classNamePrefix))
					availCmpntsLstBox.Items.Add(cf);

		}


		private void SelectComponentClassDlg_Load(object sender, EventArgs e)
		{
			Localize();
			// The bound is checked against the full factory count, while the list holds only the
			// prefix-filtered subset.
			if (selectedIndex >= 0 && selectedIndex < Rig.MelsaviaComponents.Factories.Count)
				availCmpntsLstBox.SelectedIndex = selectedIndex;
		}

		void Localize()
		{
			Text = Strings.Select_Component;
			availableComponentsLabel.Text = Strings.Available_Components_;
			okButton.Text = Strings.OkBtnText;
			cancelButton.Text = Strings.CancelBtnText;
        }

		private void availCmpntsLstBox_DoubleClick(object sender, EventArgs e)
		{
			okButton_Click(sender, e);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// With nothing selected, SelectedItem is null and fails the type test, so OK does
			// nothing and the dialog stays open.
			if (availCmpntsLstBox.SelectedItem is Rig.Generic.IComponentFactory)
			{
				SlctdCmpntFactory = availCmpntsLstBox.SelectedItem as Rig.Generic.IComponentFactory;
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			SlctdCmpntFactory = null;
			DialogResult = DialogResult.Cancel;
			Close();

		}

        private void availCmpntsLstBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // This local shadows the field; IndexFromPoint returns -1 when the click is below
                // the last item, which the range check rejects.
                int selectedIndex = availCmpntsLstBox.IndexFromPoint(e.Location);

                if (selectedIndex >= 0 && selectedIndex < availCmpntsLstBox.Items.Count)
                {
                    this.selectedIndex = selectedIndex;
                    SlctdCmpntFactory = availCmpntsLstBox.Items[selectedIndex] as Rig.Generic.IComponentFactory;
                    var dialog = new OpenFileDialog();
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        SelectedScriptName = dialog.FileName;
                    }
                    // Closes with OK whether or not a file was picked; on a cancelled file dialog
                    // SelectedScriptName keeps its previous value.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectComponentClassDlg));
			availCmpntsLstBox = new ListBox();
			availableComponentsLabel = new Label();
			cancelButton = new Button();
			okButton = new Button();
			SuspendLayout();
			// 
			// availCmpntsLstBox
			// 
			availCmpntsLstBox.FormattingEnabled = true;
			resources.ApplyResources(availCmpntsLstBox, "availCmpntsLstBox");
			availCmpntsLstBox.Name = "availCmpntsLstBox";
			availCmpntsLstBox.DoubleClick += new EventHandler(availCmpntsLstBox_DoubleClick);
			availCmpntsLstBox.MouseUp += new MouseEventHandler(availCmpntsLstBox_MouseUp);
			// 
			// availableComponentsLabel
			// 
			resources.ApplyResources(availableComponentsLabel, "availableComponentsLabel");
			availableComponentsLabel.ImageKey = Strings.Closing_the_tank;
			availableComponentsLabel.Name = "availableComponentsLabel";
			// 
			// cancelButton
			// 
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.ImageKey = Strings.Closing_the_tank;
			resources.ApplyResources(cancelButton, "cancelButton");
			cancelButton.Name = "cancelButton";
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += new EventHandler(cancelButton_Click);
			// 
			// okButton
			// 
			okButton.ImageKey = Strings.Closing_the_tank;
			resources.ApplyResources(okButton, "okButton");
			okButton.Name = "okButton";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new EventHandler(okButton_Click);
			// 
			// SelectComponentClassDlg
			// 
			AcceptButton = okButton;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelButton;
			Controls.Add(cancelButton);
			Controls.Add(okButton);
			Controls.Add(availableComponentsLabel);
			Controls.Add(availCmpntsLstBox);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SelectComponentClassDlg";
			SizeGripStyle = SizeGripStyle.Hide;
			Load += new EventHandler(SelectComponentClassDlg_Load);
			ResumeLayout(false);
			PerformLayout();
		}
    }
}
