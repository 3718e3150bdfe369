using System;
using System.Collections.Generic;

namespace SharedDatabase.Entities
{
    /// <summary>
    /// The production tracing record of one product (e.g. a meter, by its serial number in
    /// Code1): its order, its workflow and the records of the work steps done on it.
    /// </summary>
    public class ReferenceRecord
    {
        public virtual String Code1 { get; set; }

        public virtual DateTime Timestamp { get; set; }

        public virtual String Workflow { get; set; }

        public virtual String POName { get; set; }

        public virtual IList<Record> Records { get; set; }

        public ReferenceRecord()
        {
            Records = new List<Record>();
        }
    }
}
