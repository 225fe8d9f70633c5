/*
 * Lists the four comparisons a threshold alarm condition can apply, each serialized as a data
 * contract member and shown under a localized display name. ThresholdAlarmCondition maps each
 * member to a comparison of the tested value against its threshold. The explicit values 0 to 3 fix
 * the numbers that get persisted.
 */
using System.Runtime.Serialization;

namespace FendaVia.Em2s.Alarms;

[DataContract(Namespace = Em2sConstants.Em2sXmlNamespace)]
[LocalizableDisplayName(typeof(AlarmUIResources), nameof(AlarmBasicOperator))]
public enum AlarmBasicOperator
{
    [EnumMember]
    [LocalizableEnumMemberDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.AlarmBasicOperatorGreater))]
    Greater = 0,

    [EnumMember]
    [LocalizableEnumMemberDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.AlarmBasicOperatorGreaterOrEqual))]
    GreaterOrEqual = 1,

    [EnumMember]
    [LocalizableEnumMemberDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.AlarmBasicOperatorLess))]
    Less = 2,

    [EnumMember]
    [LocalizableEnumMemberDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.AlarmBasicOperatorLessOrEqual))]
    LessOrEqual = 3,
}
