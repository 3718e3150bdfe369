namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// A results processor named in the procedure's results writers list: it stores or exports
    /// the results of a batch (files, databases). MainSeq runs it through ProcessResultsOp.
    /// </summary>
    public interface IResultsWriter : IResultsProcessor
    {
    }
}
