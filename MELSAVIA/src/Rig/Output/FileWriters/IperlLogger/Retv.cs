/*
 * Logger result: OK zero, Error one, distinct from same-named enums.
 */
namespace MELSAVIA.Rig.Output.FileWriters.IperlLogger
{
    public enum Retv { OK, Error }
}
