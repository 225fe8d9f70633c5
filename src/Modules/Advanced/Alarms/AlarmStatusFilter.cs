namespace FendaVia.Em2s.Alarms;

/// <summary>
/// Represents alarm status filters.
/// </summary>
[Flags]
public enum AlarmStatusFilter
{
    /// <summary>
    /// Active alarms.
    /// </summary>
    Active = 1,

    /// <summary>
    /// Inactive alarms.
    /// </summary>
    Inactive = 2,

    /// <summary>
    /// <c>Active | Inactive</c>
    /// </summary>
    All = Active | Inactive
}
