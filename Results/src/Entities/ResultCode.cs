namespace Results.Entities
{
    /// <summary>
    /// The low 16 bits carry the test result and the higher bits carry error fields, so test them
    /// with the masks rather than by equality.
    /// </summary>
    public enum ResultCode
    {
        //first 16 bits are test result
        None = 0,
        Bit16 = 0x1 << 16,
        Bit17 = 0x1 << 17,
        Bit18 = 0x1 << 18,
        Bit19 = 0x1 << 19,
        //RFID error code (Reconfig.Hand., MaxRecurse, ALE Verify, PowerTest)
        RfidErrorCodeMask = 0xF << 16,

        Bit20 = 0x1 << 20,
        Bit21 = 0x1 << 21,
        Bit22 = 0x1 << 22,
        Bit23 = 0x1 << 23,
        //test id if error on RFID
        RfidErrorTestIdMask = 0xF << 20,

        /// <summary>
        /// MissingOptoData is 16777216 and OptoDataWithZeroFlow is 33554432; both fall inside
        /// OptoErrorCodeMask, and both set together give 50331648.
        /// </summary>
        MissingOptoData = 0x1 << 24,

        OptoDataWithZeroFlow = 0x2 << 24,

        //0x3000000 // Error opto code
        OptoErrorCodeMask = 0x3 << 24,

        Bit26 = 0x1 << 26,
        Bit27 = 0x1 << 27,
        Bit28 = 0x1 << 28,
        Bit29 = 0x1 << 29,
        Bit30 = 0x1 << 30,
        /// <summary>
        /// This shifts into the sign bit, so Bit31 is a negative int.
        /// </summary>
        Bit31 = 0x1 << 31,
        // 33554432 - opto shows zero flow rate
        //50331648 - sum of all opto errors codes
    }
}
