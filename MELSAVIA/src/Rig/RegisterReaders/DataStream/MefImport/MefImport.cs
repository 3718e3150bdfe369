/*
 * Loads one IDataStreamMeter implementation through MEF composition and keeps a connected flag for
 * each meter it reports. Initialize builds a catalog from the interface's own assembly plus the
 * assemblies in CatalogDir, and composes this object so that DataStreamIFace is filled. It then
 * sizes isConnectedArray to the implementation's meter count. The per-index methods pass calls on
 * to DataStreamIFace only for indexes that are in range and flagged, so OpenConnection must
 * succeed for an index before StartMeasurement or StopMeasurement reach the device. In simulated
 * mode nothing is composed and the array stays null, so no device is reached.
 */
using System;
using System.ComponentModel.Composition;


using MELSAVIA.Rig.Generic;
using Config.Entities;
using MELSAVIA.Rig.GenericDevices;
using Common;
using log4net;
using MELSAVIA.Rig.Sequences;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition.Hosting;
using DataStreamInterface;
using Math = System.Math;
using System.Reflection;

namespace MELSAVIA.Rig.RegisterReaders.DataStream.MefImport
{
    public class MefImport : ComponentBase
    {
        /// <summary>
        /// Filled by container.ComposeParts in Initialize and null until then, and in simulated
        /// mode. As a single MEF Import, it needs exactly one matching export across both catalogs,
        /// or composition fails.
        /// </summary>
        [Import(typeof(IDataStreamMeter))]
        public IDataStreamMeter DataStreamIFace;

        private static readonly ILog log = LogManager.GetLogger(typeof(MefImport));

        private readonly MefImportCfg myCfg;

        public override String ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region Properties

        /// <summary>
        /// Reader uses this both as the minimum number of stored frames and as the divisor that
        /// trims each end of a recording.
        /// </summary>
        public long MinSamplesCount { get { return 10; } }

        public String CatalogDir { get { return myCfg.CatalogDir; } }

        #endregion

        #region Control
        /// <summary>
        /// Leaves myCfg null, so only the cfg constructor gives CatalogDir a value.
        /// </summary>
        public MefImport() { }

        public MefImport(IComponentCfg cfg)
			: base(cfg)
        {
            // The cast uses as, so a config of another type leaves myCfg null.
            myCfg = cfg as MefImportCfg;
        }

        public override void Initialize()
        {
            if (DebugLevel == DebugMode.Normal)
            {
                // The interface's assembly and every assembly found in CatalogDir are searched
                // together, so the implementation can be built as a separate library.
                var catalog = new AggregateCatalog();
                catalog.Catalogs.Add(new AssemblyCatalog(typeof(IDataStreamMeter).Assembly));
                catalog.Catalogs.Add(new DirectoryCatalog(CatalogDir));
                var container = new CompositionContainer(catalog);
                container.ComposeParts(this);

                // One flag per meter reported by the imported implementation; its length is the
                // range that every index check below uses.
                isConnectedArray = new bool[DataStreamIFace.GetMetersCount()];
                log.FatalFormat("{0} initialized: {1}", Name, this);
                log.FatalFormat("   Meters count = {0}", DataStreamIFace.GetMetersCount());
                log.FatalFormat("   Time unit = {0}", DataStreamIFace.GetTimeUnits().ToString());
                log.FatalFormat("   Volume unit = {0}", DataStreamIFace.GetVolumeUnits().ToString());
                for (int i = 0; i < DataStreamIFace.GetQuantitiesCount(); i++)
                {
                    log.FatalFormat("   Quantity_{0} = {1}, unit = {2}", 
                        i + 1, DataStreamIFace.GetQuantityCaption(i), 
                        DataStreamIFace.GetQuantityUnits(i).ToString());
                }
            }
            else
            {
                log.FatalFormat("{0} simulated: {1}", Name, this);
            }
        }


        #endregion

        #region WaterMeterState

        bool[] isConnectedArray;

        /// <summary>
        /// Out-of-range indexes and an array not yet created read as not connected rather than
        /// throwing.
        /// </summary>
        public bool IsConnected(int ix)
        {
            if (isConnectedArray == null || ix < 0 || ix >= isConnectedArray.Length)
                return false;
            return isConnectedArray[ix];
        }

        public bool OpenConnection(int ix, string connectionParameters, out String meterId)
        {
            if (isConnectedArray != null && ix >= 0 && ix < isConnectedArray.Length)
            {
                // The flag takes the device's own result, so a failed open clears a flag that was
                // true before. meterId comes straight from the implementation.
                isConnectedArray[ix] = DataStreamIFace.OpenConnection(ix, connectionParameters, out meterId);

                return isConnectedArray[ix];
            }

            // meterId is an out parameter, so it must be assigned on this path too.
            meterId = string.Empty;
            return false;
        }

        /// <summary>
        /// Closes only flagged meters and clears their flags. It returns true even when the array
        /// was never created.
        /// </summary>
        public bool CloseConnectionAll()
        {
            if (isConnectedArray != null)
            {
                for (int ix = 0; ix < isConnectedArray.Length; ix++)
                {
                    if (isConnectedArray[ix])
                    {
                        DataStreamIFace.CloseConnection(ix);
                        isConnectedArray[ix] = false;
                    }
                }
            }
            return true;
        }

        public bool StartMeasurement(int ix)
        {
            return isConnectedArray != null && ix >= 0 && ix < isConnectedArray.Length && isConnectedArray[ix] ?
                DataStreamIFace.StartMeasurement(ix) : false;
        }

        /// <summary>
        /// Results of the individual starts are dropped; the return value only says whether the
        /// array exists.
        /// </summary>
        public bool StartMeasurementAll()
        {
            if (isConnectedArray != null)
            {
                for (int ix = 0; ix < isConnectedArray.Length; ix++)
                {
                    if (isConnectedArray[ix])
                        DataStreamIFace.StartMeasurement(ix);
                }
                return true;
            }
            return false;
        }

        public bool StopMeasurement(int ix, out long storedFramesCount)
        {
            if (isConnectedArray != null && ix >= 0 && ix < isConnectedArray.Length && isConnectedArray[ix])
            {
                return DataStreamIFace.StopMeasurement(ix, out storedFramesCount);
            }

            storedFramesCount = 0;
            return false;
        }

        /// <summary>
        /// Gives one count per meter index, with 0 for meters that are not connected. For example,
        /// with three meters where only index 1 is connected, the result is {0, n, 0}, with n
        /// written by the device.
        /// </summary>
        public bool StopMeasurementAll(out long[] storedFramesCounts)
        {
            if (isConnectedArray != null)
            {
                storedFramesCounts = new long[isConnectedArray.Length];
                for (int ix = 0; ix < isConnectedArray.Length; ix++)
                {
                    if (isConnectedArray[ix])
                    {
                        DataStreamIFace.StopMeasurement(ix, out storedFramesCounts[ix]);
                    }
                    else
                    {
                        storedFramesCounts[ix] = 0;
                    }
                }
                return true;
            }

            storedFramesCounts = null;
            return false;
        }



        #endregion

    }
}
