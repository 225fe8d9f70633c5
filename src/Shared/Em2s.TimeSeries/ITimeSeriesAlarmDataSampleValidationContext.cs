/*
 * Extends IServiceProvider so one context offers general services and an IAlarmManager.
 */
using FendaVia.Em2s;
using FendaVia.Em2s.Alarms;
using FendaVia.Em2s.Execution;

namespace FendaVia.Em2s.TimeSeries;

public interface ITimeSeriesAlarmDataSampleValidationContext : IServiceProvider
{
    IAlarmManager AlarmManager { get; }
}
