using FendaVia.Em2s;
using FendaVia.Em2s.Alarms;
using FendaVia.Em2s.Execution;
using FendaVia.Em2s.TimeSeries;

// Runs the alarms of one simulation whose alarm history is kept in the folder given as argument.
// The identifiers are fixed, so that a new run over the same folder takes up the history of the earlier ones.
string folder = args.Length > 0 ? args[0] : "alarm-data";
DateTime now = DateTimeHelper.UtcNowInSeconds;
static Guid FixedId(int number) => new Guid(number, 0, 0, new byte[8]);

var temperature = new ScalarTimeSeries { Id = FixedId(1), Name = "Temperature" };
var highTemperature = new ScalarTimeSeriesAlarm { Id = FixedId(2), Name = "High temperature" };
highTemperature.Conditions.Add(new ThresholdAlarmCondition { Operator = AlarmBasicOperator.Greater, Value = 90 });
temperature.Alarms.Add(highTemperature);

var pressure = new ScalarTimeSeries { Id = FixedId(3), Name = "Pressure" };
var noPressureData = new TimeSeriesAlarm { Id = FixedId(4), Name = "No pressure data", AlarmTimeSeries = pressure, TimeSinceLastValue = TimeSpan.FromMinutes(5) };
var lackOfDataTask = new AlarmOnLackOfDataTask { Name = "Lack of data", TimeSeriesAlarmsCollection = [noPressureData] };

var maintenance = Alarm.Create(FixedId(5), LocalizableString.FromString("Plant"), LocalizableString.FromString("Maintenance"), AlarmLevel.Warning, LocalizableString.FromString("Maintenance is due"));

using var store = new EntityStore(new Simulation(FixedId(6), "Plant"));
store.Entities.Add(temperature);
store.Entities.Add(pressure);
store.Entities.Add(lackOfDataTask);
store.AddAlarms(options => options.RegisterAlarm(maintenance))
    .RegisterEntityStoreService<IAlarmRepositoryFactory>(new JsonFileAlarmRepositoryFactory(folder));

// Threshold alarm: raised by the 95 sample, ended by the 85 one.
temperature.AddDataSamples(store,
    new DataSample<double> { Time = now.AddMinutes(-40), Value = 80 },
    new DataSample<double> { Time = now.AddMinutes(-30), Value = 95 },
    new DataSample<double> { Time = now.AddMinutes(-20), Value = 97 },
    new DataSample<double> { Time = now.AddMinutes(-10), Value = 85 });
pressure.AddDataSamples(store, new DataSample<double> { Time = now.AddHours(-1), Value = 2.5 });

IAlarmManager manager = store.GetService<IAlarmManager>();
AlarmSample raised = manager.Raise(maintenance, temperature, now, "pump-1", new SimpleAttributes { ["line"] = "A" });
if (!raised.IsAcknowledge)
{
    manager.Acknowledge(raised, "operator");
}

AlarmSample period = manager.CreateAlarmOnPeriod(maintenance, temperature, now.AddHours(-3), now.AddHours(-2), "pump-2");

// Raises "No pressure data": the last pressure value is an hour old.
await lackOfDataTask.ExecuteAsync(store);

// A new manager sees the alarm that the task has registered.
manager = store.GetService<IAlarmManager>();
foreach (AlarmSample sample in manager.Get(new AlarmSampleQuery()))
{
    Console.WriteLine($"{sample.Alarm.Name,-17} start {sample.StartTime:u}  end {sample.EndTime?.ToString("u") ?? "-",-20}  acknowledged by {sample.AcknowledgeUserName ?? "-",-8}  key {sample.Key ?? "-"}");
}

var criteria = new DeleteAlarmSampleCriteria();
criteria.Ids.Add(period.Id);
manager.Delete(criteria);
Console.WriteLine($"{manager.Get(new AlarmSampleQuery()).Length} alarm samples left in {Path.GetFullPath(folder)}");
