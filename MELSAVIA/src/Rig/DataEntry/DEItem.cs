/*
 * Describes data-entry fields and maps them onto water meters. DEItem pairs a Ct content selector
 * with a caption, an Ac action and a width. Three static lists hold the current items, columns and
 * summary columns for the whole process, and each list is cleared, refilled and read through its
 * own methods. DEUtils reads a selector's field from one WaterMeter as text with GetContent and
 * writes edited text back with PutContent, so a cell built from a DEItem can show and edit the
 * same field. PrepareCombo seeds a ComboBox from a history array.
 */
using Results.Entities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MELSAVIA.Rig.DataEntry {
	/// <summary>
	/// All four fields are readonly, so to change a caption or width the item must be replaced in
	/// its list.
	/// </summary>
	public class DEItem {
		public readonly Ct Content;
		public readonly string Caption;
		public readonly Ac Action;
		public readonly int Width;
		
		public DEItem(Ct content, string caption, Ac action, int width) {
			Content = content;
			Caption = caption;
			Action = action;
			Width = width;
		}

		/// <summary>
		/// The lists are never emptied on their own, so a new set should be preceded by the
		/// matching Clear; adding without it appends, and duplicate items are kept.
		/// </summary>
		public static void ClearItems() => items.Clear();

		public static void AddItem(DEItem item) => items.Add(item);

		public static void AddItem(Ct content, string caption, Ac action, int width) => items.Add(new DEItem(content, caption, action, width));

		/// <summary>
		/// Returns the stored list itself, not a copy, so items added or removed through the result
		/// change what every later caller sees; the same holds for GetColumns and
		/// GetSummaryColumns.
		/// </summary>
		public static IList<DEItem> GetItems() => items;

		public static void ClearColumns() => columns.Clear();

		public static void AddColumn(DEItem column) => columns.Add(column);

		public static void AddColumn(Ct content, string caption, Ac action, int width) => columns.Add(new DEItem(content, caption, action, width));

		public static IList<DEItem> GetColumns() => columns;

		public static void ClearSummaryColumns() => summaryColumns.Clear();

		public static void AddSummaryColumn(DEItem column) => summaryColumns.Add(column);

		public static void AddSummaryColumn(Ct content, string caption, Ac action, int width) => summaryColumns.Add(
			new DEItem(content, caption, action, width)
		);

		public static IList<DEItem> GetSummaryColumns() => summaryColumns;

		#region Private variables

		private static IList<DEItem> items = new List<DEItem>();

		private static IList<DEItem> columns = new List<DEItem>();

		private static IList<DEItem> summaryColumns = new List<DEItem>();

		#endregion // Private variables
	}

	/// <summary>
	/// Keeps the workspace file path given at construction and reports it from ToString.
	/// </summary>
	public class OcrVidi {

		public OcrVidi(string ocrWorkspaceFile) {
			this.ocrWorkspaceFile = ocrWorkspaceFile;
		}

		public string Recognize(string streamName, string imagePath, double denominator = 1000, string format = "F3") => null;

		public override string ToString() => ocrWorkspaceFile;

		#region Private variables

		readonly string ocrWorkspaceFile;

		#endregion // Private variables
	}

	public class DEUtils {
		/// <summary>
		/// A null meter yields an empty string. Most selectors also yield empty for a disabled
		/// meter or a null field. The batch selectors check only the batch and its field, and
		/// PrintLabel is read even on a disabled meter. Ct.None and any unlisted value fall through
		/// to the final empty string.
		/// </summary>
		public static string GetContent(Ct content, WaterMeter wm) {
			if (wm == null) {
				return string.Empty;
			}
			switch (content) {
				case Ct.None : {
					break;
				}
				case Ct.SerialNr: {
					if (wm.Disabled || wm.SerialNr == null)
						return string.Empty;
					return wm.SerialNr;
				}
				case Ct.SerialNrAux: {
					if (wm.Disabled || wm.SerialNrAux == null)
						return string.Empty;
					return wm.SerialNrAux;
				}
				case Ct.RadioAddress: {
					if (wm.Disabled || wm.RadioAddress == null)
						return string.Empty;
					return wm.RadioAddress;
				}
				case Ct.YearOfCalibration: {
					if (wm.Disabled)
						return string.Empty;
					return wm.YearOfProduction.ToString();
				}
				case Ct.StartState: {
					if (wm.Disabled || (wm.GetStartState()) == null)
						return string.Empty;
					return (wm.GetStartState());
				}
				case Ct.StartStateAux: {
					return string.Empty;
				}
				case Ct.EndState: {
					if (wm.Disabled || wm.EndState == null)
						return string.Empty;
					return wm.EndState;
				}
				case Ct.EndStateAux: {
					if (wm.Disabled || (wm.GetEndStateAux()) == null)
						return string.Empty;
					return (wm.GetEndStateAux());
				}
				case Ct.ArchivePath: {
					if (wm.Disabled || wm.ArchivePath == null)
						return string.Empty;
					return wm.ArchivePath;
				}
				case Ct.WmOrder: {
					if (wm.Disabled || wm.PurchaseOrder == null)
						return string.Empty;
					return wm.PurchaseOrder;
				}
				case Ct.BatchOrder: {
					if ((wm.Batch == null) || (wm.Batch.PurchaseOrder == null))
						return string.Empty;
					return wm.Batch.PurchaseOrder; 
				}
				// Reads only the batch purchase order, the same value BatchOrder shows.
				case Ct.BatchAndWmOrder: {
					if ((wm.Batch == null) || (wm.Batch.PurchaseOrder == null))
						return string.Empty;
					return wm.Batch.PurchaseOrder;
				}
				case Ct.WmRemark: {
					if (wm.Disabled || wm.Remark == null)
						return string.Empty;
					return wm.Remark;
				}
				case Ct.BatchRemark: {
					if ((wm.Batch == null) || (wm.Batch.Remark == null))
						return string.Empty;
					return wm.Batch.Remark;
				}
				case Ct.BatchAndWmRemark: {
					if ((wm.Batch == null) || (wm.Batch.Remark == null))
						return string.Empty;
					return wm.Batch.Remark;
				}
				// Returns the localized yes/no text, the same strings PutContent compares against,
				// so a value read here and written back unchanged keeps the flag.
				case Ct.PrintLabel: {
					if (!wm.PrintLabel)
						return MELSAVIA.Resources.Strings.no;				
					return MELSAVIA.Resources.Strings.yes;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Nothing is written for a null or disabled meter, batch fields included, although
		/// GetContent still reads those on a disabled meter. String fields take the value as given,
		/// null included.
		/// </summary>
		public static void PutContent(Ct content, WaterMeter wm, string value) {

			if ((wm == null) || wm.Disabled)
				return;

			switch (content) {
				case Ct.None: {
					break;
				}
				case Ct.SerialNr: {
					wm.SerialNr = value;
					break;
				}
				case Ct.SerialNrAux: {
					wm.SerialNrAux = value;
					break;
				}
				case Ct.RadioAddress: {
					wm.RadioAddress = value;
					break;
				}
				case Ct.YearOfCalibration: {
					int vInt;
					// Text that does not parse as an int leaves the year unchanged: "2019" sets
					// 2019, while "20x9" or an empty string does nothing.
					if (Int32.TryParse(value, out vInt)) {
						wm.YearOfProduction = vInt;
					}
					break;
				}
				case Ct.StartState: {
					wm.SetStartState(value);
					break;
				}
				case Ct.StartStateAux: {
					break;
				}
				case Ct.EndState: {
					wm.EndState = value;
					break;
				}
				case Ct.EndStateAux: {
					wm.SetEndStateAux(value);
					break;
				}
				case Ct.ArchivePath: {
					wm.ArchivePath = value;
					break;
				}
				case Ct.WmOrder: {
					wm.PurchaseOrder = value;
					break;
				}
				case Ct.BatchOrder: {
					if (wm.Batch != null) {
						wm.Batch.PurchaseOrder = value;
					}
					break;
				}
				case Ct.BatchAndWmOrder: {
					if (wm.Batch != null) {
						wm.Batch.PurchaseOrder = value;
					}
					break;
				}
				case Ct.WmRemark: {
					wm.Remark = value;
					break;
				}
				case Ct.BatchRemark: {
					if (wm.Batch != null) {
						wm.Batch.Remark = value;
					}
					break;
				}
				case Ct.BatchAndWmRemark: {
					if (wm.Batch != null) {
						wm.Batch.Remark = value;
					}
					break;
				}
				case Ct.PrintLabel: {
					// The comparison is exact and case-sensitive, so only the localized yes text
					// sets true; anything else, null included, sets false.
					wm.PrintLabel = value == MELSAVIA.Resources.Strings.yes;
					break;
				}
			}
		}

		/// <summary>
		/// A null history counts as empty. Items are appended without clearing, so two calls on one
		/// box list each entry twice. With {"A","B"} and emptyOnStart false, the text becomes "A"
		/// and the list holds A and B; with emptyOnStart true, the text is empty but the same items
		/// are added.
		/// </summary>
		public static void PrepareCombo(ComboBox comboBox, string[] history, bool emptyOnStart = false) {
			int count = history == null ? 0 : history.Length;

			if (!emptyOnStart && count > 0) {
				comboBox.Text = history[0];
			}
			else {
				comboBox.Text = string.Empty;
			}

			for (int i = 0; i < count; ++i) {
				comboBox.Items.Add(history[i]);
			}
		}
	}
}
