using System.Globalization;
using Common;

namespace Results.Output.Printers.Zapiska {
	/// <summary>
	/// Layout and content settings for the batch report. Text fields use '~' as the line break.
	/// </summary>
	public class ZapiskaPrinterCfg {
		/// <summary>
		/// Альбомный или портретный формат печати.
		/// </summary>
		public PageOrientation PageOrientation;
		/// <summary>
		/// Это имя файла шаблона (бланка) для печати.
		/// </summary>
		public string Template;
		/// <summary>
		/// Верхнее служебное поле страницы [точки].
		/// </summary>
		public int TopMargin;
		/// <summary>
		/// Нижнее служебное поле страницы [точки].
		/// </summary>
		public int BottomMargin;
		/// <summary>
		/// Левое служебное поле страницы [точки].
		/// </summary>
		public int LeftMargin;
		/// <summary>
		/// Шрифт заголовка таблицы.
		/// </summary>
		public string TitFntFml;
		/// <summary>
		/// Размер шрифта заголовка таблицы.
		/// </summary>
		public int TitFntSz;
		/// <summary>
		/// Стиль шрифта заголовка таблицы.
		/// </summary>
		public int TitFntSty;
		/// <summary>
		/// Шрифт шапки таблицы (панель с названиями колонок).
		/// </summary>
		public string HdrFntFml;
		/// <summary>
		/// Размер шрифта шапки таблицы (панель с названиями колонок).
		/// </summary>
		public int HdrFntSz;
		/// <summary>
		/// Стиль шрифта шапки таблицы (панель с названиями колонок).
		/// </summary>
		public int HdrFntSty;
		/// <summary>
		/// Шрифт тела таблицы.
		/// </summary>
		public string BodyFntFml;
		/// <summary>
		/// Размер шрифта тела таблицы.
		/// </summary>
		public int BodyFntSz;
		/// <summary>
		/// Стиль шрифта тела таблицы.
		/// </summary>
		public int BodyFntSty;
		/// <summary>
		/// Шрифт подвала таблицы.
		/// </summary>
		public string FooterFntFml;
		/// <summary>
		/// Размер шрифта подвала таблицы.
		/// </summary>
		public int FooterFntSz;
		/// <summary>
		/// Стиль шрифта подвала таблицы.
		/// </summary>
		public int FooterFntSty;
		/// <summary>
		/// Промежуток для отладки (запрет печати во время тестирования).
		/// </summary>
		public bool SupressPrinting;
		/// <summary>
		/// Печатать только годные счетчики. 
		/// </summary>
		public bool GoodOnly;
		/// <summary>
		/// Выбор формата представления чисел для печати. 
		/// </summary>
		public CultureInfo CultureInfo;
		/// <summary>
		/// Заголовок таблицы (название бланка).
		/// </summary>
		public string Header;
		/* Columns in tables */
		public int ColW0Pct; // фактически задает отступ для колонок ниже
		/// <summary>
		/// Each percentage adds to the left offsets of the next column. Column n starts at the sum
		/// of percentages 0 through n of the printable width.
		/// </summary>
		public int ColW1Pct;
		public int ColW2Pct;
		/// <summary>
		///  СПИСОК ЭЛЕМЕНТОВ ДЛЯ ПЕЧАТИ В ВЕРХНЕЙ ЧАСТИ ТАБЛИЦЫ ДЛЯ ПЕРВОЙ КОЛОНКИ.
		/// </summary>
		public string[] CommonItems1;
		/// <summary>
		///  СПИСОК ЭЛЕМЕНТОВ ДЛЯ ПЕЧАТИ В ВЕРХНЕЙ ЧАСТИ ТАБЛИЦЫ ДЛЯ ВТОРОЙ КОЛОНКИ.
		/// </summary>
		public string[] CommonItems2;
		/// <summary>
		///  СПИСОК ЭЛЕМЕНТОВ ДЛЯ ПЕЧАТИ В ВЕРХНЕЙ ЧАСТИ ТАБЛИЦЫ ДЛЯ ТРЕТЬЕЙ КОЛОНКИ.
		/// </summary>
		public string[] CommonItems3;
		/// <summary>
		///  НАЗВАНИЕ КОЛОНОК И ДАННЫХ НА ПЕЧАТЬ (ЭТО СПИСОК КОЛОНОК ТАБЛИЦЫ).
		/// </summary>
		public string[] SelectedItems;
		// Below:
		public int BelowW0Pct;
		/// <summary>
		/// Below columns use the same cumulative-percentage scheme as the common columns, with
		/// BelowW0Pct as the shared offset.
		/// </summary>
		public int BelowW1Pct;
		public int BelowW2Pct;
		/// <summary>
		///  СПИСОК ЭЛЕМЕНТОВ ДЛЯ ПЕЧАТИ В НИЖНЕЙ ЧАСТИ ТАБЛИЦЫ ДЛЯ ПЕРВОЙ КОЛОНКИ.
		/// </summary>
		public string[] BelowItems1;
		/// <summary>
		///  СПИСОК ЭЛЕМЕНТОВ ДЛЯ ПЕЧАТИ В НИЖНЕЙ ЧАСТИ ТАБЛИЦЫ ДЛЯ ВТОРОЙ КОЛОНКИ.
		/// </summary>
		public string[] BelowItems2;
		/// <summary>
		///  СПИСОК ЭЛЕМЕНТОВ ДЛЯ ПЕЧАТИ В НИЖНЕЙ ЧАСТИ ТАБЛИЦЫ ДЛЯ ТРЕТЬЕЙ КОЛОНКИ.
		/// </summary>
		public string[] BelowItems3;
		/// <summary>
		///  ПОДВАЛ НА ВСЕХ СТРАНИЦАХ ОТЧЕТА.
		/// </summary>
		public string Footer;
	}
}
