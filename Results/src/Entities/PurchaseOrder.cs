/*
 * A named purchase order owning a list of boxes; both constructors create an empty box list, so
 * PurchaseBoxList is non-null after construction unless it is replaced.
 */
using System;
using Config.Entities;
using System.Collections.Generic;

namespace Results.Entities
{
    public class PurchaseOrder
    {
        public virtual Int32 Id { get; protected set; }

        public virtual String Name { get; set; }

        public virtual IList<PurchaseBox> PurchaseBoxList { get; set; }


        public PurchaseOrder()
        {
            PurchaseBoxList = new List<PurchaseBox>();
        }

        public PurchaseOrder(String name)
        {
            PurchaseBoxList = new List<PurchaseBox>();

            Name = name;
        }
    }
}
