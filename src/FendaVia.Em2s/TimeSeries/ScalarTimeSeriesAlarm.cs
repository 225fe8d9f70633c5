using System.Runtime.Serialization;

namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>
    /// Represents the alarm of a scalar time series.
    /// </summary>
    [DataContract(Namespace = Em2sConstants.Em2sXmlNamespace)]
    public class ScalarTimeSeriesAlarm : TimeSeriesAlarmBase<double>
    {
    }
}
