/*
 * Shows the photo for a clicked result slot in a picture box, with zoom and rotation. The per-slot
 * mouse handlers call LoadImage, which maps the slot to a number, reads that number's start or end
 * image path, crops the file to a centred square into lastImage and calls ShowImage.
 * pictureBox1_Click and rotateImageButton_Click change the zoom and rotation state and redraw
 * through ShowImage. wmNr0b is shared state: it names the zero-based slot whose isZoomed and
 * zoomCenterLoc entries the click and redraw code read. The file also enables start text boxes
 * from a check box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Properties;

namespace MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder {
  public partial class TestStartEndForm : Form, IHasCompleted {

    /// <summary>
    /// Each handler passes its zero-based physical position, which is the number in the control
    /// name minus one, so endTextBox7 passes 6.
    /// </summary>
    void endTextBox7_MouseDown(object sender, MouseEventArgs e)  { LoadImage(sender, Tst.End, 6); }
    void endTextBox8_MouseDown(object sender, MouseEventArgs e)  { LoadImage(sender, Tst.End, 7); }
    void endTextBox9_MouseDown(object sender, MouseEventArgs e)  { LoadImage(sender, Tst.End, 8); }
    void endTextBox10_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 9); }
    void endTextBox11_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 10); }
    void endTextBox12_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 11); }
    void endTextBox13_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 12); }
    void endTextBox14_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 13); }
    void endTextBox15_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 14); }
    void endTextBox16_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 15); }
    void endTextBox17_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 16); }
    void endTextBox18_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 17); }
    void endTextBox19_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 18); }
    void endTextBox20_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 19); }
    void endTextBox21_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 20); }
    void endTextBox22_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 21); }
    void endTextBox23_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 22); }
    void endTextBox24_MouseDown(object sender, MouseEventArgs e) { LoadImage(sender, Tst.End, 23); }

    void LoadImage(object sender, Tst startOrEnd, int physPos) {
      // phys2wm gives a one-based number, or zero or less when no item sits at this position, in
      // which case nothing changes.
      int wmNr1OrZero = phys2wm[physPos];
      if (wmNr1OrZero <= 0) return;
      wmNr0b = wmNr1OrZero - 1;
      string imgName;
      if (startOrEnd == Tst.Start && startImages[wmNr0b] != null) {
        imgName = startImages[wmNr0b];
      } else if (startOrEnd == Tst.End && endImages[wmNr0b] != null) {
        imgName = endImages[wmNr0b];
      } else {
        imgName = string.Empty;
      }
      // Don't reload if already loaded.
      if (imgName == lastImageName) return;
      lastImageName = imgName;
      lastWmNr1 = wmNr1OrZero;
      // A missing path or a file that no longer exists clears lastImage, and ShowImage then shows
      // the empty placeholder.
      if (string.IsNullOrEmpty(imgName) || !File.Exists(imgName)) {
        lastImage = null;
      } else {
        // Crop the least dimension.
        using (var oriImage = Image.FromFile(imgName) as Bitmap) {
          Rectangle croppedRect;
          // The crop keeps a centred square of the shorter side. For example, a 4000x3000 image
          // gives size 3000 and xDisplacement 500, so the crop is (500,0,3000,3000). A 3000x4000
          // image gives (0,500,3000,3000).
          if (oriImage.Height < oriImage.Width) {
            // Width greater than height. Make square of height
            int size = oriImage.Height;
            int xDisplacement = (oriImage.Width - size) / 2;
            croppedRect = new Rectangle(xDisplacement, 0, size, size);
          } else {
            // Height greater than width. Make square of width
            int ori_x = oriImage.Width, ori_y = oriImage.Height;
            int yDisplacement = (ori_y - ori_x) / 2;
            croppedRect = new Rectangle(0, yDisplacement, ori_x, ori_x);
          }
          // The crop is copied into a new Bitmap inside the using block, before the source image
          // is disposed.
          lastImage = new Bitmap(oriImage.Clone(croppedRect, oriImage.PixelFormat));
          // A slot left zoomed keeps its saved centre, so its zoomed view is rebuilt for the new
          // image.
          if (isZoomed[wmNr0b]) {
            zoomedImage = MakeZoomedImage(lastImage, zoomCenterLoc[wmNr0b]);
          }
        }
      }
      ShowImage();
    }

    void pictureBox1_Click(object sender, EventArgs e) {
      if (lastImage == null) return;
      var me = (MouseEventArgs)e;
      // A left click zooms only when the slot is not already zoomed. The click point is mapped
      // from the rotated display back to unrotated coordinates. For example, in a 100x100 box at
      // R180, a click at (10,20) is stored as (89,79).
      if (me.Button == MouseButtons.Left && !isZoomed[wmNr0b]) {
        switch (imageRotation) {
          case Rotation.R0: zoomCenterLoc[wmNr0b] = me.Location; break;
          case Rotation.R90:
            zoomCenterLoc[wmNr0b].X = pictureBox1.Size.Height - me.Location.Y - 1;
            zoomCenterLoc[wmNr0b].Y = me.Location.X;
            break;
          case Rotation.R180:
            zoomCenterLoc[wmNr0b].X = pictureBox1.Size.Width - me.Location.X - 1;
            zoomCenterLoc[wmNr0b].Y = pictureBox1.Size.Height - me.Location.Y - 1;
            break;
          case Rotation.R270:
            zoomCenterLoc[wmNr0b].X = me.Location.Y;
            zoomCenterLoc[wmNr0b].Y = pictureBox1.Size.Width - me.Location.X - 1;
            break;
        }
        zoomedImage = MakeZoomedImage(lastImage, zoomCenterLoc[wmNr0b]);
        isZoomed[wmNr0b] = true;
        ShowImage();
      } else if (me.Button == MouseButtons.Right) {
        isZoomed[wmNr0b] = false;
        ShowImage();
      }
    }

    void rotateImageButton_Click(object sender, EventArgs e) {
      if (lastImage == null) return;
      // The rotation moves to the next enum value and wraps to R0 when the integer reaches 4.
      int t = (int)imageRotation + 1;
      imageRotation = (Rotation)t;
      if (t == 4) imageRotation = Rotation.R0;
      ShowImage();
    }

    Bitmap MakeZoomedImage(Bitmap oriImage, Point centerLoc) {
      // square, can be sized at will
      float pb1Width = pictureBox1.Size.Width;
      // MUST be square, else points centerLoc.X and centerLoc.Y will not be at the same height.
      float pb1Height = pictureBox1.Size.Height;
      // The click, as a fraction of the box, is moved back a quarter and clamped to 0..0.5, so a
      // half-size window stays inside the image. For example, x=300 in a 400-wide box gives
      // 0.75-0.25=0.5, and on a 3000-wide image the window starts at 1500 with width 1500.
      float newX = Math.Max(0, Math.Min(centerLoc.X / pb1Width - .25f, .5f));
      float newY = Math.Max(0, Math.Min(centerLoc.Y / pb1Height - .25f, .5f));
      var newRect = new Rectangle((int)(newX * oriImage.Width), (int)(newY * oriImage.Height),
        oriImage.Width / 2, oriImage.Height / 2);
      // MUST be square, else the user will be displaced in zoom and it will look weird.
      return lastImage.Clone(newRect, oriImage.PixelFormat);
    }

    void ShowImage() {
      if ((lastImage == null)) {
        pictureBox1.Image = new Bitmap(MELSAVIA.Properties.Resources.Empty);
        return;
      }
      // A copy is rotated, so the stored lastImage and zoomedImage stay unrotated for later click
      // mapping.
      var img = isZoomed[wmNr0b]
        ? new Bitmap(zoomedImage.Clone(new Rectangle(0, 0, zoomedImage.Width, zoomedImage.Height), zoomedImage.PixelFormat))
        : new Bitmap(lastImage.Clone(new Rectangle(0, 0, lastImage.Width, lastImage.Height), lastImage.PixelFormat));
      switch (imageRotation) {
        // R90 is drawn with Rotate270, and the reverse for R270. This matches the mapping in
        // pictureBox1_Click.
        case Rotation.R90: img.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
        case Rotation.R180: img.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
        case Rotation.R270: img.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
      }
      using (var gfx = Graphics.FromImage(img)) {
        var font = isZoomed[wmNr0b] ? smallFont : largeFont;
        int m = isZoomed[wmNr0b] ? 1 : 2;
        // Estimate average brightness
        int count = 0, bSum = 0;
        // The green channel of an 8x8 grid of 64 pixels is sampled at a step of m from (m,m). A
        // mean above 160 picks the dark brush for the number label drawn at (m,m).
        for (int x = m; x <= 8 * m; x += m) {
          for (int y = m; y <= 8 * m; y += m) {
            bSum += img.GetPixel(x, y).G;
            count += 1;
          }
        }
        bSum /= count;
        var brush = bSum > 160 ? darkBrush : lightBrush;
        gfx.DrawString("" + lastWmNr1, font, brush, m, m);
      }
      pictureBox1.Image = img;
    }

    void checkBoxEnableStartBox_CheckStateChanged(object sender, EventArgs e) {
      var ctrl = sender as CheckBox;
      bool enableStartBox = false;
      if (ctrl != null) {
        // A hidden or non-CheckBox sender changes nothing.
        if (!ctrl.Visible) return;
        enableStartBox = ctrl.Checked;
        UpdateStartTextBoxesByChecker(enableStartBox);
      }
    }

    void UpdateStartTextBoxesByChecker(bool EnableStartBox) {
      // Only visible text boxes that are listed in enabledTextBoxes follow the check box. All
      // others keep their Enabled state.
      foreach (var textBox in startTextBoxes) {
        if (textBox.Visible && enabledTextBoxes.Contains(textBox)) {
          textBox.Enabled = EnableStartBox;
        }
      }
    }

    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing) {
      // The components container is disposed only when disposing is true, and then the base Form
      // cleanup runs.
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }
    #endregion
  }
}
