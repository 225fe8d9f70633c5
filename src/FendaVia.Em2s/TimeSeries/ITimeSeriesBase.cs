using System.Collections.ObjectModel;

namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>
    /// Represents a time series.
    /// </summary>
    public interface ITimeSeriesBase
    {
        /// <summary>
        /// Gets the alarms of the time series.
        /// </summary>
        Collection<TimeSeriesAlarmBase> Alarms { get; }
    }
}
