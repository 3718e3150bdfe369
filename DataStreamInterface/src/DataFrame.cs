namespace DataStreamInterface
{
    /// <summary>
    /// Data structure for a Measurement data slot.
    /// </summary>
    public class DataFrame
    {
        public DataFrame(long id, double time, double volume, double[] quantity)
        {
            ID = id;
            Time = time;
            Volume = volume;
            // The array is stored by reference, so the caller's array and this frame share the
            // same readings. readonly fixes only the reference, not the elements.
            Quantity = quantity;
        }

        /// <summary>
        /// Unique ID.
        /// </summary>
        public readonly long ID;
        /// <summary>
        /// Time for this slot.
        /// </summary>
        public readonly double Time;
        /// <summary>
        /// Volume for this slot.
        /// </summary>
        public readonly double Volume;
        /// <summary>
        /// Additional readings for this slot.
        /// </summary>
        public readonly double[] Quantity;
    }
}
