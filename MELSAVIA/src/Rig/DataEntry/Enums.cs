/*
 * Declares the selector enums for data entry: when a test step happens (Tst), the field kinds and
 * actions (Ct, Ac), image rotation, a multi-purpose button mode and, in the S620 namespace, the
 * errors a part can get. Members get implicit values from 0 in declaration order.
 */
using Common;

namespace MELSAVIA.Rig.DataEntry
{
    public enum Tst
    {
        Start,
        End,
        Both,
        Collect,
    }

    /// <summary>
    /// Count has no Description. It equals the number of members before it, 17, so inserting a
    /// member shifts Count and every later value.
    /// </summary>
    public enum Ct
    {
        [Description("None")]
        None,
        [Description("Serial nr.")]
        SerialNr,
        [Description("Serial nr. aux")]
        SerialNrAux,
        [Description("Radio address")]
        RadioAddress,
        [Description("Year of calibration")]
        YearOfCalibration,
        [Description("Start state")]
        StartState,
        [Description("Start state aux")]
        StartStateAux,
        [Description("End state")]
        EndState,
        [Description("End state aux")]
        EndStateAux,
        [Description("Archive path")]
        ArchivePath,
        [Description("WM Order")]
        WmOrder,
        [Description("Batch order")]
        BatchOrder,
        [Description("Batch and WM order")]
        BatchAndWmOrder,
        [Description("WM Remark")]
        WmRemark,
        [Description("Batch remark")]
        BatchRemark,
        [Description("Batch and WM remark")]
        BatchAndWmRemark,
        [Description("Print label")]
        PrintLabel,
        Count
    }

    /// <summary>
    /// Count is 6 here. An unset Ac field holds Clear, because Clear is the 0 member.
    /// </summary>
    public enum Ac
    {
        [Description("Clear")]
        Clear,
        [Description("Last from history")]
        HistoryLast,
        [Description("Load")]
        Load,
        [Description("Load (readonly)")]
        LoadReadOnly,
        [Description("Set")]
        Set,
        [Description("History (pick up WM)")]
        HistoryPickupWm,
        Count
    }

    /// <summary>
    /// R0 to R270 have values 0 to 3, so a member's value times 90 gives the number in its name
    /// (R180 is 2, and 2 × 90 = 180). Count is 4.
    /// </summary>
    public enum Rotation
    {
        R0,
        R90,
        R180,
        R270,
        Count
    }

    public enum MultiPurposeBtnFunction
    {
        None,
        AutoSN,
        PrintLabelsOnOff
    }
}

namespace MELSAVIA.Rig.DataEntry.S620
{
    /// <summary>
    /// None is 0, so an unset PartError field means no error. Count is 7.
    /// </summary>
    public enum PartError
    {
        None,
        WrongPart,
        FieldEmpty,
        PrviousRecordMissing,
        BlacklistedPart,
        ValueOutOfRange,
        UnspecifiedError,
        Count
    }
}
