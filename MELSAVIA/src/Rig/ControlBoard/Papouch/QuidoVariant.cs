namespace MELSAVIA.Rig.ControlBoard.Papouch
{
    /// <summary>
    /// Variant of Quido I/O module
    /// </summary>
    public enum QuidoVariant
    {
        None,
        NotUsed = None,
        QuidoRS_4_4,
        QuidoRS_8_8,
        QuidoRS_2_16,
        QuidoRS_2_32,
        /// <summary>
        /// Count must stay last because it equals the number of variants.
        /// </summary>
        Count
    }
}
