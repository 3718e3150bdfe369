using Results.Entities;
using Results.Output.Printers.OnePerMeter;

namespace Results.Output.Printers.OnePerBatch
{
	/// <summary>
	/// The results sheet that stands for a whole batch, printed for one meter of it (the first
	/// that qualifies): the same page as the one-per-meter report, with the tables holding the
	/// meter's automatic test results of AutoTestParam when that is set. It has no barcode and
	/// its tables stand at the left margin.
	/// </summary>
	public class OnePerBatchPrintDocument : OnePerMeterPrintDocument
	{
		public OnePerBatchPrintDocument(Batch batch, OnePerBatchPrinterCfg cfg, WaterMeter wm, string documentName)
			: base(batch, ToOnePerMeterCfg(cfg), wm, documentName, string.IsNullOrEmpty(cfg.AutoTestParam) ? null : cfg.AutoTestParam)
		{
		}

		private static OnePerMeterPrinterCfg ToOnePerMeterCfg(OnePerBatchPrinterCfg cfg)
		{
			return new OnePerMeterPrinterCfg()
			{
				PageOrientation = cfg.PageOrientation,
				Template = cfg.Template,
				TopMargin = cfg.TopMargin,
				BottomMargin = cfg.BottomMargin,
				LeftMargin = cfg.LeftMargin,
				TitFntFml = cfg.TitFntFml,
				TitFntSz = cfg.TitFntSz,
				TitFntSty = cfg.TitFntSty,
				HdrFntFml = cfg.HdrFntFml,
				HdrFntSz = cfg.HdrFntSz,
				HdrFntSty = cfg.HdrFntSty,
				BodyFntFml = cfg.BodyFntFml,
				BodyFntSz = cfg.BodyFntSz,
				BodyFntSty = cfg.BodyFntSty,
				FooterFntFml = cfg.FooterFntFml,
				FooterFntSz = cfg.FooterFntSz,
				FooterFntSty = cfg.FooterFntSty,
				GoodOnly = cfg.GoodOnly,
				SupressPrinting = cfg.SupressPrinting,
				CultureInfo = cfg.CultureInfo,
				Header = cfg.Header,
				ColW0Pct = cfg.ColW0Pct,
				ColW1Pct = cfg.ColW1Pct,
				ColW2Pct = cfg.ColW2Pct,
				CommonItems1 = cfg.CommonItems1,
				CommonItems2 = cfg.CommonItems2,
				CommonItems3 = cfg.CommonItems3,
				Form = cfg.Form,
				TestItems = cfg.TestItems,
				TestItems2 = cfg.TestItems2,
				BelowW0Pct = cfg.BelowW0Pct,
				BelowW1Pct = cfg.BelowW1Pct,
				BelowW2Pct = cfg.BelowW2Pct,
				BelowItems1 = cfg.BelowItems1,
				BelowItems2 = cfg.BelowItems2,
				BelowItems3 = cfg.BelowItems3,
				Footer = cfg.Footer,
				TestsAreRows = cfg.TestsAreRows,
				GraphLeft = cfg.GraphLeft,
				GraphTop = cfg.GraphTop,
				GraphWid = cfg.GraphWid,
				GraphHgh = cfg.GraphHgh,
				ImgLeft = cfg.ImgLeft,
				ImgTop = cfg.ImgTop,
				ImgWid = cfg.ImgWid,
				ImgHgh = cfg.ImgHgh,
				ImgFullPathName = cfg.ImgFullPathName,
				BarcodeType = BarcodeType.None
			};
		}
	}
}
