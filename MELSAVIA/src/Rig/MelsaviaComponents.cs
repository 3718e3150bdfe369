/*
 * Builds the program's runtime components from stored Component rows, using a fixed registry of
 * factories created once in the static constructor and shared by every caller. Loading runs in one
 * direction: rows are read ordered by ItemNr, each row's ClassName selects a factory by first
 * match, that factory turns the row into a configuration and then a component, and the component
 * is kept unless it ends on Disable. Each factory receives the components kept so far, so earlier
 * rows are visible to later ones but not the reverse. The Find helpers search either a given list
 * or StateMachine.Components and return the first match or null. CurrentlyLoadedComponentName is
 * public static state that names the row being loaded during a pass.
 */
using Config.Entities;
using NHibernate;
using System.Collections.Generic;
using System.Linq;
using MELSAVIA.Rig.Ambient.Comet;
using MELSAVIA.Rig.Ambient.Torladex;
using MELSAVIA.Rig.BuiltIn.Pump;
using MELSAVIA.Rig.BuiltIn.PumpTandem;
using MELSAVIA.Rig.BuiltIn.Valve;
using MELSAVIA.Rig.BuiltIn.ValveEx;
using MELSAVIA.Rig.ControlBoard.Papouch;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.DataContainer.BackupAndSecurityOptions;
using MELSAVIA.Rig.DataContainer.BenchInfo;
using MELSAVIA.Rig.DataContainer.Buoyancy;
using MELSAVIA.Rig.DataContainer.Density;
using MELSAVIA.Rig.DataContainer.Evaporation;
using MELSAVIA.Rig.DataContainer.iPerlBenchInfo;
using MELSAVIA.Rig.DataEntry.Combined;
using MELSAVIA.Rig.DataEntry.HeatMeters12;
using MELSAVIA.Rig.DataEntry.HeatMeters6;
using MELSAVIA.Rig.DataEntry.iPerl;
using MELSAVIA.Rig.DataEntry.S620;
using MELSAVIA.Rig.DataEntry.Single;
using MELSAVIA.Rig.DataEntry.Standard12;
using MELSAVIA.Rig.DataEntry.Standard24;
using MELSAVIA.Rig.DataEntry.Standard48;
using MELSAVIA.Rig.DataEntry.Standard6;
using MELSAVIA.Rig.DataEntry.StandardCamera;
using MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder;
using MELSAVIA.Rig.DataEntry.Uni;
using MELSAVIA.Rig.Danfoss.VLT2800;
using MELSAVIA.Rig.Dummy.Balance;
using MELSAVIA.Rig.Dummy.Diverter;
using MELSAVIA.Rig.Dummy.FlowMeter;
using MELSAVIA.Rig.Dummy.RegValve;
using MELSAVIA.Rig.Dummy.TempControl;
using MELSAVIA.Rig.Dummy.Valve;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Hart.Common;
using MELSAVIA.Rig.Hart.Nivotrack;
using MELSAVIA.Rig.Keithley.Multimeter_2010_RS232;
using MELSAVIA.Rig.Keithley.TempMeter;
using MELSAVIA.Rig.Modbus.Ambient.Comet;
using MELSAVIA.Rig.Modbus.Common;
using MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale;
using MELSAVIA.Rig.Modbus.PressureMeter.Cydaren;
using MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT;
using MELSAVIA.Rig.Modbus.QuidoRS;
using MELSAVIA.Rig.Modbus.TankSelector;
using MELSAVIA.Rig.Modbus.TempControl.Easytherm;
using MELSAVIA.Rig.Modbus.TempControl.Novus;
using MELSAVIA.Rig.Modbus.TempMeter.Groch;
using MELSAVIA.Rig.Modbus.TempMeter.Cydaren;
using MELSAVIA.Rig.Modbus.UltrasoundLevelMeter;
using MELSAVIA.Rig.Modbus.WaterAnalyzer;
using MELSAVIA.Rig.Network.Adapter;
using MELSAVIA.Rig.Network.AdapterFTP;
using MELSAVIA.Rig.Network.Camera.CLP1611;
using MELSAVIA.Rig.Network.Camera.Display;
using MELSAVIA.Rig.Network.Camera.KeyenceIV3G120;
using MELSAVIA.Rig.Network.Camera.Roi;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStart;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence;
using MELSAVIA.Rig.Network.Comet.Ambient;
using MELSAVIA.Rig.Network.RestAPI;
using MELSAVIA.Rig.Output.DB.ProductionTracing;
using MELSAVIA.Rig.Output.DB.SaveDiverterCorrections;
using MELSAVIA.Rig.Output.DB.SaveFlowmeterCorrections;
using MELSAVIA.Rig.Output.DB.AlrenoOracle;
using MELSAVIA.Rig.Output.EventTriggers.Teldafen;
using MELSAVIA.Rig.Output.EventTriggers.Standard;
using MELSAVIA.Rig.Output.FileWriters.Basic;
using MELSAVIA.Rig.Output.FileWriters.Alvovia;
using MELSAVIA.Rig.Output.FileWriters.Enhanced;
using MELSAVIA.Rig.Output.FileWriters.ImageArchiver;
using MELSAVIA.Rig.Output.FileWriters.IperlLogger;
using MELSAVIA.Rig.Output.FileWriters.OneFilePerMeter;
using MELSAVIA.Rig.Output.FileWriters.Xml;
using MELSAVIA.Rig.Output.FileWriters.XmlBatch;
using MELSAVIA.Rig.Output.Printers.Enhanced;
using MELSAVIA.Rig.Output.Printers.GroupPrinting.Single;
using MELSAVIA.Rig.Output.Printers.Label;
using MELSAVIA.Rig.Output.Printers.MultiLabel;
using MELSAVIA.Rig.Output.Printers.OnePerBatch;
using MELSAVIA.Rig.Output.Printers.OnePerMeter;
using MELSAVIA.Rig.Output.Printers.Zapiska;
using MELSAVIA.Rig.RegisterReaders.DataStream.MefImport;
using MELSAVIA.Rig.RegisterReaders.DataStream.Reader;
using MELSAVIA.Rig.RegisterReaders.KPackE.DataEntryForRadio;
using MELSAVIA.Rig.RegisterReaders.KPackE.RegisterReader;
using MELSAVIA.Rig.RegisterReaders.PulsesFromUniCB;
using MELSAVIA.Rig.RegisterReaders.S640Stream;
using MELSAVIA.Rig.RegisterReaders.SerialStream;
using MELSAVIA.Rig.RegisterReaders.StandingStartStop;
using MELSAVIA.Rig.Scales.MettlerToledo;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.TestMethods.Adjustment;
using MELSAVIA.Rig.TestMethods.ChangeFlowDirection;
using MELSAVIA.Rig.TestMethods.CombinedWithDetection;
using MELSAVIA.Rig.TestMethods.Counter;
using MELSAVIA.Rig.TestMethods.DiverterTest;
using MELSAVIA.Rig.TestMethods.Dummy;
using MELSAVIA.Rig.TestMethods.Endurance;
using MELSAVIA.Rig.TestMethods.Evacuation;
using MELSAVIA.Rig.TestMethods.FixedStart;
using MELSAVIA.Rig.TestMethods.FixedStartAdvanced;
using MELSAVIA.Rig.TestMethods.FixedStartDeferredEval;
using MELSAVIA.Rig.TestMethods.FixedStartMassCollAdvanced;
using MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval;
using MELSAVIA.Rig.TestMethods.FixedStartTankCollection;
using MELSAVIA.Rig.TestMethods.FlowAdjustment;
using MELSAVIA.Rig.TestMethods.FlyingStart;
using MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl;
using MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative;
using MELSAVIA.Rig.TestMethods.FlyingStartMassCollection;
using MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged;
using MELSAVIA.Rig.TestMethods.FlyingStartTankCollection;
using MELSAVIA.Rig.TestMethods.GrabImage;
using MELSAVIA.Rig.TestMethods.iPerlCommunication;
using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using MELSAVIA.Rig.TestMethods.LeakTest;
using MELSAVIA.Rig.TestMethods.LiveStream;
using MELSAVIA.Rig.TestMethods.ManualEntry;
using MELSAVIA.Rig.TestMethods.OuterLoop.End;
using MELSAVIA.Rig.TestMethods.OuterLoop.Start;
using MELSAVIA.Rig.TestMethods.PMaxTest;
using MELSAVIA.Rig.TestMethods.PulsesTest;
using MELSAVIA.Rig.TestMethods.PulsesTestManual;
using MELSAVIA.Rig.TestMethods.Q2CorrectionFromHistory;
using MELSAVIA.Rig.TestMethods.RoiDetection;
using MELSAVIA.Rig.TestMethods.S640Communication;
using MELSAVIA.Rig.TestMethods.SensitivityTest;
using MELSAVIA.Rig.TestMethods.StandingStart;
using MELSAVIA.Rig.TestMethods.StandingStartMassCollection;
using MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance;
using MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvanceCollect;
using MELSAVIA.Rig.TestMethods.StandingStartMassCollWODiv;
using MELSAVIA.Rig.Uni.Diverter;
using MELSAVIA.Rig.Uni.FlowMeter;
using MELSAVIA.Rig.Uni.FlowMetersInParallel;
using MELSAVIA.Rig.Uni.RegValve;
using MELSAVIA.Rig.Uni.RegValveAnalog;
using MELSAVIA.Rig.Various.Clamping;
using MELSAVIA.Rig.Various.CoverTest;
using MELSAVIA.Rig.Various.Drawing.Junction;
using MELSAVIA.Rig.Various.Drawing.Knee;
using MELSAVIA.Rig.Various.Drawing.Pipes;
using MELSAVIA.Rig.Various.Drawing.Tank;
using MELSAVIA.Rig.Various.Drawing.Vacuum;
using MELSAVIA.Rig.Various.EmergencyStop;
using MELSAVIA.Rig.Various.ErrorFlags;
using MELSAVIA.Rig.Various.StatisticsMonitoring;
using MELSAVIA.Rig.Various.TankWithLevelMsrmnt;
using MELSAVIA.Rig.WaterMeters.WaterMeter;
using Common;
using Component = Config.Entities.Component;

