/*
 * Builds printable grid tables of water-meter test results and a WinForms chart of measured
 * relative error against flow, with error-limit curves. A Table holds rows of Cell arrays. Measure
 * turns cell sizes and the TableStyle into column widths, row heights and line positions, and
 * caches them in private arrays. Draw reuses that cache, measuring first if nothing is cached, to
 * draw borders and print text through PrintersCommon.PrintAt. The static factories fill a Table
 * from a meter's qualifying results and set the static WMeterRsltItemSpec.TableRowNr and
 * TableColumnNr counters before each Print call. WMChart builds the chart on a logarithmic flow
 * axis.
 */
using Common;
using Common.Printers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Results.Entities;
using Results.Resources;

namespace Results.Output
{
    /// <summary>
    /// A grid of Cell objects with fixed column count, drawn onto a print page at a given origin.
    /// </summary>
    public class Table
    {
        #region Properties

        /// <summary>
        /// Fixed at construction. AddRow accepts only rows of exactly this length, so every stored
        /// row can be indexed from 0 to ColumnsCount-1.
        /// </summary>
        public readonly int ColumnsCount;
        public readonly string AutoTestParam;

        /// <summary>
        /// Counts the rows accepted by AddRow, including a header row if the caller added one.
        /// </summary>
        public int RowsCount
        {
            get { return Cells.Count; }
        }

        /// <summary>
        /// Each entry is one row, in the order added; row 0 is drawn at the top.
        /// </summary>
        public readonly IList<Cell[]> Cells;
        public readonly TableStyle Style;

        #endregion Properties

        #region Initialization

        /// <summary>
        /// A null columnWidth marks the layout as not yet measured, so the first Draw will call
        /// Measure.
        /// </summary>
        public Table(int columnsCount, TableStyle style, string autoTestParam = null)
        {
            ColumnsCount = columnsCount;
            Style = style;
            AutoTestParam = autoTestParam;
            Cells = new List<Cell[]>();
            columnWidth = null;
        }

        /// <summary>
        /// Resetting columnWidth forces the next Draw to measure again. AddRow does not reset it,
        /// so a layout measured before rows were added stays cached until Clear or an explicit
        /// Measure.
        /// </summary>
        public void Clear()
        {
            Cells.Clear();
            columnWidth = null;
        }

        /// <summary>
        /// Null rows and rows of the wrong length are dropped without any error. For example, a
        /// 3-cell row added to a 4-column table is ignored.
        /// </summary>
        public void AddRow(Cell[] rowOfCells)
        {
            if (rowOfCells != null && rowOfCells.Length == ColumnsCount)
            {
                Cells.Add(rowOfCells);
            }
        }

        /// <summary>
        /// With no rows or no columns, Measure returns a zero size and Draw returns top unchanged.
        /// </summary>
        public bool IsEmpty()
        {
            return (RowsCount == 0 || ColumnsCount == 0);
        }

        #endregion Initialization

        /// <summary>
        /// Layout cache filled by Measure and read by Draw. All positions are relative to the
        /// table's top-left corner; Draw adds left and top.
        /// </summary>
        private float width;
        private float height;
        private float[] columnWidth;
        private float[] columnPos;
        /// <summary>
        /// vertLinePos and horizLinePos hold one more entry than there are columns or rows, so the
        /// closing right and bottom lines have a position.
        /// </summary>
        private float[] vertLinePos;
        private float[] rowHeight;
        private float[] rowPos;
        private float[] horizLinePos;

