namespace Config.Entities
{
    /// <summary>
    /// HeatMetersPath:...
    /// </summary>
    public class HeatMetersPath : IHasName, IHasItemNr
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
        /// lower boundary value of temperature on warm branch, in degrees Celsius
        /// </summary>
        public virtual float TempWarmFrom { get; set; }

        /// <summary>
        /// upper boundary value of temperature on warm branch, in degrees Celsius
        /// </summary>
        public virtual float TempWarmTo { get; set; }

        /// <summary>
        /// lower boundary value of temperature on cold branch, in degrees Celsius
        /// </summary>
        public virtual float TempColdFrom { get; set; }

        /// <summary>
        /// upper boundary value of temperature on cold branch, in degrees Celsius
        /// </summary>
        public virtual float TempColdTo { get; set; }

        /// <summary>
        /// name of the reference warm 1. temperature meter
        /// </summary>
        public virtual string TMeterRefWarm1 { get; set; }

        /// <summary>
        /// name of the reference warm 2. temperature meter
        /// </summary>
        public virtual string TMeterRefWarm2 { get; set; }

        /// <summary>
        /// name of the reference cold 1. temperature meter
        /// </summary>
        public virtual string TMeterRefCold1 { get; set; }

        /// <summary>
        /// name of the reference cold 2. temperature meter
        /// </summary>
        public virtual string TMeterRefCold2 { get; set; }

        /// <summary>
        /// name of the warm 1. temperature meter
        /// </summary>
        public virtual string TMeterWorkWarm1 { get; set; }

        /// <summary>
        /// name of the warm 2. temperature meter
        /// </summary>
        public virtual string TMeterWorkWarm2 { get; set; }

        /// <summary>
        /// name of the cold 1. temperature meter
        /// </summary>
        public virtual string TMeterWorkCold1 { get; set; }

        /// <summary>
        /// name of the cold 2. temperature meter
        /// </summary>
        public virtual string TMeterWorkCold2 { get; set; }
        #endregion
        #region Constructors

        /// <summary>
        ///  default constructor is necessary for OR persistence;
        /// </summary>
        public HeatMetersPath()
        {
        }


        /// <summary>
        /// constructor filling the public attributes
        /// </summary>
        /// <param name="name">built-in constant</param>
        /// <param name="itemNr">constant assigned to any valve</param>
        public HeatMetersPath(string name, int itemNr)
            : this()
        {
            // Only name and order are set; the temperature ranges stay at 0 and the meter names
            // stay null until assigned.
            Name = name;
            ItemNr = itemNr;
        }
        #endregion
        #region member xerox

        /// <summary>
        /// creates a new entity of the same content
        /// </summary>
        /// <param name="name">name of the new entity</param>
        /// <param name="itemNr">item number of the new entity</param>
        /// <returns>cloned entity</returns>
        public virtual HeatMetersPath Clone(string name, int itemNr)
        {
            // Id and OriName are not copied, so the copy is a new entity and its original key
            // stays unset.
            HeatMetersPath f = new HeatMetersPath(name, itemNr);
            // The warm and cold ranges are copied as pairs; both bounds of a pair have to move
            // together.
            f.TempWarmFrom = this.TempWarmFrom;
            f.TempWarmTo = this.TempWarmTo;
            f.TempColdFrom = this.TempColdFrom;
            f.TempColdTo = this.TempColdTo;
            // The reference meters and the working meters are copied separately; each branch has
            // two of each.
            f.TMeterRefWarm1 = this.TMeterRefWarm1;
            f.TMeterRefWarm2 = this.TMeterRefWarm2;
            f.TMeterRefCold1 = this.TMeterRefCold1;
            f.TMeterRefCold2 = this.TMeterRefCold2;
            f.TMeterWorkWarm1 = this.TMeterWorkWarm1;
            f.TMeterWorkWarm2 = this.TMeterWorkWarm2;
            f.TMeterWorkCold1 = this.TMeterWorkCold1;
            f.TMeterWorkCold2 = this.TMeterWorkCold2;
            return f;
        }
        #endregion //member xerox


    }
}
