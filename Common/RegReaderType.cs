namespace Common
{
    /// <summary>
    /// How a meter's register is read; stored with each meter result.
    /// </summary>
    public enum RegReaderType
    {
        Manual = 0,
        Pulses = 1,
        Quadrature = 2,
        Camera = 3,
        DataStream = 4,
        Counter = 5
    }
}
