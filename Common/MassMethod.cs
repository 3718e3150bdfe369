namespace Common
{
    /// <summary>
    /// How the scale mass of a test is taken (stored in the test as a byte). The procedure dialog
    /// offers the values from TarePlusNetto to CMC, so they stay in one block in this order.
    /// </summary>
    public enum MassMethod : byte
    {
        /// <summary>Tare before the test and netto after it.</summary>
        TarePlusNetto,
        /// <summary>A single mass reading at the start and at the end.</summary>
        SingleMasses,
        /// <summary>A stable reading from the scale.</summary>
        Stable,
        /// <summary>An immediate reading from the scale.</summary>
        Immediate,
        /// <summary>Immediate readings accepted by their standard deviation.</summary>
        StdDev,
        /// <summary>Readings after a delay, accepted when their spread is small enough.</summary>
        DelayedStable,
        /// <summary>Readings after a delay, averaged.</summary>
        DelayedAverage,
        /// <summary>Mass collection by the CMC method.</summary>
        CMC
    }
}
