namespace Common
{
    /// <summary>
    /// Sampling period of the diverter position during its transition, as the Uni control board
    /// takes it (two bits of its configuration word, so four values). The board returns a fixed
    /// number of samples per transition, so a longer period covers a slower or longer movement.
    /// </summary>
    public enum DivResolution
    {
        [Description("1 ms")]
        Ms1 = 0,
        [Description("2 ms")]
        Ms2 = 1,
        [Description("4 ms")]
        Ms4 = 2,
        [Description("8 ms")]
        Ms8 = 3,

        /// <summary>
        /// A diverter travelling 8 mm at 5 mm/s needs 1.6 s; of the four periods only 8 ms lets the
        /// 247 samples of a transition (about 2 s) cover it.
        /// </summary>
        Resolution_8mm_5mmPerSec = Ms8
    }
}
