/*
 * Checks, on each run, whether each configured time series has stopped receiving data, and then
 * raises or clears the matching alarm. OnExecuteAsync walks TimeSeriesAlarmsCollection. For each
 * entry, HandleMissingDataDetectionAsync reads the latest valid, non-missing sample at the current
 * UTC second and finds the alarm registered under the same Id in AlarmManagerOptions. It creates
 * and registers that alarm on first use, then calls Raise or Delete on IAlarmManager. Because
 * alarms created this way are added to the shared AlarmManagerOptions registry, later runs find
 * them again.
 */
using Microsoft.Extensions.Options;
using FendaVia.Em2s.Configuration;
using FendaVia.Em2s.Execution;
using FendaVia.Em2s.TimeSeries;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FendaVia.Em2s.Alarms;

[DataContract(Namespace = Em2sConstants.Em2sXmlNamespace, Name = nameof(AlarmOnLackOfDataTask))]
[LocalizableDisplayName(typeof(AlarmUIResources), nameof(AlarmOnLackOfDataTask))]
public class AlarmOnLackOfDataTask : TaskBase
{
    [DataMember]
    [ConfigurationPersistable]
    [LocalizableDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.AlarmOnTimeseries))]
    public Collection<TimeSeriesAlarm> TimeSeriesAlarmsCollection { get; set; }

    protected override async Task OnExecuteAsync(ITaskExecutionContext context)
    {
        // A null or empty collection makes the run do nothing. The options are resolved once and
        // shared by every alarm in the loop.
        if (TimeSeriesAlarmsCollection?.Any() == true)
        {
            var alarmManagerOptions = ServiceProvider.GetService<IOptions<AlarmManagerOptions>>();

            foreach (var alarm in TimeSeriesAlarmsCollection)
            {
                await HandleMissingDataDetectionAsync(alarm, alarmManagerOptions);
            }
        }
    }

    private async Task HandleMissingDataDetectionAsync(TimeSeriesAlarm alarm, IOptions<AlarmManagerOptions> alarmManagerOptions)
    {
        var currentTime = DateTime.UtcNow.RoundToSeconds();
        var valueSample = await alarm.AlarmTimeSeries.GetDataSampleAsync(new InstantTimeSeriesQuery(currentTime) { IsValid = true, IsMissing = false });
        var instance = alarmManagerOptions.Value.Alarms.FirstOrDefault(x => x.Id == alarm.Id);
        // With TimeSinceLastValue of 5 minutes and a current time of 10:00:00, a last sample at
        // 09:54:00 is older than 09:55:00 and raises the alarm. A sample at 09:56:00 goes to the
        // else branch instead. No sample at all also raises.
        if (valueSample == null || valueSample.Time < currentTime.Subtract(alarm.TimeSinceLastValue))
        {
            if (instance == null)
            {
                // The group name is always the literal "Em2s.Alarms". Name and description come
                // from the configured TimeSeriesAlarm.
                instance = Alarm.Create(alarm.Id, LocalizableString.FromString("Em2s.Alarms"), LocalizableString.FromString(alarm.Name), alarm.AlarmLevel, LocalizableString.FromString(alarm.Description));
                alarmManagerOptions.Value.Alarms.Add(instance);
            }

            // The raise time is read from the clock again, so it can be later than currentTime by
            // the time the sample query took.
            ServiceProvider.GetService<IAlarmManager>().Raise(instance, DateTime.UtcNow.RoundToSeconds());
        }
        else
        {
            if (instance != null)
            {
                // Once data is fresh again, the stored samples of this alarm are deleted, but only
                // if an instance was ever registered.
                var deleteCriteria = new DeleteAlarmSampleCriteria();
                deleteCriteria.Alarms.Add(instance);
                ServiceProvider.GetService<IAlarmManager>().Delete(deleteCriteria);
            }
        }
    }
}
