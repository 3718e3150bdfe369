using System;
using System.Linq;

namespace MELSAVIA.Rig.Network.Telnet
{
    /// <summary>
    /// Class that emulates a VT100 Virtual terminal
    /// </summary>
    public class VirtualTerminal : IVirtualTerminal
    {
        /// <summary>
        /// The default grid is 80 rows by 132 columns, so a new terminal holds 10,560 cells.
        /// </summary>
        private const uint DefaultVtRowsCount = 80;
        private const uint DefaultVtColumnsCount = 132;

        private char[,] vt;                 // virtual terminal

        private uint vtRows;                // No of rows in VT
        private uint vtColumns;             // No of  columns in VT

        private uint curRow;                // illuminated row
        private uint curColumn;             // illuminated column

        /// <summary>
        /// Gets the number of rows in VT.
        /// </summary>
        /// <value>
        /// The number of rows in VT.
        /// </value>
        public uint Rows { get { return vtRows; } }

        /// <summary>
        /// Gets the number of columns in VT.
        /// </summary>
        /// <value>
        /// The number of columns in VT.
        /// </value>
        public uint Columns { get { return vtColumns; } }

        /// <summary>
        /// Gets the current row.
        /// </summary>
        /// <value>
        /// The current row.
        /// </value>
        public uint CurRow { get { return curRow; } }

        /// <summary>
        /// Gets the current column.
        /// </summary>
        /// <value>
        /// The current column.
        /// </value>
        public uint CurColumn { get { return curColumn; } }

