/*
 * Maps the seven HTML font size values, 1 to 7, onto the point sizes shown in the editor's size
 * box. The list is built once on first use and then shared. It is ordered by value, so Find can
 * index it as value minus one, and ToString makes the box display the point number.
 */
using System.Collections.Generic;

namespace Aldelin.Windows.Forms.Controls
{
    partial class HtmlEditor
    {
        class FontSize
        {
            private static List<FontSize> allFontSize;
            public static List<FontSize> All
            {
                get
                {
                    if (allFontSize == null)
                    {
                        allFontSize = new List<FontSize>();
                        allFontSize.Add(new FontSize(8, 1));
                        allFontSize.Add(new FontSize(10, 2));
                        allFontSize.Add(new FontSize(12, 3));
                        allFontSize.Add(new FontSize(14, 4));
                        allFontSize.Add(new FontSize(18, 5));
                        allFontSize.Add(new FontSize(24, 6));
                        allFontSize.Add(new FontSize(36, 7));
                    }
                    return allFontSize;
                }
            }

            /// <summary>
            /// Out-of-range input is clamped: 0 gives the 8 entry and 9 gives the 36 entry. In
            /// range, 3 gives All[2], which displays 12.
            /// </summary>
            public static FontSize Find(int value)
            {
                if (value < 1) return All[0];
                if (value > 7) return All[6];
                return All[value - 1];
            }

            private int valueSize;
            private int displaySize;

            private FontSize(int display, int value)
            {
                this.displaySize = display;
                this.valueSize = value;
            }

            public int Value { get { return this.valueSize; } }
            public int Display { get { return this.displaySize; } }

            public override string ToString()
            {
                return this.displaySize.ToString();
            }

        }
    }
}
