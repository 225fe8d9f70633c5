namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>
    /// Represents the base class of the alarms of a time series.
    /// </summary>
    public abstract class TimeSeriesAlarmBase
    {
        /// <summary>
        /// Gets the time series related to the alarm.
        /// </summary>
        public TimeSeriesBase TimeSeries { get; internal set; }

        /// <summary>
        /// Raises or ends the alarm from the data sample.
        /// </summary>
        protected abstract void Validate(DataSample dataSample, ITimeSeriesDataSamplesValidationWorkflowContext context);

        internal void ValidateInternal(DataSample dataSample, ITimeSeriesDataSamplesValidationWorkflowContext context)
        {
            Validate(dataSample, context);
        }
    }
}
