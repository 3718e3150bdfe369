using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.DataEntry
{
    /// <summary>
    /// Test start and end readings form of the entry forms that have no readings form of their
    /// own (iPerl, S620): the Single form, which lays out any number of meters, with the meters of
    /// one bench line (Data.LineSize) in a column.
    /// </summary>
    public class TestStartEndForm : Single.TestStartEndForm
    {
        /// <summary>
        /// Start readings: the operator types them, and they are returned in WMStartState and
        /// WMStartStateStr.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, bool[] disabled)
            : base(waterMetersCount, Data.LineSize, regReaders, disabled)
        {
        }

        /// <summary>
        /// End readings: the start readings are shown from wmStartStateStr, the end readings are
        /// returned in WMEndState, and a reading off the reference volume by more than twice the
        /// error limits is marked.
        /// </summary>
        public TestStartEndForm(int waterMetersCount, IRegReader[] regReaders, string[] wmStartStateStr, bool[] disabled,
            double refVolume, double errLimLo, double errLimHi)
            : base(waterMetersCount, Data.LineSize, regReaders, wmStartStateStr, disabled, refVolume, errLimLo, errLimHi)
        {
        }
    }
}
