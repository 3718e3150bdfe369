namespace Common
{
    /// <summary>
    /// Whether the bench is filled with water: after purging it is filled (full), after the
    /// final emptying it is empty (low fill state), after the evacuation it is evacuated. While
    /// a purge or an emptying runs, or after one failed, the state is unknown.
    /// </summary>
    public enum FillState
    {
        Unknown = 0,
        Empty,
        LowFillState = Empty,
        Filled,
        Full = Filled,
        Evacuated
    }
}
