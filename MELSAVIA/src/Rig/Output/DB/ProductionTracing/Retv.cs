/*
 * Outcome of this writer, a type distinct from other Retv enums.
 */
namespace MELSAVIA.Rig.Output.DB.ProductionTracing
{
    public enum Retv { OK, Error }
}