        /// <summary>
        /// Gets the VT content (text).
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            // Rows are read in order from 0, and each row is copied through one reusable buffer of
            // vtColumns chars.
            get
            {
                string vtTxt = "";
                char[] vtLine = new char[vtColumns];

                for (int i = 0; i < vtRows; i++)
                {
                    for (int j = 0; j < vtColumns; j++)
                    {
                        vtLine[j] = vt[i, j];
                    }

                    // Each row gives exactly vtColumns chars, trailing spaces included, so every
                    // line of the text has the same width.
                    vtTxt += new string(vtLine);

                    // The separator goes only between rows, so the text never ends with a newline;
                    // 3 rows give 2 newlines.
                    if (i < (vtRows - 1))
                    {
                        vtTxt += Environment.NewLine;
                    }
                }

                return vtTxt;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualTerminal"/> class.
        /// </summary>
        public VirtualTerminal()
        {
            // The array is sized from the constants, and vtRows and vtColumns must keep matching
            // its bounds because every loop uses them as its limits.
            vt = new char[DefaultVtRowsCount, DefaultVtColumnsCount];

            if (vt != null)
            {
                vtRows = DefaultVtRowsCount;        // set up Vt rows
                vtColumns = DefaultVtColumnsCount;  // default Vt columns

                ClearScreen();                      // inclure clearing lines 
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualTerminal"/> class.
        /// Create a virtual terminal with the given number of rows and columns.
        /// </summary>
        /// <param name="nrRows">No of rows.</param>
        /// <param name="nrColumns">No of columns.</param>
        public VirtualTerminal(uint nrRows, uint nrColumns)
        {
            // A zero row or column count gives an empty array; then ScrollUp computes vtRows - 1
            // in uint, which wraps to a huge value and goes out of range.
            vt = new char[nrRows, nrColumns];

            if (vt != null)
            {
                vtRows = nrRows;    // set up Vt rows
                vtColumns = nrColumns;  // set up Vt columns

                ClearScreen();      // inclure clearing lines 
            }
        }


        /// <summary>
        /// Clears the screen.
        /// </summary>
        public void ClearScreen()
        {
            // Every cell is set to a space, so Text never shows the default '\0' char of a new
            // array.
            for (uint r = 0; r < vtRows; r++)
            {
                // Clear lines
                for (uint c = 0; c < vtColumns; c++)
                {
                    vt[r, c] = ' ';
                }
            }

            // The cursor returns to the top left cell, which is also the state FF leaves behind.
            curRow    = 0;                          // cursor to beginning
            curColumn = 0;
        }

        // Special chars
        private enum SpecialChar
        {
            /// <summary>
            /// These values are the ASCII control codes, so a char casts straight to this enum.
            /// </summary>
            BS = 8,
            HT = 9,
            LF = 10,
            VT = 11,
            FF = 12,
            CR = 13
        }

        /// <summary>
        /// Scrolls the VT up - one row.
        /// </summary>
        private void ScrollUp()
        {
            // Move all rows one step up
            for (uint r = 0; r < (vtRows - 1); r++)
            {
                // Copy all chars from the next line
                for (uint c = 0; c < vtColumns; c++)
                {
                    // Row r takes row r + 1, and the loop runs upward so each source row is read
                    // before it is overwritten; the top row's content is lost.
                    vt[r, c] = vt[r + 1, c];
                }
            }

            // Clear the last line
            for (uint c = 0; c < vtColumns; c++)
            {
                vt[vtRows - 1, c] = ' ';
            }
        }

        /// <summary>
        /// Writes the printable char.
        /// </summary>
        /// <param name="c">The character.</param>
        private void WritePrintableChar(char c)
        {
            // The char is stored before the cursor moves, so the cursor always points at the next
            // free cell.
            vt[curRow, curColumn] = c;

            if (curColumn < (vtColumns - 1))
            {
                // New cursor position
                curColumn++;
            }
            else
            {
                // At the end of a line the cursor wraps to column 0 of the next row, and on the
                // last row the screen scrolls one line instead.
                if (curRow < (vtRows - 1))
                {
                    // New cursor position
                    curRow++;
                    curColumn = 0;
                }
                else
                {
                    ScrollUp();

                    curRow = vtRows - 1;
                    curColumn = 0;
                }
            }
        }

        /// <summary>
        /// Writes the given char to the VT.
        /// </summary>
        /// <param name="c">The character.</param>
        public void WriteVt(char c)
        {
            // Chars from space through 0x7F are stored as they are; 0x7F also falls in this range.
            if ((c >= ' ') && (c <= 0x7F))
            {
                // Printable characters
                WritePrintableChar(c);
            }
            else
            {
                // Non printable chars
                SpecialChar sc = (SpecialChar)c;

                // Only BS, CR, FF and LF have an effect; HT, VT and any other control or non-ASCII
                // char are dropped without moving the cursor.
                switch (sc)
                {
                    case SpecialChar.BS:
                        // Backspace erases the cell to the left; at column 0 it moves to the last
                        // cell of the previous row, and at the top left cell it does nothing.
                        if (curColumn > 0)
                        {
                            // Just step back
                            vt[curRow, --curColumn] = ' ';
                        }
                        else if (curRow > 0)
                        {
                            // Step back in previous line
                            curColumn = vtColumns - 1;

                            vt[--curRow, curColumn] = ' ';
                        }
                        break;

                    // CR resets only the column, so writing after CR overwrites the current line
                    // unless an LF follows.
                    case SpecialChar.CR:
                        // Go to beginning of line 
                        curColumn = 0;
                        break;

                    case SpecialChar.FF:
                        // Clear screen
                        ClearScreen();
                        break;

                    // LF keeps the column, so a line break needs both CR and LF to start at column
                    // 0.
                    case SpecialChar.LF:
                        if (curRow < (vtRows - 1))
                        {
                            // Go to next line
                            curRow++;
                        }
                        else
                        {
                            // Scroll up
                            ScrollUp();
                            curRow = vtRows - 1;
                        }
                        break;
                }
            }
        }

        public void WriteVt(string txt)
        {
            // A null string is ignored; each char goes through the same path as WriteVt(char).
            if (txt != null)
            {
                for (int i = 0; i < txt.Length; i++)
                {
                    WriteVt(txt[i]);
                }
            }
        }
    }
}
