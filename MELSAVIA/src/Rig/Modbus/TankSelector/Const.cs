namespace MELSAVIA.Rig.Modbus.TankSelector
{
    // Placed in namespace Modbus  because of instances of QuidoManager
    public enum TankId                { None, Cold, Warm, Hot };               // Values are mapped to front panel according to MELSAVIA SW 1.0.3
    /// <summary>
    /// Bit masks over the Quido input word; bits 18 to 21 hold tank selection and level waiting.
    /// </summary>
    public enum DigitalInputs : ulong
    {
        /// <summary>
        /// Each mask is one bit, so several inputs can be tested together by OR-ing masks.
        /// </summary>
        HotTankSelected  = 0x0004_0000,
        WarmTankSelected = 0x0008_0000, 
        ColdTankSelected = 0x0010_0000,
        /// <summary>
        /// Set while pumping back waits for the tank level.
        /// </summary>
        Pumping_WaitingLevel= 0x0020_0000,
        // The fourth tank input: on while no tank is selected and the pump waits for the level.
        NoTankSelected = Pumping_WaitingLevel
    };
}
