namespace Common
{
    /// <summary>
    /// Bench-wide metrological values that the data container components (density, buoyancy)
    /// publish when they are initialized or edited, and that the formulas read.
    /// </summary>
    public static class GlobalData
    {
        /// <summary>
        /// Density of the bench's water sample in kg/m³, measured at SampleTemp. 0 until a density
        /// component publishes it: a bench without one has no density specified.
        /// </summary>
        public static double SampleDensity = 0.0;

        /// <summary>Temperature in °C at which SampleDensity was measured.</summary>
        public static double SampleTemp = 20.0;

        /// <summary>Air buoyancy correction factor of the scales (unitless, about 1.001).</summary>
        public static double Buoyancy = 1.0;
    }
}
