/*
 * Declares the configuration side of a component and the control that edits it. A config holds
 * identity, its factory, parent name, log settings and correction lists. It builds a Component
 * database entity, loads procedure and test parameters from the database, and hands out parameter
 * providers. IComponentCfgCtrl edits one config, verifying and applying changes through
 * CfgUpdateFlags.
 */
using System.Collections.Generic;
using Common;
using Config.Entities;

namespace MELSAVIA.Rig.Generic
{
    /// <summary>
    /// All configurations of components should implement this interface
    /// </summary>
    public interface IComponentCfg
    {
        int Id { get; set; }
        int ItemNr { get; set; }
        string Name { get; set; }
        IComponentFactory Factory { get; set; }
        string ParentName { get; set; }
        DebugMode DebugLevel { get; set; }
        LogLevel LogLevel { get; set; }
        IList<MeasurementCorrection> Corrections { get; set; }
        IList<Uncertainty> Uncertainties { get; set; }
        Component CreateDbEntity();
        IComponentCfgCtrl GetControl(IList<Component> cmpntEntities);
        /// <summary>
        /// Creating a provider, getting the runtime one and getting the UI one for a given
        /// procedure are three separate calls. The test set below follows the same pattern.
        /// </summary>
        IParamsProvider CreateProcParamsProvider();
        IParamsProvider GetRuntimeProcParamsProvider();
        IParamsProvider GetUIProcParamsProvider(Procedure procedure);
        IParamsProvider CreateTestParamsProvider();
        IParamsProvider GetRuntimeTestParamsProvider();
        IParamsProvider GetUITestParamsProvider(Test test);
        void LoadProcedureParamsFromDB(Procedure procedure);
        void LoadTestParamsFromDB(Test test);
        string ToString(int i);
    }

    public interface IComponentCfgCtrl
    {
        IComponentCfg Config { get; set; }
        bool ShowMore { get; }
        void Unlock();
        /// <summary>
        /// message is passed by ref, so the check can return text alongside the returned flags.
        /// </summary>
        CfgUpdateFlags VerifyCfg(ref string message);
        CfgUpdateFlags UpdateCfg();
        void Closing();
    }
}
