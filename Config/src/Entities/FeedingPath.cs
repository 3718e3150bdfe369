using Common;

namespace Config.Entities
{
    /// <summary>
    /// FeedingPath:
    /// a pipeline used for filling watermeters, parameter <see cref="FlowUnit"/> is
    /// a chosen flow unit; <see cref="Qfrom"/> and <see cref="Qto"/> as well but
    /// valid in the flow unit <see cref="FlowUnit"/>
    /// parameters <see cref="Qfrom"/> and <see cref="Qto"/> are measured in [FlowUnit]
    /// </summary>
    public class FeedingPath : IHasName, IHasItemNr, IHasValves
    {
        #region Virtual Properties
        /// <summary>
        /// Id
        /// <value>An id</value>
        /// </summary>
        public virtual int Id { get; protected set; }

        /// <summary>
        /// ItemNr
        /// <value>A preferred place in the list</value>
        /// </summary>
        public virtual int ItemNr { get; set; }

        /// <summary>
        /// Name: a key
        /// <value>A name</value>
        /// </summary>
        public virtual string Name { get; set; }


        /// <summary>
        /// OriName: original key in db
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
        /// flowunit of following numeric attributes of current FeedingPath
        /// in a  watermeter unit or in a test unit could be different flow units
        /// </summary>
        public virtual Unit FlowUnit { get; set; }

        /// <summary>
        /// identification of a valve for a sump selection (if not null)
        /// </summary>
        public virtual string Selector { get; set; }

        /// <summary>
        /// identification of a pump associated with the current feeding path
        /// </summary>
        public virtual string Pump { get; set; }

        /// <summary>
        /// a sequence of code numbers of regulation valves valid  for the current feeding path
        /// </summary>
        public virtual string RegVPositions { get; set; }

        /// <summary>
        /// a test making the current feeding path will relax given valves before test and close them after test finishes
        /// </summary>
        public virtual string ValvesOpen { get; set; }

        /// <summary>
        /// a test making the current feeding path will relax given valves before test and close them after test finishes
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
        public FeedingPath()
        {
            // Empty rather than null, so code reading the valve lists gets a string even for an
            // entity built here and not yet loaded.
            ValvesOpen = string.Empty;
            ValvesClose = string.Empty;
        }


        /// <summary>
        /// constructor filling the public attributes
        /// </summary>
        /// <param name="name">built-in constant</param>
        /// <param name="itemNr">constant assigned to any valve</param>
        public FeedingPath(string name, int itemNr)
            : this()
        {
            // Only name and order are set; every other field keeps its default until filled by the
            // caller or by Clone.
            Name = name;
            ItemNr = itemNr;
        }
        #endregion


        /// <summary>
        /// Copies every setting except Id, OriName and the two text-changed flags, so the copy is a
        /// new unsaved entity under the given name and place in the list.
        /// </summary>
        public virtual FeedingPath Clone(string name, int itemNr)
        {
            // The name and item number come from the caller, so a copy never takes over the key of
            // its source.
            FeedingPath fp = new FeedingPath(name, itemNr);
            fp.Qfrom = Qfrom;
            fp.Qto = Qto;
            // Qfrom and Qto are only meaningful together with their unit, so all three are copied
            // as one group.
            fp.FlowUnit = FlowUnit;
            fp.Selector = Selector;
            fp.Pump = Pump;
            fp.RegVPositions = RegVPositions;
            // Strings are immutable, so sharing the references leaves the copy and the source
            // independent.
            fp.ValvesOpen = ValvesOpen;
            fp.ValvesClose = ValvesClose;
            return fp;
        }
    }
}
