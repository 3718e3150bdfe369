/*
 * Holds the XML-serializable settings of the production tracing component: two database connection
 * strings, a network adapter name, and two flags that switch on checking previous records and
 * saving tracing records. GetSerializer hands out one shared serializer, and GetControl returns a
 * new TracingCfgCtrl whatever component list it is given. ToString(int) builds a one-line
 * description in which the passwords of both connection strings are masked by HidePassword.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.Output.DB.ProductionTracing {
    public class MonitoringCfg : ComponentCfgBase, IComponentCfg {

        /// <summary>
        /// Built once per type and shared by every instance through GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(MonitoringCfg) })[0];

        public string ConnStr;
        public string ConnStr2;
        public string NetAdapter;
        public bool CheckPreviousRecords;
        public bool SaveTracingRecords;

        public override XmlSerializer GetSerializer() {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) {
            return new TracingCfgCtrl();
        }

        /// <summary>
        /// Sets the defaults; the public constructor chains here before it sets Name and Factory.
        /// </summary>
        private MonitoringCfg() {
            ParentName = string.Empty;
            NetAdapter = string.Empty;
            ConnStr = "server=10.42.128.24; database=sledovanie2020; uid=vyroba2020; pwd=<password>; charset=utf8;";
            ConnStr2 = "server=10.42.128.24; database=sledovanie2019; uid=vyroba2019; pwd=<password>; charset=utf8;";
            CheckPreviousRecords = true;
            SaveTracingRecords = true;
        }

        public MonitoringCfg(string name, IComponentFactory factory)
            : this() {
            Name = name;
            Factory = factory;
        }

        /// <summary>
        /// Both connection strings pass through HidePassword, so the text can go to a log without
        /// exposing credentials.
        /// </summary>
        public string ToString(int i) {
            return string.Format("Name={0}, CheckPrev.={1}, SaveRecords={2}, ConnStr={3}, , ConnStr2={4}",
                                 Name, CheckPreviousRecords, SaveTracingRecords, HidePassword(ConnStr), HidePassword(ConnStr2));
        }

        static string HidePassword(string connStr) {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(connStr))
                return connStr;
            // Case-insensitive and keeps the key as written: "uid=a; PWD = x1; y" becomes "uid=a;
            // PWD=***; y". The value ends at the next semicolon, or at the end of the string.
            return Regex.Replace(connStr, @"(pwd|password)\s*=[^;]*", "$1=***", RegexOptions.IgnoreCase);
        }

    }
}
