using System;

namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>
    /// Represents a query of the last data sample of a time series at a time.
    /// </summary>
    public sealed class InstantTimeSeriesQuery
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstantTimeSeriesQuery"/> class.
        /// </summary>
        public InstantTimeSeriesQuery(DateTime time)
        {
            Time = time;
        }

        /// <summary>
        /// Gets the time of the query.
        /// </summary>
        public DateTime Time { get; }

        /// <summary>
        /// Gets or sets the validity of the samples to take; <c>null</c> takes all.
        /// </summary>
        public bool? IsValid { get; set; }

        /// <summary>
        /// Gets or sets whether the samples to take are missing; <c>null</c> takes all.
        /// </summary>
        public bool? IsMissing { get; set; }
    }
}
