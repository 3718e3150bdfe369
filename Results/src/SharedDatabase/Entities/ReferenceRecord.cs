using System;
using System.Collections.Generic;

namespace SharedDatabase.Entities
{
    /// <summary>
    /// The production tracing record of one product (e.g. a meter, by its serial number in
    /// Code1): its order, its workflow, the parts it is made of (Name1/Code1, Name2/Code2, more
    /// codes in Code3 and Code4) and the records of the work steps done on it.
    /// </summary>
    public class ReferenceRecord
    {
        public virtual Int32 Id { get; protected set; }

        public virtual String Code1 { get; set; }

        public virtual String Name1 { get; set; }

        public virtual String Code2 { get; set; }

        public virtual String Name2 { get; set; }

        public virtual String Code3 { get; set; }

        public virtual String Code4 { get; set; }

        public virtual DateTime Timestamp { get; set; }

        public virtual String Workflow { get; set; }

        public virtual String POName { get; set; }

        public virtual IList<Record> Records { get; set; }

        public virtual IList<StepRecord> StepRecords { get; set; }

        public ReferenceRecord()
        {
            Records = new List<Record>();
            StepRecords = new List<StepRecord>();
        }

        public ReferenceRecord(String poName, String workflow, String name1, String code1, String name2, String code2, String code3, String code4)
            : this()
        {
            Timestamp = DateTime.Now;
            POName = poName;
            Workflow = workflow;
            Name1 = name1;
            Code1 = code1;
            Name2 = name2;
            Code2 = code2;
            Code3 = code3;
            Code4 = code4;
        }
    }
}
