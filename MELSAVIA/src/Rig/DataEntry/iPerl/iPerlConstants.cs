/*
 * Declares two iPerl data-entry selectors: a reading direction (two iPERL directions and an S640
 * case) and the source of orders. Each ends with a Count member equal to its number of real
 * members, 3 and 5.
 */
using Common;

namespace MELSAVIA.Rig.DataEntry.iPerl
{
    public enum Direction
    {
        [Description("iPERL Forward (R-L)")]
        Forward_RL,
        [Description("iPERL Reversed (L-R)")]
        Reversed_LR,
        [Description("640")]
        S640,
        Count
    }

    public enum Orders
    {
        [Description("Arbitrary")]
        Arbitrary,
        [Description("From Oracle")]
        FromOracle,
        [Description("From Tracing DB")]
        FromTracingDB,
        [Description("Combined and from Oracle")]
        CombinedAndFromOracle,
        [Description("Combined and from Tracing DB")]
        CombinedAndFromTracingDB,
        Count
    }
}
