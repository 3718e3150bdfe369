/*
 * Carries a sample density and temperature from the configuration into the shared GlobalData when
 * Initialize runs. It also turns the configuration's calibration validity date into calendar
 * events: one due-date entry plus up to two reminders. Members that read myCfg need an instance
 * built from a config, because the parameterless constructor leaves myCfg null.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using MELSAVIA.UI;
using MELSAVIA.Rig.GenericDevices;
using Config.CalendarEvent;
using MELSAVIA.UI.Calendar;
using MELSAVIA.Resources;
using Common;

namespace MELSAVIA.Rig.DataContainer.Density
{
    public class Component : ComponentBase, IHasCalendarEvents
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));
        private readonly ComponentCfg myCfg;
        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }
        public double SampleDensity { get { return myCfg.SampleDensity; } }
        public double SampleTemp { get { return myCfg.SampleTemp; } }
        #region Constructors
        /// <summary>
        /// Used for the enumeration of types of component classes.
        /// </summary>
        public Component() : base() { }

        /// <summary>
        /// Used for the creation of a component instance.
        /// </summary>
        public Component(IComponentCfg cfg) 
            : base(cfg)
        {
            // The as cast yields null for any other config type, after which SampleDensity,
            // SampleTemp and GetCalendarEvents throw when used.
            myCfg = (cfg) as ComponentCfg;
            // Logs the component description at Warn level each time an instance is built from a
            // config.
            log.Warn(ToString());
        }
        #endregion Constructors
        #region IComponent members

        public override void Initialize()
        {
            GlobalData.SampleDensity = SampleDensity;
            GlobalData.SampleTemp = SampleTemp;
        }
        #endregion IComponent members

        #region IHasCalendarEvents member
        public IList<ICalendarEvent> GetCalendarEvents()
        {
            DateTime d = myCfg.CalibValidDate;
            IList<ICalendarEvent> list = new List<ICalendarEvent>();

            // A date not after MinDate counts as unset and yields an empty list.
            if (d > UI.Constants.MinDate)
            {
                list.Add(new CalibrationDueDateEvent(d.Date, Name, string.Format(Strings.Calibration_due_date_is_0, d.Date.ToString("dd.MM.yyyy"))));

                // With the due date 10 days ahead, both reminders are added, one dated 35 days and
                // one 5 days before it; 3 days ahead, only the 5-day one; once past, only the
                // due-date event.
                if (DateTime.Now.Date <= d.AddDays(-7))
                    list.Add(new CalibrationReminderEvent(d.Date.AddDays(-35), Name, string.Format(Strings.Calibration_due_date_is_0, d.Date.ToString("dd.MM.yyyy")), false));
                if (DateTime.Now.Date <= d.Date)
                    list.Add(new CalibrationReminderEvent(d.AddDays(-5), Name, string.Format(Strings.Calibration_due_date_is_0, d.Date.ToString("dd.MM.yyyy")), true));
            }

            return list;
        }
        #endregion

    }
}
