/*
 * Keeps the raise, end and acknowledge lifecycle of alarm samples for one simulation, saving each
 * change through a repository made by the injected factory and notifying an optional listener. The
 * managed alarms are the alarms found on the entity store's time series followed by those
 * registered in the options, fixed at construction. A dictionary keyed by alarm id holds each
 * alarm's open sample and the last time a raise or end was applied; Raise and End read and update
 * it under a lock, while Acknowledge, Get, CreateAlarmOnPeriod and Delete go straight to the
 * repository. Dispose sets the repository to null, which CheckObjectState then reports as a
 * disposed object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using FendaVia.Em2s.Execution;
using FendaVia.Em2s.TimeSeries;

namespace FendaVia.Em2s.Alarms
{
    /// <summary>
    /// Represents the alarms manager of a simulation.
    /// </summary>
    public sealed class AlarmManager : IAlarmManager, IDisposable
    {
        /// <summary>
        /// Runtime state of one alarm. A null LastProcessedTime means the alarm's stored history
        /// has not been looked at yet, so Raise queries the repository before deciding.
        /// </summary>
        private class AlarmState
        {
            public AlarmState()
            {
                CurrentAlarmSample = null;
                LastProcessedTime = null;
            }

            /// <summary>
            /// Restores an alarm found still active in the repository: its sample becomes the open
            /// one and its start time counts as the last processed time.
            /// </summary>
            public AlarmState(AlarmSample alarmSample) : this()
            {
                CurrentAlarmSample = alarmSample;
                LastProcessedTime = alarmSample.StartTime;
            }

            /// <summary>
            /// Time of the latest raise or end applied; a new sample is only opened strictly after
            /// it.
            /// </summary>
            public DateTime? LastProcessedTime { get; set; }

            public AlarmSample CurrentAlarmSample { get; set; }
        }

        /// <summary>
        /// Filled once by Initialize and afterwards only read or updated; it is also the lock
        /// object shared by Raise and End.
        /// </summary>
        private readonly Dictionary<Guid, AlarmState> alarmStatus;
        private readonly ReadOnlyCollection<IAlarm> alarms;
        private readonly IExecutionApplication application;
        private readonly IAlarmListener listener;
        private readonly IEntityStore entityStore;
        private readonly ILogger<AlarmManager> logger;

        /// <summary>
        /// Not readonly because Dispose sets it to null, and that null is the disposed flag checked
        /// by CheckObjectState.
        /// </summary>
        private IAlarmRepository repository;

        public AlarmManager(IExecutionApplication application, IAlarmRepositoryFactory factory, IOptions<AlarmManagerOptions> options, IAlarmListener listener, IEntityStore entityStore, ILogger<AlarmManager> logger)
        {
            ValidationHelper.IsNotNull(application, nameof(application));
            ValidationHelper.IsNotNull(factory, nameof(factory));
            ValidationHelper.IsNotNull(options, nameof(options));
            this.application = application;

            this.repository = factory.Create();
            // ToArray takes a snapshot, so alarms added to the entity store or options after
            // construction are not managed by this instance.
            alarms = new ReadOnlyCollection<IAlarm>(GetAllAlarms(application, options.Value.Alarms).ToArray());
            this.listener = listener;
            this.entityStore = entityStore;
            this.logger = logger;
            this.alarmStatus = new Dictionary<Guid, AlarmState>();

            // Must stay last: Initialize calls Get, which needs the repository, the alarm list and
            // the logger, and then fills alarmStatus.
            Initialize();
        }

        public ReadOnlyCollection<IAlarm> Alarms
        {
            get
            {
                CheckObjectState();

                return alarms;
            }
        }

        public void Acknowledge(AlarmSample sample, string userName)
        {
            ValidationHelper.IsNotNull(sample, nameof(sample));
            ValidationHelper.IsNotNullOrWhiteSpace(userName, nameof(userName));
            ContractReboot.Requires<ArgumentException>(Alarms.Contains(sample.Alarm), "The alarm has not been registered");

            CheckObjectState();

            // The acknowledgment time is the current UTC time truncated to seconds, written into
            // the passed sample before it is saved; the listener is called only after the save.
            sample.Acknowledge(DateTimeHelper.UtcNowInSeconds, userName);

            AlarmSampleInfo alarmInfo = new AlarmSampleInfo(sample);
            repository.Save(alarmInfo, application.ExecutionManager.EntityStore.Simulation);

            if (listener != null)
            {
                listener.Acknowledge(sample, userName);
            }
        }

        public AlarmSample[] Get(AlarmSampleQuery query)
        {
            ValidationHelper.IsNotNull(query, nameof(query));

            CheckObjectState();

            // Stored samples whose alarm id is not among this manager's alarms are dropped, so
            // ConvertToAlarmSample always finds at least one matching alarm.
            return repository.Get(query, application.ExecutionManager.EntityStore.Simulation)
                .Where(alarmInfo => alarms.Any(a => a.Id == alarmInfo.AlarmId))
                .Select(alarmInfo => ConvertToAlarmSample(alarmInfo))
                .ToArray();
        }

        public AlarmSample Raise(IAlarm alarm, EntityBase entity, DateTime time, string key = null, SimpleAttributes attributes = null)
        {
            ValidationHelper.IsNotNull(alarm, nameof(alarm));
            ValidationHelper.IsUtcDateTime(time, nameof(time));
            ValidationHelper.HasNoMillisecond(time, nameof(time));
            ContractReboot.Requires<ArgumentException>(Alarms.Contains(alarm), "The alarm has not been registered");

            CheckObjectState();

            if (!Alarms.Contains(alarm))
            {
                throw new InvalidOperationException(StringHelper.FormatCurrentCulture(AlarmResources.AlarmNotRegistered, alarm.Id));
            }

            Guid? entityId = null;

            if (entity != null)
            {
                entityId = entity.Id;
            }

            AlarmSample sample = null;
            bool alarmRaised = false;

            // Reading and updating the state happen under one lock so two concurrent raises of the
            // same alarm cannot both open a sample; the listener is notified after the lock is
            // released.
            lock (alarmStatus)
            {
                AlarmState alarmState = alarmStatus[alarm.Id];
                // First raise with no active sample restored at startup: the latest end time of
                // stored inactive samples is loaded so an already covered period is not reopened.
                if (alarmState.LastProcessedTime == null)
                {
                    LoadLastAlarmEndFromRepository(alarmState, alarm, time);
                }

                // A sample is opened when the alarm has no history, or when none is open and time
                // is strictly after the last processed time. Example: ended at 10:00:00, a raise
                // at 10:00:00 returns null, a raise at 10:00:01 opens a new sample. While a sample
                // is open, that sample is returned and the listener is not called.
                if (alarmState.LastProcessedTime == null || (alarmState.LastProcessedTime < time && alarmState.CurrentAlarmSample == null))
                {
                    AlarmSampleInfo alarmInfo = new AlarmSampleInfo(null, alarm.Id, time, null, null, null, entityId, key, attributes);
                    // The repository assigns the id, which CreateAlarmSample reads with Value and
                    // so needs to be set.
                    alarmInfo.Id = repository.Save(alarmInfo, application.ExecutionManager.EntityStore.Simulation);

                    sample = CreateAlarmSample(alarmInfo, alarm, entity);
                    alarmRaised = true;

                    alarmState.CurrentAlarmSample = sample;
                    alarmState.LastProcessedTime = time;
                }
                else
                {
                    // Null when no sample is open but time is not after the last processed time.
                    sample = alarmState.CurrentAlarmSample;
                }
            }

            if (alarmRaised && listener != null)
            {
                listener.Raise(alarm);
            }

            return sample;
        }

        public void End(IAlarm alarm, EntityBase entity, DateTime time)
        {
            ValidationHelper.IsNotNull(alarm, nameof(alarm));
            ValidationHelper.IsUtcDateTime(time, nameof(time));
            ValidationHelper.HasNoMillisecond(time, nameof(time));
            ContractReboot.Requires<ArgumentException>(Alarms.Contains(alarm), "The alarm has not been registered");

            CheckObjectState();

            if (!Alarms.Contains(alarm))
            {
                throw new InvalidOperationException(StringHelper.FormatCurrentCulture(AlarmResources.AlarmNotRegistered, alarm.Id));
            }

            bool alarmEnded = false;

            lock (alarmStatus)
            {
                AlarmState alarmState = alarmStatus[alarm.Id];

                // Ending needs an open sample that started strictly before time, so an end in the
                // same second as the raise, or with no open sample, changes nothing and notifies
                // no one.
                if (alarmState.CurrentAlarmSample != null && alarmState.CurrentAlarmSample.StartTime < time)
                {
                    AlarmSample sample = alarmState.CurrentAlarmSample;
                    sample.EndTime = time;

                    repository.Save(new AlarmSampleInfo(sample), application.ExecutionManager.EntityStore.Simulation);

                    alarmState.CurrentAlarmSample = null;
                    // Recording the end time makes a later Raise in that same second return null,
                    // by the check in Raise.
                    alarmState.LastProcessedTime = time;
                    alarmEnded = true;
                }
            }

            if (alarmEnded && listener != null)
            {
                listener.End(alarm);
            }
        }

        public AlarmSample CreateAlarmOnPeriod(IAlarm alarm, EntityBase entity, DateTime startTime, DateTime endTime, string key = null, SimpleAttributes attributes = null)
        {
            ValidationHelper.IsNotNull(alarm, nameof(alarm));
            ValidationHelper.IsUtcDateTime(startTime, nameof(startTime));
            ValidationHelper.HasNoMillisecond(startTime, nameof(startTime));
            ValidationHelper.IsUtcDateTime(endTime, nameof(endTime));
            ValidationHelper.HasNoMillisecond(endTime, nameof(endTime));
            ValidationHelper.IsGreaterOrEqualThan(endTime, startTime, nameof(endTime));
            ContractReboot.Requires<ArgumentException>(Alarms.Contains(alarm), "The alarm has not been registered");

            CheckObjectState();

            if (!Alarms.Contains(alarm))
            {
                throw new InvalidOperationException(StringHelper.FormatCurrentCulture(AlarmResources.AlarmNotRegistered, alarm.Id));
            }

            Guid? entityId = null;

            if (entity != null)
            {
                entityId = entity.Id;
            }

            // The closed sample is saved directly and alarmStatus is left untouched, so it neither
            // closes nor blocks an open sample of the same alarm; startTime may equal endTime.
            AlarmSampleInfo alarmInfo = new AlarmSampleInfo(null, alarm.Id, startTime, endTime, null, null, entityId, key, attributes);
            alarmInfo.Id = repository.Save(alarmInfo, application.ExecutionManager.EntityStore.Simulation);

            return CreateAlarmSample(alarmInfo, alarm, entity);
        }

        public void Delete(DeleteAlarmSampleCriteria deletionCriteria)
        {
            ValidationHelper.IsNotNull(deletionCriteria, nameof(deletionCriteria));

            // Only the repository is changed; open samples held in alarmStatus stay as they are.
            repository.Delete(deletionCriteria, application.ExecutionManager.EntityStore.Simulation);
        }

        #region IDisposable Members

        /// <summary>
        /// A second call does nothing, since the repository is already null.
        /// </summary>
        public void Dispose()
        {
            if (repository != null)
            {
                repository.Dispose();
                repository = null;
            }

            GC.SuppressFinalize(this);
        }
        #endregion

        private static IEnumerable<IAlarm> GetAllAlarms(IExecutionApplication application, IEnumerable<IAlarm> registeredAlarms)
        {
            // Time series alarms come first and registered alarms after; ids are not deduplicated
            // here, and Initialize and ConvertToAlarmSample log any repeats.
            return application
                .ExecutionManager
                .EntityStore
                .Entities
                .OfType<TimeSeriesBase>()
                .SelectMany(timeSeries => timeSeries.Alarms.OfType<IAlarm>())
                .Concat(registeredAlarms);
        }

        private static AlarmSample CreateAlarmSample(AlarmSampleInfo alarmInfo, IAlarm alarm, EntityBase entity)
        {
            // A stored acknowledgment is replayed on the rebuilt sample, and a null EndTime leaves
            // it open.
            AlarmSample sample = new AlarmSample(alarmInfo.Id.Value, alarm, alarmInfo.StartTime, entity, alarmInfo.Key, alarmInfo.Attributes);
            sample.EndTime = alarmInfo.EndTime;

            if (alarmInfo.AcknowledgeTime != null)
            {
                sample.Acknowledge(alarmInfo.AcknowledgeTime.Value, alarmInfo.AcknowledgeUserName);
            }

            return sample;
        }

        private static IEnumerable<TimeSeriesBase> FilterTimeSeriesHavingAnAlarmWithId(IEnumerable<TimeSeriesBase> timeSeries, Guid targetAlarmId)
        {
            return timeSeries.Where(t => t.Alarms.OfType<IAlarm>().Any(a => a.Id == targetAlarmId));
        }

        private AlarmSample ConvertToAlarmSample(AlarmSampleInfo alarmInfo)
        {
            Guid alarmId = alarmInfo.AlarmId;
            // With several alarms sharing the id, a warning is logged and the first one in the
            // alarm list is used; the entity is fetched from the store only when an entity id was
            // saved.
            var alarmsByAlarmId = alarms.Where(a => a.Id == alarmId).ToList();

            if (alarmsByAlarmId.Count() > 1)
            {
                logger.LogWarning("Duplicated alarm ids have been detected with {AlarmId}. Alarm feature will not work properly for those alarms. Please, fix the configuration to have unique alarm ids.", alarmInfo.AlarmId);
            }

            EntityBase entity = null;
            if (alarmInfo.EntityId != null)
            {
                entity = application.ExecutionManager.EntityStore.GetEntity(alarmInfo.EntityId.Value);
            }

            return CreateAlarmSample(alarmInfo, alarmsByAlarmId.First(), entity);
        }

        private void CheckObjectState()
        {
            if (repository == null)
            {
                throw ExceptionHelper.CreateObjectDisposed(this);
            }
        }

        private void Initialize()
        {
            // Check active alarms

            AlarmSampleQuery activeAlarmQuery = new AlarmSampleQuery();
            activeAlarmQuery.Status = AlarmStatusFilter.Active;
            // Open samples are restored from the repository so an alarm still active at startup is
            // treated as raised instead of being raised again.
            AlarmSample[] activeSamples = Get(activeAlarmQuery);
            HashSet<Guid> duplicatedAlarmIds = new HashSet<Guid>();

            foreach (IAlarm alarm in alarms)
            {
                // Status related to alarm is already active
                AlarmSample activeAlarm = activeSamples.FirstOrDefault(a => a.Alarm.Id == alarm.Id);

                // A repeated id keeps the state created for its first alarm; later alarms with
                // that id are only recorded for logging and share that one state in Raise and End.
                if (alarmStatus.ContainsKey(alarm.Id))
                {
                    // here we detect duplicate of alarm id and register the duplicated one.
                    duplicatedAlarmIds.Add(alarm.Id);
                    continue;
                }

                // With an active stored sample the alarm starts open on the first one found;
                // otherwise the state is empty and its history is loaded on the first Raise.
                AlarmState status = activeAlarm != null ? new AlarmState(activeAlarm) : new AlarmState();
                alarmStatus.Add(alarm.Id, status);
            }

            if (duplicatedAlarmIds.Count > 0)
            {
                logger.LogError("Duplicated alarm ids have been found. Alarms will not work for time series configured with those ids. Please, fix the configuration version by setting distinct ids and apply it.");

                // Hydrating entities to find who has the same id.
                // Individual logs are displayed to avoid too long line
                var timeSeriesHavingAlarms = entityStore
                    .GetEntities<TimeSeriesBase>();

                // For each repeated id, the time series carrying such an alarm are logged by full
                // name and id, or only the id is logged when no time series carries it.
                foreach (var duplicatedAlarmId in duplicatedAlarmIds)
                {
                    var timeSeriesHavingAlarm = FilterTimeSeriesHavingAnAlarmWithId(timeSeriesHavingAlarms, duplicatedAlarmId).ToArray();

                    if (timeSeriesHavingAlarm.Any())
                    {
                        logger.LogError(
                            "Alarm id must be unique. The '{DuplicatedId}' id is duplicated on the following time series alarms: {TimeSeriesList}.",
                            duplicatedAlarmId,
                            timeSeriesHavingAlarm.Select(ts => $"'{ts.GetFullName()}' ({ts.Id})").ToArray());
                    }
                    else
                    {
                        logger.LogError(
                            "Alarm id must be unique. The '{DuplicatedId}' id is duplicated.",
                            duplicatedAlarmId);
                    }
                }
            }
        }

        /// <summary>
        /// Queries stored inactive samples of this alarm with start time set to time and end time
        /// set to the largest UTC second, and keeps the latest end time; with no match
        /// LastProcessedTime stays null and Raise opens a sample.
        /// </summary>
        private void LoadLastAlarmEndFromRepository(AlarmState status, IAlarm alarm, DateTime time)
        {
            AlarmSampleQuery lastAlarmQuery = new AlarmSampleQuery();
            lastAlarmQuery.Status = AlarmStatusFilter.Inactive;
            lastAlarmQuery.StartTime = time;
            lastAlarmQuery.EndTime = DateTimeHelper.UtcMaxValueInSeconds;
            lastAlarmQuery.Alarms.Add(alarm);

            AlarmSample[] samples = Get(lastAlarmQuery);

            if (samples.Length > 0)
            {
                status.LastProcessedTime = samples.Max(d => d.EndTime);
            }
        }
    }

    /// <summary>
    /// Provides extension methods for <see cref="IAlarmManager"/>.
    /// </summary>
    public static class AlarmManagerExtensions
    {
        /// <summary>
        /// Create and raises the specified alarm at the defined alarm time.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="alarm">The alarm.</param>
        /// <param name="time">The alarm time.</param>
        public static AlarmSample Raise(this IAlarmManager manager, IAlarm alarm, DateTime time)
        {
            ValidationHelper.IsNotNull(manager, nameof(manager));
            ValidationHelper.IsNotNull(alarm, nameof(alarm));
            ValidationHelper.IsUtcDateTime(time, nameof(time));
            ValidationHelper.HasNoMillisecond(time, nameof(time));

            if (!manager.Alarms.Contains(alarm))
            {
                throw new InvalidOperationException(StringHelper.FormatCurrentCulture(AlarmResources.AlarmNotRegistered, alarm.Id));
            }

            // Raises with no entity, key or attributes.
            return manager.Raise(alarm, null, time);
        }

        /// <summary>
        /// Ends the specified alarm.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="alarm">The alarm.</param>
        /// <param name="time">The ending time.</param>
        public static void End(this IAlarmManager manager, IAlarm alarm, DateTime time)
        {
            ValidationHelper.IsNotNull(manager, nameof(manager));
            ValidationHelper.IsNotNull(alarm, nameof(alarm));
            ValidationHelper.IsUtcDateTime(time, nameof(time));
            ValidationHelper.HasNoMillisecond(time, nameof(time));

            if (!manager.Alarms.Contains(alarm))
            {
                throw new InvalidOperationException(StringHelper.FormatCurrentCulture(AlarmResources.AlarmNotRegistered, alarm.Id));
            }

            // Ends with no entity.
            manager.End(alarm, null, time);
        }
    }
}
