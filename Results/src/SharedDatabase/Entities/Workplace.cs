using System;

namespace SharedDatabase.Entities
{
    /// <summary>
    /// A workplace registered in the tracing database: who works there, from which address, on
    /// which workflows and workstep, until when the registration holds.
    /// </summary>
    public class Workplace
    {
        public virtual Int32 Id { get; protected set; }

        public virtual String Name { get; set; }

        public virtual String UserName { get; set; }

        public virtual String IPAddress { get; set; }

        public virtual String Processes { get; set; }

        public virtual String Workstep { get; set; }

        public virtual DateTime Registered { get; set; }

        public virtual DateTime Expires { get; set; }
    }
}
