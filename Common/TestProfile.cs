namespace Common
{
    /// <summary>
    /// Where a test of a procedure comes from. The values from Protected1 on are protected tests,
    /// whose metrological columns cannot be edited, so they stay last.
    /// </summary>
    public enum TestProfile
    {
        Unknown,
        Custom,
        Research,
        Pilot,
        Production,
        Tirage,
        Natural,
        Natural_COZIF,
        Natural_HybridSim,
        Protected1,
        Protected,
        Protected_COZIF,
        Protected_HybridSim
    }
}
