/*
 * Same OK and Error values as other Retv enums, but a separate type.
 */
namespace MELSAVIA.Rig.Output.DB.SaveDiverterCorrections
{
    public enum Retv { OK, Error }
}
