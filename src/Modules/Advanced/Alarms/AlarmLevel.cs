/*
 * Defines the two severities an alarm can carry, Warning (0) and Critical (1), with localized
 * display names; TimeSeriesAlarm stores one and passes it to Alarm.Create.
 */
using System.Runtime.Serialization;

namespace FendaVia.Em2s.Alarms;

[DataContract(Namespace = Em2sConstants.Em2sXmlNamespace)]
[LocalizableDisplayName(typeof(AlarmUIResources), nameof(AlarmLevel))]
public enum AlarmLevel
{
    [EnumMember]
    [LocalizableEnumMemberDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.AlarmLevelWarning))]
    Warning = 0,

    [EnumMember]
    [LocalizableEnumMemberDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.AlarmLevelCritical))]
    Critical = 1
}
