/*
 * Acts as the store's alarm listener and its logger provider, so listener calls and logged errors
 * land in Events in the order they happen, each with a prefix. The constructor can take the Folder
 * and Registered alarm of an earlier store, which gives a second store over the same saved samples
 * and alarm id. The static helpers build alarms, series and samples timed from T0.
 */
using FendaVia.Em2s.Alarms;
using FendaVia.Em2s.Execution;
using FendaVia.Em2s.TimeSeries;
using Microsoft.Extensions.Logging;

namespace FendaVia.Em2s.Tests;

/// <summary>
/// An entity store joined as the example joins it: a time series with a threshold alarm (greater than 90),
/// AddAlarms with one registered alarm, and the JSON file repository in a temporary folder.
/// Events records what the listener is told and the errors that are logged.
/// </summary>
internal sealed class AlarmTestStore : IAlarmListener, ILoggerProvider, ILogger
{
    /// <summary>
    /// UTC with whole seconds, the form in which Raise accepts a time.
    /// </summary>
    public static readonly DateTime T0 = new(2026, 1, 1, 10, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// Static, so every store built in the run shares this one simulation.
    /// </summary>
    private static readonly Simulation simulation = new(Guid.NewGuid(), "Tests");

    public AlarmTestStore(string folder = null, Alarm registered = null)
    {
        // Without a folder, a new temporary subdirectory is made; passing a folder reuses the
        // samples already saved there.
        Folder = folder ?? Directory.CreateTempSubdirectory().FullName;
        Registered = registered ?? CreateAlarm("Maintenance");
        Series = CreateSeries("Temperature", new ThresholdAlarmCondition { Value = 90 });
        // CreateSeries puts exactly one alarm on the series, so index 0 is that alarm.
        High = (ScalarTimeSeriesAlarm)Series.Alarms[0];
        Store = new EntityStore(simulation);
        Store.Entities.Add(Series);
        Store.AddAlarms(options => options.RegisterAlarm(Registered))
            .RegisterEntityStoreService<IAlarmRepositoryFactory>(new JsonFileAlarmRepositoryFactory(Folder));
        Store.RegisterEntityStoreService<IAlarmListener>(this);
        Store.RegisterEntityStoreService<ILoggerProvider>(this);
    }

    public string Folder { get; }
    public EntityStore Store { get; }
    public Alarm Registered { get; }
    public ScalarTimeSeries Series { get; }
    public ScalarTimeSeriesAlarm High { get; }
    public List<string> Events { get; } = [];

    /// <summary>A new alarm manager, as each request of the store gives.</summary>
    public IAlarmManager Manager => Store.GetService<IAlarmManager>();

    /// <summary>
    /// Each call makes a new Guid, so two alarms with the same name are still different alarms.
    /// </summary>
    public static Alarm CreateAlarm(string name) =>
        Alarm.Create(Guid.NewGuid(), LocalizableString.FromString("Plant"), LocalizableString.FromString(name), AlarmLevel.Warning, LocalizableString.FromString(name));

    /// <summary>
    /// Every condition is added to the single alarm of the new series; with none given, the alarm
    /// has no conditions.
    /// </summary>
    public static ScalarTimeSeries CreateSeries(string name, params ThresholdAlarmCondition[] conditions)
    {
        var alarm = new ScalarTimeSeriesAlarm { Name = name + " alarm" };
        foreach (var condition in conditions)
        {
            alarm.Conditions.Add(condition);
        }

        var series = new ScalarTimeSeries { Name = name };
        series.Alarms.Add(alarm);
        return series;
    }

    /// <summary>
    /// The sample's time is the given number of minutes after T0.
    /// </summary>
    public static DataSample<double> Sample(int minutes, double value, bool isValid = true, bool isMissing = false) =>
        new() { Time = T0.AddMinutes(minutes), Value = value, IsValid = isValid, IsMissing = isMissing };

    public AlarmSample[] GetAll() => Manager.Get(new AlarmSampleQuery());

    public void Raise(IAlarm alarm) => Events.Add("Raise " + alarm.Name);
    public void End(IAlarm alarm) => Events.Add("End " + alarm.Name);
    public void Acknowledge(AlarmSample sample, string userName) => Events.Add("Acknowledge " + userName);

    public ILogger CreateLogger(string categoryName) => this;
    public IDisposable BeginScope<TState>(TState state) => null;
    /// <summary>
    /// Only Error and above are enabled, and Log writes every message it is handed with the "Error"
    /// prefix.
    /// </summary>
    public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Error;
    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
        Events.Add("Error " + formatter(state, exception));
    public void Dispose()
    {
    }
}
