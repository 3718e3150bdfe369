namespace Common
{
    /// <summary>
    /// Maximum admissible pressure class of a meter type, in bar.
    /// </summary>
    public enum MaxAdmissiblePressure
    {
        P10 = 0
    }
}
