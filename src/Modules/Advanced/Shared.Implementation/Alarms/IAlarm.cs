/*
 * Describes an alarm definition; Id is its key in AlarmManagerOptions.
 */
namespace FendaVia.Em2s.Alarms;

public interface IAlarm
{
    Guid Id { get; }
    LocalizableString Name { get; }
    LocalizableString GroupName { get; }
    string Mnemonic { get; }
    AlarmLevel Level { get; }
}
