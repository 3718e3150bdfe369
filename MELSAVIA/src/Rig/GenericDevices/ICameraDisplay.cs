/*
 * A component that shows static or live images from file names under a title, and exposes a bool
 * array of selected images.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface ICameraDisplay : IComponent
    {
        IOperation ShowStaticImageOp(string[] imageFileNames, string title);
        IOperation ShowLiveStreamOp(string[] imageFileNames, string title);
        bool[] SelectedImages { get; }
    }
}
