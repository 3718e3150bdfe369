using Common;

namespace Config.Entities
{
    /// <summary>
    /// OutputPath:
    /// a pipeline used for drenaging watermeters, parameter <see cref="FlowUnit"/> is
    /// a chosen flow unit; <see cref="Qfrom"/> and <see cref="Qto"/> as well but
    /// valid in the flow unit <see cref="FlowUnit"/>
    /// parameters <see cref="Qfrom"/> and <see cref="Qto"/> are measured in [FlowUnit]
    /// </summary>
    public class OutputPath : IHasName, IHasItemNr, IHasValves
    {
        #region Virtual Properties
        /// <summary>
        /// Id: a key
        /// <value>An id</value>
        /// </summary>
        public virtual int Id { get; protected set; }


        /// <summary>
        /// ItemNr: integer identification of pipeline
        /// <value>A preferred number</value>
        /// </summary>
        public virtual int ItemNr { get; set; }

        /// <summary>
        /// Name: text identification of pipeline
        /// <value>A name</value>
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// OriName: original key field of entity, original name attribute
        /// <value>A name</value>
        /// </summary>
        public virtual string OriName { get; set; }

        /// <summary>
        /// lower bound of determined measurement range [FlowUnit]
        /// </summary>
        public virtual double Qfrom { get; set; }

        /// <summary>
        /// upper bound of determined measurement range [FlowUnit]
        /// </summary>
        public virtual double Qto { get; set; }

        /// <summary>
        /// flowunit of following numeric attributes of current OutputPath
        /// in a  watermeter unit or in a test unit could be different flow units
        /// </summary>
        public virtual Unit FlowUnit { get; set; }

        /// <summary>
        /// identification of a valve for a sump selection (if not null)
        /// </summary>
        public virtual string Selector { get; set; }

        /// <summary>
        /// identification of a regulation  valve to shape the outcoming  flow of the sump selected by Selector
        /// </summary>
        public virtual string RegValve { get; set; }

        /// <summary>
        /// name of a mechanical meters to measure the outflow quantity.
        /// It may be used to determine the outcoming flow during the standing period of the mechanical meter
        /// and the same time the regulation valve may be closed to make waterless quasistandprocess occur
        /// </summary>
        public virtual string FlowMeter { get; set; }

        /// <summary>
        /// it influences transition between open and closed position in power regulation
        /// the bigger, the smoother, it should be around 0.8
        /// </summary>
        public virtual float PidCoef { get; set; }

        /// <summary>
        /// it identifies a valve that is power controlled and the rest of system is on steady pressure supply
        /// </summary>
        public virtual string StartValve { get; set; }

        /// <summary>
        /// name of a valve having role of diverter of water
        /// </summary>
        public virtual string Diverter { get; set; }

        /// <summary>
        ///  name of a temperature meter in the diverter branch to which the diverter is connected
        /// </summary>
        public virtual string TempMtrDiv { get; set; }

        /// <summary>
        /// name of the balance to measure the weight of the disposed water
        /// </summary>
        public virtual string Scale { get; set; }


        /// <summary>
        /// a sequence of code numbers valid  for the valve identified by Selector
        /// </summary>
        public virtual string RegVPositions { get; set; }

        /// <summary>
        /// a sequence of code numbers valid  for the valve identified by Selector
        /// </summary>
        public virtual string ValvesOpen { get; set; }

        /// <summary>
        /// a sequence of code numbers valid  for the valve identified by Selector
        /// </summary>
        public virtual string ValvesClose { get; set; }

        /// <summary>
        /// when found in the Watermeters combo to which <see cref="Qfrom"/> and <see cref="Qto"/> to be assigned
        /// their units are still wrong; wait for recalc heterogenous units
        /// </summary>
        public virtual bool QfromTextChngd { get; set; }

        /// <summary>
        /// changed in the combo mark item as not valid
        /// </summary>
        public virtual bool QtoTextChngd { get; set; }
        #endregion
        #region Constructors

        /// <summary>
        ///  default constructor is necessary for OR persistence;
        /// </summary>
        public OutputPath()
        {
            // Empty rather than null, so code reading the valve lists gets a string even for an
            // entity not yet loaded.
            ValvesOpen = string.Empty;
            ValvesClose = string.Empty;
        }


        /// <summary>
        /// constructor filling the public attributes
        /// </summary>
        /// <param name="name">built-in constant</param>
        /// <param name="itemNr">constant assigned to any valve</param>
        public OutputPath(string name, int itemNr)
            : this()
        {
            // Only name and order are set; PidCoef stays 0 and the device names stay null until
            // assigned.
            Name = name;
            ItemNr = itemNr;
        }
        #endregion

        #region Complex operations

        /// <summary>
        /// Clone: creates an entity with the same attributes as the current one
        /// </summary>
        /// <param name="name">name of the new entity</param>
        /// <param name="itemNr">item number of the new entity</param>
        /// <returns>new entity</returns>
        public virtual OutputPath Clone(string name, int itemNr)
        {
            // Copies every setting except Id, OriName and the two text-changed flags; the name and
            // item number come from the caller.
            OutputPath f = new OutputPath(name, itemNr);
            f.Qfrom = this.Qfrom;
            f.Qto = this.Qto;
            // Qfrom and Qto are only meaningful in FlowUnit, so the unit must be copied with them.
            f.FlowUnit = this.FlowUnit;
            f.Selector = this.Selector;
            f.RegValve = this.RegValve;
            f.FlowMeter = this.FlowMeter;
            // PidCoef is copied as is; no range check is made here.
            f.PidCoef = this.PidCoef;
            f.StartValve = this.StartValve;
            f.Diverter = this.Diverter;
            f.TempMtrDiv = this.TempMtrDiv;
            f.Scale = this.Scale;
            f.RegVPositions = this.RegVPositions;
            f.ValvesOpen = ValvesOpen;
            f.ValvesClose = ValvesClose;
            return f;
        }
        #endregion
    }
}
