/*
 * Decides whether a double value crosses a configured threshold. Setting Operator looks up the
 * matching comparison in a shared static table and caches it. IsVerified then applies that
 * comparison with the tested value on the left and Value on the right.
 */
using FendaVia.Em2s.Configuration;
using System.Runtime.Serialization;

namespace FendaVia.Em2s.Alarms;

[DataContract(Namespace = Em2sConstants.Em2sXmlNamespace)]
public sealed class ThresholdAlarmCondition : AlarmConditionBase<double>
{
    /// <summary>
    /// The table holds one entry per AlarmBasicOperator member, so any defined operator finds its
    /// function.
    /// </summary>
    private static readonly IDictionary<AlarmBasicOperator, Func<double, double, bool>> operators =
        new Dictionary<AlarmBasicOperator, Func<double, double, bool>>(4)
        {
            { AlarmBasicOperator.Greater, (a, b) => a > b },
            { AlarmBasicOperator.GreaterOrEqual, (a, b) => a >= b },
            { AlarmBasicOperator.Less, (a, b) => a < b },
            { AlarmBasicOperator.LessOrEqual, (a, b) => a <= b }
        };

    private AlarmBasicOperator basicOperator;
    private Func<double, double, bool> operatorFunc;

    public ThresholdAlarmCondition()
    {
        // Setting the operator through the setter also fills operatorFunc, so a new instance can
        // be evaluated right away.
        Operator = AlarmBasicOperator.Greater;
    }

    [DataMember, ConfigurationPersistable, LocalizableDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.ThresholdAlarmConditionValue))]
    public double Value
    {
        get;
        set;
    }

    [DataMember, ConfigurationPersistable, LocalizableDisplayName(typeof(AlarmUIResources), nameof(AlarmUIResources.ThresholdAlarmConditionOperator))]
    public AlarmBasicOperator Operator
    {
        get => basicOperator;
        set
        {
            // An undefined operator value is rejected here, before the dictionary lookup.
            ValidationHelper.IsDefined(value, nameof(value));
            basicOperator = value;
            operatorFunc = operators[value];
        }
    }

    /// <summary>
    /// For example, with LessOrEqual and Value 10, a value of 10 gives true and 10.5 gives false.
    /// </summary>
    protected override bool IsVerified(double value)
    {
        return operatorFunc(value, Value);
    }
}
