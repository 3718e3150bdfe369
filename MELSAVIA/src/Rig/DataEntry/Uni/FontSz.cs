/*
 * Declares three font sizes S, M and L with Description texts. Count is 3.
 */
using Common;

namespace MELSAVIA.Rig.DataEntry.Uni
{
    public enum FontSz
    {
        [Description("Small")]
        S,
        [Description("Medium")]
        M,
        [Description("Large")]
        L,
        Count
    }
}
