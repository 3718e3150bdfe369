namespace MELSAVIA.Rig
{
    /// <summary>
    /// Operation executed by the rig
    /// </summary>
    public interface IOperation
    {
        /// <summary>
        /// Start the operation
        /// </summary>
        void Start();

        /// <summary>
        /// Run the operation
        /// </summary>
        /// <returns>Resulting event</returns>
        Event Run();

        /// <summary>
        /// Stop the operation
        /// </summary>
        void Stop();
    }
}
