namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>
    /// Represents a time series of numbers.
    /// </summary>
    public class ScalarTimeSeries : TimeSeriesBase<double>
    {
    }
}
