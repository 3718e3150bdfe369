namespace MELSAVIA.Rig
{
    /// <summary>
    /// Various rig constants
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// If flow in tank is more than 95 % of tank volume, draining starts automatically
        /// </summary>
        public const float TankFullFactor = 0.95f;
    }
}
