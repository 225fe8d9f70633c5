/*
 * Stores and retrieves alarm samples, scoped per Simulation, through a disposable repository that
 * supports query, save and delete.
 */
using FendaVia.Em2s.Execution;
using System;

namespace FendaVia.Em2s.Alarms;

public interface IAlarmRepository : IDisposable
{
    AlarmSampleInfo[] Get(AlarmSampleQuery query, Simulation simulation);
    long Save(AlarmSampleInfo sample, Simulation simulation);
    void Delete(DeleteAlarmSampleCriteria criteria, Simulation simulation);
}
