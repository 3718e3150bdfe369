namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Interface to the  Device Plotter in order not to encumber 
    /// data entry devices with its dependency.
    /// </summary>
    public interface IPlotter
    {
        /// <summary>
        /// Returns a graph id that is passed to UpdateGraph and StopGraph. StopGraph sets the final
        /// y range.
        /// </summary>
        int StartGraph(int batchNr, string testName, int repetition);
        void UpdateGraph(int graphId, float x, float y);
        void StopGraph(int graphId, float ymin, float ymax);
    }
}
