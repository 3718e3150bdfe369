using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.RegisterReaders.PulsesFromUniCB
{
    /// <summary>
    /// Settings of a register reader that counts the pulses of one water meter input of the Uni
    /// control board: the parent board and the input's position (1-based). Pulses per litre and
    /// the filter are procedure parameters.
    /// </summary>
    public class RRCfg : ComponentCfgBase, IChildComponentCfg
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(RRCfg) })[0];

        public int Position;

        [XmlIgnore]
        public RRProcParams ProcParams;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new RRCfgCtrl();
        }

        public override IParamsProvider GetRuntimeProcParamsProvider()
        {
            return ProcParams;
        }

        public override IParamsProvider CreateProcParamsProvider()
        {
            return new RRProcParams(true);
        }

        private RRCfg()
        {
            ProcParams = new RRProcParams(true);
        }

        public RRCfg(string name, IComponentFactory factory) : this()
        {
            Name = name;
            Factory = factory;
            // The settings panel offers only Uni control boards as parents.
            ParentName = "UniCB";
            Position = 1;
        }

        public string ToString(int i)
        {
            return string.Format("Name={0}, Parent={1}, Position={2}",
                Name, string.IsNullOrEmpty(ParentName) ? "-" : ParentName, Position);
        }
    }
}
