using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using Common;
using log4net;
using Results.Entities;
using Results.Resources;
using TextRenderer = System.Windows.Forms.TextRenderer;

namespace Results.Output.Printers.Zapiska {
	/// <summary>
	///     Intended to print different data aggregated by batch. (No specific tests.)
	/// </summary>
	public class ZapiskaPrintDocument : PrintDocument {

		/// <summary>
		///     Ширина горизонтального разделительного «промежутка» в пикселях.
		/// </summary>
		const float GapBetweenTableColumns = 10;
		const float GapBetweenCommonColumns = 10;

		/// <summary>
		///     Высота печатаемой области страницы в пикселях
		/// </summary>
		readonly int printHeight;

		/// <summary>
		///     Ширина печатаемой области страницы в пикселях
		/// </summary>
		readonly int printWidth;

		/// <summary>
		///     Верхнее поле страницы в пикселях
		/// </summary>
		readonly int topMargin;
		/// <summary>
		///     Нижнее поле страницы в пикселях
		/// </summary>
		readonly int bottomMargin;
		/// <summary>
		///     Левое поле страницы в пикселях
		/// </summary>
		readonly int leftMargin;
		readonly float leftMarginCommon1;
		readonly float leftMarginCommon2;
		readonly float leftMarginCommon3;
		readonly float leftMarginBelow1;
		readonly float leftMarginBelow2;
		readonly float leftMarginBelow3;

		/// <summary>
		///     Высота строки (шрифт font) в пикселях.
		/// </summary>
		readonly float spacingOne;
		/// <summary>
		///     Высота строки (шрифт headerFont) в пикселях.
		/// </summary>
		readonly float spacingOne4Header;
		/// <summary>
		///     Позиция верхней границы области common параметров (вычисляется
		///     при печати первой страницы).
		/// </summary>
		float commonTop;
		/// <summary>
		///     Позиция для печати тела таблицы на первой странице печати в точках.
		///     (Используется всеми страницами).
		/// </summary>
		private float bodyTop;
		/// <summary>
		///     Высота полосы для печати заголовка таблицы на первой странице печати в точках.
		///     (Используется всеми страницами).
		/// </summary>
		private float titleHeight;
		/// <summary>
		///     Полная высота области common параметров (вычисляется при печати
		///     первой страницы).
		/// </summary>
		private float commonHeight;

		private Font titleFont;
		private Font headerFont;
		private Font font;
		private Font footerFont;
		private Batch batch;
		private ZapiskaPrinterCfg cfg;

		private readonly string header;
		private readonly IList<WMeterRsltItemSpec> commonItems1;
		private readonly IList<WMeterRsltItemSpec> commonItems2;
		private readonly IList<WMeterRsltItemSpec> commonItems3;
		private readonly IList<WMeterRsltItemSpec> selectedItems;
		private readonly IList<WMeterRsltItemSpec> belowItems1;
		private readonly IList<WMeterRsltItemSpec> belowItems2;
		private readonly IList<WMeterRsltItemSpec> belowItems3;
		private readonly string footer;
		private int tablesOnFirstPage;
		private int tablesOnNextPage;
		private int nrPages;
		private int pageNr;

		static Font lastFont;

		static float lastSpacing;

