/*
 * Static helpers shared across the application: culture-tolerant number parsing, lookup of valves
 * named in semicolon-separated lists, parsing of per-index percentage lists, number and
 * bit-pattern formatting, a compact timestamp, a file-name check, and mapping of text to
 * serial-port settings. Every parser tries the current culture first, then the invariant culture,
 * then Program.AltCulture when it is non-null, and stops at the first success. The U, S and E
 * variants differ only in number styles: U allows a decimal point only, S adds a leading sign, and
 * E also adds an exponent. None of the styles allow white space or group separators.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Permissions;
using System.Windows.Forms;
using Common;
using Config.Entities;
using Dirichlet.Numerics;
using Results.Entities;
using MELSAVIA.Rig;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA;

public static class Utils
{
	/// <summary>
	/// The fixed-point format for the significant digits (Common.Utils.SignificantDigitsToFmt).
	/// </summary>
	public static string SignificantDigitsToFmt(double value, int digits)
	{
		return Common.Utils.SignificantDigitsToFmt(value, digits);
	}

	/// <summary>
	/// The value with the significant digits (Common.Utils.ToNiceString).
	/// </summary>
	public static string ToNiceString(double value, int significantDigits)
	{
		return Common.Utils.ToNiceString(value, significantDigits);
	}

	/// <summary>
	/// The power users' check of the users part (Users.Entities.User.IsPowerUser).
	/// </summary>
	public static bool IsPowerUser(string userName, string password)
	{
		return Users.Entities.User.IsPowerUser(userName, password);
	}

	/// <summary>
	/// Returns false only when all cultures reject the text; result is then 0, as left by the last
	/// failed TryParse. Because a sign is not allowed, "-2" fails in every culture. With a current
	/// culture that uses a comma as decimal separator, "2.5" fails the first attempt and the
	/// invariant pass yields 2.5.
	/// </summary>
	public static bool TryParseUFloat(this string text, out float result)
	{
		if (float.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out result))
		{
			return true;
		}
		if (float.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result))
		{
			return true;
		}
		if (Program.AltCulture != null && float.TryParse(text, NumberStyles.AllowDecimalPoint, Program.AltCulture, out result))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the same culture order as TryParseUFloat but returns dfltVal on failure, so a caller
	/// cannot tell a parsed value equal to dfltVal from unparseable text.
	/// </summary>
	public static float ParseUFloat(this string text, float dfltVal)
	{
		float result;
		if (float.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out result))
		{
			return result;
		}
		if (float.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		if (Program.AltCulture != null && float.TryParse(text, NumberStyles.AllowDecimalPoint, Program.AltCulture, out result))
		{
			return result;
		}
		return dfltVal;
	}

	/// <summary>
	/// Failure gives 0, the same result as the text "0".
	/// </summary>
	public static float ParseUFloat(this string text)
	{
		return ParseUFloat(text, 0f);
	}

	/// <summary>
	/// Adds AllowLeadingSign, so "-3.5" parses; with no exponent allowed, "1e3" still fails.
	/// </summary>
	public static bool TryParseSFloat(this string text, out float result)
	{
		if (float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out result))
		{
			return true;
		}
		if (float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result))
		{
			return true;
		}
		if (Program.AltCulture != null && float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Program.AltCulture, out result))
		{
			return true;
		}
		return false;
	}

	public static float ParseSFloat(this string text, float dfltVal)
	{
		float result;
		if (float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out result))
		{
			return result;
		}
		if (float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		if (Program.AltCulture != null && float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Program.AltCulture, out result))
		{
			return result;
		}
		return dfltVal;
	}

	public static float ParseSFloat(this string text)
	{
		return ParseSFloat(text, 0f);
	}

	/// <summary>
	/// Adds AllowExponent, so "1.5e-3" parses to 0.0015 in the invariant culture.
	/// </summary>
	public static bool TryParseEFloat(this string text, out float result)
	{
		if (float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out result))
		{
			return true;
		}
		if (float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out result))
		{
			return true;
		}
		if (Program.AltCulture != null && float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, Program.AltCulture, out result))
		{
			return true;
		}
		return false;
	}

	public static float ParseEFloat(this string text, float dfltVal)
	{
		float result;
		if (float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out result))
		{
			return result;
		}
		if (float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		if (Program.AltCulture != null && float.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, Program.AltCulture, out result))
		{
			return result;
		}
		return dfltVal;
	}

	public static float ParseEFloat(this string text)
	{
		return ParseEFloat(text, 0f);
	}

	/// <summary>
	/// The double versions below mirror the float versions above, with the same culture order and
	/// styles but double precision.
	/// </summary>
	public static bool TryParseUDouble(this string text, out double result)
	{
		if (double.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out result))
		{
			return true;
		}
		if (double.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result))
		{
			return true;
		}
		if (Program.AltCulture != null && double.TryParse(text, NumberStyles.AllowDecimalPoint, Program.AltCulture, out result))
		{
			return true;
		}
		return false;
	}

	public static double ParseUDouble(this string text, double dfltVal)
	{
		double result;
		if (double.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out result))
		{
			return result;
		}
		if (double.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		if (Program.AltCulture != null && double.TryParse(text, NumberStyles.AllowDecimalPoint, Program.AltCulture, out result))
		{
			return result;
		}
		return dfltVal;
	}

	public static double ParseUDouble(this string text)
	{
		return ParseUDouble(text, 0.0);
	}

	public static bool TryParseSDouble(this string text, out double result)
	{
		if (double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out result))
		{
			return true;
		}
		if (double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result))
		{
			return true;
		}
		if (Program.AltCulture != null && double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Program.AltCulture, out result))
		{
			return true;
		}
		return false;
	}

	public static double ParseSDouble(this string text, double dfltVal)
	{
		double result;
		if (double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out result))
		{
			return result;
		}
		if (double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		if (Program.AltCulture != null && double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Program.AltCulture, out result))
		{
			return result;
		}
		return dfltVal;
	}

	public static double ParseSDouble(this string text)
	{
		return ParseSDouble(text, 0.0);
	}

	public static bool TryParseEDouble(this string text, out double result)
	{
		if (double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out result))
		{
			return true;
		}
		if (double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out result))
		{
			return true;
		}
		if (Program.AltCulture != null && double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, Program.AltCulture, out result))
		{
			return true;
		}
		return false;
	}

	public static double ParseEDouble(this string text, double dfltVal)
	{
		double result;
		if (double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out result))
		{
			return result;
		}
		if (double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		if (Program.AltCulture != null && double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, Program.AltCulture, out result))
		{
			return result;
		}
		return dfltVal;
	}

	public static double ParseEDouble(this string text)
	{
		return ParseEDouble(text, 0.0);
	}

	/// <summary>
	/// Splits ValvesOpen on ';' and resolves each name with MelsaviaComponents.FindComponent,
	/// casting the result to IValve. A null entity or a null or empty string gives an empty list. A
	/// null lookup result is added as null, a found object that is not an IValve makes the cast
	/// throw, and an empty piece (as after a trailing ';') is looked up like any other name.
	/// </summary>
	public static IList<IValve> ValvesOpen(IHasValves entity)
	{
		List<IValve> list = new List<IValve>();
		if (entity != null && entity.ValvesOpen != null && entity.ValvesOpen != string.Empty)
		{
			string[] array = entity.ValvesOpen.Split(new char[1] { ';' });
			for (int i = 0; i < array.Length; i++)
			{
				IValve item = (IValve)MelsaviaComponents.FindComponent(array[i]);
				list.Add(item);
			}
		}
		return list;
	}

	/// <summary>
	/// Same as ValvesOpen but reads ValvesClose.
	/// </summary>
	public static IList<IValve> ValvesClose(IHasValves entity)
	{
		List<IValve> list = new List<IValve>();
		if (entity != null && entity.ValvesClose != null && entity.ValvesClose != string.Empty)
		{
			string[] array = entity.ValvesClose.Split(new char[1] { ';' });
			for (int i = 0; i < array.Length; i++)
			{
				IValve item = (IValve)MelsaviaComponents.FindComponent(array[i]);
				list.Add(item);
			}
		}
		return list;
	}

	/// <summary>
	/// Changes the Position of the existing items in place; only the first min(piece count, Count)
	/// items are touched and the rest keep their values. A piece that parses as 0 to 100 is stored,
	/// and anything else stores -1. Example: "20;abc;150" on four items sets 20, -1 and -1 and
	/// leaves the fourth unchanged.
	/// </summary>
	public static void UpdateRegVPositionsFromStr(ref IList<RegValvePosition> regVPositions, string regVPositionsStr)
	{
		// A null or empty string yields no pieces, so no position changes.
		string[] array = (string.IsNullOrEmpty(regVPositionsStr) ? new string[0] : regVPositionsStr.Split(new char[1] { ';' }));
		for (int i = 0; i < Math.Min(array.Length, regVPositions.Count); i++)
		{
			if (TryParseUFloat(array[i], out var result) && result >= 0f && result <= 100f)
			{
				regVPositions[i].Position = result;
			}
			else
			{
				regVPositions[i].Position = -1f;
			}
		}
	}

	/// <summary>
	/// Returns one entry per pump in SequenceBase.PumpsWithFM, indexed like the pieces of the
	/// string. Each entry is the value when the piece parses as 0 to 100, -2 when the piece is
	/// exactly "Dflt", and -1 when it is missing or invalid. Example with three pumps and
	/// "40;Dflt": 40, -2, -1. Pieces beyond the pump count are ignored.
	/// </summary>
	public static float[] GetPumpWithFMPcts(string pumpWithFMPcts)
	{
		int count = SequenceBase.PumpsWithFM.Count;
		float[] array = new float[count];
		string[] array2 = (string.IsNullOrEmpty(pumpWithFMPcts) ? new string[0] : pumpWithFMPcts.Split(new char[1] { ';' }));
		for (int i = 0; i < count; i++)
		{
			// The range test runs before the "Dflt" test, and both branches check i against the
			// piece count first, so a short list falls through to -1.
			if (i < array2.Length && TryParseUFloat(array2[i], out var result) && result >= 0f && result <= 100f)
			{
				array[i] = result;
			}
			else if (i < array2.Length && array2[i].Equals("Dflt"))
			{
				array[i] = -2f;
			}
			else
			{
				array[i] = -1f;
			}
		}
		return array;
	}

	/// <summary>
	/// wmNr1 counts from 1, and 0 maps to 0. When combined, the number is returned unchanged.
	/// Otherwise the numbers are grouped in blocks of Data.LineSize; with a LineSize of 4, the
	/// numbers 1 to 4 give 1 and 5 gives 2.
	/// </summary>
	public static int PartNr(int wmNr1, bool combined)
	{
		if (wmNr1 == 0)
		{
			return 0;
		}
		if (combined)
		{
			return wmNr1;
		}
		return 1 + (wmNr1 - 1) / Data.LineSize;
	}

	/// <summary>
	/// With Repeats equal to 1 only the name is shown; otherwise, for example, name "Flow" on
	/// repetition 2 of 3 gives "Flow (2/3)".
	/// </summary>
	public static string TestTitle(TestData testData, int repetitonNr)
	{
		if (testData.Repeats == 1)
		{
			return testData.Name;
		}
		return $"{testData.Name} ({repetitonNr}/{testData.Repeats})";
	}

	/// <summary>
	/// Widens the float to double, so formatting works on the widened value.
	/// </summary>
	public static string FloatToStr(float value, int significantDigits)
	{
		return DoubleToStr(value, significantDigits);
	}

	public static string FloatToStr(float value, int significantDigits, bool altCulture)
	{
		return DoubleToStr(value, significantDigits, altCulture);
	}

	public static string DoubleToStr(double value, int significantDigits)
	{
		return DoubleToStr(value, significantDigits, altCulture: false);
	}

	/// <summary>
	/// Values within plus or minus the smallest positive float, including negative zero, print as
	/// "0". Up to 5 significant digits use the format from Common.Utils.SignificantDigitsToFmt.
	/// Larger counts fall back to the default ToString and ignore significantDigits. altCulture
	/// selects Program.AltCulture instead of the current culture.
	/// </summary>
	public static string DoubleToStr(double value, int significantDigits, bool altCulture)
	{
		if (-1.401298464324817E-45 <= value && value <= 1.401298464324817E-45)
		{
			return "0";
		}
		if (significantDigits <= 5)
		{
			string format = Common.Utils.SignificantDigitsToFmt(value, significantDigits);
			if (!altCulture)
			{
				return value.ToString(format);
			}
			return value.ToString(format, Program.AltCulture);
		}
		if (!altCulture)
		{
			return value.ToString();
		}
		return value.ToString(Program.AltCulture);
	}

	/// <summary>
	/// Prints the low 96 bits as six 4-digit hex groups, most significant first, with a space after
	/// the second group; higher bits are not shown. Example: a route of 1 prints "0000-0000
	/// 0000-0000-0000-0001".
	/// </summary>
	public static string RouteToStr(UInt128 route)
	{
		return $"{(route >> 80) & 0xFFFFu:X4}-{(route >> 64) & 0xFFFFu:X4} {(route >> 48) & 0xFFFFu:X4}-{(route >> 32) & 0xFFFFu:X4}-{(route >> 16) & 0xFFFFu:X4}-{route & 0xFFFFu:X4}";
	}

	/// <summary>
	/// Prints the low 88 bits as eleven 8-bit binary groups joined by '-', with "---" after the
	/// third and the seventh group, giving a 3, 4, 4 split of bytes.
	/// </summary>
	public static string ToBin88(UInt128 route)
	{
		return $"{ToBin8((route >> 80) & 0xFFu)}-{ToBin8((route >> 72) & 0xFFu)}-{ToBin8((route >> 64) & 0xFFu)}---{ToBin8((route >> 56) & 0xFFu)}-{ToBin8((route >> 48) & 0xFFu)}-{ToBin8((route >> 40) & 0xFFu)}-{ToBin8((route >> 32) & 0xFFu)}---{ToBin8((route >> 24) & 0xFFu)}-{ToBin8((route >> 16) & 0xFFu)}-{ToBin8((route >> 8) & 0xFFu)}-{ToBin8(route & 0xFFu)}";
	}

	/// <summary>
	/// Prints the low 40 bits as five dash-separated 8-bit binary groups, most significant first.
	/// </summary>
	public static string ToBin40(ulong val)
	{
		return $"{ToBin8((val >> 32) & 0xFF)}-{ToBin8((val >> 24) & 0xFF)}-{ToBin8((val >> 16) & 0xFF)}-{ToBin8((val >> 8) & 0xFF)}-{ToBin8(val & 0xFF)}";
	}

	/// <summary>
	/// The cast to byte keeps only the low 8 bits; the switch then left-pads the binary text to 8
	/// characters, so 5 gives "00000101" and 0 gives "00000000".
	/// </summary>
	public static string ToBin8(ulong val)
	{
		string text = Convert.ToString((byte)val, 2);
		switch (text.Length)
		{
		case 1:
			return "0000000" + text;
		case 2:
			return "000000" + text;
		case 3:
			return "00000" + text;
		case 4:
			return "0000" + text;
		case 5:
			return "000" + text;
		case 6:
			return "00" + text;
		case 7:
			return "0" + text;
		default:
			return text;
		}
	}

	/// <summary>
	/// Builds the stamp from date fields as year, two-digit month and day, '_', then two-digit hour
	/// and minute, with no seconds. The year is not padded.
	/// </summary>
	public static string ToMyString(DateTime dateTime)
	{
		return $"{dateTime.Year}{dateTime.Month:D2}{dateTime.Day:D2}_{dateTime.Hour:D2}{dateTime.Minute:D2}";
	}

	/// <summary>
	/// Rejects a name that contains any of \ / : * ? " &lt; &gt; |; any other text passes. A null
	/// name throws.
	/// </summary>
	public static bool IsGoodFName(string fname)
	{
		if (!fname.Contains('\\') && !fname.Contains('/') && !fname.Contains(':') && !fname.Contains('*') && !fname.Contains('?') && !fname.Contains('"') && !fname.Contains('<') && !fname.Contains('>'))
		{
			return !fname.Contains('|');
		}
		return false;
	}

	/// <summary>
	/// Compares str exactly and case-sensitively with each Parity member name, so "Even" matches
	/// but "even" returns defaultParity. A null str throws at the first Equals.
	/// </summary>
	public static Parity GetParity(string str, Parity defaultParity = Parity.None)
	{
		if (str.Equals(Parity.None.ToString()))
		{
			return Parity.None;
		}
		if (str.Equals(Parity.Even.ToString()))
		{
			return Parity.Even;
		}
		if (str.Equals(Parity.Odd.ToString()))
		{
			return Parity.Odd;
		}
		if (str.Equals(Parity.Mark.ToString()))
		{
			return Parity.Mark;
		}
		if (str.Equals(Parity.Space.ToString()))
		{
			return Parity.Space;
		}
		return defaultParity;
	}

	/// <summary>
	/// Same exact-name matching as GetParity, over the StopBits names None, One, OnePointFive and
	/// Two.
	/// </summary>
	public static StopBits GetStopBits(string str, StopBits defaultStopBits = StopBits.One)
	{
		if (str.Equals(StopBits.None.ToString()))
		{
			return StopBits.None;
		}
		if (str.Equals(StopBits.One.ToString()))
		{
			return StopBits.One;
		}
		if (str.Equals(StopBits.OnePointFive.ToString()))
		{
			return StopBits.OnePointFive;
		}
		if (str.Equals(StopBits.Two.ToString()))
		{
			return StopBits.Two;
		}
		return defaultStopBits;
	}

	/// <summary>
	/// Same exact-name matching as GetParity, over the four Handshake member names.
	/// </summary>
	public static Handshake GetHandshake(string str, Handshake defaultHandshake = Handshake.None)
	{
		if (str.Equals(Handshake.None.ToString()))
		{
			return Handshake.None;
		}
		if (str.Equals(Handshake.RequestToSend.ToString()))
		{
			return Handshake.RequestToSend;
		}
		if (str.Equals(Handshake.XOnXOff.ToString()))
		{
			return Handshake.XOnXOff;
		}
		if (str.Equals(Handshake.RequestToSendXOnXOff.ToString()))
		{
			return Handshake.RequestToSendXOnXOff;
		}
		return defaultHandshake;
	}
}
