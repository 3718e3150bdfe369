using System;

namespace SharedDatabase.Entities
{
    /// <summary>
    /// A part of the production tracing whose code is scanned or typed at a workstep: how its code
    /// is checked against the part name (CodeType), how the code is shown (CodeForm), the default
    /// code, and where the code is kept in the product's ReferenceRecord (CodeLocation).
    /// </summary>
    public class Part
    {
        public virtual Int32 Id { get; protected set; }

        public virtual String Name { get; set; }

        public virtual String Description { get; set; }

        public virtual String DefaultCode { get; set; }

        public virtual CodeType CodeType { get; set; }

        public virtual CodeForm CodeForm { get; set; }

        public virtual CodeLocation CodeLocation { get; set; }
    }
}
