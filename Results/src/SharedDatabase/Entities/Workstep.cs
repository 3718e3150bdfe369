using System;

namespace SharedDatabase.Entities
{
    /// <summary>
    /// One step of a workflow: its name (what StepRecord.Workstep holds), its kind (e.g. "test"
    /// for a test bench) and its position in the workflow.
    /// </summary>
    public class Workstep
    {
        public virtual Int32 Id { get; protected set; }

        public virtual String Name { get; set; }

        public virtual String Type { get; set; }

        public virtual Int32 Position { get; set; }

        public virtual Process Process { get; set; }
    }
}
