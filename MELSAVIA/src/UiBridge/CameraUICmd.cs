/*
 * Five camera commands; None is zero and the default.
 */
namespace MELSAVIA.UiBridge
{
    public enum CameraUICmd { None, Grab, Live, Stop, SaveImage }
}
