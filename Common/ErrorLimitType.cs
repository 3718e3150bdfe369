namespace Common
{
    /// <summary>
    /// How the error limit of a test profile is evaluated (stored as a signed byte).
    /// </summary>
    public enum ErrorLimitType : sbyte
    {
        MaxErrors,
        MPEAvg
    }
}
