/*
 * Exercises the alarm manager through a fresh AlarmTestStore: each test asks the store for a
 * manager, then raises, ends, acknowledges, records, queries or deletes alarm samples, and reads
 * them back with GetAll. It also checks the Events list, where the store records what its listener
 * and logger are told. Samples are kept in a JSON folder, so a second manager, or a second store
 * over the same folder, sees what an earlier one saved. Times are built from T0, which is UTC with
 * whole seconds.
 */
using System.ComponentModel;
using System.Reflection;
using FendaVia.Em2s.Alarms;
using FendaVia.Em2s.Execution;
using FendaVia.Em2s.TimeSeries;
using static FendaVia.Em2s.Tests.AlarmTestStore;

namespace FendaVia.Em2s.Tests;

public class AlarmManagerTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test gets its own temporary
    /// folder, alarms and empty Events.
    /// </summary>
    private readonly AlarmTestStore test = new();

    [Fact]
    public void AddAlarms_ListsRegisteredAndTimeSeriesAlarms_AndRefusesADuplicatedId()
    {
        // The time series alarm is listed before the alarm registered through AddAlarms.
        Assert.Equal(new IAlarm[] { test.High, test.Registered }, test.Manager.Alarms);

        // Registering the same alarm twice in one AddAlarms call throws, and the message names the
        // alarm id.
        var error = Assert.Throws<ArgumentException>(() => test.Store.AddAlarms(options => options.RegisterAlarm(test.Registered).RegisterAlarm(test.Registered)));
        Assert.StartsWith($"Alarm {test.Registered.Id} is already created.", error.Message);
    }

    [Fact]
    public void Raise_SavesAnActiveSample_AndGivesItBackWhileActive()
    {
        var manager = test.Manager;
        var sample = manager.Raise(test.Registered, test.Series, T0, "pump", new SimpleAttributes { ["line"] = "A" });
        // This overload takes no series or key. While the first sample is active it returns that
        // same sample, so only one sample is saved and the listener hears a single Raise.
        var again = manager.Raise(test.Registered, T0.AddMinutes(1));

        Assert.True(sample.IsActive);
        Assert.Equal(sample.Id, again.Id);
        Assert.Equal(sample.Id, Assert.Single(test.GetAll()).Id);
        Assert.Equal(["Raise Maintenance"], test.Events);
    }

    [Fact]
    public void Raise_RefusesAnUnregisteredAlarm_ATimeNotInUtc_AndMilliseconds()
    {
        var manager = test.Manager;

        // Each of the three calls throws before anything is saved: an alarm the store was not
        // given, a time of Local kind, and a time with 5 ms. GetAll therefore stays empty.
        Assert.Throws<ArgumentException>(() => manager.Raise(CreateAlarm("Unknown"), null, T0));
        Assert.Throws<ArgumentException>(() => manager.Raise(test.Registered, null, DateTime.SpecifyKind(T0, DateTimeKind.Local)));
        Assert.Throws<ArgumentException>(() => manager.Raise(test.Registered, null, T0.AddMilliseconds(5)));
        Assert.Empty(test.GetAll());
    }

    [Fact]
    public void End_EndsTheActiveSample_AndLeavesAnInactiveAlarmAsItIs()
    {
        var manager = test.Manager;
        // Ending before any raise leaves no sample and sends no End event.
        manager.End(test.Registered, T0);
        manager.Raise(test.Registered, T0);
        manager.End(test.Registered, test.Series, T0.AddMinutes(5));
        // No sample is active after the end at 5 minutes, so this call changes nothing: EndTime
        // stays at 5 minutes and only one End event is recorded.
        manager.End(test.Registered, T0.AddMinutes(9));

        Assert.Equal(T0.AddMinutes(5), Assert.Single(test.GetAll()).EndTime);
        Assert.Equal(["Raise Maintenance", "End Maintenance"], test.Events);
    }

    [Fact]
    public void Acknowledge_SavesTheUser_AndRefusesABlankUserOrASecondAcknowledge()
    {
        var manager = test.Manager;
        var sample = manager.Raise(test.Registered, T0);

        // A user name of only white space is refused with ArgumentException. After the first
        // acknowledge, a second one by another user throws InvalidOperationException and
        // "operator" is kept.
        Assert.Throws<ArgumentException>(() => manager.Acknowledge(sample, " "));
        manager.Acknowledge(sample, "operator");
        Assert.Throws<InvalidOperationException>(() => manager.Acknowledge(sample, "supervisor"));

        var saved = Assert.Single(test.GetAll());
        Assert.Equal("operator", saved.AcknowledgeUserName);
        Assert.NotNull(saved.AcknowledgeTime);
        Assert.Equal(["Raise Maintenance", "Acknowledge operator"], test.Events);
    }

    [Fact]
    public void CreateAlarmOnPeriod_RecordsAnEndedSample_AndRefusesAnEndBeforeTheStart()
    {
        var manager = test.Manager;
        var sample = manager.CreateAlarmOnPeriod(test.Registered, test.Series, T0, T0.AddHours(1), "pump");

        Assert.Equal((T0, T0.AddHours(1)), (sample.StartTime, sample.EndTime.Value));
        // An end one second before the start throws ArgumentOutOfRangeException and saves nothing,
        // so the single saved sample is the first one.
        Assert.Throws<ArgumentOutOfRangeException>(() => manager.CreateAlarmOnPeriod(test.Registered, null, T0, T0.AddSeconds(-1)));
        Assert.Equal(sample.Id, Assert.Single(test.GetAll()).Id);
    }

    [Fact]
    public void Get_FiltersByEachCriterion_AndGivesBackAlarmEntityKeyAndAttributes()
    {
        var pressure = new ScalarTimeSeries { Name = "Pressure" };
        test.Store.Entities.Add(pressure);
        var manager = test.Manager;
        // Three samples: one ended from T0 to +10 min with key "a"; one active on pressure from
        // +20 with key "b"; one for the High alarm, active from +30, with no series given.
        var period = manager.CreateAlarmOnPeriod(test.Registered, test.Series, T0, T0.AddMinutes(10), "a", new SimpleAttributes { ["limit"] = 90.5 });
        var active = manager.Raise(test.Registered, pressure, T0.AddMinutes(20), "b");
        var high = manager.Raise(test.High, T0.AddMinutes(30));

        // Lets each assertion set one criterion. The matched ids are sorted, so the result does
        // not depend on the order Get returns them in.
        long[] Get(Action<AlarmSampleQuery> set)
        {
            var query = new AlarmSampleQuery();
            set(query);
            return manager.Get(query).Select(sample => sample.Id).Order().ToArray();
        }

        Assert.Equal([active.Id, high.Id], Get(q => q.Status = AlarmStatusFilter.Active));
        Assert.Equal([period.Id], Get(q => q.Status = AlarmStatusFilter.Inactive));
        // The window from 5 to 15 minutes overlaps only the ended sample (0 to 10); the active
        // samples start at 20 and 30.
        Assert.Equal([period.Id], Get(q => (q.StartTime, q.EndTime) = (T0.AddMinutes(5), T0.AddMinutes(15))));
        // With only a start of 25, the sample that ended at 10 drops out, while the one raised at
        // 20 is still active and matches.
        Assert.Equal([active.Id, high.Id], Get(q => q.StartTime = T0.AddMinutes(25)));
        Assert.Equal([high.Id], Get(q => q.Alarms.Add(test.High)));
        Assert.Equal([active.Id], Get(q => q.Entities.Add(pressure)));
        Assert.Equal([active.Id], Get(q => q.Key = "b"));
        // TimeSeries picks out High, the alarm that test.Series holds. The ended sample is not
        // returned, although it was recorded with test.Series as its entity.
        Assert.Equal([high.Id], Get(q => q.TimeSeries = test.Series));

        var found = manager.Get(new AlarmSampleQuery { Key = "a" }).Single();
        // The key, the entity and the double attribute come back as they were given.
        Assert.Equal((test.Registered, test.Series, "a", 90.5), (found.Alarm, found.Entity, found.Key, found.Attributes["limit"]));
    }

    [Fact]
    public void Delete_RemovesTheSamplesMatchingEverySetCriterion()
    {
        var pressure = new ScalarTimeSeries { Name = "Pressure" };
        test.Store.Entities.Add(pressure);
        var manager = test.Manager;
        var a = manager.CreateAlarmOnPeriod(test.Registered, test.Series, T0, T0.AddMinutes(1), "k1");
        var b = manager.CreateAlarmOnPeriod(test.Registered, pressure, T0, T0.AddMinutes(1), "k2");
        var c = manager.CreateAlarmOnPeriod(test.High, null, T0, T0.AddMinutes(1));
        var d = manager.CreateAlarmOnPeriod(test.Registered, null, T0, T0.AddMinutes(1), "k3");
        var e = manager.CreateAlarmOnPeriod(test.Registered, null, T0, T0.AddMinutes(1), "k4");

        long[] DeleteAndGet(DeleteAlarmSampleCriteria criteria)
        {
            manager.Delete(criteria);
            return test.GetAll().Select(sample => sample.Id).Order().ToArray();
        }

        // Both criteria must match: only "a" has the registered alarm and key k1, while "b" has
        // the same alarm but key k2.
        var byAlarmAndKey = new DeleteAlarmSampleCriteria { Key = "k1" };
        byAlarmAndKey.Alarms.Add(test.Registered);
        Assert.Equal([b.Id, c.Id, d.Id, e.Id], DeleteAndGet(byAlarmAndKey));
        var byEntity = new DeleteAlarmSampleCriteria();
        // Only "b" was recorded with pressure as its entity.
        byEntity.Entities.Add(pressure);
        Assert.Equal([c.Id, d.Id, e.Id], DeleteAndGet(byEntity));
        var byAlarm = new DeleteAlarmSampleCriteria();
        byAlarm.Alarms.Add(test.High);
        Assert.Equal([d.Id, e.Id], DeleteAndGet(byAlarm));
        var byIds = new DeleteAlarmSampleCriteria();
        // An explicit id removes "d", so "e" is the one sample left.
        byIds.Ids.Add(d.Id);
        Assert.Equal([e.Id], DeleteAndGet(byIds));
    }

    [Fact]
    public void NewManager_TakesUpTheActiveAlarmOfAnEarlierOne()
    {
        // The second access to Manager gives a new manager. It takes over this still active sample
        // rather than starting another one, as the equal ids show.
        var raised = test.Manager.Raise(test.Registered, T0);

        var resumed = test.Manager;
        Assert.Equal(raised.Id, resumed.Raise(test.Registered, T0.AddMinutes(1)).Id);
        resumed.End(test.Registered, T0.AddMinutes(2));

        Assert.Equal(T0.AddMinutes(2), Assert.Single(test.GetAll()).EndTime);
        Assert.Equal(["Raise Maintenance", "End Maintenance"], test.Events);
    }

    [Fact]
    public void NewManager_LogsDuplicatedAlarmIdsAsErrorsNamingTheTimeSeries()
    {
        // A second series whose alarm is given the id of High, so two series hold alarms with the
        // same id.
        var copy = CreateSeries("Copy");
        ((ScalarTimeSeriesAlarm)copy.Alarms[0]).Id = test.High.Id;
        test.Store.Entities.Add(copy);

        // Only requesting a manager is needed for the duplicated id to be logged as an error.
        _ = test.Manager;

        Assert.Contains(test.Events, e => e.StartsWith("Error Duplicated alarm ids"));
        // The message holds the shared id and both series names in single quotes.
        Assert.Contains(test.Events, e => e.Contains(test.High.Id.ToString()) && e.Contains("'Temperature'") && e.Contains("'Copy'"));
    }

    [Fact]
    public void NewStoreOverTheSameFolder_ReadsBackKeysAndAttributes()
    {
        test.Manager.Raise(test.Registered, test.Series, T0, "pump", new SimpleAttributes { ["line"] = "A", ["limit"] = 90.5, ["critical"] = true });

        // A second store over the same folder, given the same registered alarm, reads back the key
        // and the string, double and bool attributes.
        var found = Assert.Single(new AlarmTestStore(test.Folder, test.Registered).GetAll());
        Assert.Equal("pump", found.Key);
        Assert.Equal(new SimpleAttributes { ["line"] = "A", ["limit"] = 90.5, ["critical"] = true }, found.Attributes);
    }

    [Fact]
    public void DisplayNamesAndMessages_ComeFromTheResources()
    {
        // Display names of a property and an enum member are checked against their resource text.
        Assert.Equal("Threshold", TypeDescriptor.GetProperties(typeof(ThresholdAlarmCondition))[nameof(ThresholdAlarmCondition.Value)].DisplayName);
        Assert.Equal("Time since last value", TypeDescriptor.GetProperties(typeof(TimeSeriesAlarm))[nameof(TimeSeriesAlarm.TimeSinceLastValue)].DisplayName);
        Assert.Equal("Critical", typeof(AlarmLevel).GetField(nameof(AlarmLevel.Critical)).GetCustomAttribute<LocalizableEnumMemberDisplayNameAttribute>().DisplayName);

        var unknown = CreateAlarm("Unknown");
        // Raising an alarm that was never registered throws InvalidOperationException, and the
        // message names the alarm id.
        var error = Assert.Throws<InvalidOperationException>(() => test.Manager.Raise(unknown, T0));
        Assert.StartsWith($"The alarm {unknown.Id} is not registered.", error.Message);
    }
}
