namespace Common
{
    /// <summary>
    /// How serious a logged event is, from the least to the most serious.
    /// </summary>
    public enum Severity
    {
        Debug,
        Info,
        Warning,
        Error,
        Alarm,
        High,
        Critical,
        S2Urgent,
        Fatal
    }
}
