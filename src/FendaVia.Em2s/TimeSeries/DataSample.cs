using System;

namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>
    /// Represents a sample of a time series.
    /// </summary>
    public class DataSample
    {
        /// <summary>
        /// Gets the time of the sample, expressed in UTC.
        /// </summary>
        public DateTime Time { get; init; }

        /// <summary>
        /// Gets a value indicating whether the sample is valid; <c>true</c> unless set.
        /// </summary>
        public bool IsValid { get; init; } = true;

        /// <summary>
        /// Gets a value indicating whether the value of the sample is missing.
        /// </summary>
        public bool IsMissing { get; init; }

        /// <summary>
        /// Determines whether the sample is invalid or missing.
        /// </summary>
        public bool IsInvalidOrMissing()
        {
            return !IsValid || IsMissing;
        }
    }

    /// <summary>
    /// Represents a sample of a time series with its value.
    /// </summary>
    public class DataSample<TValue> : DataSample
    {
        /// <summary>
        /// Gets the value of the sample.
        /// </summary>
        public TValue Value { get; init; }
    }
}
