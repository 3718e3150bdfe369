/*
 * Represents one box in a purchase order, holding the serial-number records of the water meters
 * packed in it. Every constructor starts with an empty record list, so callers can add records
 * without a null check, and the box keeps a link back to its PurchaseOrder.
 */
using System;
using System.Collections.Generic;
using Config.Entities;

namespace Results.Entities
{
    public class PurchaseBox
    {
        public virtual Int32 Id { get; protected set; }

        public virtual String BoxNo { get; set; }

        public virtual PurchaseOrder PurchaseOrder { get; set; }

        public virtual IList<PurchaseWaterMeterData> PurchaseWaterMeterDataList { get; set; }


        public PurchaseBox()
        {
            PurchaseWaterMeterDataList = new List<PurchaseWaterMeterData>();
        }

        public PurchaseBox(String boxNo, PurchaseOrder purchaseOrder)
        {
            PurchaseWaterMeterDataList = new List<PurchaseWaterMeterData>();

            BoxNo = boxNo;
            PurchaseOrder = purchaseOrder;
        }

        public PurchaseBox(String boxNo, int boxDataId, PurchaseOrder purchaseOrder)
        {
            PurchaseWaterMeterDataList = new List<PurchaseWaterMeterData>();

            BoxNo = boxNo;
            PurchaseOrder = purchaseOrder;
        }
    }
}
