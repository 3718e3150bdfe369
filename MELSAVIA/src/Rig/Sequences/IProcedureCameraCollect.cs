/*
 * Sequence whose parent Procedure is handed in through DefineParentProcess.
 */
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Sequences
{
    public interface IProcedureCameraCollect : ISequence
    {
        void DefineParentProcess( Procedure parentProcedure );

    }
}