        /// <summary>
        /// Columns are laid out first, then rows. A column reserves LineWidth+MarginX on its left
        /// only if some cell in it has LeftBorder, and always MarginX on its right. For example,
        /// with LineWidth 1, MarginX 2 and a 10-wide bordered column 0: columnPos[0]=0+1+2=3,
        /// vertLinePos[1]=3+10+2=15, and width grows by 10+3+2=15.
        /// </summary>
        public SizeF Measure(PrintPageEventArgs e)
        {
            if (IsEmpty()) return new SizeF(0, 0);

            columnWidth = new float[ColumnsCount];
            columnPos = new float[ColumnsCount];
            vertLinePos = new float[ColumnsCount + 1];
            rowHeight = new float[RowsCount];
            rowPos = new float[RowsCount];
            horizLinePos = new float[RowsCount + 1];
            width = 0; height = 0;
            vertLinePos[0] = 0; horizLinePos[0] = 0;

            for (int col = 0; col < ColumnsCount; col++)
            {
                bool hasLeftBorder = false;
                for (int row = 0; row < RowsCount; row++)
                {
                    // Each cell is measured here, and the row pass below relies on the Size values
                    // set in this loop.
                    Cells[row][col].Measure(e);
                    // A fixed width from Style.ColumnWidths replaces the measured width. Columns
                    // beyond that array's length fall back to the widest measured cell.
                    float w = (Style.ColumnWidths != null && Style.ColumnWidths.Length > col) ? Style.ColumnWidths[col] : Cells[row][col].Size.Width;
                    if (w > columnWidth[col])
                        columnWidth[col] = w;
                    if (Cells[row][col].LeftBorder) hasLeftBorder = true;
                }
                width += columnWidth[col] + (hasLeftBorder ? Style.LineWidth + Style.MarginX : 0) + Style.MarginX;
                columnPos[col] = vertLinePos[col] + (hasLeftBorder ? Style.LineWidth + Style.MarginX : 0);
                vertLinePos[col + 1] = columnPos[col] + columnWidth[col] + Style.MarginX;
            }
            // Row height is the tallest cell in the row. With MarginY 2, LineWidth 1 and a 10-high
            // row 0 that has a top border: rowPos[0]=2, horizLinePos[1]=2+10+1+2=15, and height
            // grows by 15.
            for (int row = 0; row < RowsCount; row++)
            {
                bool hasTopBorder = false;
                for (int col = 0; col < ColumnsCount; col++)
                {
                    if (Cells[row][col].Size.Height > rowHeight[row])
                        rowHeight[row] = Cells[row][col].Size.Height;
                    if (Cells[row][col].TopBorder) hasTopBorder = true;
                }
                height += rowHeight[row] + (hasTopBorder ? Style.LineWidth + Style.MarginY : 0) + Style.MarginY;
                // Unlike columns, the text offset here adds only MarginY. The LineWidth after each
                // row is always added to the next line position, whether or not that row has a
                // border.
                rowPos[row] = horizLinePos[row] + (hasTopBorder ? Style.MarginY : 0);
                horizLinePos[row + 1] = rowPos[row] + rowHeight[row] + Style.LineWidth + Style.MarginY;
            }
            // Only the reported totals lose the trailing margin when no lines are drawn in that
            // direction; the cached positions keep it.
            if (Style.VertLines == TableLines.None) width -= Style.MarginX;
            if (Style.HorizLines == TableLines.None) height -= Style.MarginY;
            return new SizeF(width, height);
        }

        /// <summary>
        /// Returns the y coordinate just below the bottom line, so a caller can place the next item
        /// under the table. The loops run one past the last row and column to reach the closing
        /// bottom and right lines.
        /// </summary>
        public float Draw(PrintPageEventArgs e, float left, float top)
        {
            if (IsEmpty()) return top;
            if (columnWidth == null) Measure(e);
            for (int row = 0; row <= RowsCount; row++)
            {
                for (int col = 0; col <= ColumnsCount; col++)
                {
                    // Draw horizontal line.
                    if (col < ColumnsCount && Style.HorizLines != TableLines.None
                        && (!(row != 0 && row != RowsCount) || Cells[row][col].TopBorder))
                    {
                        // Outer horizontal lines (row 0 and row RowsCount) are always drawn unless
                        // HorizLines is None. Inner ones appear only above cells with TopBorder.
                        // The y coordinate is offset by half the pen width so the stroke lies
                        // below horizLinePos. The segment runs to vertLinePos[col+1]+LineWidth so
                        // adjacent segments join.
                        e.Graphics.DrawLine(new Pen(Color.Black, Style.LineWidth),
                            new PointF(left + vertLinePos[col], top + horizLinePos[row] + (Style.LineWidth / 2)),
                            new PointF(left + vertLinePos[col + 1] + Style.LineWidth, top + horizLinePos[row] + Style.LineWidth / 2));
                    }
                    // Draw vertical line.
                    if (row < RowsCount && Style.VertLines != TableLines.None
                        && (!(col != 0 && col != ColumnsCount) || Cells[row][col].LeftBorder))
                    {
                        // Outer vertical lines are drawn unless VertLines is None; inner ones only
                        // left of cells with LeftBorder. Each segment extends to the next
                        // horizontal line plus LineWidth, so corners meet.
                        e.Graphics.DrawLine(new Pen(Color.Black, Style.LineWidth),
                            new PointF(left + vertLinePos[col] + (Style.LineWidth / 2), top + horizLinePos[row]),
                            new PointF(left + vertLinePos[col] + (Style.LineWidth / 2), top + horizLinePos[row + 1] + Style.LineWidth));
                    }
                    if (row < RowsCount && col < ColumnsCount)
                    {
                        // Cells flagged BottomMerge or RightMerge print nothing. Text comes from
                        // the cell that ends a merged run and is placed at the average position of
                        // the run's cells.
                        if (!Cells[row][col].BottomMerge && !Cells[row][col].RightMerge)
                        {
                            // Walks left over preceding RightMerge cells and averages their
                            // columnPos values. For example, with cells 1 and 2 merged into 3 and
                            // columnPos 10, 30 and 50, the text is placed at (50+30+10)/3 = 30.
                            // The print box is still only columnWidth[col] wide.
                            float w = columnPos[col];
                            int i = 1;
                            for (int j = col - 1; j >= 0 && Cells[row][j].RightMerge; j--)
                            {
                                w += columnPos[j];
                                i++;
                            }
                            w = w / i;
                            // Same averaging vertically, over preceding BottomMerge cells in this
                            // column, using rowPos.
                            float h = rowPos[row];
                            i = 1;
                            for (int j = row - 1; j >= 0 && Cells[j][col].BottomMerge; j--)
                            {
                                h += rowPos[j];
                                i++;
                            }
                            h = h / i;
                            // Print text.
                            PrintersCommon.PrintAt(e, Cells[row][col].Text, Cells[row][col].Font, left + w, top + h,
                                columnWidth[col], rowHeight[row], Cells[row][col].HorizAlignment, Cells[row][col].VertAlignment);
                        }
                    }
                }
            }
            // Bottom line position plus its width, offset by top.
            return top + horizLinePos[RowsCount] + Style.LineWidth;
        }

