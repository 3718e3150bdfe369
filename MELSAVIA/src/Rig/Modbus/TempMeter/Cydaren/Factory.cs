namespace MELSAVIA.Rig.Modbus.TempMeter.Cydaren;

using System.Collections.Generic;
using System.Linq;

using Generic;
using Config.Entities;

/// <summary>
/// Factory to create intruments of type Cydaren.TempMeter
/// </summary>
public class Factory : IComponentFactory
{
	/// <summary>
	/// Name of the class type to set to Component.ClassName
	/// </summary>
	public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

	/// <summary>
	/// The class name drops the "MELSAVIA.Rig." prefix of the namespace, which is the namespace's
	/// two leading segments.
	/// </summary>
	public override string ToString() { return ClassName; }
    /// <summary>
    /// Generates a dummy component but functional object
    /// </summary>
    /// <returns></returns>
    public IComponent DummyComponent()
    {
		// The dummy has no config, so it must not be initialized or polled.
		return new TempMeter();
    }

	/// <summary>
	/// Gets an instance of new component from a configuration object
	/// </summary>
	/// <param name="cfg">Configuration for the component instance</param>
    /// <param name="components">Other components may be required to initialize this component</param>
    /// <returns></returns>
    public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
    {
        return new TempMeter(cfg, components);
    }

    /// <summary>
    /// Gets a default configuration object
    /// </summary>
    /// <returns></returns>
    public IComponentCfg DefaultConfig()
    {
        return new TempMeterCfg(this);
    }

    /// <summary>
    /// Deserializes an object from an entity
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
    {
        // The shared static serializer restores the config from the stored component entity.
        return ComponentCfgBase.CreateFromDbEntity(TempMeterCfg.Serializer, component, this);
    }
}
