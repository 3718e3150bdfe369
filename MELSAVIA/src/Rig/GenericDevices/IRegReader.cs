/*
 * Register readers for meters. The base reader gives reader type, position, pulse constants, pulse
 * counts, volume, and begin and end states. Still-camera readers add a camera, image grabbing and
 * a valve. Live-camera readers add region detection, register reading, and start and end volumes
 * and timestamps. The datastream and pulse readers are internal.
 */
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Read water meters registers
    /// </summary>
    public interface IRegReader : IComponent
    {
        RegisterReaderType RegisterReaderType { get; }
        int Position { get; }
        double PulsesPerLtr { get; }
        double LtrsPerPulse { get; }
        int WMPulses { get; }
        int WMRefPulses { get; }
        double WMVolume { get; }
        double BeginWMState { get; }
        double EndWMState { get; }
    }

    /// <summary>
    /// Extends the still-camera reader, so every live-camera reader also offers Camera, GrabImageOp
    /// and GetValve.
    /// </summary>
    public interface IRegReaderLiveCamera : IRegReaderStillCamera
    {
        bool Detected { get; }
        string ImageFileNamePrefix { get; }
        void ClearRoi();
        void RegisterRoiToCamera();
        double VolumeStart { get; }
        double VolumeEnd { get; }
        double TimestampStart { get; }
        double TimestampEnd { get; }
        IOperation RoiDetectionOp();
        IOperation ReadRegisterOp();
    }

    public interface IRegReaderStillCamera : IRegReader
    {
        ICamera Camera { get; }
        IOperation GrabImageOp(string imageFileName);
        IOperation GrabImageOp(string imageFileName, bool blackAndWhite, bool lowResolution, ImageRotation imageRotation);
        IValve GetValve();
    }

    /// <summary>
    /// Internal, so only code in the same assembly can use or implement it. TestIsGoingToStartSoon
    /// takes the test and the repetition number.
    /// </summary>
    internal interface IRegReaderDatastream : IRegReader
    {
        IOperation ReadDatastreamOp();
        void TestIsGoingToStartSoon(Test test, int repetitionNr);
        bool NoSamples { get; }
        double VolumeLtrStart { get; }
        double VolumeLtrEnd { get; }
        double TimestampSecStart { get; }
        double TimestampSecEnd { get; }
    }

    /// <summary>
    /// Also internal, adding only an int Filter to the base reader.
    /// </summary>
    internal interface IRegReaderPulses : IRegReader
    {
        int Filter { get; }
    }
}
