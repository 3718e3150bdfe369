namespace Common
{
    /// <summary>
    /// Groups of the result items offered for reports and manual entry: values known at the start
    /// of a batch, test settings, calculated values, results, meter type information and
    /// constants. Count stays last.
    /// </summary>
    public enum ItemCategory
    {
        [Description("Unknown")]
        Unknown,
        [Description("Start")]
        Start,
        [Description("Test")]
        Test,
        [Description("Calculated")]
        Calc,
        [Description("Result")]
        Result,
        [Description("Information")]
        Info,
        [Description("Constant")]
        Constant,
        Count
    }
}
