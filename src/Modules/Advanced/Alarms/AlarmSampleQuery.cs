using FendaVia.Em2s.Collections;
using FendaVia.Em2s.TimeSeries;
using System.Collections.ObjectModel;

namespace FendaVia.Em2s.Alarms;

/// <summary>
/// Represents criteria for filtering alarm samples.
/// </summary>
public sealed class AlarmSampleQuery
{
    private DateTime? startTime;
    private DateTime? endTime;

    /// <summary>
    /// Declared as Collection but always holds a NonNullItemCollection, so null items are rejected.
    /// </summary>
    private Collection<IAlarm> alarms;
    private AlarmStatusFilter status;
    private NonNullItemCollection<EntityBase> entities;

    /// <summary>
    /// The default status is All, with no time, alarm, entity or key filter set.
    /// </summary>
    public AlarmSampleQuery()
    {
        status = AlarmStatusFilter.All;
        alarms = new NonNullItemCollection<IAlarm>();
        entities = new NonNullItemCollection<EntityBase>();
    }

    /// <summary>
    /// Gets or sets the status of alarms.
    /// </summary>
    public AlarmStatusFilter Status
    {
        get => status;
        set
        {
            ValidationHelper.IsDefined(value, nameof(value));
            status = value;
        }
    }

    /// <summary>
    /// Gets or sets the timeseries that has raised alarms.
    /// </summary>
    public ITimeSeriesBase TimeSeries
    {
        get;
        set;
    }

    /// <summary>
    /// The begin time.
    /// </summary>
    public DateTime? StartTime
    {
        get => startTime;
        // Must be UTC with whole seconds; the same rule applies to EndTime.
        set
        {
            ValidationHelper.IsUtcDateTime(value, nameof(value));
            ValidationHelper.HasNoMillisecond(value, nameof(value));
            startTime = value;
        }
    }

    /// <summary>
    /// The end time.
    /// </summary>
    public DateTime? EndTime
    {
        get => endTime;
        set
        {
            ValidationHelper.IsUtcDateTime(value, nameof(value));
            ValidationHelper.HasNoMillisecond(value, nameof(value));
            endTime = value;
        }
    }

    /// <summary>
    /// The alarm.
    /// </summary>
    public Collection<IAlarm> Alarms
    {
        // The field is re-created if it is null, so this getter never returns null.
        get
        {
            if (alarms is null)
            {
                alarms = new NonNullItemCollection<IAlarm>();
            }
            return alarms;
        }
    }

    /// <summary>
    /// The entity of interest.
    /// </summary>
    public NonNullItemCollection<EntityBase> Entities
    {
        get
        {
            if (entities is null)
            {
                entities = new NonNullItemCollection<EntityBase>();
            }
            return entities;
        }
    }

    /// <summary>
    /// The key of interest.
    /// </summary>
    public string Key { get; set; }
}