        #region CreateTable

        /// <summary>
        /// Builds a header row of item captions plus one row per result that is non-null, pilot and
        /// published to the printer. Column count equals items.Count. Results come from the
        /// auto-test list when autoTestParam is given, and from the regular list otherwise.
        /// </summary>
        public static Table Create_TestsAreRows(WaterMeter wm, IList<WMeterRsltItemSpec> items, TableStyle style, string autoTestParam = null)
        {
            var rslts = string.IsNullOrEmpty(autoTestParam) ? wm.RegularMeterTestRslts() : wm.AutoMeterTestRslts(autoTestParam);
            // After the counting loop, lastFilledRowNr - 1 equals the number of data rows, which
            // is the TableRowNr of the last data row.
            int lastFilledRowNr = 1;

            foreach (var rslt in rslts)
            {
                if (rslt != null && rslt.IsPilotRslt() && rslt.Publish() == Publish.Printer)
                {
                    lastFilledRowNr++;
                }
            }
            Table table = new Table(items.Count, style);
            Cell[] headerCells = new Cell[items.Count];
            for (int i = 0; i < items.Count; i++)
            {
                headerCells[i] = new Cell(items[i].Caption, style.HeaderFont, Alignment.Center, VertAlignment.Center, true, true);
            }
            table.AddRow(headerCells);
            // TableRowNr and TableColumnNr are static, 1-based counters set before each Print
            // call. They keep their last values after this method returns.
            WMeterRsltItemSpec.TableRowNr = 1;
            foreach (var rslt in rslts)
            {
                if (rslt != null && rslt.IsPilotRslt() && rslt.Publish() == Publish.Printer)
                {
                    Cell[] rowCells = new Cell[items.Count];
                    for (int i = 0; i < items.Count; i++)
                    {
                        WMeterRsltItemSpec.TableColumnNr = i + 1;
                        // Only the text before the first '|' of the printed value is shown in the
                        // cell.
                        var itemStr = items[i].Print(wm, rslt.Name()).Split('|')[0];
                        // The fifth flag is true on the first data row or for non-merged items.
                        // The seventh is true for merged items on every row but the last. For
                        // example, with 3 qualifying results lastFilledRowNr is 4, so rows 1 and 2
                        // get true and row 3 gets false.
                        rowCells[i] = new Cell(itemStr, style.Font, items[i].Alignment, VertAlignment.Center,
                            WMeterRsltItemSpec.TableRowNr == 1 || !items[i].Merge, true,
                            WMeterRsltItemSpec.TableRowNr != lastFilledRowNr - 1 && items[i].Merge, false);
                    }
                    table.AddRow(rowCells);
                    WMeterRsltItemSpec.TableRowNr++;
                }
            }
            return table;
        }

