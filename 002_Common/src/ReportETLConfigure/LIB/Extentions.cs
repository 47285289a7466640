using System;

namespace ReportETLConfigure.LIB
{
    /// <summary>
    /// Conversions of screen texts; each returns false and leaves a default value when the text
    /// does not convert.
    /// </summary>
    public static class Extentions
    {
        public static bool ToInt(string s, ref int value)
        {
            int result;
            if (!int.TryParse(s, out result))
            {
                return false;
            }
            value = result;
            return true;
        }

        public static bool ToDateTime(string s, out DateTime value)
        {
            return DateTime.TryParse(s, out value);
        }
    }
}
