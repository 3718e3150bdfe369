/*
 * A picture box used as a two-state switch: each click flips Checked, and Checked shows either the
 * checked or the unchecked image. The default constructor uses the switch-on and switch-off
 * bitmaps from the resources, starts checked and stretches the image to fit.
 */
using System.Windows.Forms;
using System.Drawing;

using MELSAVIA.Properties;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication
{
  public class CheckBoxImage : PictureBox
  {
    private bool cbChecked;

    private readonly Image checkedImg;
    private readonly Image uncheckedImg;

    public CheckBoxImage() : this(new Bitmap(Properties.Resources.SwitchOn), new Bitmap(Properties.Resources.SwitchOff), true)
    {
      SizeMode = PictureBoxSizeMode.StretchImage;
    }

    public CheckBoxImage(Image checkedImg, Image uncheckedImg, bool initState)
    {
      this.checkedImg = checkedImg;
      this.uncheckedImg = uncheckedImg;

      Click += (sender, e) => Checked = !Checked;

      // Runs while the control is still enabled, so the first image is always shown.
      Checked = initState;
    }

    public bool Checked
    {
      get { return cbChecked; }
      // While disabled, a set is ignored completely: neither the image nor the stored state
      // changes.
      set
      {
        // perform changes of images only for enabled checkboxes
        if (Enabled)
        {
          Image = value ? checkedImg : uncheckedImg;
          cbChecked = value;
        }
      }
    }
  } // end of class CheckBoxImage : PictureBox
}
