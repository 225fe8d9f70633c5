/*
 * Configures one no-data alarm for AlarmOnLackOfDataTask: the scalar time series to watch, how
 * long it may go without a value, the alarm level and a group. The series is persisted through a
 * private EntityReference serialized under the name AlarmTimeSeries. The public AlarmTimeSeries
 * property reads and writes that reference's Instance.
 */
using FendaVia.Em2s.Configuration;
using FendaVia.Em2s.TimeSeries;
using System.Runtime.Serialization;

namespace FendaVia.Em2s.Alarms;

[DataContract(Namespace = Em2sConstants.Em2sXmlNamespace)]
[LocalizableDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.TimeSeriesAlarmSettings))]
public class TimeSeriesAlarm : EntityBase
{
    public TimeSeriesAlarm()
    {
        AlarmTimeSeriesReference = new EntityReference<ScalarTimeSeries>(false);
    }

    public ScalarTimeSeries AlarmTimeSeries
    {
        get => AlarmTimeSeriesReference.Instance;
        set => AlarmTimeSeriesReference.Instance = value;
    }

    [DataMember(Name = nameof(AlarmTimeSeries)), LocalizableDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.TimeSeries)), ConfigurationPersistable]
    private EntityReference<ScalarTimeSeries> AlarmTimeSeriesReference { get; set; }

    /// <summary>
    /// The task subtracts this from the current UTC second. With zero, any sample older than the
    /// current second raises the alarm.
    /// </summary>
    [DataMember, ConfigurationPersistable, LocalizableDisplayName(typeof(AlarmUIResources), nameof(TimeSinceLastValue))]
    public TimeSpan TimeSinceLastValue
    {
        get; set;
    }

    [DataMember, ConfigurationPersistable, LocalizableDisplayName(typeof(AlarmUIResources), nameof(AlarmLevel))]
    public AlarmLevel AlarmLevel
    {
        get;
        set;
    }

    [DataMember, ConfigurationPersistable, LocalizableDisplayName(typeof(AlarmUIResources), nameof(AlarmGroup))]
    public string AlarmGroup
    {
        get;
        set;
    }
}