namespace MELSAVIA.Rig
{
    /// <summary>
    /// Holds the factory registry and the helpers that build components from stored entities and
    /// look them up later. All state is static and shared by every caller.
    /// </summary>
    public static class MelsaviaComponents
    {
        /// <summary>
        /// Runs once, before the first use of any member, so Factories is always populated before
        /// lookups.
        /// </summary>
        static MelsaviaComponents()
        {
            // The order of this list decides which factory wins when ClassNames collide. A new
            // component type only becomes loadable once its factory is added here.
            Factories = new List<IComponentFactory>()
            {
                new Ambient.Comet.Factory(),
                new Ambient.Torladex.Factory(),
                new ControlBoard.Papouch.Factory(),
                new ControlBoard.Uni.Factory(),
                new DataContainer.BackupAndSecurityOptions.Factory(),
                new DataContainer.BenchInfo.Factory(),
                new DataContainer.Buoyancy.Factory(),
                new DataContainer.Density.Factory(),
                new DataContainer.Evaporation.Factory(),
                new DataContainer.iPerlBenchInfo.Factory(),
                new EntryFormFactory(),
                new DataEntry.HeatMeters6.Factory(),
                new DataEntry.HeatMeters12.Factory(),
                new MELSAVIA.Rig.DataEntry.iPerl.Factory(),
                new MELSAVIA.Rig.DataEntry.S620.Factory(),
                new MELSAVIA.Rig.DataEntry.Single.Factory(),
                new MELSAVIA.Rig.DataEntry.Single.FactoryNoStartEnd(),
                new MELSAVIA.Rig.DataEntry.Standard6.Factory(),
                new MELSAVIA.Rig.DataEntry.Standard6.FactoryNoStartEnd(),
                new MELSAVIA.Rig.DataEntry.Standard12.Factory(),
                new MELSAVIA.Rig.DataEntry.Standard12.FactoryNoStartEnd(),
                new DataEntry.Standard24.Factory(),
                new DataEntry.Standard24.FactoryNoStartEnd(),
                new DataEntry.Standard48.Factory(),
                new DataEntry.Standard48.FactoryNoStartEnd(),
                new DataEntry.StandardCamera.Factory(),
                new DataEntry.StandartCameraPurchaseOrder.Factory(),
                new MELSAVIA.Rig.DataEntry.Uni.Factory(),
                new DataEntry.Uni.FactoryNoStartEnd(),
                new RegisterReaders.KPackE.DataEntryForRadio.Factory(),
                new Uni.Diverter.Factory(),
                new Dummy.Balance.Factory(),
                new MELSAVIA.Rig.Dummy.Diverter.Factory(),
                new MELSAVIA.Rig.Dummy.FlowMeter.Factory(),
                new MELSAVIA.Rig.Dummy.RegValve.Factory(),
                new MELSAVIA.Rig.Dummy.TempControl.Factory(),
                new Dummy.Valve.Factory(),
                new Uni.FlowMeter.Factory(),
                new Uni.FlowMetersInParallel.Factory(),
                new Hart.Common.Factory(),
                new Hart.Nivotrack.Factory(),
                new Keithley.Multimeter_2010_RS232.Factory(),
                new MELSAVIA.Rig.Keithley.TempMeter.Factory(),
                new MELSAVIA.Rig.Modbus.Common.Factory(),
                new MELSAVIA.Rig.Modbus.Ambient.Comet.Factory(),
                new MELSAVIA.Rig.Modbus.PressureMeter.Cydaren.Factory(),
                new MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale.Factory(),
                new Modbus.PumpFM.DanfossVLT.Factory(),
                new Modbus.QuidoRS.Factory(),
                new Modbus.TankSelector.Factory(),
                new Modbus.TempControl.Easytherm.Factory(),
                new Modbus.TempControl.Novus.Factory(),
                new Modbus.TempMeter.Groch.Factory(),
                new MELSAVIA.Rig.Modbus.TempMeter.Cydaren.Factory(),
                new MELSAVIA.Rig.Modbus.UltrasoundLevelMeter.Factory(),
                new Modbus.WaterAnalyzer.Factory(),
                new MELSAVIA.Rig.Network.Adapter.Factory(),
                new Network.AdapterFTP.Factory(),
                new MELSAVIA.Rig.Network.Camera.CLP1611.Factory(),
                new Network.Camera.KeyenceIV3G120.Factory(),
                new MELSAVIA.Rig.Network.Camera.Display.Factory(),
                new MELSAVIA.Rig.Network.Camera.Roi.Factory(),
                new MELSAVIA.Rig.Network.Camera.RoiForFixedStart.Factory(),
                new MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence.Factory(),
                new MELSAVIA.Rig.Network.Comet.Ambient.Factory(),
                new MELSAVIA.Rig.Network.RestAPI.Factory(),
                new Output.DB.ProductionTracing.Factory(),
                new Output.DB.SaveDiverterCorrections.Factory(),
                new Output.DB.SaveFlowmeterCorrections.Factory(),
                new Output.DB.AlrenoOracle.Factory(),
                new Output.EventTriggers.Teldafen.Factory(),
                new Output.EventTriggers.Standard.Factory(),
                new Output.FileWriters.Basic.FactorySingle(),
                new Output.FileWriters.Basic.FactoryCompound(),
                new Output.FileWriters.Basic.FactoryHeatMeters(),
                new MELSAVIA.Rig.Output.FileWriters.Alvovia.FactorySingle(),
                new MELSAVIA.Rig.Output.FileWriters.Enhanced.FactorySingle(),
                new MELSAVIA.Rig.Output.FileWriters.Enhanced.FactoryCompound(),
                new MELSAVIA.Rig.Output.FileWriters.Enhanced.FactoryHeatMeters(),
                new Output.FileWriters.ImageArchiver.Factory(),
                new Output.FileWriters.IperlLogger.Factory(),
                new MELSAVIA.Rig.Output.FileWriters.OneFilePerMeter.FactorySingle(),
                new MELSAVIA.Rig.Output.FileWriters.OneFilePerMeter.FactoryCompound(),
                new MELSAVIA.Rig.Output.FileWriters.OneFilePerMeter.FactoryHeatMeters(),
                new MELSAVIA.Rig.Output.FileWriters.Xml.FactorySingle(),
                new MELSAVIA.Rig.Output.FileWriters.Xml.FactoryCompound(),
                new MELSAVIA.Rig.Output.FileWriters.Xml.FactoryHeatMeters(),
                new MELSAVIA.Rig.Output.FileWriters.XmlBatch.FactorySingle(),
                new MELSAVIA.Rig.Output.Printers.Enhanced.FactorySingle(),
                new MELSAVIA.Rig.Output.Printers.Enhanced.FactoryCompound(),
                new MELSAVIA.Rig.Output.Printers.Enhanced.FactoryHeatMeters(),
                new MELSAVIA.Rig.Output.Printers.GroupPrinting.Single.Factory(),
                new Output.Printers.Label.Factory(),
                new MELSAVIA.Rig.Output.Printers.MultiLabel.Factory(),
                new MELSAVIA.Rig.Output.Printers.OnePerBatch.Factory(),
                new Output.Printers.OnePerMeter.FactorySingle(),
                new Output.Printers.OnePerMeter.FactoryCompound(),
                new Output.Printers.OnePerMeter.FactoryHeatMeters(),
                new Output.Printers.Zapiska.FactorySingle(),
                new Output.Printers.Zapiska.FactoryCompound(),
                new Output.Printers.Zapiska.FactoryHeatMeters(),
                new BuiltIn.Pump.PumpFactory(),
                new MELSAVIA.Rig.Danfoss.VLT2800.PumpFactory(),
                new MELSAVIA.Rig.BuiltIn.PumpTandem.PumpFactory(),
                new RegisterReaders.DataStream.MefImport.Factory(),
                new RegisterReaders.DataStream.Reader.Factory(),
                new RegisterReaders.PulsesFromUniCB.Factory(),
                new RegisterReaders.StandingStartStop.Factory(),
                new TestMethods.iPerlCommunication.iPerlHead.Factory(),
                new RegisterReaders.S640Stream.Factory(),
                new RegisterReaders.SerialStream.Factory(),
                new RegisterReaders.KPackE.RegisterReader.Factory(),
                new RegisterReaders.KPackE.Radio.Factory(),
                new MELSAVIA.Rig.Uni.RegValve.Factory(),
                new MELSAVIA.Rig.Uni.RegValveAnalog.Factory(),
                new Scales.MettlerToledo.Factory(),
                new TestMethods.Adjustment.Factory(),
                new TestMethods.ChangeFlowDirection.Factory(),
                new TestMethods.CombinedWithDetection.TestMethodFactory(),
                new MELSAVIA.Rig.TestMethods.Counter.Factory(),
                new TestMethods.DiverterTest.Factory(),
                new MELSAVIA.Rig.TestMethods.Dummy.Factory(),
                new MELSAVIA.Rig.TestMethods.Endurance.Factory(),
                new MELSAVIA.Rig.TestMethods.Evacuation.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStart.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStart.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStart.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartAdvanced.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartDeferredEval.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartDeferredEval.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartDeferredEval.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartMassCollAdvanced.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartMassCollAdvanced.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartMassCollAdvanced.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartMassCollDeferredEval.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartTankCollection.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FixedStartTankCollection.Compound.Factory(),
                new TestMethods.FlowAdjustment.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStart.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStart.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStart.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartMassCollComparative.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartMassCollProlonged.HeatMeters.Factory(),
                new TestMethods.FlyingStartFirstRepetWithMassColl.Single.Factory(),
                new TestMethods.FlyingStartFirstRepetWithMassColl.Compound.Factory(),
                new TestMethods.FlyingStartFirstRepetWithMassColl.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartTankCollection.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.FlyingStartTankCollection.Compound.Factory(),
                new TestMethods.GrabImage.Factory(),
                new MELSAVIA.Rig.TestMethods.iPerlCommunication.TestMethodFactory(),
                new TestMethods.LeakTest.Factory(),
                new TestMethods.LiveStream.Factory(),
                new TestMethods.ManualEntry.Factory(),
                new TestMethods.OuterLoop.Start.Factory(),
                new TestMethods.OuterLoop.End.Factory(),
                new MELSAVIA.Rig.TestMethods.PMaxTest.Factory(),
                new MELSAVIA.Rig.TestMethods.PulsesTest.Factory(),
                new MELSAVIA.Rig.TestMethods.PulsesTestManual.Factory(),
                new MELSAVIA.Rig.TestMethods.Q2CorrectionFromHistory.Factory(),
                new TestMethods.RoiDetection.RoiDetectionFactory(),
                new S640StartFactory(),
                new S640EndFactory(),
                new TestMethods.SensitivityTest.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStart.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStart.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStart.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStartMassCollection.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStartMassCollection.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStartMassCollection.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.Compound.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.HeatMeters.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvanceCollect.Single.Factory(),
                new MELSAVIA.Rig.TestMethods.StandingStartMassCollWODiv.Factory(),
                new BuiltIn.Valve.ValveFactory(),
                new MELSAVIA.Rig.BuiltIn.ValveEx.ValveFactory(),
                new Various.Clamping.Factory(),
                new MELSAVIA.Rig.Various.CoverTest.Factory(),
                new MELSAVIA.Rig.Various.Drawing.Junction.Factory(),
                new MELSAVIA.Rig.Various.Drawing.Knee.Factory(),
                new MELSAVIA.Rig.Various.Drawing.Pipes.Factory(),
                new MELSAVIA.Rig.Various.Drawing.Tank.Factory(),
                new MELSAVIA.Rig.Various.Drawing.Vacuum.Factory(),
                new MELSAVIA.Rig.Various.EmergencyStop.Factory(),
                new MELSAVIA.Rig.Various.ErrorFlags.Factory(),
                new Various.StatisticsMonitoring.Factory(),
                new Various.TankWithLevelMsrmnt.Factory(),
                new WaterMeterFactory()
            };
        }

