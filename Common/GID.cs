namespace Common
{
    /// <summary>
    /// Group identifiers of the users' groups. The groups stored in the users' database are the
    /// values 0 to 9 (from L1 up to below Count). Several parts spell the same group differently;
    /// those names stand for the same value.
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

        // Other names of the stored groups, by what the program guards with them: the system,
        // its servicing list, power users and development are the administrators' work; service
        // is maintenance; engineering is the specialists'; leak detection is a tester's task;
        // the legalizator is the metrological authority; the chief operator is the head of lab.
        System = ADMINISTRATOR,
        UiServicingAdminList = ADMINISTRATOR,
        Powerusers = ADMINISTRATOR,
        Devel = ADMINISTRATOR,
        Service = MAINTENANCE,
        Service_Group = MAINTENANCE,
        Engineer = SPECIALIST,
        Engineering = SPECIALIST,
        ENGINEERS = SPECIALIST,
        MELSAVIA_001_Engineer = SPECIALIST,
        Leakdetection = TESTER,
        Legalizator = METROLOGICAL_AUTHORITY,
        ChiefOperator = HEAD_OF_LAB
    }
}
