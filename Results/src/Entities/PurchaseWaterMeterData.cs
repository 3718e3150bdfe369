/*
 * Records one meter serial number packed in a purchase box. Despite its name, PurchaseBoxId holds
 * the PurchaseBox object itself, set by the two-argument constructor.
 */
using System;

namespace Results.Entities
{
    public class PurchaseWaterMeterData
    {
        public virtual Int32 Id { get; protected set; }

        public virtual String SerialNo { get; set; }

        public virtual PurchaseBox PurchaseBoxId { get; set; }

        public virtual Int32 WaterMeterResults { get; set; }

        public PurchaseWaterMeterData()
        {
        }

        public PurchaseWaterMeterData(String serialNo, PurchaseBox purchaseBox)
        {
            SerialNo = serialNo;
			PurchaseBoxId = purchaseBox;
        }
    }
}
