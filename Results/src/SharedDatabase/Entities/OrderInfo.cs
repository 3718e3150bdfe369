using System;

namespace SharedDatabase.Entities
{
    /// <summary>
    /// A production order in the tracing database: its name, the product variant, the workflow
    /// (a Process, by name) its products go through and its state (0 new, 1 running, 2 closed).
    /// </summary>
    public class OrderInfo : Common.IOrderInfo
    {
        public virtual Int32 Id { get; protected set; }

        public virtual String POName { get; set; }

        public virtual Int32 POState { get; set; }

        public virtual String VariantCode { get; set; }

        public virtual String Workflow { get; set; }

        public virtual String LaserMarking { get; set; }

        /// <summary>The name of the bench's own procedure that tests the order.</summary>
        public virtual String TestProcedure { get; set; }

        public override string ToString()
        {
            return POName;
        }
    }
}
