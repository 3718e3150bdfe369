namespace Results
{
    /// <summary>
    /// Bits of WaterMeter.ResultCode that the station sets itself for a meter (bits 24 and 25,
    /// mask 0x03000000). A register reader's own result code is merged into the meter's code only
    /// while none of these is set, so the station's flags are not overwritten.
    /// </summary>
    public static class WaterMeterResultCodes
    {
        /// <summary>The meter failed the static pressure check (bit 24).</summary>
        public const int StaticPressure = 0x01000000;

        /// <summary>The meter failed the flow rate check (bit 25).</summary>
        public const int FlowRate = 0x02000000;
    }
}
