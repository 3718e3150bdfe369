/*
 * Holds a buoyancy value and calibration data as a rig component. Initialize publishes the value
 * to GlobalData.Buoyancy, and GetCalendarEvents turns the calibration valid date into due-date and
 * reminder events. ComponentCfg stores the value, is saved and restored through one shared
 * XmlSerializer, and offers it as a single indexed parameter that ValidateParam checks and
 * UpdateParam writes. Factory creates the component and its default config, taking both names from
 * the namespace.
 */
using Common;
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI;
using MELSAVIA.UI.Calendar;

namespace MELSAVIA.Rig.DataContainer.Buoyancy
{
	public class Component : ComponentBase, IHasCalendarEvents
	{
		readonly ComponentCfg myCfg;

		static readonly ILog log = LogManager.GetLogger(typeof(Component));
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(SysDef.AllProperties));
        }

		public double Buoyancy
		{
			get { return myCfg.Buoyancy; }
		}

        public Component()
		{
		}

		public Component(IComponentCfg cfg) :
            base(cfg)
        {
            myCfg = cfg as ComponentCfg;
			log.Warn(ToString());
		}

        public override void Initialize()
        {
            GlobalData.Buoyancy = Buoyancy;
        }

        #region IHasCalendarEvents Members
        /// <summary>
        /// For a valid date 40 days ahead, three events are added: the due date, a reminder dated
        /// 35 days before it, and a flagged reminder 5 days before it. At 3 days ahead the
        /// seven-day check fails, which leaves the due date and the flagged reminder. Once the date
        /// has passed, only the due-date event remains.
        /// </summary>
        public IList<Config.CalendarEvent.ICalendarEvent> GetCalendarEvents()
        {
            DateTime dt = myCfg.CalibValidDate;
            IList<Config.CalendarEvent.ICalendarEvent> evnts = new List<Config.CalendarEvent.ICalendarEvent>();
            // A valid date at or before UI.Constants.MinDate returns an empty list.
            if (dt > UI.Constants.MinDate)
            {
                evnts.Add(new CalibrationDueDateEvent(dt.Date, Name, string.Format(Strings.Calibration_due_date_is_0, dt.Date.ToString("dd.MM.yyyy"))));
                if (DateTime.Now.Date <= dt.AddDays(-7))
                    evnts.Add(new CalibrationReminderEvent(dt.Date.AddDays(-35), Name, string.Format(Strings.Calibration_due_date_is_0, dt.Date.ToString("dd.MM.yyyy")),false));
                if (DateTime.Now.Date <= dt.Date)
                    evnts.Add(new CalibrationReminderEvent(dt.AddDays(-5), Name, string.Format(Strings.Calibration_due_date_is_0, dt.Date.ToString("dd.MM.yyyy")),true));
            }
            return evnts;
        }
        #endregion
    }

    public class ComponentCfg : ComponentCfgBase, IComponentCfg, IParamsProvider, ICalibInfoCfg
    {
        public double Buoyancy;
        /// <summary>
        /// It is built once and shared by GetSerializer and Factory.CmpntCfgFromCmpntEntity, so
        /// every instance serializes with the same serializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ComponentCfg) })[0];

        public override XmlSerializer GetSerializer() { return Serializer; }
        #region IComponentCfg Members
        public string CalibCertificateNr { get; set; }
        public string CertPath { get; set; }
        public DateTime CalibDate { get; set; }
        public DateTime CalibValidDate { get; set; }
        #endregion

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this);
        }

        /// <summary>
        /// ParamsCount reports this one name, and ParamName indexes the array directly, so any
        /// index but 0 throws.
        /// </summary>
        string[] paramNames = new string[] { "Buoyancy"};

        ComponentCfg() { } // needed for serialization

        public ComponentCfg(string name, IComponentFactory factory) : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = "";
            // Defaults are set only here; the private constructor used by serialization and Clone
            // does not call InitializeAll.
            InitializeAll();
        }

        public string ComponentName { get { return this.Name; } }

        public void InitializeAll()
        {
            this.Buoyancy = 1.00103;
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
        /// SysDef.AllProperties gives a summary with the component name, the buoyancy parameter
        /// code gives the bare value, and any other index gives an empty string.
        /// </summary>
        public string ToString(int i)
        {
            if (i == SysDef.AllProperties)
            {
                return string.Format("{0}: Buoyancy = {1}", Name, Buoyancy);
            }
            else if (i == (int)ParameterCode.BuoyancyBuoyancy)
            {
                return Buoyancy.ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// The text is parsed without a range check, so the 0.8 to 1.2 limit holds only if
        /// ValidateParam accepted it first. Any other index changes nothing and returns Ok.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case (int)ParameterCode.BuoyancyBuoyancy:
                    this.Buoyancy = Utils.ParseUDouble(strValue);
                    return CfgUpdateFlags.ConfigChanged;
                default:
                    return CfgUpdateFlags.Ok;
            }
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case (int)ParameterCode.BuoyancyBuoyancy:
                    double n;
                    // Accepts text that parses to 0.8 through 1.2 inclusive. For example, 1.00103
                    // passes, while 1.3 or unparsable text falls through to the generic invalid
                    // message.
                    if (Utils.TryParseUDouble(strValue, out n) && (n >= 0.8 && n <= 1.2)) return true;
                    break;
                default:
                    // Unknown indexes return here, before ParamName, which would throw for an
                    // index outside paramNames.
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Buoyancy and the calibration data are copied.
        /// </summary>
        void CopyContentTo(ComponentCfg prms)
        {
            prms.Buoyancy = this.Buoyancy;
            prms.CalibCertificateNr = this.CalibCertificateNr;
            prms.CertPath = this.CertPath;
            prms.CalibDate = this.CalibDate;
            prms.CalibValidDate = this.CalibValidDate;
        }

        /// <summary>
        /// The copy gets the buoyancy and calibration data from CopyContentTo, but Name, Factory
        /// and ParentName stay as the private constructor leaves them.
        /// </summary>
        public IParamsProvider Clone()
        {
            ComponentCfg ret = new ComponentCfg();
            CopyContentTo(ret);
            return ret;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }

    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            // The class name is the namespace without "MELSAVIA.Rig.".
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
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // The default config name is the namespace without "MELSAVIA.Rig.DataContainer.".
            return new ComponentCfg(GetType().Namespace.Substring("MELSAVIA.Rig.DataContainer.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Restores the config from a database entity with the shared Serializer and this
            // factory.
            return ComponentCfgBase.CreateFromDbEntity (ComponentCfg.Serializer, component, this);
        }
    }
}
