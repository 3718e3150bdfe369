/*
 * Two sources carry Description texts; Count, value 2, has none.
 */
using Common;

namespace MELSAVIA.Rig.RegisterReaders.DataStream.Reader
{
    public enum UnitsSource { [Description("From MEF component")] FromMefComponent, [Description("As defined")] AsDefined,  Count }
}
