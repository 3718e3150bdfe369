using System.Collections.Generic;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.RoiDetection 
{
    public class RoiDetectionFactory : IComponentFactory
    {
        public string ClassName
        {
            // Drops the "MELSAVIA.Rig." prefix of the namespace; for
            // "MELSAVIA.Rig.TestMethods.RoiDetection" this gives "TestMethods.RoiDetection".
            // Throws if the namespace is shorter than that prefix.
            get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }

        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// Creates dummy instance of component.
        /// </summary>
        public IComponent DummyComponent()
        {
            // The parameterless constructor leaves the instance without a configuration, so it is
            // only suited to type queries such as CanTest.
            return new RoiDetection();
        }

        /// <summary>
        /// Creates new object using the factory.
        /// </summary>
        /// <param name="cfg">Component configuration.</param>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The components list is not used; the step looks up the camera display itself at
            // execution time.
            return new RoiDetection(cfg);
        }
        /// <summary>
        /// Creates default configuration entry for the component.
        /// </summary>
        /// <returns>Configuration for the component created by the factory.</returns>
        public IComponentCfg DefaultConfig()
        {
            return new RoiDetectionCfg(this, this.GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length));
        }
        /// <summary>
        /// Creates config from the persistable entity.
        /// </summary>
        /// <param name="component">The source persistable component entity.</param>
        /// <returns>Config for the component created by the factory.</returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Deserializes with the same static serializer used for saving, so the stored XML must
            // match the RoiDetectionCfg layout.
            return ComponentCfgBase.CreateFromDbEntity(RoiDetectionCfg.Serializer, component, this);
        }
    } // RoiDetectionFactory
} // MELSAVIA.RoiDetection
