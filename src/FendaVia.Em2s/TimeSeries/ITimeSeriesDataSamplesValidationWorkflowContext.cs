namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>
    /// Represents the context in which the data samples of a time series are validated.
    /// </summary>
    public interface ITimeSeriesDataSamplesValidationWorkflowContext : IServiceProvider
    {
    }
}
