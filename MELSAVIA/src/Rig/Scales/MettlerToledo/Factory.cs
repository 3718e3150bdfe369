/*
 * Factory for the Mettler Toledo scale driver, which builds Scale instances from a ScaleCfg taken
 * from a stored entity or from the default.
 */
using System.Collections.Generic;
using Config.Entities;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Scales.MettlerToledo
{
   public class Factory : IComponentFactory
   {
      public string ClassName
      {
         // Drops the first 13 characters of the namespace, the "MELSAVIA.Rig." prefix, so
         // "MELSAVIA.Rig.Scales.MettlerToledo" gives "Scales.MettlerToledo".
         get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
      }

      // -----------------------------------------------------------------------

      public override string ToString()
      {
         return ClassName;
      }

      // -----------------------------------------------------------------------

      public IComponent DummyComponent()
      {
         // Built without a configuration, so its scaleCfg field stays null and members that read
         // the configuration cannot be used on it.
         return new Scale();
      }

      public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
      {
         // The component list is ignored because Scale takes only its configuration. The serial
         // port is opened later, in Initialize, and only when debugging is off.
         return new Scale(cfg);
      }


      public IComponentCfg DefaultConfig()
      {
         // The default configuration uses the component name "WT".
         return new ScaleCfg(@"WT", this);
      }


      public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
      {
         return ComponentCfgBase.CreateFromDbEntity(ScaleCfg.Serializer, component, this);
      }
   }
}
