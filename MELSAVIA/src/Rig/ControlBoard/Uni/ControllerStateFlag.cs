namespace MELSAVIA.Rig.ControlBoard.Uni
{
    /// <summary>
    /// Masks of the board state word (UniCB.State, GeneralData.State) that the flow meters and
    /// regulating valves test; the bits are those of StatusP. Constants rather than an enum, since
    /// they are ANDed with the UInt64 state.
    /// </summary>
    public static class ControllerStateFlag
    {
        /// <summary>The reference frequency has been measured (StatusP.FrequencyMeasured).</summary>
        public const ulong FlowAcqDone = (ulong)StatusP.FrequencyMeasured;

        /// <summary>
        /// Multiplexed flow meters (flow meter id 0): the frequency of meter 1, 2 or 3 is valid
        /// (StatusP.Flowmtr1Active..Flowmtr3Active, state bits 48..50).
        /// </summary>
        public const ulong FlowStatLoReady = (ulong)StatusP.Flowmtr1Active;
        public const ulong FlowStatMedReady = (ulong)StatusP.Flowmtr2Active;
        public const ulong FlowStatHiReady = (ulong)StatusP.Flowmtr3Active;

        /// <summary>
        /// Every bit of the state: the state ANDed with it is 0 only when the board reports state 0,
        /// i.e. the driver is in reset or the board does not respond (see Poz.State).
        /// </summary>
        public const ulong FullState = ulong.MaxValue;
    }
}