        /// <summary>
        /// Transposed layout. Each non-separator item becomes a row with its caption in column 0,
        /// followed by one column per qualifying result. Separator items add no row; they only
        /// force a line on the next row.
        /// </summary>
        public static Table Create_TestsAreColumns(WaterMeter wm, IList<WMeterRsltItemSpec> items, TableStyle style, string autoTestParam = null)
        {
            var rslts = string.IsNullOrEmpty(autoTestParam) ? wm.RegularMeterTestRslts() : wm.AutoMeterTestRslts(autoTestParam);
            // Starts at 1 for the caption column, so after counting it equals the total column
            // count.
            var lastFilledColumnNr = 1;

            foreach (var rslt in rslts)
            {
                if (rslt != null && rslt.IsPilotRslt() && rslt.Publish() == Publish.Printer)
                {
                    lastFilledColumnNr++;
                }
            }
            Table table = new Table(lastFilledColumnNr, style);
            // Set by a Separator item and consumed by the next real row, which then always gets a
            // line.
            var useLineHeader = false;

            WMeterRsltItemSpec.TableRowNr = 1;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Uid == (int)ItemID.Separator)
                {
                    useLineHeader = true;
                }
                else
                {
                    // The index i counts separator items too. Under FirstAndLast or
                    // FirstSecondAndLast, the "first" and "second" rows therefore mean item
                    // positions 0 and 1, not rendered rows.
                    bool useLine = style.HorizLines == TableLines.All
                        || (style.HorizLines == TableLines.FirstAndLast && i == 0)
                        || (style.HorizLines == TableLines.FirstSecondAndLast && (i == 0 || i == 1))
                        || useLineHeader;
                    useLineHeader = false;

                    Cell[] rowCells = new Cell[lastFilledColumnNr];
                    rowCells[0] = new Cell(items[i].Caption, style.HeaderFont, Alignment.Center, VertAlignment.Center,
                        useLine, style.VertLines != TableLines.None);
                    WMeterRsltItemSpec.TableColumnNr = 1;
                    // TableColumnNr starts at 1 and advances only for qualifying results, so it is
                    // the target column. The loop index j counts every result, skipped ones
                    // included.
                    for (int j = 0; j < rslts.Count; j++)
                    {
                        var rslt = rslts[j];
                        // Under All, merged items get a vertical line only at j == 0. Under
                        // FirstSecondAndLast, only the j == 0 result gets one.
                        var useVertLine =
                            (style.VertLines == TableLines.All && !(items[i].Merge && j != 0))
                            || (style.VertLines == TableLines.FirstSecondAndLast && j == 0);

                        if (rslt != null && rslt.IsPilotRslt() && rslt.Publish() == Publish.Printer)
                        {
                            var itemStr = items[i].Print(wm, rslt.Name()).Split('|')[0];

                            // The last flag is true for merged items in every column but the last.
                            // For example, with 3 qualifying results there are 4 columns; columns
                            // 1 and 2 get true (2 and 3 differ from 4) and column 3 gets false.
                            rowCells[WMeterRsltItemSpec.TableColumnNr] = new Cell(itemStr, style.Font, items[i].Alignment, VertAlignment.Center,
                                useLine, useVertLine, false, WMeterRsltItemSpec.TableColumnNr + 1 != lastFilledColumnNr && items[i].Merge);
                            WMeterRsltItemSpec.TableColumnNr++;
                        }
                    }
                    table.AddRow(rowCells);
                    WMeterRsltItemSpec.TableRowNr++;
                }
            }
            return table;
        }

        /// <summary>
        /// Same as Create_TestsAreColumns, with an extra unit column at index 1. The count starts
        /// at 2, and result cells are shifted one column right.
        /// </summary>
        public static Table Create_TestsAreColumnsPL(WaterMeter wm, IList<WMeterRsltItemSpec> items, TableStyle style, string autoTestParam = null)
        {
            var rslts = string.IsNullOrEmpty(autoTestParam) ? wm.RegularMeterTestRslts() : wm.AutoMeterTestRslts(autoTestParam);
            var lastFilledColumnNr = 2;

            foreach (var rslt in rslts)
            {
                if (rslt != null && rslt.IsPilotRslt() && rslt.Publish() == Publish.Printer)
                {
                    lastFilledColumnNr++;
                }
            }
            Table table = new Table(lastFilledColumnNr, style);
            var useLineHeader = false;

            WMeterRsltItemSpec.TableRowNr = 1;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Uid == (int)ItemID.Separator)
                {
                    useLineHeader = true;
                }
                else
                {
                    bool useLine = style.HorizLines == TableLines.All
                        || (style.HorizLines == TableLines.FirstAndLast && i == 0)
                        || (style.HorizLines == TableLines.FirstSecondAndLast && (i == 0 || i == 1))
                        || useLineHeader;
                    useLineHeader = false;

                    Cell[] rowCells = new Cell[lastFilledColumnNr];
                    rowCells[0] = new Cell(items[i].Caption, style.HeaderFont, Alignment.Center, VertAlignment.Center,
                        useLine, style.VertLines != TableLines.None);
                    // Row 0 shows the Strings.Unit heading in place of an item unit. The unit
                    // column has a vertical line under All or FirstSecondAndLast only.
                    rowCells[1] = new Cell(i == 0 ? Strings.Unit : items[i].Units.ToDescription(), style.HeaderFont, Alignment.Center,
                        VertAlignment.Center, useLine,
                        (style.VertLines == TableLines.All) || (style.VertLines == TableLines.FirstSecondAndLast));
                    WMeterRsltItemSpec.TableColumnNr = 1;
                    for (int j = 0; j < rslts.Count; j++)
                    {
                        var rslt = rslts[j];
                        // Under FirstSecondAndLast, the line goes to the first qualifying result
                        // (TableColumnNr 1), not to j == 0.
                        var useVertLine =
                            (style.VertLines == TableLines.All && !(items[i].Merge && j != 0))
                            || (style.VertLines == TableLines.FirstSecondAndLast && WMeterRsltItemSpec.TableColumnNr == 1);

                        if (rslt != null && rslt.IsPilotRslt() && rslt.Publish() == Publish.Printer)
                        {
                            var itemStr = items[i].Print(wm, rslt.Name()).Split('|')[0];

                            // Result k goes to column k+1. With 3 qualifying results there are 5
                            // columns, and merge is false only when TableColumnNr+2 reaches 5, at
                            // the last result.
                            rowCells[WMeterRsltItemSpec.TableColumnNr + 1] = new Cell(itemStr, style.Font, items[i].Alignment, VertAlignment.Center,
                                useLine, useVertLine, false, WMeterRsltItemSpec.TableColumnNr + 2 != lastFilledColumnNr && items[i].Merge);
                            WMeterRsltItemSpec.TableColumnNr++;
                        }
                    }
                    table.AddRow(rowCells);
                    WMeterRsltItemSpec.TableRowNr++;
                }
            }
            return table;
        }
        #endregion CreateTable
    }

    /// <summary>
    /// Builds a docked relative-error chart for one water meter, with optional upper and lower
    /// limit curves.
    /// </summary>
    public class WMChart
    {
        /// <summary>
        /// Uses Unit.Lh as the flow unit for the axis and labels.
        /// </summary>
        public static System.Windows.Forms.DataVisualization.Charting.Chart GetChart(WaterMeter wm, bool isPrinter)
        {
            return GetChart(wm, isPrinter, Unit.Lh);
        }

        /// <summary>
        /// Plots only regular test results: pilot rows with positive flow and Evaluate set. They
        /// must be published to the printer, or to both outputs when not printing. Points are
        /// plotted in flowUnit.
        /// </summary>
        public static System.Windows.Forms.DataVisualization.Charting.Chart GetChart(WaterMeter wm, bool isPrinter, Unit flowUnit)
        {
            var qmax = 0.0;
            IList <PointF> points = new List<PointF>();
            foreach (var rsltRow in wm.RegularMeterTestRslts())
            {
                var q = rsltRow.TestRslt.Flow;
                var td = rsltRow.TestRslt.TestData;
                if (rsltRow.IsPilotRslt() && q > 0.0 && td.Evaluate && (td.Publish == (int)Publish.Printer || ((!isPrinter) && td.Publish == (int)Publish.Both)))
                {
                    // qmax is tracked in the results' own unit, before conversion, because it is
                    // compared with Q3_Qn below.
                    if (q > qmax) qmax = q;
                    points.Add(new PointF((float)Units.ConvertTo(flowUnit, q), (float)rsltRow.Error));
                }
            }
            // OrderBy is deferred, so sorting happens when the points are enumerated for the
            // series, giving a line in ascending flow order.
            var sorted = points.OrderBy(x => x.X);
            // When the highest tested flow exceeds 1.1×Q3_Qn, the axis and the step limits extend
            // to Q4_Qmax. For example, Q3_Qn 2500 and a top flow of 3000 gives 3000 > 2750, which
            // is true.
            bool isEm500 = qmax > 1.1 * wm.WaterMeterData.Q3_Qn;
            var chart = new System.Windows.Forms.DataVisualization.Charting.Chart()
            {
                Name = "chart",
                Text = "chart",
                Dock = System.Windows.Forms.DockStyle.Fill,
                TabIndex = 0,
                Size = new Size(5, 5),
                Location = new Point(3, 3),
            };

            var chartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea()
            {
                Name = "ChartArea1",
            };
            chartArea.AxisX.Title = Strings.Flow;
            chartArea.AxisX.IsLogarithmic = true;
            chartArea.AxisX.LogarithmBase = 10;
            chartArea.AxisX.IsLabelAutoFit = true;

            var series1 = new System.Windows.Forms.DataVisualization.Charting.Series()
            {
                Name = Strings.Upper_limit,
                ChartArea = "ChartArea1",
                ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line,
            };
            series1.Color = Color.Red;
            var series2 = new System.Windows.Forms.DataVisualization.Charting.Series()
            {
                Name = Strings.Lower_limit,
                ChartArea = "ChartArea1",
                ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line,
            };
            series2.Color = Color.Red;

            // 0.0001→0.0002→0.0005→0.001→0.002→0.005→0.01→0.02→0.05→0.1→0.2→0.5→1→2→5→10→20→50→100→200→500→1000→2000→5000→10000→20000→50000
            // →100000→200000→500000→1000000→2000000→5000000→10000000
            var xArray = new List<double> { 0.0001, 0.0002, 0.0005, 0.001, 0.002, 0.005, 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000,
                100000, 200000, 500000, 1000000, 2000000, 5000000, 10000000 };
            // The grid below has three values per decade. Each custom label spans from x×0.8 to
            // x/0.8, with positions given as log10 values to match the logarithmic axis.
            var ex = 0.8;
            var q1 = Units.ConvertTo(flowUnit, wm.WaterMeterData.Q1_Qmin);
            var q3 = Units.ConvertTo(flowUnit, isEm500 ? wm.WaterMeterData.Q4_Qmax : wm.WaterMeterData.Q3_Qn);
            var areaPut = false;
            // Only the AccofROMApproach naming uses the knee flow qsharp; other namings keep 0 and
            // never reach the code that reads it.
            var qsharp = (wm.WaterMeterData.Qnames == (int)FlowNames.AccofROMApproach) ? GetQsharp(wm, flowUnit) : 0.0;
            var qprev = 0.0;
            // Steps one decade at a time. i runs 0, 3, …, 30, so i+3 stays inside the 34-value
            // grid.
            for (int i = 0; i < xArray.Count - 3; i+=3)
            {
                // The decade containing q1 sets the axis minimum and turns on label output. A q1
                // equal to a decade start falls into that decade.
                if (xArray[i] <= q1 && q1 < xArray[i+3])
                {
                    chartArea.AxisX.Minimum = xArray[i];
                    areaPut = true;
                }
                // Labels and limit points for the three grid values of each decade are added from
                // q1's decade onward. For example, with q1=10 and q3=1600 the labels are 10, 20,
                // 50 … 5000, then 10000 as the maximum.
                if (areaPut)
                {
                    for (int j = i; j < i + 3; j++)
                    {
                        var ca = new System.Windows.Forms.DataVisualization.Charting.CustomLabel()
                        {
                            Text = string.Format("{0} {1}", xArray[j], flowUnit.ToDescription()),
                            FromPosition = Math.Log10(xArray[j] * ex),
                            ToPosition = Math.Log10(xArray[j] / ex)
                        };
                        chartArea.AxisX.CustomLabels.Add(ca);
                        if (wm.WaterMeterData.Qnames == (int)FlowNames.AccofROMApproach)
                        {
                            if (qprev != 0.0)
                            {
                                // qgeo is the geometric mean, the visual midpoint on a log axis,
                                // so the curve gets a point between grid values. qsharp is
                                // inserted on whichever side of qgeo it falls, keeping X
                                // ascending.
                                double qgeo = Math.Sqrt(qprev * xArray[j]);
                                if (qprev < qsharp && qsharp < qgeo)
                                {
                                    
                                    var eplus = GetErrorLimit(wm, flowUnit, qsharp);
                                    series1.Points.AddXY(qsharp, eplus);
                                    series2.Points.AddXY(qsharp, -eplus);
                                }
                                var eminus = GetErrorLimit(wm, flowUnit, qgeo);
                                series1.Points.AddXY(qgeo, eminus);
                                series2.Points.AddXY(qgeo, -eminus);
                                if (qgeo < qsharp && qsharp < xArray[j])
                                {
                                    var eplus = GetErrorLimit(wm, flowUnit, qsharp);
                                    series1.Points.AddXY(qsharp, eplus);
                                    series2.Points.AddXY(qsharp, -eplus);
                                }
                            }
                            qprev = xArray[j];
                            var e = GetErrorLimit(wm, flowUnit, xArray[j]);
                            series1.Points.AddXY(xArray[j], e);
                            series2.Points.AddXY(xArray[j], -e);
                        }
                    }
                }
                // Checked after this decade's labels are added. The decade containing q3 sets the
                // maximum to its upper end, adds that final label and limit point, and stops the
                // loop.
                if (xArray[i] < q3 && q3 <= xArray[i + 3])
                {
                    chartArea.AxisX.Maximum = xArray[i + 3];
                    var ca = new System.Windows.Forms.DataVisualization.Charting.CustomLabel()
                    {
                        Text = string.Format("{0} {1}", xArray[i + 3], flowUnit.ToDescription()),
                        FromPosition = Math.Log10(xArray[i + 3] * ex),
                        ToPosition = Math.Log10(xArray[i + 3] / ex)
                    };
                    chartArea.AxisX.CustomLabels.Add(ca);
                    if (wm.WaterMeterData.Qnames == (int)FlowNames.AccofROMApproach)
                    {
                        if (qprev != 0.0)
                        {
                            double qgeo = Math.Sqrt(qprev * xArray[i + 3]);
                            if (qprev < qsharp && qsharp < qgeo)
                            {
                                
                                var eplus = GetErrorLimit(wm, flowUnit, qsharp);
                                series1.Points.AddXY(qsharp, eplus);
                                series2.Points.AddXY(qsharp, -eplus);
                            }
                            var eminus = GetErrorLimit(wm, flowUnit, qgeo);
                            series1.Points.AddXY(qgeo, eminus);
                            series2.Points.AddXY(qgeo, -eminus);
                            if (qgeo < qsharp && qsharp < xArray[i + 3])
                            {
                                var eplus = GetErrorLimit(wm, flowUnit, qsharp);
                                series1.Points.AddXY(qsharp, eplus);
                                series2.Points.AddXY(qsharp, -eplus);
                            }
                        }
                        var e = GetErrorLimit(wm, flowUnit, xArray[i + 3]);
                        series1.Points.AddXY(xArray[i + 3], e);
                        series2.Points.AddXY(xArray[i + 3], -e);
                    }
                    break;
                }
            }
            chartArea.AxisY.Title = Strings.Relative_error;
            chartArea.AxisY.Interval = 3;
            chartArea.AxisY.LabelStyle.Format = "{#} %";

            var legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend()
            {
                Name = "Legend1"
            };

            // Step limits: ErrLimLoQ from Q1 to Q2, then ErrLimHiQ up to Q3 (and Q4 under
            // isEm500). The two points at Q2 draw a vertical step. Namings other than these and
            // AccofROMApproach leave both limit series empty.
            if (wm.WaterMeterData.Qnames == (int)FlowNames.English || wm.WaterMeterData.Qnames == (int)FlowNames.Italic)
            {
                series1.Points.AddXY(Units.ConvertTo(flowUnit, wm.WaterMeterData.Q1_Qmin), wm.WaterMeterData.ErrLimLoQ);
                series1.Points.AddXY(Units.ConvertTo(flowUnit, wm.WaterMeterData.Q2_Qt), wm.WaterMeterData.ErrLimLoQ);
                series1.Points.AddXY(Units.ConvertTo(flowUnit, wm.WaterMeterData.Q2_Qt), wm.WaterMeterData.ErrLimHiQ);
                series1.Points.AddXY(Units.ConvertTo(flowUnit, wm.WaterMeterData.Q3_Qn), wm.WaterMeterData.ErrLimHiQ);
                if (isEm500)
                    series1.Points.AddXY(Units.ConvertTo(flowUnit, wm.WaterMeterData.Q4_Qmax), wm.WaterMeterData.ErrLimHiQ);

                series2.Points.AddXY(Units.ConvertTo(flowUnit, wm.WaterMeterData.Q1_Qmin), -wm.WaterMeterData.ErrLimLoQ);
                series2.Points.AddXY(Units.ConvertTo(flowUnit, wm.WaterMeterData.Q2_Qt), -wm.WaterMeterData.ErrLimLoQ);
                series2.Points.AddXY(Units.ConvertTo(flowUnit, wm.WaterMeterData.Q2_Qt), -wm.WaterMeterData.ErrLimHiQ);
                series2.Points.AddXY(Units.ConvertTo(flowUnit, wm.WaterMeterData.Q3_Qn), -wm.WaterMeterData.ErrLimHiQ);
                if (isEm500)
                    series2.Points.AddXY(Units.ConvertTo(flowUnit, wm.WaterMeterData.Q4_Qmax), -wm.WaterMeterData.ErrLimHiQ);
            }

            var seriesR = new System.Windows.Forms.DataVisualization.Charting.Series()
            {
                Name = Strings.Relative_error,
                ChartArea = "ChartArea1",
                ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line,
            }; 
            seriesR.Color = Color.DeepSkyBlue;

            // The trailing space keeps this name distinct from seriesR's, because series names
            // within a chart must be unique.
            var seriesP = new System.Windows.Forms.DataVisualization.Charting.Series()
            {
                Name = Strings.Relative_error + " ",
                ChartArea = "ChartArea1",
                ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point,
            }; 
            seriesP.Color = Color.RoyalBlue;
            seriesP.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            // A minimal marker for printed output; on screen the default marker size applies.
            if (isPrinter) seriesP.MarkerSize = 1;

            foreach (var point in sorted)
            {
                seriesR.Points.AddXY(point.X, point.Y);
                seriesP.Points.AddXY(point.X, point.Y);
            }

            chart.ChartAreas.Add(chartArea);
            chart.Legends.Add(legend1);
            // Limit series are added only with at least two points, so an empty or single-point
            // limit curve is not drawn.
            if (series1.Points.Count > 1) chart.Series.Add(series1);
            if (series2.Points.Count > 1) chart.Series.Add(series2);
            chart.Series.Add(seriesP);
            chart.Series.Add(seriesR);
            return chart;
        }
        /// <summary>
        /// Converts the flowUnit value back to the meter's own unit, then returns a limit that
        /// rises as flow falls, capped at 3.5 or 5. For example, with case 1, Q3_Qn 1000 and q 5,
        /// the result is 1+2=3; at q 2 it would be 6, so the cap of 3.5 applies.
        /// </summary>
        private static double GetErrorLimit(WaterMeter wm, Unit flowUnit, double x)
        {
            var q = Units.ConvertFrom(flowUnit, x);
            // Q2_Qt is rounded to an int to pick the formula. Any value other than 2 or 3 uses the
            // case-1 formula.
            switch (Convert.ToInt32(wm.WaterMeterData.Q2_Qt))
            {
                case 1:
                    return Math.Min(3.5, 1 + 0.01 * wm.WaterMeterData.Q3_Qn / q);
                case 2:
                    return Math.Min(5.0, 2 + 0.02 * wm.WaterMeterData.Q3_Qn / q);
                case 3:
                    return Math.Min(5.0, 3 + 0.05 * wm.WaterMeterData.Q3_Qn / q);
                default:
                    return Math.Min(3.5, 1 + 0.01 * wm.WaterMeterData.Q3_Qn / q);
            }
        }
        /// <summary>
        /// Returns the flow, in flowUnit, at which the GetErrorLimit formula reaches its cap. For
        /// case 1, 1 + 0.01/0.004 = 3.5. For case 2, 2 + 0.02×150 / Q3 gives 5. For case 3, 3 +
        /// 0.05/0.025 = 5.
        /// </summary>
        private static double GetQsharp(WaterMeter wm, Unit flowUnit)
        {
            double qsharp;
            switch (Convert.ToInt32(wm.WaterMeterData.Q2_Qt))
            {
                case 1:
                    qsharp = 0.004 * wm.WaterMeterData.Q3_Qn;
                    break;
                case 2:
                    qsharp = 0.006666666666666667 * wm.WaterMeterData.Q3_Qn;
                    break;
                case 3:
                    qsharp = 0.025 * wm.WaterMeterData.Q3_Qn;
                    break;
                default:
                    qsharp = 0.004 * wm.WaterMeterData.Q3_Qn;
                    break;
            }
            // Converted so it can be compared directly with the grid values in GetChart.
            return Units.ConvertTo(flowUnit, qsharp);
        }
    }
}
