namespace Common
{
    /// <summary>
    /// Logging level of a component. The components dialog lists the values from Debug2 up to
    /// NofItems, which stays last.
    /// </summary>
    public enum LogLevel
    {
        Debug2,
        Off,
        NofItems
    }
}
