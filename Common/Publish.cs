namespace Common
{
    /// <summary>
    /// Where a test's results are published (stored in the test as a signed byte): nowhere, in
    /// the result files, on the printed report, on both, or not decided yet. Several parts spell
    /// the same choice differently; those names stand for the same value.
    /// </summary>
    public enum Publish : sbyte
    {
        [Description("No")]
        No = 0,
        Off = No,
        NullValue = No,
        [Description("Yes")]
        Yes = 1,
        YES = Yes,
        Normal = Yes,
        [Description("Printer")]
        Printer = 2,
        ErrorsOnly = Printer,
        [Description("Both")]
        Both = 3,
        NoClass = Both,
        [Description("Not yet")]
        NotYet = 4,
        Error = NotYet
    }
}
