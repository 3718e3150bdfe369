namespace Common
{
    /// <summary>
    /// Which of the program's databases a session is opened on. The configuration kinds all carry
    /// the configuration mappings; the others name the databases the parts open by purpose.
    /// </summary>
    public enum DBKind
    {
        Config,
        Configuration,
        PhysTests,
        Feeding,
        Bench,
        TestBench,
        Main,
        MainDB,
        MELSAVIA,
        OpenMELSAVIA,
        Local,
        Remote,
        Shared,
        Global,
        Replica,
        ParallelDB,
        Heat,
        CAPP,
        Miralor
    }
}
