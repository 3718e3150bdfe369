namespace Common
{
    /// <summary>
    /// Group identifiers of the users' groups. The groups stored in the users' database are the
    /// values 0 to 9 (from L1 up to below Count); a value outside them matches no group, so only a
    /// power user passes a check for it. Several parts spell the same group differently; those
    /// names stand for the same value.
    /// </summary>
    public enum GID
    {
        /// <summary>No group.</summary>
        Undefined = -1,
        None = Undefined,

        TESTER = 0,
        L1 = TESTER,
        Worker = TESTER,
        SPECIALIST = 1,
        Expert = SPECIALIST,
        HEAD_OF_LAB = 2,
        Manager = HEAD_OF_LAB,
        MAINTENANCE = 3,
        Techn = MAINTENANCE,
        METROLOGIST = 4,
        Quality = METROLOGIST,
        CALIBRATION_SPECIALIST = 5,
        Consult = CALIBRATION_SPECIALIST,
        ADMINISTRATOR = 6,
        Admin = ADMINISTRATOR,
        Administrator = ADMINISTRATOR,
        Administrators = ADMINISTRATOR,
        ADMINISTRATORS = ADMINISTRATOR,
        PRODUCTION_TRACING_ADMIN = 7,
        METROLOGICAL_AUTHORITY = 8,
        WATER_METER_AUTHORITY = 9,

        /// <summary>The number of stored groups: the values below it are groups.</summary>
        Count = 10,
        /// <summary>No group selected, after the groups; NULL - 1 ends the list of groups.</summary>
        NULL = 11,

        // Groups that the program names and that no stored group stands for yet.
        System,
        Service,
        Service_Group,
        Powerusers,
        Leakdetection,
        Legalizator,
        Engineer,
        Engineering,
        ENGINEERS,
        MELSAVIA_001_Engineer,
        Devel,
        UiServicingAdminList,
        ChiefOperator
    }
}
