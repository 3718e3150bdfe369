namespace MELSAVIA.UI.Camera
{
    /// <summary>
    /// A camera picture in the smallest size of the camera tab, 256 pixels wide.
    /// </summary>
    public class CameraPictureCtrl2 : CameraPictureBase
    {
        private const int PictureWidth = 256;

        public CameraPictureCtrl2()
            : base(PictureWidth)
        {
        }

        public CameraPictureCtrl2(ICameraPicture old)
            : base(PictureWidth, old)
        {
        }
    }
}
