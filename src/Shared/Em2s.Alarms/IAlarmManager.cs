/*
 * Manages alarms against entities: raising one at a time or over a start–end period, ending it,
 * acknowledging a sample by user name, and querying or deleting samples. Unlike the repository,
 * none of these calls take a Simulation. Raise and period creation each return the resulting
 * AlarmSample.
 */
using System;
using System.Collections.ObjectModel;

namespace FendaVia.Em2s.Alarms;

public interface IAlarmManager : IDisposable
{
    ReadOnlyCollection<IAlarm> Alarms { get; }

    void Acknowledge(AlarmSample sample, string userName);

    AlarmSample[] Get(AlarmSampleQuery query);

    AlarmSample Raise(IAlarm alarm, EntityBase entity, DateTime time, string key = null, SimpleAttributes attributes = null);
    AlarmSample CreateAlarmOnPeriod(IAlarm alarm, EntityBase entity, DateTime startTime, DateTime endTime, string key = null, SimpleAttributes attributes = null);
    void Delete(DeleteAlarmSampleCriteria deletionCriteria);

    void End(IAlarm alarm, EntityBase entity, DateTime time);
}
