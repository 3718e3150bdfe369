/*
 * Groups a test, its repetition number and arbitrary intermediate data in one object.
 */
using Config.Entities;

namespace MELSAVIA.Rig.Sequences
{
  public class DeferredTestEvaluationData
  {
    public Test Test;
    public int RepetNr;
    /// <summary>
    /// Typed as object, so readers must cast it back to the stored type.
    /// </summary>
    public object IntermediateData;

    public DeferredTestEvaluationData(Test test, int repetNr, object intermediateData)
    {
      Test = test;
      RepetNr = repetNr;
      IntermediateData = intermediateData;
    }
  }
}
