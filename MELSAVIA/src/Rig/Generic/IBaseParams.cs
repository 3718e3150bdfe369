/*
 * Contracts for procedure and test parameter sets that are refreshed from, built from and
 * converted to ComponentProcedure or ComponentTest database entities, keyed by component name.
 */
using Config.Entities;

namespace MELSAVIA.Rig.Generic
{
    public interface IProcedureParams
    {
        void UpdateFromDbEntity(ComponentProcedure dbEntity);
        void FromDbEntity(string componentName, Procedure procedure);
        ComponentProcedure ToDbEntity(string componentName, Procedure procedure);
    }

    public interface ITestParams
    {
        void UpdateFromDbEntity(ComponentTest dbEntity);
        void FromDbEntity(string componentName, Test test);
        ComponentTest ToDbEntity(string componentName, Test test);
    }
}
