/*
 * Provides an evaporation component that returns a rate for a given temperature from the base
 * class's correction data. Like the density component, it lists calibration due-date and reminder
 * events built from EvaporationCfg's validity date. Initialize does nothing, so myCfg is the only
 * state the class keeps itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using log4net.Repository.Hierarchy;
using log4net;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI;
using Config.CalendarEvent;
using MELSAVIA.UI.Calendar;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.DataContainer.Evaporation
{
    public class Component : ComponentBase, IEvaporation, IHasCalendarEvents
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));
        private readonly EvaporationCfg myCfg;
        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }

        /// <summary>
        /// Looks up the correction for the temperature and divides it by 3600, so a correction of
        /// 7.2 gives 0.002.
        /// </summary>
        public double EvaporationRate(double temperature)
        {
            return MeasurementCorrection.GetCorrection(temperature, Corrections)/3600.0D;
        }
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
            // myCfg is null unless cfg is an EvaporationCfg, and GetCalendarEvents then throws.
            myCfg = (cfg) as EvaporationCfg;
            log.Warn(ToString());
        }
        #endregion Constructors

        /// <summary>
        /// Performs an initialization before the first sampling has taken place.
        /// </summary>
        public override void Initialize()
        {
        }

        public IList<ICalendarEvent> GetCalendarEvents()
        {
            DateTime d = myCfg.CalibValidDate;
            IList<ICalendarEvent> list = new List<ICalendarEvent>();

            // An unset validity date (MinDate or earlier) gives an empty list.
            if(d > UI.Constants.MinDate)
            {
                list.Add(new CalibrationDueDateEvent(d.Date, Name, string.Format(Strings.Calibration_due_date_is_0, d.Date.ToString("dd.MM.yyyy"))));

                // The 35-day reminder is added only while at least 7 days remain before the due
                // date, so its own date can already be past; the 5-day one is added until the due
                // day itself.
                if (DateTime.Now.Date <= d.AddDays(-7))
                    list.Add(new CalibrationReminderEvent(d.Date.AddDays(-35), Name, string.Format(Strings.Calibration_due_date_is_0, d.Date.ToString("dd.MM.yyyy")), false));
                if (DateTime.Now.Date <= d.Date)
                    list.Add(new CalibrationReminderEvent(d.AddDays(-5), Name, string.Format(Strings.Calibration_due_date_is_0, d.Date.ToString("dd.MM.yyyy")), true));
            }

            return list;
        }
    }
}
