namespace MELSAVIA.Rig.DataEntry.S620
{
    /// <summary>
    /// Interface for the forms where the entries are used, but are not exposed.
    /// In this class just the elements of view that are used in Data entry class.
    /// </summary>
    public interface ICycleBeginOrEndForm
    {
        /// <summary>
        /// Arrays are indexed by meter position and are expected to have equal lengths.
        /// </summary>
        string PurchaseOrder { get; set; }
        string[] BodyNrText { get; set; }
        int[] AssignedSerialNr { get; set; }
        string[] CompleteSerialNr { get; set; }
        bool[] Disabled { get; set; }
        string Prefix { get; set; }
        string Suffix { get; set; }
    }
}
