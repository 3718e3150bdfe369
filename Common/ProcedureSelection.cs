namespace Common
{
    /// <summary>
    /// Where the procedures offered on a bench come from. A bench lists up to four sources; the
    /// zero value (under its several names) is an empty slot, or a procedure that has no source
    /// resolved. The bench dialogs list the values up to EndOfSelections (Max).
    /// </summary>
    public enum ProcedureSelection
    {
        None = 0,
        Channel0 = None,
        NotSelected = None,
        Undefined = None,

        /// <summary>Procedures of the users' SQL database.</summary>
        SQLusers,
        /// <summary>Procedures of the remote (production) SQL database.</summary>
        SQLproduction,
        /// <summary>Left and right operator panels: their procedures are the native ones of the
        /// users' and of the production database.</summary>
        OPLeft = SQLusers,
        OPRight = SQLproduction,
        /// <summary>Procedures of the heat meters database.</summary>
        HeatDB,
        /// <summary>Procedures of the qualification (parallel) database.</summary>
        FromDBQual,
        /// <summary>Designations read from the Oracle database.</summary>
        OracleSql,
        /// <summary>Orders of the production tracing database.</summary>
        TracingPrdctnDB,
        OLGA,
        ChineseTest,
        DefaultGauge,
        Conf,
        Calibr,

        EndOfSelections,
        Max = EndOfSelections
    }
}
