/*
 * Registers the balance as a component type. It creates BalanceDev instances, default settings and
 * the settings control, and rebuilds settings from stored entities through BalanceCfg.Serializer,
 * up to the five that MaxCount allows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Config.Entities;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.MettlerToledo.Standard
{
  public class BalanceFactory : IComponentFactory
  {
    public String ClassName => "MettlerToledo Balance";
    public override String ToString() => ClassName;
    public int MaxCount {get{return 5;}}

    public IComponent DummyComponent()
    {
      return new BalanceDev();
    }

    public IComponent GetComponent( IComponentCfg cfg, IList<IComponent> components )
    {
      return new BalanceDev( cfg );
    }

    public IComponentCfg DefaultConfig()
    {
      return new BalanceCfg( this );
    }

    public IComponentCfgCtrl CreateCfgCtrl()
    {
      return new BalanceCfgCtrl();
    }

    public IComponent ComponentFromCmpntCfg( IComponentCfg config, IList<IComponent> components )
    {
      // The direct cast throws InvalidCastException for other configuration types, whereas
      // GetComponent leaves balanceCfg null.
      return new BalanceDev( (BalanceCfg)config );
    }

    public IComponentCfg CmpntCfgFromCmpntEntity( Component component )
    {
      return ComponentCfgBase.CreateFromDbEntity( BalanceCfg.Serializer, component, this );
    }
  }
}
