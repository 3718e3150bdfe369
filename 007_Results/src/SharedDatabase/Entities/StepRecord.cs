using System;

namespace SharedDatabase.Entities
{
    /// <summary>
    /// One work step done on a product: when, which step, at which workplace and by whom.
    /// </summary>
    public class StepRecord
    {
        public virtual DateTime Timestamp { get; set; }

        public virtual String Workstep { get; set; }

        public virtual String Workplace { get; set; }

        public virtual String User { get; set; }
    }
}
