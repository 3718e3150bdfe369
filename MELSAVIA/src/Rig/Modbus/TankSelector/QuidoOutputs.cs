namespace MELSAVIA.Rig.Modbus.TankSelector
{
    /// <summary>
    /// Output bits for the Quido relay board; values are single bits and may be OR-combined.
    /// </summary>
    public enum QuidoOutputs : ushort
    {
        /// <summary>
        /// Zero clears every output.
        /// </summary>
        None                         =0x0000,
        SelectColdTank               =0x0001,
        SelectWarmTank               =0x0002,
        SelectHotTank                =0x0004,
        PumpToColdTank               =0x0008,
        PumpToWarmTank               =0x0010,
        PumpToHotTank                =0x0020,
        Mixing                       =0x0040,
        HeatingHotTank               =0x0080,
        HeatingWarmTank              =0x0100,
        CoolingHotTank               =0x0200,
        CoolingWarmTank              =0x0400,
        /// <summary>
        /// Bits from 0x1000 upward are unused here.
        /// </summary>
        CoolingColdTank              =0x0800,

        // The same outputs under the names the tank selector spells: unselecting a tank pumps its
        // water back, and the heating, cooling and mixing switches drive the same relays.
        UnselectColdTank             =PumpToColdTank,
        UnselectWarmTank             =PumpToWarmTank,
        UnselectHotTank              =PumpToHotTank,
        MixWater                     =Mixing,
        HeatHotWater                 =HeatingHotTank,
        HeatWarmWater                =HeatingWarmTank,
        CoolHotWater                 =CoolingHotTank,
        CoolWarmWater                =CoolingWarmTank,
        CoolColdWater                =CoolingColdTank,
    };
}