        /// <summary>
        /// The field is readonly, but the list is still mutable, so adding to or removing from it
        /// affects every later lookup.
        /// </summary>
        public static readonly IList<IComponentFactory> Factories;

        /// <summary>
        /// Linear search using case-sensitive ordinal Equals. The first factory in list order wins,
        /// so if two factories share a ClassName, the one registered earlier shadows the other.
        /// Returns null when nothing matches.
        /// </summary>
        public static IComponentFactory CmpntFactoryFromClassName(string className)
        {
            // A null className never matches, because Equals(null) returns false, so it falls
            // through to return null. A factory whose own ClassName is null would throw here.
            foreach (var factory in Factories)
                if (factory.ClassName.Equals(className))
                    return factory;
            // Reached only after every registered factory has been compared, so an unknown
            // ClassName costs a full pass over the list. LoadComponentsFromDB treats this null as
            // a reason to skip the entity, and CmpntCfgFromCmpntEntity passes it on as its own
            // null result.
            return null;
        }

        /// <summary>
        /// Returns null both when no factory matches the ClassName and when the factory throws, so
        /// callers cannot tell the two cases apart.
        /// </summary>
        public static IComponentCfg CmpntCfgFromCmpntEntity(Component entity)
        {
            // The entity must not be null, because its ClassName is read before any check; a null
            // entity throws a NullReferenceException instead of returning null. This lookup sits
            // outside the try block, so a registered factory with a null ClassName also throws
            // from here and is not caught.
            var factory = CmpntFactoryFromClassName(entity.ClassName);
            // No registered factory carries this ClassName, so there is nothing to build and the
            // method returns early without entering the try block.
            if (factory == null)
                return null;
            // Any exception from building the configuration is swallowed here.
            try
            {
                // The factory turns the stored row into its own configuration object, and that
                // result is returned unchanged. A factory that itself returns null therefore looks
                // the same to the caller as the no-factory and exception cases.
                return factory.CmpntCfgFromCmpntEntity(entity);
            }
            catch
            {
                // The bare catch takes every exception type and discards it, so the exception's
                // type and message are lost at this point and only null reaches the caller.
                return null;
            }
        }

