using System;
using System.Collections.Generic;

using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output.FileWriters;


namespace MELSAVIA.Rig.Output.FileWriters.Enhanced
{
    public class FactorySingle : IComponentFactory
    {
        #region Interfaces

        #region IComponentFactory Members
        /// <summary>
        /// Substring("MELSAVIA.Rig.".Length) cuts the "MELSAVIA.Rig." prefix of the namespace; the class name changes if
        /// that prefix changes length.
        /// </summary>
        public String ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Single"; } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent() { return new Writer(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new Writer(cfg); }

        public IComponentCfg DefaultConfig()
        {
            return new WriterCfg("FileWriter.Enhanced.Single", this,
                            MetersKind.Total); // Old Writer ignores meters kind, use Total.
        }
        /// <summary>
        /// The loaded config always gets MetersKind Total, overriding whatever the database entity
        /// held.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component) // Overwrites IComponentFactory.CmpntCfgFromCmpntEntity(Component)
        {
            IComponentCfg cfg = ComponentCfgBase.CreateFromDbEntity(WriterCfg.Serializer, component, this);
            // A config of another type gives null here and the assignment below then throws a
            // NullReferenceException.
            WriterCfg writerCfg = cfg as WriterCfg;
            writerCfg.MetersKind = MetersKind.Total; // Old Writer ignores meters kind, use Total.
            return cfg;
        }
        #endregion IComponentFactory Members

        #endregion Interfaces
    }
}
