using System;

namespace SharedDatabase.Entities
{
    /// <summary>
    /// One result recorded for a product in a work step.
    /// </summary>
    public class Record
    {
        public virtual Int32 Id { get; protected set; }

        public virtual String Name { get; set; }

        public virtual String Code { get; set; }

        public virtual Int32 Result { get; set; }

        public virtual String Note { get; set; }

        public virtual ReferenceRecord ReferenceRecord { get; set; }

        public virtual StepRecord StepRecord { get; set; }
    }
}
