/*
 * Runs AlarmOnLackOfDataTask against a store and checks when it raises an alarm. An alarm is
 * raised when a series' last valid value is older than TimeSinceLastValue, or when the series has
 * no valid value. A later run removes the alarm sample once a fresh valid value exists.
 */
using FendaVia.Em2s.Alarms;
using FendaVia.Em2s.TimeSeries;

namespace FendaVia.Em2s.Tests;

public class AlarmOnLackOfDataTaskTests
{
    [Fact]
    public async Task Execute_RaisesWhenTheLastValidValueIsTooOld_AndDeletesTheAlarmOnceDataIsFresh()
    {
        var test = new AlarmTestStore();
        DateTime now = DateTimeHelper.UtcNowInSeconds;
        var pressure = new ScalarTimeSeries { Name = "Pressure" };
        var alarm = new TimeSeriesAlarm { Name = "No pressure data", AlarmTimeSeries = pressure, TimeSinceLastValue = TimeSpan.FromMinutes(5) };
        var task = new AlarmOnLackOfDataTask { TimeSeriesAlarmsCollection = [alarm] };
        // The valid value is an hour old and the value from one minute ago is invalid. Against the
        // 5 minute limit, the last valid value is too old.
        pressure.AddDataSamples(test.Store, new DataSample<double> { Time = now.AddHours(-1), Value = 2 }, new DataSample<double> { Time = now.AddMinutes(-1), Value = 2, IsValid = false });

        Assert.Empty(test.GetAll());
        await task.ExecuteAsync(test.Store);

        var sample = Assert.Single(test.GetAll());
        Assert.Equal((alarm.Id, true), (sample.Alarm.Id, sample.IsActive));

        pressure.AddDataSamples(test.Store, new DataSample<double> { Time = now, Value = 2 });
        await task.ExecuteAsync(test.Store);

        // After a valid value at "now", the next run leaves no sample at all: the alarm sample is
        // deleted, not ended.
        Assert.Empty(test.GetAll());
    }

    [Fact]
    public async Task Execute_RaisesWhenTheTimeSeriesHasNoValidValue_AndRunsWithoutAlarms()
    {
        var test = new AlarmTestStore();
        var flow = new ScalarTimeSeries { Name = "Flow" };
        var alarm = new TimeSeriesAlarm { Name = "No flow data", AlarmTimeSeries = flow, TimeSinceLastValue = TimeSpan.FromMinutes(5) };
        flow.AddDataSamples(test.Store, new DataSample<double> { Time = DateTimeHelper.UtcNowInSeconds, Value = 2, IsValid = false });

        // A task with no alarms runs without adding anything. The run with the alarm then raises
        // it, because the only value of flow is invalid.
        await new AlarmOnLackOfDataTask().ExecuteAsync(test.Store);
        await new AlarmOnLackOfDataTask { TimeSeriesAlarmsCollection = [alarm] }.ExecuteAsync(test.Store);

        var sample = Assert.Single(test.GetAll());
        Assert.Equal((alarm.Id, true), (sample.Alarm.Id, sample.IsActive));
    }
}
