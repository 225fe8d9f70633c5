/*
 * Carries a flat, id-based copy of an alarm sample, in which the alarm and the entity are reduced
 * to their Guid ids. Attributes are written through SimpleAttributesJsonConverter. The public
 * constructor checks the ids, the UTC kinds and the user name. The internal constructor copies an
 * AlarmSample, maps its entity through GetEntityId, and then checks the source sample again. Only
 * Id can change after construction, through its internal setter.
 */
using FendaVia.Em2s.Json;
using System.Diagnostics.Contracts;
using System.Text.Json.Serialization;

namespace FendaVia.Em2s.Alarms;

public sealed class AlarmSampleInfo
{
    private readonly DateTime startTime;
    private readonly DateTime? endTime;
    private readonly string acknowledgeUserName;
    private readonly DateTime? acknowledgeTime;
    private readonly Guid alarmId;
    private readonly Guid? entityId;
    /// <summary>
    /// Id is nullable and is the one field left writable, so it can be assigned after construction.
    /// </summary>
    private long? id;
    private string key;
    private SimpleAttributes attributes;

    public AlarmSampleInfo(long? id, Guid alarmId, DateTime startTime, DateTime? endTime, string acknowledgeUserName, DateTime? acknowledgeTime, Guid? entityId, string key, SimpleAttributes attributes)
    {
        ValidationHelper.IsValidId(id, nameof(id));
        ValidationHelper.IsValidId(alarmId, nameof(alarmId));
        ValidationHelper.IsUtcDateTime(startTime, nameof(startTime));
        ValidationHelper.IsUtcDateTime(endTime, nameof(endTime));
        // AlarmSample keeps its acknowledge user name null until Acknowledge runs, so copies of
        // unacknowledged samples reach this check with null.
        ValidationHelper.IsNotWhiteSpace(acknowledgeUserName, nameof(acknowledgeUserName));
        ValidationHelper.IsUtcDateTime(acknowledgeTime, nameof(acknowledgeTime));

        this.id = id;
        this.alarmId = alarmId;
        this.startTime = startTime;
        this.endTime = endTime;
        this.acknowledgeUserName = acknowledgeUserName;
        this.acknowledgeTime = acknowledgeTime;
        this.entityId = entityId;
        this.key = key;
        this.attributes = attributes;
    }

    internal AlarmSampleInfo(AlarmSample sample)
       : this(sample.Id, sample.Alarm.Id, sample.StartTime, sample.EndTime, sample.AcknowledgeUserName, sample.AcknowledgeTime, GetEntityId(sample.Entity), sample.Key, sample.Attributes)
    {
        // These checks run only after the chained constructor has already validated the same
        // values from the sample.
        ValidationHelper.IsNotWhiteSpace(sample.AcknowledgeUserName, nameof(sample.AcknowledgeUserName));
        ValidationHelper.IsValidId(sample.Id, nameof(sample.Id));
        ValidationHelper.IsValidId(sample.Alarm.Id, nameof(sample.Alarm.Id));
        // The start time must be UTC. A null EndTime or AcknowledgeTime passes, which covers
        // samples that are still active or not yet acknowledged.
        ContractReboot.Requires<ArgumentException>(sample.StartTime.Kind == DateTimeKind.Utc, null);
        ContractReboot.Requires<ArgumentException>(sample.EndTime is null || sample.EndTime.Value.Kind == DateTimeKind.Utc, null);
        ContractReboot.Requires<ArgumentException>(sample.AcknowledgeTime is null || sample.AcknowledgeTime.Value.Kind == DateTimeKind.Utc, null);
    }

    public long? Id
    {
        get => id;
        internal set
        {
            ValidationHelper.IsValidId(value, nameof(value));
            id = value;
        }
    }

    public Guid AlarmId => alarmId;

    public Guid? EntityId => entityId;

    public DateTime StartTime => startTime;

    public DateTime? EndTime => endTime;

    public string AcknowledgeUserName => acknowledgeUserName;

    public DateTime? AcknowledgeTime => acknowledgeTime;

    public string Key => key;

    [JsonConverter(typeof(SimpleAttributesJsonConverter))]
    public SimpleAttributes Attributes => attributes;

    /// <summary>
    /// A sample without an entity gets a null EntityId.
    /// </summary>
    private static Guid? GetEntityId(EntityBase entity)
    {
        return entity is null ? null : entity.Id;
    }
}
