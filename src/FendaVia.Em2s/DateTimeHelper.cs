using System;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Provides times in whole seconds.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// Gets the current UTC time without its fraction of a second.
        /// </summary>
        public static DateTime UtcNowInSeconds => DateTime.UtcNow.RoundToSeconds();

        /// <summary>
        /// Gets the greatest UTC time without fraction of a second.
        /// </summary>
        public static DateTime UtcMaxValueInSeconds => DateTime.SpecifyKind(DateTime.MaxValue, DateTimeKind.Utc).RoundToSeconds();

        /// <summary>
        /// Removes the fraction of a second of the time.
        /// </summary>
        public static DateTime RoundToSeconds(this DateTime value)
        {
            return new DateTime(value.Ticks - (value.Ticks % TimeSpan.TicksPerSecond), value.Kind);
        }
    }
}
