/*
 * Creates Archiver components and their configurations for the component framework, either from
 * defaults or from a stored database entity.
 */
using System.Collections.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.Output.FileWriters.ImageArchiver
{
    using Generic;
    using Common;

    public class Factory : IComponentFactory
    {
        #region IComponentFactory Members

        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix, giving "Output.FileWriters.ImageArchiver".
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new Archiver();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Archiver(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new ArchiverCfg("FileWriter.ImageArchiver", this, Common.MetersKind.BlueMeters);
        }

        /// <summary>
        /// Instantiates new IComponentCfg object based on the
        /// provided Component database entity.
        /// </summary>
        /// <param name="component">
        /// Database Component entity
        /// </param>
        /// <returns>
        /// IComponentCfg object of accordingly specialized type
        /// </returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            IComponentCfg cmpCfg = ComponentCfgBase.CreateFromDbEntity(ArchiverCfg.Serializer, component, this);
            ((cmpCfg as ArchiverCfg)).MetersKind = MetersKind.BlueMeters;
            return cmpCfg;
        }

        #endregion
    }
}
