using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELSAVIA.UI.Camera
{
    /// <summary>
    /// One camera's picture on the camera tab: a caption with a status light above the last image
    /// received. The light is green while images keep coming (the last one is at most LedTimeout
    /// old) and grey otherwise. The three sizes of the tab are the subclasses CameraPictureCtrl,
    /// CameraPictureCtrl2 and CameraPictureCtrl3.
    /// </summary>
    public abstract class CameraPictureBase : UserControl, ICameraPicture
    {
        private static readonly TimeSpan LedTimeout = TimeSpan.FromSeconds(2);

        private readonly Label captionLabel;
        private readonly Panel ledPanel;
        private readonly PictureBox pictureBox;
        private Image image;

        protected CameraPictureBase(int pictureWidth)
        {
            int pictureHeight = pictureWidth * 3 / 4;
            const int captionHeight = 20;

            SuspendLayout();

            ledPanel = new Panel();
            ledPanel.Location = new Point(3, 3);
            ledPanel.Size = new Size(14, 14);
            ledPanel.BackColor = Color.Gray;
            ledPanel.BorderStyle = BorderStyle.FixedSingle;

            captionLabel = new Label();
            captionLabel.Location = new Point(22, 3);
            captionLabel.Size = new Size(pictureWidth - 22, captionHeight - 3);
            captionLabel.AutoEllipsis = true;
            captionLabel.ForeColor = SystemColors.ControlText;

            pictureBox = new PictureBox();
            pictureBox.Location = new Point(0, captionHeight);
            pictureBox.Size = new Size(pictureWidth, pictureHeight);
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox.BackColor = Color.Black;

            Controls.Add(ledPanel);
            Controls.Add(captionLabel);
            Controls.Add(pictureBox);
            Size = new Size(pictureWidth, captionHeight + pictureHeight);
            Margin = new Padding(3);
            BackColor = SystemColors.Control;

            ResumeLayout(false);

            TimeStamp = DateTime.MinValue;
        }

        /// <summary>
        /// Takes over the caption, the image and its time from the picture being replaced (on a
        /// change of size).
        /// </summary>
        protected CameraPictureBase(int pictureWidth, ICameraPicture old)
            : this(pictureWidth)
        {
            if (old != null)
            {
                Caption = old.Caption;
                Image = old.Image;
                TimeStamp = old.TimeStamp;
            }
        }

        /// <summary>
        /// A new image from the camera: shown, and its time noted for the status light.
        /// </summary>
        public Image NewImage
        {
            set
            {
                Image = value;
                TimeStamp = DateTime.Now;
            }
        }

        public string Caption
        {
            get { return captionLabel.Text; }
            set { captionLabel.Text = value; }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                pictureBox.Image = value;
            }
        }

        public DateTime TimeStamp { get; set; }

        public void UpdateLed(DateTime now)
        {
            ledPanel.BackColor = (now - TimeStamp) <= LedTimeout ? Color.LimeGreen : Color.Gray;
        }
    }
}