        /// <summary>
        /// Loads every stored Component row through the session, then builds components from them.
        /// </summary>
        public static IList<IComponent> LoadComponentsFromDB(ISession session)
        { return LoadComponentsFromDB(session.QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List()); }

        /// <summary>
        /// Builds live components in the order given, skipping entities whose ClassName matches no
        /// factory. The order matters because parent lookups and GetComponent only see earlier
        /// components.
        /// </summary>
        public static IList<IComponent> LoadComponentsFromDB(IList<Component> cmpntEntities)
        {
            // Cleared first, so an empty entity list leaves it empty and returns an empty list.
            CurrentlyLoadedComponentName = string.Empty;
            // retVal grows during the loop and also serves as the list of earlier components
            // handed to each factory and searched for parents. It must therefore exist before the
            // first factory call, and its order is the load order.
            var retVal = new List<IComponent>();
            // Entities are handled strictly in the order given; the session overload supplies them
            // ascending by ItemNr. For example, an entity with ItemNr 10 can use or name as parent
            // one with ItemNr 5, but an entity with ItemNr 5 cannot see one with ItemNr 10.
            foreach (var entity in cmpntEntities)
            {
                // Set before each factory call, so if loading throws, this field still names the
                // entity that was being loaded.
                CurrentlyLoadedComponentName = entity.Name;
                // This is the same first-match lookup used by CmpntCfgFromCmpntEntity. An entity
                // whose ClassName has no factory gets null here and is skipped without any error,
                // so any later entity naming it as parent will not find it.
                var factory = CmpntFactoryFromClassName(entity.ClassName);
                // Only a matched entity builds a component. On the skip path
                // CurrentlyLoadedComponentName keeps this entity's name until the next iteration
                // overwrites it or the final reset clears it.
                if (factory != null)
                {
                    // The list built so far is passed to GetComponent, so a factory can only see
                    // components loaded before this one. Unlike CmpntCfgFromCmpntEntity below,
                    // this call has no try/catch, so a factory that throws here aborts the whole
                    // load.
                    var cmpnt = factory.GetComponent(factory.CmpntCfgFromCmpntEntity(entity), retVal);
                    // Only a component flagged FullDemo that implements IChildComponentCfg and
                    // names a parent takes its parent's debug level. The parent must already be in
                    // retVal, so it must come earlier in ItemNr order and must itself have been
                    // kept. A child whose parent is missing, disabled or later in the list gets
                    // Disable and is dropped.
                    if ((cmpnt.Cfg.DebugLevel == DebugMode.FullDemo) && (cmpnt.Cfg is IChildComponentCfg) && !string.IsNullOrEmpty(cmpnt.Cfg.ParentName))
                    {
                        // This tracks whether the scan below meets a kept component whose
                        // configured name equals ParentName. It starts false, so when retVal is
                        // still empty, as for the first entity, a FullDemo child naming a parent
                        // always ends on Disable.
                        var found = false;
                        // The scan compares each earlier component's Cfg.Name using case-sensitive
                        // ordinal Equals. A parent named Pump1 is therefore not found by a child
                        // whose ParentName is pump1. This reads Cfg.Name, while FindComponent
                        // compares the component's own Name property.
                        foreach (var parentCmpnt in retVal)
                            if (parentCmpnt.Cfg.Name.Equals(cmpnt.Cfg.ParentName))
                            {
                                // The child copies the parent's current level. If the parent was
                                // loaded at a level other than FullDemo, the child moves to that
                                // level. If the parent is itself FullDemo, the child stays
                                // FullDemo.
                                cmpnt.Cfg.DebugLevel = parentCmpnt.Cfg.DebugLevel;
                                // This marks success, so the fallback to Disable below is skipped
                                // for this child.
                                found = true;
                                // The scan stops at the first match. If two earlier kept
                                // components share the parent's name, the one loaded first
                                // supplies the level.
                                break;
                            }
                        // This is reached when no earlier kept component carried the name. Disable
                        // makes the check below drop this child, and because it never enters
                        // retVal, any later FullDemo child that names it as parent is dropped in
                        // the same way.
                        if (!found)
                            cmpnt.Cfg.DebugLevel = DebugMode.Disable;
                    }
                    // Disabled components are never added, so later components cannot find them as
                    // parents, and FindComponent never returns them.
                    if (cmpnt.Cfg.DebugLevel != DebugMode.Disable)
                        retVal.Add(cmpnt);
                }
            }
            // Cleared again when the loop finishes, so a non-empty value means a load is in
            // progress or was interrupted.
            CurrentlyLoadedComponentName = string.Empty;
            // The result holds only components kept by the loop, in entity order. Entities without
            // a factory and components that ended on Disable are absent, so the count can be
            // smaller than the number of entities passed in.
            return retVal;
        }

