/*
 * Feeds data samples to a series and reads back the samples of its threshold alarm. The default
 * condition raises above 90. Other cases check each operator, two conditions on one alarm, invalid
 * or missing values, and samples of two series added one after the other.
 */
using FendaVia.Em2s.Alarms;
using FendaVia.Em2s.TimeSeries;
using static FendaVia.Em2s.Tests.AlarmTestStore;

namespace FendaVia.Em2s.Tests;

public class TimeSeriesAlarmTests
{
    private readonly AlarmTestStore test = new();

    [Fact]
    public void DataSamples_RaiseTheAlarmOverTheThreshold_AndEndItUnder()
    {
        // 80 at 0 stays quiet and 95 at 10 raises. 97 at 20 keeps the same sample open, and 85 at
        // 30 ends it, giving a single sample from 10 to 30.
        test.Series.AddDataSamples(test.Store, Sample(0, 80), Sample(10, 95), Sample(20, 97), Sample(30, 85));

        var sample = Assert.Single(test.GetAll());
        Assert.Equal((test.High, T0.AddMinutes(10), T0.AddMinutes(30)), (sample.Alarm, sample.StartTime, sample.EndTime.Value));
    }

    /// <summary>
    /// The threshold is 90: Greater and Less leave 90 itself out, while GreaterOrEqual and
    /// LessOrEqual count it.
    /// </summary>
    [Theory]
    [InlineData(AlarmBasicOperator.Greater, 91, true)]
    [InlineData(AlarmBasicOperator.Greater, 90, false)]
    [InlineData(AlarmBasicOperator.GreaterOrEqual, 90, true)]
    [InlineData(AlarmBasicOperator.GreaterOrEqual, 89, false)]
    [InlineData(AlarmBasicOperator.Less, 89, true)]
    [InlineData(AlarmBasicOperator.Less, 90, false)]
    [InlineData(AlarmBasicOperator.LessOrEqual, 90, true)]
    [InlineData(AlarmBasicOperator.LessOrEqual, 91, false)]
    public void ThresholdCondition_AppliesItsOperator(AlarmBasicOperator @operator, double value, bool raised)
    {
        ((ThresholdAlarmCondition)test.High.Conditions[0]).Operator = @operator;

        test.Series.AddDataSamples(test.Store, Sample(0, value));

        Assert.Equal(raised, test.GetAll().Length == 1);
    }

    [Fact]
    public void AlarmWithTwoConditions_IsRaisedOnlyWhenBothHold()
    {
        // The alarm now needs a value above 90 and below 100. 105 fails, 95 raises at 10, and 105
        // at 20 ends it.
        test.High.Conditions.Add(new ThresholdAlarmCondition { Operator = AlarmBasicOperator.Less, Value = 100 });

        test.Series.AddDataSamples(test.Store, Sample(0, 105), Sample(10, 95), Sample(20, 105));

        var sample = Assert.Single(test.GetAll());
        Assert.Equal((T0.AddMinutes(10), T0.AddMinutes(20)), (sample.StartTime, sample.EndTime.Value));
    }

    [Fact]
    public void InvalidOrMissingSamples_NeitherRaiseNorEnd()
    {
        // The invalid 95 at 0 does not raise, and the valid 95 at 10 does. The invalid 50 and the
        // missing 50 do not end it, so the sample stays active.
        test.Series.AddDataSamples(test.Store, Sample(0, 95, isValid: false), Sample(10, 95), Sample(20, 50, isValid: false), Sample(30, 50, isMissing: true));

        var sample = Assert.Single(test.GetAll());
        Assert.Equal((T0.AddMinutes(10), true), (sample.StartTime, sample.IsActive));
    }

    [Fact]
    public void AlarmsOfTwoTimeSeries_StartEvenWhenTheyInterleave()
    {
        var other = CreateSeries("Pressure", new ThresholdAlarmCondition { Value = 90 });
        test.Store.Entities.Add(other);

        test.Series.AddDataSamples(test.Store, Sample(0, 95), Sample(10, 80));
        // The pressure sample at 5 falls between the Temperature samples at 0 and 10. Each alarm
        // still gets its own sample, listed Temperature first.
        other.AddDataSamples(test.Store, Sample(5, 95));

        Assert.Equal(new IAlarm[] { test.High, (IAlarm)other.Alarms[0] }, test.GetAll().Select(sample => sample.Alarm));
    }
}
