using System;

namespace Results.Forms
{
    /// <summary>
    /// Names the meter position a results control was clicked for.
    /// </summary>
    public class WaterMeterEventArgs : EventArgs
    {
        public int WMPosition { get; private set; }

        public WaterMeterEventArgs(int wmPosition)
        {
            WMPosition = wmPosition;
        }
    }
}
