/*
 * Holds the per-procedure unit settings of the data-stream reader. They say whether units come
 * from the loaded implementation or are defined here, and give a time unit, a volume unit and a
 * factor for each. The five values are exposed to the configuration editor by index 0 to 4, in
 * paramNames order, and enum values are shown and matched by their description text.
 * UpdateFromDbEntity loads them from the XML string of a stored procedure entity, and Reader reads
 * them through ReaderCfg.ProcParams when it converts frame values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using Config.Entities;
using Common;

namespace MELSAVIA.Rig.RegisterReaders.DataStream.Reader
{
    public class ProcParams : ProcedureParamsBase, IParamsProvider, MELSAVIA.Rig.Generic.IProcedureParams
    {
        /// <summary>
        /// FromMefComponent makes Reader use the units the implementation reports. Any other value
        /// makes it convert with TimeUnit and VolumeUnit and then multiply by TimeFactor and
        /// VolumeFactor.
        /// </summary>
        public UnitsSource UnitsSource;
        public Unit TimeUnit;
        public double TimeFactor;
        public Unit VolumeUnit;
        public double VolumeFactor;


        public static XmlSerializer Serializer =
                XmlSerializer.FromTypes(new Type[] { typeof(ProcParams) })[0];

        public override XmlSerializer GetSerializer() { return Serializer; }

        /// <summary>
        /// Defaults: units come from the implementation, with seconds, litres and factors of 1 in
        /// place for when the source is switched.
        /// </summary>
        public override void InitializeAll()
        {
            UnitsSource = UnitsSource.FromMefComponent;
            TimeUnit = Unit.Seconds;
            TimeFactor = 1;
            VolumeUnit = Unit.Litres;
            VolumeFactor = 1;
        }

        /// <summary>
        /// The array order fixes the index used by every switch below. Adding a parameter means
        /// extending each switch and CopyContentTo.
        /// </summary>
        private string[] paramNames = new string[] 
            { "Units source", "Unit of time", "Time factor", "Unit of volume", "Volume factor"};

        public override String ParamName(int i)
        {
            return paramNames[i];
        }

        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        /// <summary>
        /// Returns the choices the editor offers: every UnitsSource description for index 0, only
        /// time units for 1 and only volume units for 3. The free-number factors at 2 and 4, and
        /// unknown indexes, get null.
        /// </summary>
        public ICollection<String> ParamValues(int i)
        {
            var lst = new List<string>();

            switch (i)
            {
                case 0:
                    foreach (var val in (UnitsSource[])System.Enum.GetValues(typeof(UnitsSource)))
                    {
                        lst.Add(val.ToDescription());
                    }
                    return lst;

                case 1:
                    foreach (var val in (Unit[])System.Enum.GetValues(typeof(Unit)))
                    {
                        if (val.IsTime())
                        {
                            lst.Add(val.ToDescription());
                        }
                    }
                    return lst;

                case 2:
                    return null;

                case 3:
                    foreach (var val in (Unit[])System.Enum.GetValues(typeof(Unit)))
                            {
                        if (val.IsVolume())
                        {
                            lst.Add(val.ToDescription());
                        }
                    }
                    return lst;

                case 4:
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Factors are formatted with double.ToString and the current culture. Unknown indexes give
        /// an empty string.
        /// </summary>
        public override String ToString(int i)
        {
            switch (i)
            {
                case 0:
                    return UnitsSource.ToDescription();

                case 1:
                    return TimeUnit.ToDescription();

                case 2:
                    return TimeFactor.ToString();

                case 3:
                    return VolumeUnit.ToDescription();

                case 4:
                    return VolumeFactor.ToString();

            }

            return string.Empty;
        }

        /// <summary>
        /// Enum parameters need an exact description match. Text that is not a listed description,
        /// or a volume unit given for the time index, changes nothing and returns NoUpdate. Factors
        /// go straight to Utils.ParseUDouble; ValidateParam does the matching TryParseUDouble
        /// check.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, String value)
        {
            switch (i)
            {
                case 0:
                    foreach (var val in (UnitsSource[])System.Enum.GetValues(typeof(UnitsSource)))
                    {
                        if (val.ToDescription() == value)
                        {
                            UnitsSource = val;
                            return CfgUpdateFlags.CreateOrUpdateMyEntity;
                        }
                    }
                    return CfgUpdateFlags.NoUpdate;

                case 1:
                    foreach (var val in (Unit[])System.Enum.GetValues(typeof(Unit)))
                    {
                        if (val.IsTime() && val.ToDescription() == value)
                        {
                            TimeUnit = val;
                            return CfgUpdateFlags.CreateOrUpdateMyEntity;
                        }
                    }
                    return CfgUpdateFlags.NoUpdate;

                case 2:
                    TimeFactor = Utils.ParseUDouble(value);
                    return CfgUpdateFlags.CreateOrUpdateMyEntity;

                case 3:
                    foreach (var val in (Unit[])System.Enum.GetValues(typeof(Unit)))
                    {
                        if (val.IsVolume() && val.ToDescription() == value)
                        {
                            VolumeUnit = val;
                            return CfgUpdateFlags.CreateOrUpdateMyEntity;
                        }
                    }
                    return CfgUpdateFlags.NoUpdate;

                case 4:
                    VolumeFactor = Utils.ParseUDouble(value);
                    return CfgUpdateFlags.CreateOrUpdateMyEntity;

            }

            return CfgUpdateFlags.NoUpdate;
        }

        /// <summary>
        /// Applies the same matching rules as UpdateParam without changing any field. A known index
        /// whose value fails falls through to the shared message that names the parameter. An
        /// unknown index returns first, because ParamName would index past paramNames.
        /// </summary>
        public bool ValidateParam(int i, String value, out String message)
        {
            message = String.Empty;

            switch (i)
            {
                case 0:
                    foreach (var val in (UnitsSource[])System.Enum.GetValues(typeof(UnitsSource)))
                    {
                        if (val.ToDescription() == value)
                        {
                            return true;
                        }
                    }
                    break;
                
                case 1:
                    foreach (var val in (Unit[])System.Enum.GetValues(typeof(Unit)))
                    {
                        if (val.IsTime() && val.ToDescription() == value)
                        {
                            return true;
                        }
                    }
                    break;

                case 2:
                    // d is declared inside case 2 but is in scope for the whole switch, which is
                    // why case 4 can reuse it.
                    double d;
                    if (Utils.TryParseUDouble(value, out d))
                        return true;
                    break;

                case 3:
                    foreach (var val in (Unit[])System.Enum.GetValues(typeof(Unit)))
                    {
                        if (val.IsVolume() && val.ToDescription() == value)
                        {
                            return true;
                        }
                    }
                    break;

                case 4:
                    if (Utils.TryParseUDouble(value, out d))
                        return true;
                    break;

                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(ProcParams prms)
        {
            prms.UnitsSource = UnitsSource;
            prms.TimeUnit = TimeUnit;
            prms.TimeFactor = TimeFactor;
            prms.VolumeUnit = VolumeUnit;
            prms.VolumeFactor = VolumeFactor;
        }

        public IParamsProvider Clone()
        {
            var ret = new ProcParams();
            CopyContentTo(ret);
            return ret;
        }

        /// <summary>
        /// Parsing happens before any field changes, so malformed or missing XML leaves this object
        /// and its entity references untouched, and the exception is swallowed. A parse that
        /// succeeds but does not yield a ProcParams still rebinds the entity, component name and
        /// procedure, but keeps the current values.
        /// </summary>
        public override void UpdateFromDbEntity(ComponentProcedure dbEntity)
        {
            if (dbEntity == null)
                return;
            try
            {
                ProcParams tmp = Serializer.Deserialize(new StringReader(dbEntity.Parameters))
                                as ProcParams;
                procedureParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                procedure = dbEntity.Procedure;
                if (tmp != null)
                    tmp.CopyContentTo(this);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Leaves every value at its type default, so both factors are 0; ProcParams(true) or
        /// InitializeAll gives the real defaults.
        /// </summary>
        public ProcParams() { }

        public ProcParams(bool initialize)
        {
            if (initialize)
                InitializeAll();
        }

        /// <summary>
        /// Binds to a stored entity without loading its values; UpdateFromDbEntity does that.
        /// </summary>
        public ProcParams(ComponentProcedure procParamsEntity, string componentName, Config.Entities.Procedure procedure)
        {
            this.procedureParamsEntity = procParamsEntity;
            this.componentName = componentName;
            this.procedure = procedure;
        }
    }

}
