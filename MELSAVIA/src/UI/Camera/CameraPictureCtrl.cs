namespace MELSAVIA.UI.Camera
{
    /// <summary>
    /// A camera picture in the largest size of the camera tab, 1376 pixels wide.
    /// </summary>
    public class CameraPictureCtrl : CameraPictureBase
    {
        private const int PictureWidth = 1376;

        public CameraPictureCtrl()
            : base(PictureWidth)
        {
        }

        public CameraPictureCtrl(ICameraPicture old)
            : base(PictureWidth, old)
        {
        }
    }
}
