/*
 * Shared display constants: the DPI that counts as 100% scaling, day-first date and date-time
 * formats, and a fixed earliest and latest date.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using Common;

namespace MELSAVIA.UI;

public static class Constants
{
	public const int Dpi100pct = 96;

	public const string DateFormat = "dd.MM.yyyy";

	public const string DateTimeFormat = "dd.MM.yyyy HH:mm";

	public static readonly DateTime MinDate = new DateTime(2016, 1, 1);

	public static readonly DateTime MaxDate = new DateTime(2039, 12, 31);
}
