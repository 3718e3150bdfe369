namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    /// <summary>
    /// State of one opto telegram in the buffer: a valid telegram (Other), the valid telegrams
    /// that mark the test's start and end, or one that could not be read (Illegal).
    /// </summary>
    public enum OptoTelegramFlags : byte
    {
        Other,
        TestStart,
        TestEnd,
        Illegal
    }
}
