using System;

namespace Common
{
    /// <summary>
    /// Bit flags of the groups of subscribers an event is sent to; a subscriber's Groups mask is
    /// ANDed with them.
    /// </summary>
    [Flags]
    public enum SubscriberGroup : long
    {
        Operator = 0x01,
        Management = 0x02,
        TestEng = 0x04,
        App = 0x08,
        DtbOrDesktop = 0x10,
        LOG_SCHRAUBE = 0x20
    }
}
