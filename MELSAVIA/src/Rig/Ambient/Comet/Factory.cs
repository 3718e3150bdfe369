using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Ambient.Comet
{
    /// <summary>
    /// Factory for ambient component
    /// </summary>
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Name of the folder, which is used to create:
        /// namespace and
        /// object class name
        /// </summary>
        public string ClassName { get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }  // MELSAVIA.Rig.ClassName



        /// <summary>
        /// Override ToString
        /// </summary>
        /// <returns>Class name</returns>
        public override string ToString()
        {
            // The class name is derived from the namespace, so ToString needs no separate stored
            // name.
            return ClassName;
        }



        /// <summary>
        /// Create an object having the same interface (fcns)
        /// as the object produced by GetComponent, but without
        /// connecting to the physical device
        /// </summary>
        /// <returns></returns>
        public MELSAVIA.Rig.Generic.IComponent DummyComponent()
        {
            // A configuration-less instance lets callers use the component interface without
            // opening the serial port.
            return new Ambient();
        }



        /// <summary>
        /// Create instance
        /// </summary>
        /// <param name="cfg">Procedure configuration (Architype of this interface class)</param>
        /// <param name="components">Other components used by this component</param>
        /// <returns>Instance of the component</returns>
        public IComponent GetComponent(
            IComponentCfg cfg,
            IList<IComponent> components)
        {
            // The list of other components is not used; the ambient sensor depends only on its own
            // configuration.
            return new Ambient(cfg);
        }



        /// <summary>
        /// Provide configurations
        /// </summary>
        /// <returns>Default configuration</returns>
        public IComponentCfg DefaultConfig()
        {
            // "Ambient" is the default display name; InitializeAll fills in the serial and limit
            // defaults.
            return new AmbientCfg("Ambient", this);
        }



        /// <summary>
        /// New component configuration from serialized database entry
        /// </summary>
        /// <param name="component">Database entity of type Config.Entities.Component</param>
        /// <returns>Deserialized configuration</returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Deserializes with the shared static serializer and attaches this factory to the
            // result.
            return ComponentCfgBase.CreateFromDbEntity<AmbientCfg>(AmbientCfg.Serializer, component, this);
        }
    }
}
