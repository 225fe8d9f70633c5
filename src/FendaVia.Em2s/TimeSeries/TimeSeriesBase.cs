using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>
    /// Represents the base class of the time series.
    /// </summary>
    public abstract class TimeSeriesBase : EntityBase, ITimeSeriesBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSeriesBase"/> class.
        /// </summary>
        protected TimeSeriesBase()
        {
            Alarms = new AlarmCollection(this);
        }

        /// <summary>
        /// Gets the alarms of the time series.
        /// </summary>
        public Collection<TimeSeriesAlarmBase> Alarms { get; }

        private sealed class AlarmCollection : Collection<TimeSeriesAlarmBase>
        {
            private readonly TimeSeriesBase timeSeries;

            public AlarmCollection(TimeSeriesBase timeSeries)
            {
                this.timeSeries = timeSeries;
            }

            protected override void InsertItem(int index, TimeSeriesAlarmBase item)
            {
                ValidationHelper.IsNotNull(item, nameof(item));

                item.TimeSeries = timeSeries;
                base.InsertItem(index, item);
            }
        }
    }

    /// <summary>
    /// Represents a time series holding data samples of a type.
    /// </summary>
    public abstract class TimeSeriesBase<TValue> : TimeSeriesBase
    {
        private readonly List<DataSample<TValue>> dataSamples = new List<DataSample<TValue>>();

        /// <summary>
        /// Stores the data samples, then validates them in time order with each alarm of the time series.
        /// </summary>
        /// <param name="context">The context, which provides the alarm manager.</param>
        /// <param name="samples">The data samples.</param>
        public void AddDataSamples(ITimeSeriesDataSamplesValidationWorkflowContext context, params DataSample<TValue>[] samples)
        {
            ValidationHelper.IsNotNull(context, nameof(context));
            ValidationHelper.IsNotNull(samples, nameof(samples));

            DataSample<TValue>[] orderedSamples = samples.OrderBy(sample => sample.Time).ToArray();
            dataSamples.AddRange(orderedSamples);
            dataSamples.Sort((x, y) => x.Time.CompareTo(y.Time));

            foreach (TimeSeriesAlarmBase alarm in Alarms)
            {
                foreach (DataSample<TValue> sample in orderedSamples)
                {
                    alarm.ValidateInternal(sample, context);
                }
            }
        }

        /// <summary>
        /// Gets the last data sample at or before the time of the query that matches its filters, or <c>null</c>.
        /// </summary>
        public Task<DataSample<TValue>> GetDataSampleAsync(InstantTimeSeriesQuery query)
        {
            ValidationHelper.IsNotNull(query, nameof(query));

            return Task.FromResult(dataSamples.LastOrDefault(sample => sample.Time <= query.Time
                && (query.IsValid == null || sample.IsValid == query.IsValid)
                && (query.IsMissing == null || sample.IsMissing == query.IsMissing)));
        }
    }
}
