/*
 * Lets the component framework make Zapiska printers for single meters. It supplies a blank
 * Printer, a Printer built from a given config, a default PrinterCfg tagged MetersKind.Single, and
 * a config rebuilt from a stored entity with PrinterCfg's XML serializer.
 */
using System.Collections.Generic;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.Printers.Zapiska
{
    public class FactorySingle : IComponentFactory
    {
        /// <summary>
        /// Evaluates to "Output.Printers.Zapiska.Single", while the default config is named
        /// "Printer.Zapiska.Single".
        /// </summary>
        public string ClassName
        {
            // Drops the "MELSAVIA.Rig." prefix of the namespace, so the class name is its tail
            // plus ".Single".
            get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Single"; }
        }

        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// The returned Printer has no config, so its printerCfg field is null.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new Printer();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Printer(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new PrinterCfg("Printer.Zapiska.Single", this, MetersKind.Single);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(PrinterCfg.Serializer, component, this);
        }
    }
}
