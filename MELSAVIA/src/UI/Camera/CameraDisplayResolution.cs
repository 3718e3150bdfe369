namespace MELSAVIA.UI.Camera
{
    /// <summary>
    /// Width of the pictures on the camera tab, in the order of the plus button (0 to 2):
    /// Width_256 is shown by CameraPictureCtrl2, Width_688 by CameraPictureCtrl3 and Width_1376
    /// by CameraPictureCtrl.
    /// </summary>
    public enum CameraDisplayResolution
    {
        Width_256 = 0,
        Width_688 = 1,
        Width_1376 = 2
    }
}
