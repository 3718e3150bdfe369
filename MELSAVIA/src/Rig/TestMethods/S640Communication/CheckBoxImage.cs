/*
 * A PictureBox that works as a two-state switch. Each click flips Checked, and the Checked setter
 * shows either the checked or the unchecked image passed to the constructor. The parameterless
 * form uses the SwitchOn and SwitchOff resources, starts checked and stretches the image to the
 * control's size.
 */
using System.Drawing;
using System.Windows.Forms;
using MELSAVIA.Properties;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public class CheckBoxImage : PictureBox
    {
        private bool _checked;
        private readonly Image _checkedImg;
        private readonly Image _uncheckedImg;
        public CheckBoxImage()
            : this(new Bitmap(Properties.Resources.SwitchOn), new Bitmap(Properties.Resources.SwitchOff), true)
        {
            this.SizeMode = PictureBoxSizeMode.StretchImage;
        }
        public CheckBoxImage(Image checkedImg, Image uncheckedImg, bool initState)
        {
            _checkedImg = checkedImg;
            _uncheckedImg = uncheckedImg;
            this.Click += (sender, e) => { Checked = !Checked; };
            Checked = initState;
        }
        public bool Checked
        {
            get { return _checked; }
            set
            {
                // While the control is disabled, a set changes neither the stored state nor the
                // image, so clicks and assignments from code are both ignored until it is enabled
                // again.
                if (this.Enabled)
                {
                    Image = (_checked = value) ? _checkedImg : _uncheckedImg;
                }
            }
        }
    }
}
