/*
 * OK is zero and the default; Error is one; no implicit conversion.
 */
namespace MELSAVIA.Rig.Output.DB.SaveFlowmeterCorrections
{
    public enum Retv { OK, Error }
}
