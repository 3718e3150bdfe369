/*
 * Registers the serial-number-capable balance variant. It has the same default settings, settings
 * control and entity loading as BalanceFactory, but every component it creates is a BalanceNewDev,
 * up to five per MaxCount.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Config.Entities;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.MettlerToledo.Standard
{
  public class BalanceNewFactory : IComponentFactory
  {
    public String ClassName => "MettlerToledoBalanceSN";
    public override String ToString() => ClassName;
    public int MaxCount {get{return 5;}}

    public IComponent DummyComponent()
    {
      return new BalanceNewDev();
    }

    public IComponent GetComponent( IComponentCfg cfg, IList<IComponent> components )
    {
      return new BalanceNewDev( cfg );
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
      // The cast throws InvalidCastException for other configuration types, whereas GetComponent
      // passes the configuration on unchecked.
      return new BalanceNewDev( (BalanceCfg)config );
    }

    public IComponentCfg CmpntCfgFromCmpntEntity( Component component )
    {
      return ComponentCfgBase.CreateFromDbEntity( BalanceCfg.Serializer, component, this );
    }
  }
}