		/// <summary>
		///     Конструктор класса печати отчетов партии.
		/// </summary>
		public ZapiskaPrintDocument( Batch batch, ZapiskaPrinterCfg cfg, string documentName ) {
			this.batch = batch;
			DocumentName = documentName;
			this.cfg = cfg;

			topMargin = cfg.TopMargin;
			bottomMargin = cfg.BottomMargin;
			leftMargin = cfg.LeftMargin;

			// A '~' in the configured text becomes a line break.
			header = string.IsNullOrEmpty( cfg.Header ) ? string.Empty : cfg.Header.Replace( "~", Environment.NewLine );
			commonItems1 = WMeterRsltItemSpec.FromStrArray( cfg.CommonItems1 );
			commonItems2 = WMeterRsltItemSpec.FromStrArray( cfg.CommonItems2 );
			commonItems3 = WMeterRsltItemSpec.FromStrArray( cfg.CommonItems3 );
			selectedItems = WMeterRsltItemSpec.FromStrArray( cfg.SelectedItems );
			belowItems1 = WMeterRsltItemSpec.FromStrArray( cfg.BelowItems1 );
			belowItems2 = WMeterRsltItemSpec.FromStrArray( cfg.BelowItems2 );
			belowItems3 = WMeterRsltItemSpec.FromStrArray( cfg.BelowItems3 );
			footer = string.IsNullOrEmpty( cfg.Footer ) ? string.Empty : cfg.Footer.Replace( "~", Environment.NewLine );

			titleFont = new Font( cfg.TitFntFml ?? "Arial", cfg.TitFntSz > 0 ? cfg.TitFntSz : 10, (FontStyle)cfg.TitFntSty );
			headerFont = new Font( cfg.HdrFntFml ?? "Arial", cfg.HdrFntSz > 0 ? cfg.HdrFntSz : 10, (FontStyle)cfg.HdrFntSty );
			font = new Font( cfg.BodyFntFml ?? "Arial", cfg.BodyFntSz > 0 ? cfg.BodyFntSz : 10, (FontStyle)cfg.BodyFntSty );
			footerFont = new Font( cfg.FooterFntFml ?? "Arial", cfg.FooterFntSz > 0 ? cfg.FooterFntSz : 10, (FontStyle)cfg.FooterFntSty );

			DefaultPageSettings.Landscape = cfg.PageOrientation == PageOrientation.Landscape;
			if( DefaultPageSettings.Landscape ) {
				// In landscape the paper's width and height swap roles. The right margin is taken
				// equal to the left one.
				printHeight = DefaultPageSettings.PaperSize.Width - topMargin - bottomMargin;
				printWidth = DefaultPageSettings.PaperSize.Height - leftMargin - leftMargin;
			} else {
				printHeight = DefaultPageSettings.PaperSize.Height - topMargin - bottomMargin;
				printWidth = DefaultPageSettings.PaperSize.Width - leftMargin - leftMargin;
			}
			// Each common column starts at a percentage of the printable width. ColW0Pct shifts
			// all three columns. For example, with width 700, ColW0Pct 5 and ColW1Pct 30, column 2
			// starts at leftMargin + 245.
			leftMarginCommon1 = leftMargin + printWidth * 0.01f * cfg.ColW0Pct;
			leftMarginCommon2 = leftMargin + printWidth * 0.01f * ( cfg.ColW0Pct + cfg.ColW1Pct );
			leftMarginCommon3 = leftMargin + printWidth * 0.01f * ( cfg.ColW0Pct + cfg.ColW1Pct + cfg.ColW2Pct );
			leftMarginBelow1 = leftMargin + printWidth * 0.01f * cfg.BelowW0Pct;
			leftMarginBelow2 = leftMargin + printWidth * 0.01f * ( cfg.BelowW0Pct + cfg.BelowW1Pct );
			leftMarginBelow3 = leftMargin + printWidth * 0.01f * ( cfg.BelowW0Pct + cfg.BelowW1Pct + cfg.BelowW2Pct );

			// TextRenderer gives line heights without a Graphics object, since none exists before
			// printing starts. "Abcgq" covers both ascenders and descenders.
			spacingOne = TextRenderer.MeasureText( "Abcgq", font ).Height;
			spacingOne4Header = TextRenderer.MeasureText( "Abcgq", headerFont ).Height;

			pageNr = 1;

		}

		protected override void OnBeginPrint( PrintEventArgs e ) {
			base.OnBeginPrint( e );
			pageNr = 1;
		}

