namespace Common
{
    /// <summary>
    /// Pressure loss class of a meter type.
    /// </summary>
    public enum PressureLossClass
    {
        Q30 = 0
    }
}
