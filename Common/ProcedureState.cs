namespace Common
{
    /// <summary>
    /// The state of a revision of a test procedure. A new, edited or copied procedure is saved
    /// NotApproved and is the one that the bench lists and runs (the main window, the login, the
    /// bench panel and the sequence ask for it as Ready, InUse, Active or Pending); an edit leaves
    /// the revision before it Disabled. The history of a procedure being edited starts at the
    /// revision it was opened from (Canceled, the one in use) and follows the Disabled ones (Tested).
    /// </summary>
    public enum ProcedureState
    {
        NotApproved,
        Ready = NotApproved,
        Active = NotApproved,
        InUse = NotApproved,
        Pending = NotApproved,
        Canceled = NotApproved,
        Disabled,
        Tested = Disabled
    }
}