		protected override void OnPrintPage( PrintPageEventArgs e ) {
			base.OnPrintPage( e );

			// All layout positions and the page count are worked out only while printing page 1,
			// and later pages reuse them. pageNr is reset to 1 in OnBeginPrint, so every print
			// run works them out again.
			if( pageNr == 1 ) {

				// если задан шаблон бланка = печатаем
				if( !string.IsNullOrEmpty( cfg.Template ) ) {
					string path;
					path = Path.Combine( "C:\\MELSAVIA\\Templates\\", cfg.Template );
					if( File.Exists( path ) ) {
						using( Image templateImage = Image.FromFile( path ) )
						using( Bitmap scaledTemplate = cfg.PageOrientation == PageOrientation.Portrait ?
							new Bitmap( templateImage, 827, 1169 ) : new Bitmap( templateImage, 1169, 827 ) )
							e.Graphics.DrawImage( scaledTemplate, new Rectangle( 0, 0, scaledTemplate.Width, scaledTemplate.Height ) );
					}
				}

				// rows in water meters table
				int len = 0;
				foreach( WaterMeter wm in batch.WaterMeters ) {
					if( !cfg.GoodOnly || wm.Passed ) {
						len++;
					}
				}
				// Title height comes from TextRenderer here, while the title itself is drawn with
				// Graphics.MeasureString and DrawString, so the two measures can differ by a few
				// pixels.
				titleHeight = TextRenderer.MeasureText( header, titleFont ).Height;

				commonTop = cfg.TopMargin + titleHeight + spacingOne4Header;
				int rowsOfCommonItems = Math.Max( commonItems1.Count, Math.Max( commonItems2.Count, commonItems3.Count ) );
				commonHeight = rowsOfCommonItems * spacingOne;
				bodyTop = commonTop + commonHeight + spacingOne4Header;

				// table height
				float tableHeight = ( len + 1 ) * spacingOne + 3 * spacingOne4Header;
				
				float footerBelowItemPlace = 2 * spacingOne;
				// Adding TopMargin back cancels the TopMargin already inside bodyTop, because
				// printHeight excludes the margins. The result is how many whole copies of the
				// table fit below the common block, leaving two body lines for the footer.
				tablesOnFirstPage = (int)Math.Floor( ( printHeight - bodyTop + cfg.TopMargin - footerBelowItemPlace ) / tableHeight );
				// This count is at least 1, so a table taller than a page still gets placed on the
				// next page rather than giving zero.
				tablesOnNextPage = Math.Max( 1, (int)Math.Floor( ( printHeight - footerBelowItemPlace ) / tableHeight ) );

				// The report is either one page, or two when not even one table fits on the first
				// page. In that case page 1 holds only the title and common items, and the table
				// goes on page 2.
				if( tablesOnFirstPage >= 1 ) {
					nrPages = 1;
				} else {
					nrPages = 2;
				}
			}

			StringFormat fmt = new StringFormat( StringFormatFlags.LineLimit );

			/* COMMON ITEMS
			 */
			if( pageNr == 1 ) {
				/* TITLE
				*/
				var measured1 = e.Graphics.MeasureString( header, titleFont );
				var rect1 = new RectangleF( cfg.LeftMargin + Math.Max( 0, printWidth - measured1.Width ) / 2, cfg.TopMargin,
					measured1.Width, titleHeight );
				e.Graphics.DrawString( header, titleFont, Brushes.Black, rect1 );

				for( int i = 1; i <= 3; i++ ) {
					IList<WMeterRsltItemSpec> commonItems;
					float leftMarginCommon;
					switch( i ) {
						case 1:
							commonItems = commonItems1; leftMarginCommon = leftMarginCommon1; break;
						case 2:
							commonItems = commonItems2; leftMarginCommon = leftMarginCommon2; break;
						default: //  case 3:
							commonItems = commonItems3; leftMarginCommon = leftMarginCommon3; break;
					}

					if( commonItems.Count == 0 ) {
						continue;
					}

					string[] captions = new string[commonItems.Count];
					string[] printed = new string[commonItems.Count];
					int ii = 0;
					foreach( WMeterRsltItemSpec spec in commonItems ) {
						captions[ii] = spec.Caption;
						// Batch-level values are read from the first meter, on the assumption that
						// every meter in the batch shares them. An empty batch prints blank
						// values.
						printed[ii] = batch.WaterMeters.Count > 0 ? spec.Print( batch.WaterMeters[0] ) : string.Empty;
						ii++;
					}

					// measure maximum width
					float maxCaptionWidth = 0;
					foreach(string capt in captions) {
						string[] sx;
						sx = capt.Split( '~' );
						foreach( string s in sx ) {
							// This measures the whole caption rather than each '~' piece. Measure
							// already takes the widest line, so every pass of the inner loop gives
							// the same result.
							var msr = Measure( e, capt, font ).Width;
							if( msr > maxCaptionWidth ) { maxCaptionWidth = msr; }
						}
					}

					for( int ixx = 0; ixx < Math.Min( captions.Length, printed.Length ); ixx++ ) {
						PrintAt( e, leftMarginCommon, commonTop + spacingOne * ixx, maxCaptionWidth, captions[ixx], font,
							commonItems[ixx].Alignment );
						// Values start after the widest caption in the column plus a fixed gap,
						// which lines them up one under another.
						PrintAt( e, leftMarginCommon + maxCaptionWidth + GapBetweenCommonColumns, commonTop + spacingOne * ixx, 0, printed[ixx], font,
							Alignment.Left );
					}
				}
			}

			/* TABLE
			 */
			float top = pageNr == 1 ? bodyTop : cfg.TopMargin;

			// When the table did not fit on page 1, this skips it there and prints it on page 2
			// starting at the top margin.
			if( tablesOnFirstPage > 0 || pageNr == 2 ) {
				top += PrintWMs( e, batch.WaterMeters, top );
			}

			// Only page 1 can request another page, so the document never has more than two pages.
			e.HasMorePages = nrPages > 1 && pageNr == 1;

			/* FOOTER - BELOW ITEMS: */
			for( int i = 1; i <= 3; i++ ) {
				IList<WMeterRsltItemSpec> belowItems;
				float leftMarginBelow;
				switch( i ) {
					case 1:
						belowItems = belowItems1; leftMarginBelow = leftMarginBelow1; break;
					case 2:
						belowItems = belowItems2; leftMarginBelow = leftMarginBelow2; break;
					default: //  case 3:
						belowItems = belowItems3; leftMarginBelow = leftMarginBelow3; break;
				}

				if( belowItems.Count == 0 || ( nrPages > 1 && pageNr == 1 ) ) {
					continue;
				}

				string[] captions = new string[belowItems.Count];
				string[] printed = new string[belowItems.Count];
				int ii = 0;
				foreach( WMeterRsltItemSpec spec in belowItems ) {
					captions[ii] = spec.Caption;
					printed[ii] = batch.WaterMeters.Count > 0 ? spec.Print( batch.WaterMeters[0] ) : string.Empty;
					ii++;
				}

				// measure maximum width
				float maxTitleWidth = 0;
				foreach( string caption in captions ) {
					string[] sx;
					sx = caption.Split( '~' );
					foreach( string s in sx ) {
						float w = e.Graphics.MeasureString( caption, font ).Width + 1;
						if( w > maxTitleWidth ) maxTitleWidth = w;
					}
				}

				for( int ii2 = 0; ii2 < Math.Min( captions.Length, printed.Length ); ii2++ ) {
					PrintAt( e, leftMarginBelow, top + spacingOne * ii2, maxTitleWidth, captions[ii2], font,
						belowItems[ii2].Alignment );
					PrintAt( e, leftMarginBelow + maxTitleWidth + GapBetweenTableColumns, top + spacingOne * ii2, 0, printed[ii2], font,
						Alignment.Left );
				}
			}

			/* FOOTER - COMMON: */
			/* text */
			float widthOfFoot = Measure( e, footer, footerFont ).Width;
			// The footer sits two body lines above the bottom of the printable area, and the page
			// number one line above it. This matches the 2 * spacingOne reserved in the layout
			// math.
			PrintAt( e, leftMargin + ( printWidth - widthOfFoot ) / 2, topMargin + printHeight - 2 * spacingOne, 0, footer, footerFont,
				Alignment.Left );
			/* page number */
			if(nrPages != 1 ) { // more than one page
				string pageNumber = string.Format( "{0} {1}/{2}", Strings.Page, pageNr, nrPages );
				float pgWidth = e.Graphics.MeasureString( pageNumber, font ).Width;
				PrintAt( e,
					leftMargin + ( printWidth - pgWidth ) / 2,
					topMargin + printHeight - 1 * spacingOne, 0,
					pageNumber, font, Alignment.Left );
			}
			pageNr++;
		}

