namespace MELSAVIA.Rig.Sequences
{
    /// <summary>
    /// Marks a component that takes part in the main sequence beyond its own test (a collector
    /// run after the tests, a test method that shows a collector's results...). MainSeq finds
    /// the first component implementing a given ISequence interface with
    /// MelsaviaComponents.FindFirstSequenceComponentImpl.
    /// </summary>
    public interface ISequence
    {
    }
}
