/*
 * Registers the camera purchase-order data-entry component under its class name and builds its
 * pieces: a config-less EntryForm, an EntryForm bound to a config, a default config bound to this
 * factory, and a config restored from a database entity through the shared EntryFormCfg
 * serializer.
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            get { return "DataEntry-CameraPurchaseOrder"; }
        }

        public override string ToString()
        {
            return this.ClassName;
        }

        public IComponent DummyComponent()
        {
            return new EntryForm();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new EntryForm(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new EntryFormCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }
    }
}
