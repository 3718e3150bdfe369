namespace Common
{
    /// <summary>
    /// What a test does when one of its error flags (E1, E2, ...) is raised, kept in the test
    /// profile as a signed byte: nothing, an info message, an error flag on the meters, or an
    /// error flag that also stops the cycle. Count stays last.
    /// </summary>
    public enum ErrorFlagsMode : sbyte
    {
        [Description("Inactive")]
        Inactive = 0,
        Off = Inactive,
        [Description("Info")]
        Info = 1,
        [Description("Error")]
        Error = 2,
        [Description("Error and stop")]
        ErrorAndStop = 3,
        Count = 4
    }
}
