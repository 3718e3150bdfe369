namespace MELSAVIA.Rig.Ambient.Comet
{
    /// <summary>
    /// Number parsing of parameter texts as extension methods, with the cultures MELSAVIA.Utils
    /// accepts (current, invariant, then the alternative culture).
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>Signed value; 0 for text that is no number, as Utils.ParseSDouble.</summary>
        public static double ParseSDouble(this string text)
        {
            return MELSAVIA.Utils.ParseSDouble(text);
        }

        /// <summary>Unsigned value; 0 for text that is no number, as Utils.ParseUDouble.</summary>
        public static double ParseUDouble(this string text)
        {
            return MELSAVIA.Utils.ParseUDouble(text);
        }
    }
}
