/*
 * A results processor that adds a SupressPrinting flag.
 */
using Common;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface IResultsPrinter : IResultsProcessor
    {
        bool SupressPrinting { get; }
    }
}
