namespace MELSAVIA.Rig.Modbus.QuidoRS
{
    /// <summary>
    /// Only the first sixteen bool inputs coincide between variants, so code switching on the
    /// variant must not treat the larger ones as supersets of the smaller ones.
    /// </summary>
    public enum QuidoVariant
    {
        QuidoRS_4_4,
        QuidoRS_8_8,    // These could be considered (QuidoRS_8_8_2_16 & QuidoRS_8_8_2_32)
                        // But this is not true! Those register spaces are identical only
                        // in their first 16 bool inputs. This class is here to complete
                        // some switching in bool-read/write algorithm...
        QuidoRS_2_16,
        QuidoRS_2_32,

        /// <summary>
        /// Count must stay last so it equals the number of real variants.
        /// </summary>
        Count // Keep last
    }
}
