namespace Common
{
    /// <summary>
    /// The uncertainty components of one measurement point of a meter, as the uncertainty tabs
    /// show them.
    /// </summary>
    public interface IUncertainty
    {
        float Measurement { get; }
        float MainUncertainty { get; }
        float Resolution { get; }
        float DriftPerYr { get; }
        float Conditions { get; }
        float UncertaintyOfCorrection { get; }
    }
}
