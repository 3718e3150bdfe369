/*
 * Builds a fixed grid of pictures with a check box under each and three buttons, and reports the
 * operator's choice through Completed, Result and Selected, which another thread can poll.
 * Pictures load once in the constructor and, in live mode, again on every timer tick; closing the
 * form by any means stops the timer and marks it completed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Network.Camera.Display
{
    /// <summary>
    /// Modeless form with one picture and one check box per image file, and the buttons Retry,
    /// Continue and Abort. A missing or unreadable file leaves its picture empty.
    /// </summary>
    public class ImagesForm : Form
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ImagesForm));

        private const int PictureWidth = 320;
        private const int PictureHeight = 240;
        private const int Columns = 3;

        private readonly string[] imageFileNames;
        private readonly PictureBox[] pictureBoxes;
        private readonly CheckBox[] checkBoxes;
        /// <summary>
        /// A Windows Forms timer, so its ticks and the LoadPictures calls they make run on the
        /// form's own thread.
        /// </summary>
        private readonly Timer refreshTimer;
        private bool completed;
        /// <summary>
        /// Starts as OK, so closing the form without pressing a button, for example from its title
        /// bar, reports Continue.
        /// </summary>
        private Event result = Event.OK;

        public bool Completed { get { return completed; } }

        /// <summary>
        /// The button the operator pressed: Retry, OK (Continue) or Abort.
        /// </summary>
        public Event Result { get { return result; } }

        /// <summary>
        /// One flag per image, true where the check box is ticked.
        /// </summary>
        public bool[] Selected
        {
            get
            {
                // Each call builds a new array from the check boxes as they are at that moment.
                var selected = new bool[checkBoxes.Length];
                for (int i = 0; i < checkBoxes.Length; i++)
                    selected[i] = checkBoxes[i].Checked;
                return selected;
            }
        }

        public ImagesForm(string[] imageFileNames, string title, bool liveStream)
        {
            this.imageFileNames = imageFileNames;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            TopMost = true;

            // The array must not be null; an empty one gives a form with only the buttons.
            int count = imageFileNames.Length;
            pictureBoxes = new PictureBox[count];
            checkBoxes = new CheckBox[count];
            // With 5 files, rows = (5 + 2) / 3 = 2 and columns = 3; with 0 files both are clamped
            // to 1, so the layout keeps one empty row.
            int rows = Math.Max(1, (count + Columns - 1) / Columns);
            int columns = Math.Max(1, Math.Min(count, Columns));
            for (int i = 0; i < count; i++)
            {
                // Each cell is 330 wide and 274 high (240 picture, 4 gap, 24 check box, 6 gap);
                // the fifth file, i = 4, sits at x = 340, y = 284.
                int x = 10 + (i % Columns) * (PictureWidth + 10);
                int y = 10 + (i / Columns) * (PictureHeight + 34);
                pictureBoxes[i] = new PictureBox
                {
                    Location = new Point(x, y),
                    Size = new Size(PictureWidth, PictureHeight),
                    SizeMode = PictureBoxSizeMode.Zoom,
                    BorderStyle = BorderStyle.FixedSingle,
                };
                checkBoxes[i] = new CheckBox
                {
                    Location = new Point(x, y + PictureHeight + 4),
                    Size = new Size(PictureWidth, 24),
                    Text = string.IsNullOrEmpty(imageFileNames[i]) ? string.Format("{0}", i + 1) : string.Format("{0}: {1}", i + 1, Path.GetFileName(imageFileNames[i])),
                    Enabled = !string.IsNullOrEmpty(imageFileNames[i]),
                };
                Controls.Add(pictureBoxes[i]);
                Controls.Add(checkBoxes[i]);
            }

            // With 2 rows the buttons go at y = 10 + 548 + 6 = 564.
            int buttonsY = 10 + rows * (PictureHeight + 34) + 6;
            AddButton(Strings.RetryBtnText, Event.Retry, 10, buttonsY);
            AddButton(Strings.Continue, Event.OK, 120, buttonsY);
            AddButton(Strings.Abort, Event.Abort, 230, buttonsY);
            // Width never drops below 340, which still fits the three buttons that end at x = 330;
            // 3 columns give 1000.
            ClientSize = new Size(Math.Max(340, 10 + columns * (PictureWidth + 10)), buttonsY + 40);

            LoadPictures();
            FormClosing += ImagesForm_FormClosing;

            refreshTimer = new Timer { Interval = 500 };
            refreshTimer.Tick += (sender, args) => LoadPictures();
            if (liveStream)
                refreshTimer.Start();
        }

        private void AddButton(string text, Event evnt, int x, int y)
        {
            var button = new Button { Text = text, Location = new Point(x, y), Size = new Size(100, 28) };
            // The handler stores its event before calling Close, so Result is already set when
            // FormClosing marks the form completed.
            button.Click += (sender, args) =>
            {
                result = evnt;
                Close();
            };
            Controls.Add(button);
        }

        /// <summary>
        /// Reads each picture into memory, so the files are not kept locked for the camera.
        /// </summary>
        private void LoadPictures()
        {
            for (int i = 0; i < imageFileNames.Length; i++)
            {
                if (string.IsNullOrEmpty(imageFileNames[i]) || !File.Exists(imageFileNames[i]))
                    continue;
                try
                {
                    Image image;
                    // An image from Image.FromStream needs its stream kept open, so it is copied
                    // into a new Bitmap and both the stream and the first image are disposed here.
                    using (var stream = new MemoryStream(File.ReadAllBytes(imageFileNames[i])))
                    using (var fileImage = Image.FromStream(stream))
                        image = new Bitmap(fileImage);
                    // The new image goes in before the old one is disposed, so the box never
                    // paints a disposed image.
                    Image old = pictureBoxes[i].Image;
                    pictureBoxes[i].Image = image;
                    if (old != null)
                        old.Dispose();
                }
                catch (Exception ex)
                {
                    // On failure the previous picture stays; in live mode the next tick tries the
                    // file again.
                    log.WarnFormat("Cannot show {0}: {1}", imageFileNames[i], ex.Message);
                }
            }
        }

        private void ImagesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopped first, so no tick reloads pictures into a closing form.
            refreshTimer.Stop();
            completed = true;
        }

        /// <summary>
        /// Closes the form from any thread.
        /// </summary>
        public void OnCloseThisForm(object sender, EventArgs args)
        {
            if (IsDisposed) return;
            try
            {
                // Invoke blocks the calling thread until Close has run on the form's thread.
                if (InvokeRequired)
                    Invoke(new MethodInvoker(Close));
                else
                    Close();
            }
            catch (Exception ex)
            {
                log.Error("OnCloseThisForm(...) failed", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The bitmaps are the form's own copies from LoadPictures, so they are disposed
                // with it.
                refreshTimer.Dispose();
                foreach (var pictureBox in pictureBoxes)
                    if (pictureBox.Image != null)
                        pictureBox.Image.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