        /// <summary>
        /// Returns null for an empty or null name or a null list. Names are compared with ordinal
        /// ==, and the first match wins.
        /// </summary>
        public static IComponent FindComponent(string name, IList<IComponent> components)
        {
            // The null-list check lets the overload without a list pass StateMachine.Components
            // before it is assigned and get null instead of an exception. An empty name is treated
            // the same as a missing one.
            if (string.IsNullOrEmpty(name) || (components == null))
                return null;
            // Matching uses the component's Name, not Cfg.Name as in parent matching during
            // loading. String == is ordinal and case-sensitive, and FirstOrDefault gives null when
            // nothing matches, for example when the list is empty.
            return components.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// Searches StateMachine.Components, so it only finds components once that list has been
        /// assigned.
        /// </summary>
        public static IComponent FindComponent(string name) { return FindComponent(name, StateMachine.Components); }

        /// <summary>
        /// Returns the first component in list order that implements T, or null. A null list
        /// throws.
        /// </summary>
        public static IComponent FindFirstSequenceComponentImpl<T>(IList<IComponent> components) where T : class, ISequence
        {
            // The is test matches any class implementing T, including derived classes, so the
            // first such component in list order is returned. The return type is IComponent rather
            // than T, so a caller that needs T members must cast the result.
            foreach (var component in components)
                if (component is T)
                    return component;
            // The result is null when no component implements T, which includes the empty-list
            // case.
            return null;
        }

        /// <summary>
        /// StateMachine.Components is passed straight through. Unlike FindComponent(name), this
        /// overload throws if that list has not been assigned yet, because foreach over a null list
        /// throws.
        /// </summary>
        public static IComponent FindFirstSequenceComponentImpl<T>() where T : class, ISequence
        { return FindFirstSequenceComponentImpl<T>(StateMachine.Components); }

        /// <summary>
        /// Same first-match rule, but T must implement IComponent.
        /// </summary>
        public static IComponent FindFirstComponentImpl<T>(IList<IComponent> components) where T : class, IComponent
        {
            // This follows the same rule as the sequence search: the first component whose class
            // implements T in any way is returned, typed as IComponent. A caller needing T must
            // cast.
            foreach (var component in components)
                if (component is T)
                    return component;
            // The result is null for an empty list or when no component implements T.
            return null;
        }

        /// <summary>
        /// This delegates to the list overload with StateMachine.Components, so an unassigned list
        /// throws here instead of returning null.
        /// </summary>
        public static IComponent FindFirstComponentImpl<T>() where T : class, IComponent
        { return FindFirstComponentImpl<T>(StateMachine.Components); }

        /// <summary>
        /// This overload ignores type parameters and always looks for IProcedureCameraCollect in
        /// StateMachine.Components.
        /// </summary>
        public static IComponent FindFirstSequenceComponentImpl()
        {
            // The same is test is applied against IProcedureCameraCollect, so any implementing
            // class matches and the earliest in list order is taken. A null
            // StateMachine.Components throws, as in the generic overloads.
            foreach (var component in StateMachine.Components)
                if (component is IProcedureCameraCollect)
                    return component;
            // The result is null when no component in StateMachine.Components implements
            // IProcedureCameraCollect.
            return null;
        }

        /// <summary>
        /// Shows which entity LoadComponentsFromDB is currently building. It is empty outside a
        /// load.
        /// </summary>
        public static string CurrentlyLoadedComponentName;
    }
}
