using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace Results.Forms
{
	/// <summary>
	/// Dialog for choosing and ordering the result items an output prints or writes: the
	/// ResultsConfigCtrl, unlocked, with OK and Cancel. SelectedItems is edited in place, so the
	/// caller reads it back only after OK. The constructor's flag leaves out the Test ID column,
	/// as the items of a table of tests (one row or column per test) need no test to pick from.
	/// </summary>
	public class ResultsConfigDlg : Form
	{
		private readonly ResultsConfigCtrl resultsConfigCtrl;
		private readonly Button okButton;
		private readonly Button cancelButton;

		public MetersKind MetersKind
		{
			get { return resultsConfigCtrl.MetersKind; }
			set { resultsConfigCtrl.MetersKind = value; }
		}

		public IList<WMeterRsltItemSpec> SelectedItems
		{
			get { return resultsConfigCtrl.SelectedItems; }
			set { resultsConfigCtrl.SelectedItems = value; }
		}

		public ResultsConfigDlg()
			: this(false)
		{
		}

		public ResultsConfigDlg(bool supressTestIDColumn)
		{
			resultsConfigCtrl = new ResultsConfigCtrl(supressTestIDColumn);
			okButton = new Button();
			cancelButton = new Button();
			SuspendLayout();

			resultsConfigCtrl.Location = new Point(0, 0);
			resultsConfigCtrl.Name = "resultsConfigCtrl";
			resultsConfigCtrl.Size = new Size(925, 496);
			resultsConfigCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			resultsConfigCtrl.Unlocked = true;

			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(739, 504);
			okButton.Name = "okButton";
			okButton.Size = new Size(85, 30);
			okButton.Text = Results.Resources.Strings.OkBtnText;
			okButton.UseVisualStyleBackColor = true;

			cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(830, 504);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size(85, 30);
			cancelButton.Text = Results.Resources.Strings.CancelBtnText;
			cancelButton.UseVisualStyleBackColor = true;

			AcceptButton = okButton;
			CancelButton = cancelButton;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(925, 542);
			Controls.Add(resultsConfigCtrl);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			MinimizeBox = false;
			Name = "ResultsConfigDlg";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = Results.Resources.Strings.Configuration;
			ResumeLayout(false);
		}
	}
}
