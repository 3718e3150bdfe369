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
