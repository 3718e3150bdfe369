namespace Common
{
    /// <summary>
    /// What kind of thing a logged event is about.
    /// </summary>
    public enum EventClass
    {
        Info,
        Other,
        Alarm,
        Attention,
        HW,
        Registry,
        Results,
        ErrorDesktopBench,
        IperlLogger
    }
}
