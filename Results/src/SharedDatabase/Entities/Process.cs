using System;
using System.Collections.Generic;

namespace SharedDatabase.Entities
{
    /// <summary>
    /// A workflow of the production tracing: the worksteps a product goes through, in order, and
    /// the names of the two parts a product is made of (the first part's code is the product's
    /// serial number, Code1 of its ReferenceRecord).
    /// </summary>
    public class Process
    {
        public virtual Int32 Id { get; protected set; }

        public virtual String Name { get; set; }

        public virtual String Part1Name { get; set; }

        public virtual String Part2Name { get; set; }

        public virtual IList<Workstep> Worksteps { get; set; }

        public Process()
        {
            Worksteps = new List<Workstep>();
        }
    }
}
