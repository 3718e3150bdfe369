namespace Common
{
    /// <summary>
    /// Temperature class of a meter type (the highest admissible water temperature).
    /// </summary>
    public enum TemperatureClass
    {
        T30 = 0
    }
}
