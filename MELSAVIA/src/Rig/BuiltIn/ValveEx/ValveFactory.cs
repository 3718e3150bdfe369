/*
 * Factory for the "ValveEx" class. It builds Valve components, either from a configuration or as a
 * bare dummy, and creates default ValveCfg settings bound to itself. It also restores a ValveCfg
 * from a stored Component entity using ValveCfg's shared serializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Config.Entities;

using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.BuiltIn.ValveEx
{
  #region Valve factory

  public class ValveFactory :
    IComponentFactory
  {
    // Properties
    #region Properties

    #region IComponentFactory.ClassName

    public string ClassName
    {
      get { return "ValveEx"; }
    }

    #endregion

    #endregion


    #region Methods

    #region ToString

    public override string ToString()
    {
      return this.ClassName;
    }

    #endregion


    #region DummyComponent

    public IComponent DummyComponent()
    {
      // Built without configuration, for type checks such as the IValve test in ValveCfgCtrl.
      return new Valve();
    }

    #endregion


    #region GetComponent

    public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
    {
      return new Valve(cfg, components);
    }

    #endregion


    #region DefaultConfig

    public IComponentCfg DefaultConfig()
    {
      return new ValveCfg(this);
    }

    #endregion


    #region CmpntCfgFromCmpntEntity
    public IComponentCfg CmpntCfgFromCmpntEntity(
      Component         component
      )
    {
      // Restores through ValveCfg's shared serializer and hands this factory to the base helper
      // along with the entity.
      return ComponentCfgBase.CreateFromDbEntity(ValveCfg.Serializer, component, this);
    }

    #endregion

    #endregion
  }

  #endregion
}
