/*
 * Holds the monitor's two settings, the event source name and the per-head failure-rate threshold
 * in whole percent, and exposes them as an indexed parameter list for editing. Index 0 is the
 * event source and index 1 the threshold in ParamName, ToString, ValidateParam and UpdateParam, so
 * the order of paramNames must stay matched to those switches.
 */
namespace MELSAVIA.Rig.Various.StatisticsMonitoring
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using MELSAVIA.Rig.Generic;
    using Common;

    public class StatisticsCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
    {
        /// <summary>
        /// FromTypes returns an array; the single serializer is built once, shared by all instances
        /// and handed out by GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(StatisticsCfg) })[0];
        public string EventSource;
        public int iPerlHeadFailureRateThreshold;

        // Constructors
        private StatisticsCfg() { }

        public StatisticsCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
            InitializeAll();
        }

        public string ComponentName { get { return Name; } }

        /// <summary>
        /// Also run by the public constructor, so a new config alerts at 20% unless changed.
        /// </summary>
        public void InitializeAll()
        {
            EventSource = "Štatistiky";
            iPerlHeadFailureRateThreshold = 20;
        }

        public string ParamName(int i)
        {
            // There is no range check, so an index outside 0..1 throws IndexOutOfRangeException.
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<string> ParamValues(int i) { return null; }

        public string ToString(int i)
        {
            switch (i)
            {
                // -1 gives the summary line that ProcessStatistics.ToString prints; any other
                // index outside 0..1 gives an empty string.
                case -1:
                    return string.Format("Name={0}, EventSource={1}, FailureRatePct={2}, ...",
                        Name, EventSource, iPerlHeadFailureRateThreshold);
                case 0:
                    return EventSource;
                case 1:
                    return iPerlHeadFailureRateThreshold.ToString();
                default:
                    return string.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    EventSource = strValue;
                    return CfgUpdateFlags.Row;
                case 1:
                    // int.Parse throws on non-numeric text and stores any integer; the 0 to 100
                    // range is checked only in ValidateParam.
                    iPerlHeadFailureRateThreshold = int.Parse(strValue);
                    return CfgUpdateFlags.Row;
            }
            return CfgUpdateFlags.Nothing;
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    return true;
                case 1:
                    {
                        int percentage;
                        // Example: "25" passes, while "101" or "abc" fail with the hint message; 0
                        // passes and turns alerting off.
                        if (int.TryParse(strValue, out percentage) &&
                            0 <= percentage && percentage <= 100)
                        {
                            return true;
                        }
                        message = "Threshold for iPERL head failure rate in % (0 = off)";
                        return false;
                    }
                default:
                    message = "Invalid index";
                    return false;
            }
        }

        private string[] paramNames = new[] { "Event source", "Threshold for iPERL head failure rate [%] (0=off)" };

        /// <summary>
        /// Name, Factory and ParentName are not copied, and Clone uses the private constructor, so
        /// a clone carries only these two values.
        /// </summary>
        private void CopyContentTo(StatisticsCfg prms)
        {
            prms.EventSource = EventSource;
            prms.iPerlHeadFailureRateThreshold = iPerlHeadFailureRateThreshold;
        }

        public IParamsProvider Clone()
        {
            StatisticsCfg clone = new StatisticsCfg();
            this.CopyContentTo(clone);
            return clone;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true; // Nothing to do
        }

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public Rig.Generic.IComponentCfgCtrl GetControl(
            IList<Config.Entities.Component> cmpntEntities)
        {
            return new Configs.ParamsProvider.ComponentCfgCtrl(this);
        }
    }
}
