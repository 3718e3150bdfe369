namespace Config.Entities
{
    /// <summary>
    /// MetersPath contains assignment of physical pressure sensors to cells in the WatermetersGrid form
    /// </summary>
    public class MetersPath : IHasName, IHasItemNr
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
        /// Sensor1..Sensor20 are the cells for watermeter indexes 0..19, as mapped by GetSensor and
        /// SetSensor.
        /// </summary>
        public virtual string Sensor1 { get; set; }
        public virtual string Sensor2 { get; set; }
        public virtual string Sensor3 { get; set; }
        public virtual string Sensor4 { get; set; }
        public virtual string Sensor5 { get; set; }
        public virtual string Sensor6 { get; set; }
        public virtual string Sensor7 { get; set; }
        public virtual string Sensor8 { get; set; }
        public virtual string Sensor9 { get; set; }
        public virtual string Sensor10 { get; set; }
        public virtual string Sensor11 { get; set; }
        public virtual string Sensor12 { get; set; }
        public virtual string Sensor13 { get; set; }
        public virtual string Sensor14 { get; set; }
        public virtual string Sensor15 { get; set; }
        public virtual string Sensor16 { get; set; }
        public virtual string Sensor17 { get; set; }
        public virtual string Sensor18 { get; set; }
        public virtual string Sensor19 { get; set; }
        public virtual string Sensor20 { get; set; }
        #endregion
        #region Constructors

        /// <summary>
        ///  default constructor is necessary for OR persistence;
        /// </summary>
        public MetersPath()
        {
        }


        /// <summary>
        /// constructor filling the public attributes
        /// </summary>
        /// <param name="name">built-in constant</param>
        /// <param name="itemNr">constant assigned to any valve</param>
        public MetersPath(string name, int itemNr)
            : this()
        {
            // Only name and order are set; all sensor slots stay null until assigned.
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
        public virtual MetersPath Clone(string name, int itemNr)
        {
            // Id and OriName are not copied, so the copy is a new entity; all twenty sensor slots
            // are copied.
            MetersPath f = new MetersPath(name, itemNr);
            // If a sensor slot is added, it must be added here, in GetSensor and in SetSensor, or
            // the copy silently loses it.
            f.Sensor1 = this.Sensor1;
            f.Sensor2 = this.Sensor2;
            f.Sensor3 = this.Sensor3;
            f.Sensor4 = this.Sensor4;
            f.Sensor5 = this.Sensor5;
            f.Sensor6 = this.Sensor6;
            f.Sensor7 = this.Sensor7;
            f.Sensor8 = this.Sensor8;
            f.Sensor9 = this.Sensor9;
            f.Sensor10 = this.Sensor10;
            f.Sensor11 = this.Sensor11;
            f.Sensor12 = this.Sensor12;
            f.Sensor13 = this.Sensor13;
            f.Sensor14 = this.Sensor14;
            f.Sensor15 = this.Sensor15;
            f.Sensor16 = this.Sensor16;
            f.Sensor17 = this.Sensor17;
            f.Sensor18 = this.Sensor18;
            f.Sensor19 = this.Sensor19;
            f.Sensor20 = this.Sensor20;
            return f;
        }
        #endregion //member xerox
        #region property access
        /// <summary>
        /// gets property according to the watermeter index
        /// </summary>
        /// <param name="wmNr0">watermeter index (range 0..19)</param>
        /// <returns>required property or null</returns>
        public virtual string GetSensor(int wmNr0)
        {
            // The index is zero-based: index 0 maps to Sensor1 and index 19 to Sensor20.
            if (wmNr0 == 0) return this.Sensor1;
            if (wmNr0 == 1) return this.Sensor2;
            if (wmNr0 == 2) return this.Sensor3;
            if (wmNr0 == 3) return this.Sensor4;
            if (wmNr0 == 4) return this.Sensor5;
            if (wmNr0 == 5) return this.Sensor6;
            if (wmNr0 == 6) return this.Sensor7;
            if (wmNr0 == 7) return this.Sensor8;
            if (wmNr0 == 8) return this.Sensor9;
            if (wmNr0 == 9) return this.Sensor10;
            if (wmNr0 == 10) return this.Sensor11;
            if (wmNr0 == 11) return this.Sensor12;
            if (wmNr0 == 12) return this.Sensor13;
            if (wmNr0 == 13) return this.Sensor14;
            if (wmNr0 == 14) return this.Sensor15;
            if (wmNr0 == 15) return this.Sensor16;
            if (wmNr0 == 16) return this.Sensor17;
            if (wmNr0 == 17) return this.Sensor18;
            if (wmNr0 == 18) return this.Sensor19;
            if (wmNr0 == 19) return this.Sensor20;
            // Any index outside 0..19, negative ones included, gives null rather than an
            // exception.
            return null;
        }

        /// <summary>
        /// sets  property according to the watermeter index
        /// </summary>
        /// <param name="wmNr0">watermeter index (range 0..19)</param>
        /// <param name="cmpntName">component name</param>
        public virtual void SetSensor(int wmNr0, string cmpntName)
        {
            // The same zero-based mapping as GetSensor. An index outside 0..19 is ignored silently
            // and nothing is set.
            if (wmNr0 == 0) this.Sensor1 = cmpntName;
            if (wmNr0 == 1) this.Sensor2 = cmpntName;
            if (wmNr0 == 2) this.Sensor3 = cmpntName;
            if (wmNr0 == 3) this.Sensor4 = cmpntName;
            if (wmNr0 == 4) this.Sensor5 = cmpntName;
            if (wmNr0 == 5) this.Sensor6 = cmpntName;
            if (wmNr0 == 6) this.Sensor7 = cmpntName;
            if (wmNr0 == 7) this.Sensor8 = cmpntName;
            if (wmNr0 == 8) this.Sensor9 = cmpntName;
            if (wmNr0 == 9) this.Sensor10 = cmpntName;
            if (wmNr0 == 10) this.Sensor11 = cmpntName;
            if (wmNr0 == 11) this.Sensor12 = cmpntName;
            if (wmNr0 == 12) this.Sensor13 = cmpntName;
            if (wmNr0 == 13) this.Sensor14 = cmpntName;
            if (wmNr0 == 14) this.Sensor15 = cmpntName;
            if (wmNr0 == 15) this.Sensor16 = cmpntName;
            if (wmNr0 == 16) this.Sensor17 = cmpntName;
            if (wmNr0 == 17) this.Sensor18 = cmpntName;
            if (wmNr0 == 18) this.Sensor19 = cmpntName;
            if (wmNr0 == 19) this.Sensor20 = cmpntName;
        }

        #endregion //property access
    }
}
