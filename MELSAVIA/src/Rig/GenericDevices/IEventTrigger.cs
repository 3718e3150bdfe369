namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// A results processor named in the procedure's event triggers list: it raises events from the
    /// results of a batch. MainSeq runs it through ProcessResultsOp.
    /// </summary>
    public interface IEventTrigger : IResultsProcessor
    {
    }
}
