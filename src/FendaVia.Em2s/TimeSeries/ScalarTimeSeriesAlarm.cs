using System.Runtime.Serialization;

namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>
    /// Represents the alarm of a scalar time series.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fendavia.com/em2s/1.0.0")]
    public class ScalarTimeSeriesAlarm : TimeSeriesAlarmBase<double>
    {
    }
}
