/*
 * Exposes one test bench's configured description (name, id, address lines, meter and line counts,
 * units, side and procedure sources) as read-only properties that read straight through to the
 * ComponentCfg given at construction. Initialize pushes the bench name into the events database.
 * GetCalendarEvents turns the configured calibration validity date into a due-date entry plus up
 * to two reminders for the calendar.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using Config.CalendarEvent;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Calendar;
using MELSAVIA.Resources;
using MELSAVIA.UI;
using SharedDatabase;
using EventsDB = Events.DB;

namespace MELSAVIA.Rig.DataContainer.iPerlBenchInfo
{
    public class Component : ComponentBase, IBenchInfo, IHasCalendarEvents
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));

        /// <summary>
        /// Set by the config constructor through an "as" cast, so it is null when the passed config
        /// is not a ComponentCfg.
        /// </summary>
        private readonly ComponentCfg myCfg;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public string TestBenchName { get { return myCfg.TestBenchName; } }
        public int TestBenchId { get { return myCfg.TestBenchId; } }
        public string Address1 { get { return myCfg.Address1; } }
        public string Address2 { get { return myCfg.Address2; } }
        public string Address3 { get { return myCfg.Address3; } }
        public string Address4 { get { return myCfg.Address4; } }
        public string Address5 { get { return myCfg.Address5; } }
        public int WaterMetersCount { get { return myCfg.WaterMetersCount; } }
        public int LinesCount { get { return myCfg.LinesCount; } }
        public int CompoundMetersCount { get { return myCfg.CompoundMetersCount; } }
        public Unit VolumeUnit { get { return myCfg.VolumeUnit; } }
        public Unit FlowUnit { get { return myCfg.FlowUnit; } }
        public bool IsFromToInPct { get { return myCfg.IsFromToInPct; } }
        public Unit MassUnit { get { return myCfg.MassUnit; } }
        public Unit TempUnit { get { return myCfg.TempUnit; } }
        public Unit PressUnit { get { return myCfg.PressUnit; } }
        public Unit LengthUnit { get { return myCfg.LenghtUnit; } }
        public Unit ElectricUnit { get { return myCfg.ElectricUnit; } }
        public Side Side { get { return myCfg.Side; } }
        public int MaxTestIndex { get { return myCfg.MaxTestIndex; } }
        public ICollection<ProcedureSelection> Sources
        {
            // Builds a fresh four-element array in Source1 to Source4 order on every read, so
            // changes to the returned collection do not reach the configuration.
            get { return new ProcedureSelection[] { myCfg.Source1, myCfg.Source2, myCfg.Source3, myCfg.Source4 }; }
        }

        public Component() { }
        public Component(IComponentCfg cfg) : base(cfg)
        {
            myCfg = cfg as ComponentCfg;
            // Logs the component name and its config summary at warning level, once per
            // construction.
            log.Warn(this.ToString());
        }

        public override void Initialize()
        {
            EventsDB.SetBenchName(myCfg.TestBenchName);
        }

        /// <summary>
        /// Returns an empty list unless the calibration date lies after UI.Constants.MinDate.
        /// Example: with the due date three days ahead, the due-date event is added. Today is later
        /// than the due date minus seven days, so the 35-day reminder is skipped. Today is not past
        /// the due date, so the 5-day reminder is added. Once the due date has passed, only the
        /// due-date event remains.
        /// </summary>
        public IList<ICalendarEvent> GetCalendarEvents()
        {
            DateTime dueDate = myCfg.CalibValidDate;
            IList<ICalendarEvent> evts = new List<ICalendarEvent>();
            if (dueDate > UI.Constants.MinDate)
            {
                evts.Add(new CalibrationDueDateEvent(dueDate.Date, Name, string.Format(Strings.Calibration_due_date_is_0, dueDate.Date.ToString("dd.MM.yyyy"))));
                // The early reminder, dated 35 days before the due date with false as its last
                // argument, is only offered while at least a week remains.
                if (DateTime.Now.Date <= dueDate.AddDays(-7)) evts.Add(new CalibrationReminderEvent(dueDate.Date.AddDays(-35), Name, string.Format(Strings.Calibration_due_date_is_0, dueDate.Date.ToString("dd.MM.yyyy")), false));
                // This date is taken from dueDate without .Date, so any time of day in the
                // configured value is kept here, unlike in the other two entries.
                if (DateTime.Now.Date <= dueDate.Date) evts.Add(new CalibrationReminderEvent(dueDate.AddDays(-5), Name, string.Format(Strings.Calibration_due_date_is_0, dueDate.Date.ToString("dd.MM.yyyy")), true));
            }
            return evts;
        }
    }
}
