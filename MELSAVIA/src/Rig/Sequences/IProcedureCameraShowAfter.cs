/*
 * Sequence that reports whether a given component is a supported collector.
 */
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Sequences
{
    public interface IProcedureCameraShowAfter : ISequence
    {
        bool IsSupportedCollector(IComponent component);

    }
}
