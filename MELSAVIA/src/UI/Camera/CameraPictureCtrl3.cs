namespace MELSAVIA.UI.Camera
{
    /// <summary>
    /// A camera picture in the middle size of the camera tab, 688 pixels wide.
    /// </summary>
    public class CameraPictureCtrl3 : CameraPictureBase
    {
        private const int PictureWidth = 688;

        public CameraPictureCtrl3()
            : base(PictureWidth)
        {
        }

        public CameraPictureCtrl3(ICameraPicture old)
            : base(PictureWidth, old)
        {
        }
    }
}
