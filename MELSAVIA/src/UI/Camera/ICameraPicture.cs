/*
 * Picture surface: NewImage is write-only while Image is readable; UpdateLed receives a time.
 */
using System;
using System.Drawing;

namespace MELSAVIA.UI.Camera
{
    public interface ICameraPicture
    {
        Image NewImage { set; }
        string Caption { get; set; }
        Image Image { get; set; }
        DateTime TimeStamp { get; set; }
        void UpdateLed(DateTime now);
    }
}
