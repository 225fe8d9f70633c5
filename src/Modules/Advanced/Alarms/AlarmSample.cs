using System.Runtime.Serialization;

namespace FendaVia.Em2s.Alarms;

[DataContract(Namespace = Em2sConstants.Em2sXmlNamespace)]
public sealed class AlarmSample
{
    [DataMember(Name = nameof(Id))]
    private readonly long id;

    /// <summary>
    /// The end time of the alarm, expressed in UTC. <c>null</c> if alarm is active..
    /// </summary>
    [DataMember(Name = nameof(EndTime))]
    private DateTime? endTime;
    private IAlarm alarm;
    [DataMember(Name = nameof(AcknowledgeUserName))]
    private string acknowledgeUserName;
    [DataMember(Name = nameof(AcknowledgeTime))]
    private DateTime? acknowledgeTime;
    private DateTime startTime;
    private EntityBase entity;
    private readonly string key;
    private readonly SimpleAttributes attributes;

    /// <summary>
    /// alarm must be non-null and startTime must be UTC. Entity and key are not checked.
    /// </summary>
    public AlarmSample(long id, IAlarm alarm, DateTime startTime, EntityBase entity, string key, SimpleAttributes attributes)
    {
        ValidationHelper.IsNotNull(alarm, nameof(alarm));
        ValidationHelper.IsUtcDateTime(startTime, nameof(startTime));

        this.id = id;
        this.startTime = startTime;
        this.alarm = alarm;
        this.entity = entity;
        this.key = key;
        this.attributes = attributes;
    }

    /// <summary>
    /// Builds a sample with no key and empty attributes.
    /// </summary>
    public AlarmSample(long id, IAlarm alarm, DateTime startTime, EntityBase entity) : this(id, alarm, startTime, entity, null, new()) { }

    public IAlarm Alarm => alarm;
    public EntityBase Entity => entity;

    /// <summary>
    /// Gets the alarm start time expressed in utc.
    /// </summary>
    [DataMember]
    public DateTime StartTime
    {
        get => startTime;
        // Serialization sets StartTime through this setter too, so a non-UTC value is rejected
        // there as well.
        private set
        {
            ValidationHelper.IsUtcDateTime(value, nameof(value));
            startTime = value;
        }
    }

    /// <summary>
    /// Gets the alarm end time expressed in utc. <c>null</c> if alarm is not ended.
    /// </summary>
    public DateTime? EndTime
    {
        get => endTime;
        // Assigning a value ends the alarm, because IsActive is only the absence of EndTime.
        internal set
        {
            ValidationHelper.IsUtcDateTime(value, nameof(value));
            endTime = value;
        }
    }

    public string AcknowledgeUserName => acknowledgeUserName;
    public DateTime? AcknowledgeTime => acknowledgeTime;

    /// <summary>
    /// Gets a value indicating whether the alarm is acknowledged.
    /// </summary>
    public bool IsAcknowledge => AcknowledgeTime.HasValue;

    /// <summary>
    /// Gets a value indicating whether the alarm is active.
    /// An alarm is active if it hasn't ended.
    /// </summary>
    public bool IsActive => !EndTime.HasValue;

    public long Id => id;
    public string Key => key;

    public SimpleAttributes Attributes => attributes;

    /// <summary>
    /// Acknowledges the alarm.
    /// </summary>
    /// <param name="time">The acknowledge time.</param>
    /// <param name="userName">The name of the user that acknowledged the alarm.</param>
    /// <exception cref="InvalidOperationException">Throws if alarm was already acknowledged.</exception>
    internal void Acknowledge(DateTime time, string userName)
    {
        ValidationHelper.IsUtcDateTime(time, nameof(time));
        ValidationHelper.HasNoMillisecond(time, nameof(time));
        ValidationHelper.IsNotNullOrWhiteSpace(userName, nameof(userName));
        ValidationHelper.IsFalse<InvalidOperationException>(IsAcknowledge, nameof(IsAcknowledge));

        acknowledgeTime = time;
        acknowledgeUserName = userName;
    }
}
