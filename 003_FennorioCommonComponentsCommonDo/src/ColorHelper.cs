/*
 * Turns a Color into a string and back: named colors by their name, others as the decimal ARGB
 * integer. ToColor tries the integer form first and falls back to a name lookup.
 */
using System.Drawing;

namespace Fennorio.CommonComponents.CommonDomain
{
    public static class ColorHelper
    {
        public static string ToString(Color color)
        {
            if (color.IsNamedColor)
                return color.Name;

            return color.ToArgb().ToString();
        }
        public static Color ToColor(string stringColor)
        {
            int color = 0;
            if (int.TryParse(stringColor, out color))
                return Color.FromArgb(color);
            else
                return Color.FromName(stringColor);
        }
    }
}
