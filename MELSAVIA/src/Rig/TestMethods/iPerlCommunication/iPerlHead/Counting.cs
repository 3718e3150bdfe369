namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    /// <summary>
    /// Which flow direction the iPerl must count in a test: both, or only left to right (its count
    /// increases) or only right to left (its count decreases). The values below Count are the ones
    /// the procedure parameters offer; Disabled is the state after a change of the flow direction
    /// that has no opposite (Both), and accepts no direction.
    /// </summary>
    public enum Counting : byte
    {
        Both = 0,
        LeftRight = 1,
        IncreaseFlowOnly = LeftRight,
        RightLeft = 2,
        DecreaseFlowOnly = RightLeft,
        Count = 3,
        Disabled = 4
    }
}
