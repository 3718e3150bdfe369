namespace Common
{
    /// <summary>
    /// Which names a meter type's flows go by and how its error limits are drawn: Q1..Q4 of the
    /// (Italic) standard or Qmin, Qt, Qn, Qmax (English), both with step limits, or the
    /// accuracy-class approach with limits that fall smoothly with the flow.
    /// </summary>
    public enum FlowNames
    {
        Italic = 0,
        English = 1,
        AccofROMApproach = 2
    }
}
