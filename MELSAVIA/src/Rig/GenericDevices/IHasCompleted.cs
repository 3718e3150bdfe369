namespace MELSAVIA.Rig.GenericDevices
{
    public interface IHasCompleted
    {
        /// <summary>
        /// Indicates weather a operation was already completed
        /// even in case of success and reset
        /// </summary>
        bool Completed { get; }
    }
}
