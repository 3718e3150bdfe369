/*
 * Holds a sample density, the temperature it was measured at, and calibration data as an
 * XML-serializable component configuration that exposes both values as indexed editable
 * parameters. ComponentCfg reads, validates and writes these parameters by index through its
 * IParamsProvider methods, and Clone copies the values into a fresh instance. Factory builds the
 * config and the component, names them from the namespace, and restores configs from database
 * entities with the shared serializer.
 */
using Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using IComponent = MELSAVIA.Rig.Generic.IComponent;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.DataContainer.Density
{
    public class ComponentCfg : ComponentCfgBase, IComponentCfg, IParamsProvider, ICalibInfoCfg
    {
        public double SampleDensity;
        public double SampleTemp;

        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ComponentCfg) })[0];

        public override XmlSerializer GetSerializer() { return Serializer; }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this);
        }

        #region IComponentCfg Members
        public string CalibCertificateNr { get; set; }
        public string CertPath { get; set; }
        public DateTime CalibDate { get; set; }
        public DateTime CalibValidDate { get; set; }
        #endregion

        /// <summary>
        /// Index 0 is the density and index 1 the temperature; ToString(int) and UpdateParam use
        /// these literal indexes in the same order.
        /// </summary>
        string[] paramNames = new string[] { "Sample density [kg/m3]", "Sample temperature [°C]" };

        ComponentCfg() { } // needed for XML serialization

        public ComponentCfg(string name, IComponentFactory factory)
            : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = "";
            InitializeAll();
        }

        public string ComponentName { get { return this.Name; } }

        public void InitializeAll()
        {
            this.SampleDensity = 998.2008;
            this.SampleTemp = 20.0;
        }

        public string ParamName(int i)
        {
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<string> ParamValues(int i)
        {
            return null;
        }


        /// <summary>
        /// SysDef.AllProperties gives a one-line summary with the name, density and temperature; 0
        /// and 1 give the bare values, and any other index gives an empty string.
        /// </summary>
        public string ToString(int i)
        {
            if (i == SysDef.AllProperties)
            {
                return string.Format("{0}: Sample density = {1} kg/m3 measured at temperature {2} °C", Name, SampleDensity, SampleTemp);
            }
            else
            {
                switch(i)
                {
                    case 0:
                        return SampleDensity.ToString();
                    case 1:
                        return SampleTemp.ToString();
                    default:
                        return string.Empty;
                }
            }

        }
        /// <summary>
        /// The text is parsed without range checks, so the limits in ValidateParam hold only if it
        /// accepted the text first. Indexes other than 0 and 1 change nothing and return Ok.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    this.SampleDensity = Utils.ParseUDouble(strValue);
                    return CfgUpdateFlags.ConfigChanged;
                case 1:
                    this.SampleTemp = Utils.ParseUDouble(strValue);
                    return CfgUpdateFlags.ConfigChanged;
                default:
                    return CfgUpdateFlags.Ok;
            }
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            double d;
            // These cases use ParameterCode values rather than the literal 0 and 1 used by
            // ToString(int) and UpdateParam, and ParamName(i) below indexes paramNames with the
            // same i.
            switch (i)
            {
                case (int)ParameterCode.ScndrCmpnDensitySmplDens:
                    // Density must parse to 800 through 1200 inclusive; for example, 998.2008
                    // passes and 1250 fails.
                    if (Utils.TryParseUDouble(strValue, out d) && (d >= 800.0 && d <= 1200.0))
                        return true;
                    else
                        break;
                case (int)ParameterCode.ScndrCmpnDensitySmplTemp:
                    // Temperature only has to parse and be at least 0; there is no upper limit.
                    if (Utils.TryParseUDouble(strValue, out d) && (d >= 0.0))
                        return true;
                    else
                        break;
                default:
                    message = "Invalid index";
                    return false;
            }
            // Reached only when a known parameter fails its check, giving the parameter's display
            // name followed by "is invalid".
            message = ParamName(i) + " is invalid";
            return false;
        }

        void CopyContentTo(ComponentCfg prms)
        {
            prms.SampleDensity = this.SampleDensity;
            prms.SampleTemp = this.SampleTemp;
            prms.CalibCertificateNr = CalibCertificateNr;
            prms.CertPath = CertPath;
            prms.CalibDate = CalibDate;
            prms.CalibValidDate = CalibValidDate;
        }

        /// <summary>
        /// The copy gets both values and the calibration data, while Name, Factory and ParentName
        /// are left as the private constructor sets them.
        /// </summary>
        public IParamsProvider Clone()
        {
            ComponentCfg ret = new ComponentCfg();
            CopyContentTo(ret);
            return ret;
        }

        /// <summary>
        /// Returns true without touching any entity.
        /// </summary>
        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }

    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            // The class name is the namespace without "MELSAVIA.Rig.", so renaming the
            // namespace changes this name.
            get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new Component();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The components list is ignored.
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // The default config name is the namespace without "MELSAVIA.Rig.DataContainer.", so
            // renaming the namespace changes it.
            return new ComponentCfg(GetType().Namespace.Substring("MELSAVIA.Rig.DataContainer.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Restores the config from a database entity with the shared Serializer and this
            // factory.
            return ComponentCfgBase.CreateFromDbEntity(ComponentCfg.Serializer, component, this);
        }
    }
}
