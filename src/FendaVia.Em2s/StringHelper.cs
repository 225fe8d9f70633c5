using System.Globalization;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Provides string helpers.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Formats the string with the current culture.
        /// </summary>
        public static string FormatCurrentCulture(string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}
