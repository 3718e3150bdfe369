namespace MELSAVIA.Rig.DataEntry.S620
{
    /// <summary>
    /// interface for presenters of check of entity in BatchForm
    /// </summary>
    public interface ICheckItem
    {
        /// <summary>
        /// Part that the scanned code is checked against.
        /// </summary>
        SharedDatabase.Entities.Part Part { get; }
        int IxPolozky { get; set; }
        string ScannedCode { get; set; }
        void ClearCode();
        void SubmitCode(string code);
        void ResetFocus();
        void SetFocus();
    }

}
