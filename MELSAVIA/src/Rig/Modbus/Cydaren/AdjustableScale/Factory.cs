namespace MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale
{
    using Common;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using MELSAVIA.Rig.Generic;

    /// <summary>To provide an object of the class <see cref="AdjustableMeter"/> for a Cydaren Pressure transducer.
    /// </summary>
    public class Factory : IComponentFactory
    {
        /// <summary>Name of the class created by this factory.</summary>
        /// <remarks>The framework stores detailed configuration of each active component.
        /// <list type="number">
        /// <item><description>full configuration is stored to a <c>XML</c> file with extension
        /// <c>.bfm</c> (type of <c>IComponentCfg</c>),
        /// </description></item>
        /// <item><description>database embedded simplified configuration is stored to the field
        /// <c>ParamsXML</c> of the <c>component</c> table entry (type of <c>ComponentCfgBase</c>),
        /// </description></item> 
        /// <item><description>the component then behaves according to this type.
        /// </description></item>
        /// </list>
        /// This component is backward compatible. In implies that version of the software which is
        /// different from the one with which the database had been created can be used with that database.
        /// If this property returns different value compared to <c>ComponentCfgBase.ClassName</c> of
        /// an embedded configuration, no error is reported, no matter how the embedded configuration
        /// is different.
        /// </remarks>
        public string ClassName { get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        /// <summary>Description of this component factory.</summary>
        /// <returns>Something useful.</returns>
        /// <remarks>In <c>MELSAVIA</c> this method is not used yet. It may be used later on to form
        /// a toolbox from which the components can be chosen to the sequence.
        /// </remarks>
        public override string ToString()
        {
            // Returns the namespace with its "MELSAVIA.Rig." prefix removed, as computed by
            // ClassName.
            return ClassName;
        }

        /// <summary>Returns a dummy <see cref="AdjustableMeter"/>.
        /// </summary>
        /// <returns>Dummy <see cref="AdjustableMeter"/>.
        /// </returns>
        /// <remarks>This function is used when a component cannot be fully established because
        /// of an error (nonexistent configuration, wrong content, etc.). Only for this purpose.
        /// </remarks>
        public IComponent DummyComponent() { return new AdjustableMeter(); }

        /// <summary>Creates a new <see cref="AdjustableMeter"/> component.
        /// </summary>
        /// <param name="cfg">Configuration
        /// </param>
        /// <returns>New <see cref="AdjustableMeter"/> component.
        /// </returns>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The list of components is passed through to the component constructor.
            return new AdjustableMeter(cfg, components);
        }

        /// <summary>Default and mostly meaningless configuration for this component type.</summary>
        /// <returns>Configuration with initialized fields.</returns>
        /// <remarks>This function is used to provide default configuration for a new component
        /// before being edited by the corresponding user control,
        /// so that it really represents the component properly.
        /// </remarks>
        public IComponentCfg DefaultConfig()
        {
            // Each call returns a new configuration bound to this factory.
            return new AdjustableMeterCfg(this);
        }

        /// <summary>Creates instance of configuration of a component from an embedded configuration.</summary>
        /// <param name="component">Embedded configuration</param>
        /// <returns>Requested configuration.</returns>
        /// <remarks>This function and associated structures make the database backward compatible.
        /// The raw string of an embedded configuration is not expected to be sent to this function.
        /// A partially deserialized instance of a certain configuration class is expected, where all
        /// non-serializable fields are suppressed by 'XmlIgnore' attribute. This instance should
        /// represent the version of the component configuration with which the database is created.
        /// It is not controlled that this version corresponds to <c>ComponentCfgBase.ClassName</c>.
        /// </remarks>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Deserializes with the configuration class's shared serializer and attaches this
            // factory to the result.
            return ComponentCfgBase.CreateFromDbEntity(AdjustableMeterCfg.Serializer, component, this);
        }
    }
}
