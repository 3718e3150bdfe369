/*
 * A camera built around regions of interest. RegisterRoi turns a parameter string into an int
 * handle that GetResult later takes, and GetResult also returns a time in milliseconds. The
 * overlay properties are set-only. Live stream, measurement and image grabbing run as operations.
 */
using System.Drawing;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface ICamera : IComponent
    {
        void ClearRoiParams();
        int RegisterRoi(string roiParams);
        int GetResult(int roiHandle, out long timeMs);
        bool ShowOverlayRect { set; }
        Rectangle OverlayRect { set; }
        int OverlayThickness { set; }
        IOperation LiveStreamOp(bool hiRes);
        IOperation MeasurementOp();
        IOperation GrabImagesOp(string[] imgFileNames, bool blackAndWhite, bool lowResolution, ImageRotation imageRotation);
    }
}
