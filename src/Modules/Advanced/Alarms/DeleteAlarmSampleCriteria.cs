using FendaVia.Em2s.Collections;

namespace FendaVia.Em2s.Alarms;

/// <summary>
/// Represents criteria for deleting alarm samples.
/// </summary>
public sealed class DeleteAlarmSampleCriteria
{
    /// <summary>
    /// Collections start empty and cannot be replaced. Callers fill them in place, and Key can be
    /// set only at initialization.
    /// </summary>
    public DeleteAlarmSampleCriteria()
    {
        Ids = [];
        Alarms = [];
        Entities = [];
    }

    /// <summary>
    /// The ids to delete.
    /// </summary>
    public IList<long> Ids { get; }

    /// <summary>
    /// The alarm.
    /// </summary>
    public NonNullItemCollection<IAlarm> Alarms { get; }

    /// <summary>
    /// The entity of interest.
    /// </summary>
    public NonNullItemCollection<EntityBase> Entities { get; }

    /// <summary>
    /// The key of interest.
    /// </summary>
    public string Key
    {
        get;
        init;
    }
}
