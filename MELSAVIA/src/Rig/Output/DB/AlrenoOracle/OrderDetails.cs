/*
 * A data holder for one production order. Database.ReadOrders fills the order-level values,
 * ReadOrderDetails adds the serial-number and radio-address ranges and the current piece count,
 * and UpdateOrderDetails writes CurrentPcsCount, CurrentSN and CurrentRA back.
 */
using System;

namespace MELSAVIA.Rig.Output.DB.AlrenoOracle
{
	public class OrderDetails : Common.IOrderInfo
	{
		public string POName { get; set; }
		public string VariantCode { get; set; }

		public string ModuleParam { get; set; }

		public DateTime Created;
		public DateTime DueDate;
		public int PiecesCount { get; set; }
		public int SNFirst { get; set; }
		public string SNPrefix { get; set; }
		public string SNSuffix { get; set; }
		public int SNDigitsCount { get; set; }
		public int Zaehlwerk ;
		public int LastSerialNr ;
		public int RAFirst { get; set; }
		public string RAPrefix { get; set; }
		public string RASuffix { get; set; }
		public int LastRadioAddress;
		public string Remark { get; set; }

		public int CurrentPcsCount { get; set; }

		/// <summary>
		/// The strings start empty, so values that are never read from the database are not null.
		/// </summary>
		public OrderDetails()
		{
			SNPrefix = string.Empty;
			SNSuffix = string.Empty;
			RAPrefix = string.Empty;
			RASuffix = string.Empty;
			Remark = string.Empty;
			ModuleParam = string.Empty;
		}

		public int CurrentSN { get; set; }

		public int CurrentRA { get; set; }

		public override string ToString()
		{
			// Order 1234567 with 100 pieces and variant abeceda prints as "1234567  [100]
			// abeceda".
			return string.Format("{0}  [{1}]  {2}", POName, PiecesCount, VariantCode);
		}
	}
}
