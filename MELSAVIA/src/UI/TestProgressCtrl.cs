using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELSAVIA.UI
{
    /// <summary>
    /// The progress of one test instance of the procedure (a test, its part and its repetition):
    /// its name over a bar of 0 to 100 %, coloured by the result once the test is done.
    /// </summary>
    public class TestProgressCtrl : UserControl
    {
        public enum Result { NotDone, Passed, Failed }

        public readonly string ComplTestName;
        public readonly int TestId;
        public readonly int Part;
        public readonly int RepetitionNr;

        private readonly Label nameLabel;
        private readonly ProgressBar progressBar;
        private Result testResult = Result.NotDone;

        public TestProgressCtrl(string complTestName, int testId, int part, int repetitionNr)
        {
            ComplTestName = complTestName;
            TestId = testId;
            Part = part;
            RepetitionNr = repetitionNr;

            // Layout stays suspended while the two children are placed at fixed positions;
            // ResumeLayout(false) does not force a layout pass afterwards.
            SuspendLayout();

            nameLabel = new Label();
            // A part above 0 is shown in parentheses, e.g. "Leak" with part 2 reads "Leak (2)";
            // part 0 or below shows the name alone.
            nameLabel.Text = part > 0 ? string.Format("{0} ({1})", complTestName, part) : complTestName;
            nameLabel.Location = new Point(0, 0);
            nameLabel.Size = new Size(150, 15);
            nameLabel.AutoEllipsis = true;

            progressBar = new ProgressBar();
            progressBar.Location = new Point(0, 16);
            progressBar.Size = new Size(150, 12);
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;

            Controls.Add(nameLabel);
            Controls.Add(progressBar);
            Size = new Size(150, 30);
            Margin = new Padding(3, 2, 3, 2);

            ResumeLayout(false);
        }

        /// <summary>
        /// 0 to 100 [%].
        /// </summary>
        public int Progress
        {
            get { return progressBar.Value; }
            // ProgressBar.Value throws outside Minimum..Maximum, so the value is clamped first:
            // 130 gives 100, -5 gives 0.
            set { progressBar.Value = Math.Max(0, Math.Min(100, value)); }
        }

        public Result TestResult
        {
            get { return testResult; }
            set
            {
                testResult = value;
                switch (value)
                {
                    case Result.Passed:
                        nameLabel.ForeColor = Color.DarkGreen;
                        // A finished test shows a full bar whatever progress was last reported.
                        progressBar.Value = 100;
                        break;
                    case Result.Failed:
                        nameLabel.ForeColor = Color.Red;
                        progressBar.Value = 100;
                        break;
                    default:
                        // NotDone resets only the colour; the bar keeps its value.
                        nameLabel.ForeColor = SystemColors.ControlText;
                        break;
                }
            }
        }
    }
}
