using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.Printers.Enhanced
{
    /// <summary>
    /// Factory for the enhanced printer that handles single meters; its configuration is built with
    /// the printer's own serializer and kind.
    /// </summary>
    public class FactorySingle : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace before adding the suffix, so the
        /// namespace must be at least that long.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length)+ ".Single"; } }
        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() { return new Printer(); }
        public IComponent GetComponent(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components) { return new Printer(cfg); }

        public IComponentCfg DefaultConfig()
        {
            return new PrinterCfg("Printer.Enhanced.Single", this, Common.MetersKind.Single);
        }
        /// <summary>
        /// Unlike the file writer factories, this does not reset the meters kind after loading from
        /// the database entity.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(PrinterCfg.Serializer, component, this);
        }

    }
}
