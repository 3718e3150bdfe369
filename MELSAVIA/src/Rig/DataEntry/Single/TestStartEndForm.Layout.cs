/*
 * Positions the per-meter controls and wires their input handlers, filling the grid column by
 * column: meter i goes to column i / rowsPerColumn and to row i % rowsPerColumn. The top panel
 * gets the OK button and one Start/End header pair per column, lined up with the boxes below. The
 * bottom panel gets the meter rows, whose text boxes start disabled. The form is then sized to fit
 * the grid.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MELSAVIA.Rig.DataEntry.Single
{
	/// <summary>
	/// Places the per-meter controls that the constructor creates: the OK button in the top panel,
	/// and one row per meter (caption, start box, end box, warning mark) in the bottom panel. The
	/// meters of one bench line (lineSize meters) share a column.
	/// </summary>
	public partial class TestStartEndForm
	{
		/// <summary>
		/// Vertical pitch of one meter row; the 27-pixel-high text boxes leave a 3-pixel gap below
		/// each one.
		/// </summary>
		private const int RowHeight = 30;
		/// <summary>
		/// Horizontal pitch of one column. A row ends at x + 354 (warning mark at x + 338, 16
		/// wide), which stays inside the 360.
		/// </summary>
		private const int ColumnWidth = 360;

		private void ArrangeControls(int lineSize)
		{
			// A line size of 0 (not configured) or one above the meter count puts all meters in one
			// column.
			int rowsPerColumn = (lineSize <= 0 || lineSize > WaterMetersCount) ? System.Math.Max(1, WaterMetersCount) : lineSize;
			// Ceiling division. For example, 10 meters with lineSize 4 give (10 + 3) / 4 = 3
			// columns, and the last column holds two meters. With no meters, rowsPerColumn is 1
			// and columns is clamped to 1.
			int columns = System.Math.Max(1, (WaterMetersCount + rowsPerColumn - 1) / rowsPerColumn);

			// Layout is suspended on both panels and on the form while controls are added and
			// moved; it is resumed once the form size is set.
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			SuspendLayout();

			Font font = new Font("Verdana", 12F);

			okButton.Font = new Font("Verdana", 14.25F);
			okButton.ForeColor = Color.Black;
			okButton.Location = new Point(12, 12);
			okButton.Name = "okButton";
			okButton.Size = new Size(117, 63);
			okButton.TabStop = false;
			okButton.Text = "OK";
			okButton.UseVisualStyleBackColor = true;
			// Each call of this method adds one more Click handler to okButton.
			okButton.Click += new System.EventHandler(okButton_Click);
			splitContainer1.Panel1.Controls.Add(okButton);

			for (int c = 0; c < columns; c++)
			{
				Label startHeader = new Label();
				startHeader.AutoSize = true;
				startHeader.Font = font;
				// Column origin plus 130 equals the start box x (c * 360 + 8 + 122), and plus 240
				// equals the end box x, so each header sits right above its boxes.
				startHeader.Location = new Point(c * ColumnWidth + 130, 66);
				startHeader.Name = "startLabel" + (c + 1);
				startHeader.Text = MELSAVIA.Resources.Strings.Start;
				splitContainer1.Panel1.Controls.Add(startHeader);

				Label endHeader = new Label();
				endHeader.AutoSize = true;
				endHeader.Font = font;
				endHeader.Location = new Point(c * ColumnWidth + 240, 66);
				endHeader.Name = "endLabel" + (c + 1);
				endHeader.Text = MELSAVIA.Resources.Strings.End;
				splitContainer1.Panel1.Controls.Add(endHeader);
			}

			for (int i = 0; i < WaterMetersCount; ++i)
			{
				// Example with rowsPerColumn 4: meter i = 9 lands at x = 2 * 360 + 8 = 728 and y =
				// 1 * 30 + 8 = 38.
				int x = (i / rowsPerColumn) * ColumnWidth + 8;
				int y = (i % rowsPerColumn) * RowHeight + 8;

				labels[i].Font = font;
				labels[i].ForeColor = Color.Black;
				labels[i].Location = new Point(x, y + 3);
				labels[i].Name = "label" + (i + 1);
				labels[i].Size = new Size(118, 20);
				labels[i].Text = "Water Meter " + (i + 1);

				TextBox startTBox = startTextBoxes[i];
				startTBox.Enabled = false;
				startTBox.Font = font;
				startTBox.Location = new Point(x + 122, y);
				startTBox.Name = "startTextBox" + (i + 1);
				startTBox.Size = new Size(104, 27);
				// Start boxes take tab indexes 0..N-1 and end boxes take N..2N-1, so Tab visits
				// every start box before any end box.
				startTBox.TabIndex = i;
				// startTBox is declared inside the loop body, so each lambda captures its own box
				// and not the last one created.
				startTBox.KeyPress += (sender, e) => ProcKeyPress(sender, e, startTBox);
				startTBox.TextChanged += (sender, e) => ProcStartTextChanged(sender, e, startTBox);

				TextBox endTBox = endTextBoxes[i];
				endTBox.Enabled = false;
				endTBox.Font = font;
				endTBox.Location = new Point(x + 232, y);
				endTBox.Name = "endTextBox" + (i + 1);
				endTBox.Size = new Size(104, 27);
				endTBox.TabIndex = WaterMetersCount + i;
				endTBox.KeyPress += (sender, e) => ProcKeyPress(sender, e, endTBox);
				endTBox.TextChanged += (sender, e) => ProcEndTextChanged(sender, e, endTBox);

				exclamations[i].Font = new Font("Verdana", 12F, FontStyle.Bold);
				exclamations[i].ForeColor = Color.Red;
				exclamations[i].Location = new Point(x + 338, y + 3);
				exclamations[i].Name = "exclamation" + (i + 1);
				exclamations[i].Size = new Size(16, 20);
				exclamations[i].Text = "!";
				exclamations[i].Visible = false;

				splitContainer1.Panel2.Controls.Add(labels[i]);
				splitContainer1.Panel2.Controls.Add(startTBox);
				splitContainer1.Panel2.Controls.Add(endTBox);
				splitContainer1.Panel2.Controls.Add(exclamations[i]);
			}

			// Width covers every column plus a 16-pixel margin. Height covers the top panel, the
			// splitter and one full column: 4 columns of 12 rows give 1456 by SplitterDistance +
			// SplitterWidth + 376.
			ClientSize = new Size(columns * ColumnWidth + 16,
				splitContainer1.SplitterDistance + splitContainer1.SplitterWidth + rowsPerColumn * RowHeight + 16);

			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel1.PerformLayout();
			splitContainer1.Panel2.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
