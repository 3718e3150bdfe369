// Stands in for GenCode128.Code128Rendering (the GenCode128 library), which no registry serves
// here: encodes a text as a Code 128 barcode and draws it into an image.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GenCode128
{
    /// <summary>
    /// Draws Code 128 barcodes. The bars are BarWeight pixels per module, the image is 15 % as
    /// high as it is wide, and a quiet zone of 10 modules may be added on both sides.
    /// </summary>
    public static class Code128Rendering
    {
        private const int QuietWidth = 10;

        // Bar and space widths of the 107 Code 128 symbols (values 0..105, then the stop symbol).
        private static readonly string[] Patterns =
        {
            "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
            "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
            "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
            "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
            "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
            "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
            "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
            "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
            "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
            "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
            "114131", "311141", "411131", "211412", "211214", "211232", "2331112"
        };

        private const int CodeC = 99, CodeB = 100, CodeA = 101;
        private const int StartA = 103, StartB = 104, StartC = 105, Stop = 106;

        private enum CodeSet { A, B, C }

        public static Image MakeBarcodeImage(string InputData, int BarWeight, bool AddQuietZone)
        {
            int[] codes = Encode(InputData);

            int width = ((codes.Length - 3) * 11 + 35) * BarWeight;
            int height = Convert.ToInt32(Math.Ceiling(width * 0.15F));
            if (AddQuietZone)
                width += 2 * QuietWidth * BarWeight;

            Image image = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.FillRectangle(Brushes.White, 0, 0, width, height);
                int cursor = AddQuietZone ? QuietWidth * BarWeight : 0;
                foreach (int code in codes)
                {
                    string pattern = Patterns[code];
                    for (int k = 0; k < pattern.Length; k++)
                    {
                        int w = (pattern[k] - '0') * BarWeight;
                        // Even positions are bars, odd ones spaces.
                        if (k % 2 == 0)
                            g.FillRectangle(Brushes.Black, cursor, 0, w, height);
                        cursor += w;
                    }
                }
            }
            return image;
        }

        /// <summary>
        /// Symbol values for the text: start symbol, data (code set C for runs of digits, B for
        /// printable characters, A for control characters), checksum and stop symbol.
        /// </summary>
        private static int[] Encode(string text)
        {
            if (text == null)
                throw new ArgumentNullException("InputData");
            foreach (char ch in text)
                if (ch > 127)
                    throw new ArgumentException("Code 128 cannot encode the character '" + ch + "'");

            List<int> codes = new List<int>();
            CodeSet set;
            int leadingDigits = DigitRun(text, 0);
            if (leadingDigits >= 4 || (leadingDigits == text.Length && leadingDigits >= 2 && leadingDigits % 2 == 0))
            {
                set = CodeSet.C;
                codes.Add(StartC);
            }
            else if (text.Length > 0 && text[0] < 32)
            {
                set = CodeSet.A;
                codes.Add(StartA);
            }
            else
            {
                set = CodeSet.B;
                codes.Add(StartB);
            }

            int i = 0;
            while (i < text.Length)
            {
                int digits = DigitRun(text, i);
                if (set == CodeSet.C)
                {
                    if (digits >= 2)
                    {
                        codes.Add((text[i] - '0') * 10 + (text[i + 1] - '0'));
                        i += 2;
                        continue;
                    }
                    set = text[i] < 32 ? CodeSet.A : CodeSet.B;
                    codes.Add(set == CodeSet.A ? CodeA : CodeB);
                }
                else
                {
                    // A run of digits long enough to save room goes to code set C; an odd run
                    // leaves its first digit in the current set.
                    bool toEnd = i + digits == text.Length;
                    if (digits >= 6 || (toEnd && digits >= 4))
                    {
                        if (digits % 2 == 1)
                        {
                            codes.Add(CharValue(text[i], set));
                            i++;
                        }
                        set = CodeSet.C;
                        codes.Add(CodeC);
                        continue;
                    }
                    char ch = text[i];
                    if (set == CodeSet.B && ch < 32)
                    {
                        set = CodeSet.A;
                        codes.Add(CodeA);
                    }
                    else if (set == CodeSet.A && ch >= 96)
                    {
                        set = CodeSet.B;
                        codes.Add(CodeB);
                    }
                    codes.Add(CharValue(ch, set));
                    i++;
                }
            }

            int checksum = codes[0];
            for (int k = 1; k < codes.Count; k++)
                checksum += k * codes[k];
            codes.Add(checksum % 103);
            codes.Add(Stop);
            return codes.ToArray();
        }

        private static int DigitRun(string text, int start)
        {
            int n = 0;
            while (start + n < text.Length && text[start + n] >= '0' && text[start + n] <= '9')
                n++;
            return n;
        }

        private static int CharValue(char ch, CodeSet set)
        {
            if (set == CodeSet.A)
                return ch < 32 ? ch + 64 : ch - 32;
            return ch - 32;
        }
    }
}
