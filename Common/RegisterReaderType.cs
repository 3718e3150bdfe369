namespace Common
{
    /// <summary>
    /// Kind of a register reader (IRegReader.RegisterReaderType). The test methods store it as a
    /// number in each meter's result, where it is read back as a RegReaderType, so each value
    /// keeps the number of the RegReaderType it belongs to.
    /// </summary>
    public enum RegisterReaderType
    {
        /// <summary>No reader of its own: the register is entered by hand.</summary>
        NONE = RegReaderType.Manual,
        /// <summary>Pulses of the meter counted by the control board.</summary>
        RegisterReaderPulse = RegReaderType.Pulses,
        StandingStartStop = RegReaderType.Pulses,
        /// <summary>The register read from images of a camera.</summary>
        Roi = RegReaderType.Camera,
        DisplacementTransducerSensorWithCamera = RegReaderType.Camera,
        /// <summary>The register sent by the meter (or its head) as a data stream.</summary>
        Datastream = RegReaderType.DataStream,
        DeviceDatastream = RegReaderType.DataStream,
        SerialOptoLtr02 = RegReaderType.DataStream
    }
}
