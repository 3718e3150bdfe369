namespace MELSAVIA
{
    /// <summary>
    /// The size of the bench logged in, from its bench info component (set at login): how many
    /// water meters and compound water meters it holds, and in how many lines (parts) they are.
    /// </summary>
    public static class Data
    {
        public static int WMsCount { get; private set; }
        public static int CompoundWMsCount { get; private set; }
        public static int LinesCount { get; private set; } = 1;

        /// <summary>
        /// A heat meter takes two positions of the bench, one for its volume register and one for
        /// its energy register (readers 2*i and 2*i+1), so the bench holds half as many heat meters
        /// as water meters.
        /// </summary>
        public static int HeatMetersCount { get { return WMsCount / 2; } }

        /// <summary>
        /// Meters in one line (part) of the bench: WMsCount divided among LinesCount, rounded up,
        /// so 26 meters in 5 lines give lines 1-6, 7-12, 13-18, 19-24 and 25-26. At least 1.
        /// </summary>
        public static int LineSize { get { return System.Math.Max(1, (WMsCount + LinesCount - 1) / LinesCount); } }

        public static void SetData(int wmsCount, int compoundWMsCount, int linesCount)
        {
            WMsCount = wmsCount;
            CompoundWMsCount = compoundWMsCount;
            LinesCount = linesCount;
        }

        /// <summary>
        /// A part of a test is the line of the bench it runs on: 1 to LinesCount.
        /// </summary>
        public static bool IsGoodPartNr(int part)
        {
            return part >= 1 && part <= LinesCount;
        }
    }
}
