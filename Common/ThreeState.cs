namespace Common
{
    /// <summary>
    /// A result that may also be undecided: passed, failed, or neither (e.g. within the
    /// uncertainty of a limit, or not evaluated). The spellings of each state stand for the same
    /// value.
    /// </summary>
    public enum ThreeState
    {
        [Description("Passed")]
        Yes = 0,
        Passed = Yes,
        [Description("Failed")]
        No = 1,
        Fail = No,
        [Description("-")]
        Maybe = 2,
        Empty = Maybe
    }
}
