using System.Linq;

namespace MELSAVIA.Rig.Network.Camera.CLP1611
{
    /// <summary>
    /// Behaviour of camera when its images are saved as files and loaded from disk.
    /// </summary>
    public enum TestImagesMode { None,  //set when manual tests run and components connect to actual H/W
        /// <summary>
        /// Reset to None when tests run against live hardware.
        /// </summary>
        SaveFirstImages, //set on start of a test cycle (camera grabs images from the HW and saves them on disk)
        SaveLastImages, //set if a test is manually terminated incorrectly, certain images acquired since results accept are saved as random images
        LoadImages, //set if a reference test is selected and procedure containing the camera is started (camera loads images and passes them to CollectorS and Shower which use them instead of grabbing from the HW)
        /// <summary>
        /// Count and Invalid are sentinels, never real modes; Invalid sits after Count so iterating
        /// up to Count skips it.
        /// </summary>
        Count, Invalid };
}
