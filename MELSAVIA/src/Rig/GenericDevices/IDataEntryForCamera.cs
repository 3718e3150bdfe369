/*
 * A data entry that holds start and end image-name arrays, builds image names from a meter number
 * and test name, and shows a deferred test-evaluation form.
 */
namespace MELSAVIA.Rig.GenericDevices
{
    public interface IDataEntryForCamera : IDataEntry
    {
        string[] StartImages { get; set; }
        string[] EndImages { get; set; }
        bool SaveImages { get; }
        string TestStartImgName(int wmNr0, string testName);
        string TestEndImgName(int wmNr0, string testName);
        IOperation ShowDeferredTestEvalFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi);
    }
}