		/// <summary>
		///     Заполнение и печать таблицы счетчиков.
		/// </summary>
		/// <param name="wms">Печатаемые счетчики.</param>
		/// <param name="top">Позиция (вертикальная) от верхней границы страницы.</param>
		/// <returns>Высота напечатанной таблицы.</returns>
		private float PrintWMs(
			PrintPageEventArgs e,
			IList<WaterMeter> wms,
			float top ) {
			int nrCol = selectedItems.Count;
			var headerRow = new string[nrCol];
			IList<string[]> rowsOfCells = new List<string[]>();
			Alignment[] alignment = new Alignment[nrCol];
			for( int ii = 0; ii < nrCol; ii++ ) {
				headerRow[ii] = selectedItems[ii].Caption;
				alignment[ii] = selectedItems[ii].Alignment;
			}

			// TableRowNr and TableColumnNr are static counters, set before each Print call so that
			// the item specs can print running numbers. Only meters that pass the GoodOnly filter
			// are counted.
			WMeterRsltItemSpec.TableRowNr = 0;
			foreach( WaterMeter wm in wms ) {
				if( !cfg.GoodOnly || wm.Passed ) {
					// fill table - one row
					string[] row = new string[nrCol];
					WMeterRsltItemSpec.TableRowNr++;
					for( int ii = 0; ii < nrCol; ii++ ) {
						WMeterRsltItemSpec.TableColumnNr = ii + 1;
						// Only the text before the first '|' goes into a table cell.
						row[ii] = selectedItems[ii].Print( wm ).Split( '|' )[0];
					}
					rowsOfCells.Add( row );
				}
			}

			return DrawTable( e, leftMargin, top, headerRow, rowsOfCells, alignment );
		}

