namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    /// <summary>
    /// What the opto head's telegrams tell about the meter: counting in the expected direction,
    /// counting the wrong way, no telegrams yet, or telegrams that cannot be used.
    /// </summary>
    public enum OptoHeadState
    {
        OptoAvailable,
        WrongFlowDirection,
        NoSample,
        OptoDataInvalid
    }
}
