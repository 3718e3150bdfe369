using System;

namespace SharedDatabase.Entities
{
    /// <summary>
    /// One work step done on a product: when, which step, at which workplace and by whom, and its
    /// result (0 passed, any other value failed).
    /// </summary>
    public class StepRecord
    {
        public virtual Int32 Id { get; protected set; }

        public virtual ReferenceRecord ReferenceRecord { get; set; }

        public virtual DateTime Timestamp { get; set; }

        public virtual String Workstep { get; set; }

        public virtual String Workplace { get; set; }

        public virtual String User { get; set; }

        public virtual Int32 Result { get; set; }

        public StepRecord()
        {
        }

        public StepRecord(ReferenceRecord referenceRecord, String workstep, String workplace, String user, Int32 result)
        {
            ReferenceRecord = referenceRecord;
            Timestamp = DateTime.Now;
            Workstep = workstep;
            Workplace = workplace;
            User = user;
            Result = result;
        }
    }
}