		/// <summary>
		///     Функция печати таблицы.
		/// </summary>
		/// <remarks>
		///     Высота вычисляется в рамках печати одной страницы.
		/// </remarks>
		/// <param name="left">Позиция (горизонтальная) от левой границы страницы.</param>
		/// <param name="top">Позиция (вертикальная) от верхней границы страницы.</param>
		/// <returns>Высота напечатанной таблицы.</returns>
		/// <param name="header">Заголовок таблицы.</param>
		/// <param name="rows">Строки таблицы.</param>
		/// <param name="alignment">Выровненность столбцов</param>
		private float DrawTable(
			PrintPageEventArgs e,
			float left,
			float top,
			string[] header,
			IList<string[]> rows,
			Alignment[] alignment ) {

			int nrCol = header.Length;

			float[] wColumn = new float[nrCol];
			float[] wCoords = new float[nrCol + 1];
			wCoords[0] = left;
			float headerHeight = 0;
			for( int ii = 0; ii < nrCol; ii++ ) {
				var hdrMeasures = Measure( e, header[ii], headerFont );
				wColumn[ii] = hdrMeasures.Width;
				if( hdrMeasures.Height > headerHeight ) headerHeight = hdrMeasures.Height;
				foreach( string[] row in rows ) {
					// A column is as wide as its widest cell or its header, whichever is larger.
					// The extra pixel keeps neighbouring text from touching.
					float w = Measure( e, row[ii], font ).Width + 1;
					if( w > wColumn[ii] ) wColumn[ii] = w;
				}
				wCoords[ii + 1] = wCoords[ii] + wColumn[ii] + GapBetweenTableColumns;
			}

			float ruleLeft = wCoords[0];
			// The rules end at the last column's right edge, leaving out the trailing gap.
			float ruleRight = wCoords[nrCol] - GapBetweenTableColumns;

			float lineWidth = 2.0f;
			float lineY = top + 1.5f * spacingOne4Header;

			// single line above header in table
			e.Graphics.DrawLine( new Pen( Color.Black, lineWidth ), ruleLeft, lineY, ruleRight, lineY );

			// font header print
			for( int ii = 0; ii < nrCol; ii++ ) {
				PrintAt( e, wCoords[ii], top + 1.7f * spacingOne4Header, wColumn[ii], header[ii], headerFont, Alignment.Center );
			}

			lineY = top + 2.1f * spacingOne4Header + headerHeight;
			e.Graphics.DrawLine( new Pen( Color.Black, lineWidth ), ruleLeft, lineY, ruleRight, lineY );

			int rowIx = 0;
			foreach( string[] row in rows ) {
				for( int ii = 0; ii < nrCol; ii++ ) {
					PrintAt( e, wCoords[ii], lineY + 0.2f * spacingOne4Header + spacingOne * rowIx, wColumn[ii], row[ii], font, alignment[ii] );
				}
				rowIx++;
			}

			lineY = lineY + spacingOne * rowIx + 3 * spacingOne4Header / 10;
			e.Graphics.DrawLine( new Pen( Color.Black, lineWidth ), ruleLeft, lineY, ruleRight, lineY );
			// The height returned includes one body line of spacing below the bottom rule, so
			// whatever prints next does not touch it.
			return lineY - top + spacingOne;
		}

