namespace Common
{
    /// <summary>
    /// The approval state of a test procedure; a new or copied procedure starts NotApproved.
    /// </summary>
    public enum ProcedureState
    {
        NotApproved,
        Ready,
        Active,
        InUse,
        Pending,
        Tested,
        Disabled,
        Canceled
    }
}
