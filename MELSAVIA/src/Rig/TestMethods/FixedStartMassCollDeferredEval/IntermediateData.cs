/*
 * Carries state from the sequence's first pass to its second pass.
 */
namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval
{
  public class IntermediateData
  {
    public bool Compound;
    public string TestName;
    public int TestPart;
    public string[] StartImages;
    public string[] EndImages;
  }
}