		/// <summary>
		///     Функция проводит измерения абзаца текста как если он будет напечатан
		///     с заданным шрифтом.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="font"></param>
		/// <param name="paragraph"></param>
		/// <returns>Графические размеры абзаца в точках</returns>
		private SizeF Measure(
			PrintPageEventArgs e,
			string paragraph,
			Font font ) {

			// The cached line height is static and keyed only by the font reference, so it is
			// shared by all instances. PrintAt uses lastSpacing from the Measure call just before
			// it, so the two calls have to stay in that order.
			if( font != lastFont ) {
				// cache last for more speed :)
				lastFont = font;
				lastSpacing = e.Graphics.MeasureString( "Abcgq", font ).Height;
			}

			string[] str = paragraph.Split( '~' );
			float w = 0f; // max width
			foreach( string s in str ) {
				float ww = e.Graphics.MeasureString( s, font ).Width;
				if( ww > w ) w = ww;
			}
			// Lines are stacked at 80% of the font's line height. For example, three lines at 20
			// px give 0.8*3*20 + 0.2 = 48.2.
			return new SizeF( w, ( 0.8f * str.Length ) * lastSpacing + 0.2f );
		}

		/// <summary>
		///     Функция печати абзаца текста 
		///     с переносами строк (разделитель '~'), выровненными
		///     в пределах заданной ширины.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="x">Позиция от верхнего левого угла страницы</param>
		/// <param name="y">Позиция от верхнего левого угла страницы</param>
		/// <param name="width">Ширина области выравнивания</param>
		/// <param name="paragraph"></param>
		/// <param name="font"></param>
		/// <param name="alignment"></param>
		private void PrintAt(
			PrintPageEventArgs e,
			float x,
			float y,
			float width,
			string paragraph,
			Font font,
			Alignment alignment ) {

			// This call is kept for its side effect of refreshing lastSpacing for this font before
			// line stepping.
			var measured = Measure( e, paragraph, font );

			string[] str = paragraph.Split( '~' );
			foreach( string line in str ) {
				float xx;
				switch( alignment ) {
					case Alignment.Center:
					// Centering and right alignment work per line, inside the given width. With
					// width 0, Right would put the text to the left of x.
					xx = x + ( width - e.Graphics.MeasureString( line, font ).Width ) / 2; break;

					case Alignment.Right:
					xx = x + width - e.Graphics.MeasureString( line, font ).Width; break;

					default: //  case Alignment.Left:
					xx = x; break;
				}
				e.Graphics.DrawString( line, font, Brushes.Black, new PointF( xx, y ) );
				y += 0.8f * lastSpacing;
			}
		}
	}
}
