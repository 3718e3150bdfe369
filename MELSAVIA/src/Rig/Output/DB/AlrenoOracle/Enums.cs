/*
 * Database enums: Retv OK is zero; WMKind, DesigMode and DBUsed close with Count values 2, 3 and
 * 4.
 */
using NHibernate.Id.Insert;

namespace MELSAVIA.Rig.Output.DB.AlrenoOracle
{
    public enum Retv {OK, Error}
    public enum WMKind { iPERL, Mechanical, Count }
    public enum DesigMode {Auto, Based_on_procedure, As_specified, Count }  // Auto, according to WM revision
    public enum DBUsed {None, Production, Test, Quality, Count}
}
