namespace Common
{
    /// <summary>
    /// A measurement-correction pair stored for a measuring instrument.
    /// </summary>
    public interface IMeasurementCorrection
    {
    }
}
