/*
 * Holds the registry of alarms that other code looks up by Id, as AlarmOnLackOfDataTask does
 * through IOptions.
 */
using FendaVia.Em2s.Collections;

namespace FendaVia.Em2s.Alarms;

public class AlarmManagerOptions
{
    private readonly NonNullItemCollection<IAlarm> alarms;

    public AlarmManagerOptions()
    {
        alarms = new NonNullItemCollection<IAlarm>();
    }

    public NonNullItemCollection<IAlarm> Alarms => alarms;

    public AlarmManagerOptions RegisterAlarm(IAlarm alarm)
    {
        // Check parameters
        ValidationHelper.IsNotNull(alarm, nameof(alarm));

        // Ids must be unique here, and a second registration with the same Id throws
        // ArgumentException. Adding straight to Alarms skips this check.
        if (alarms.Any(a => a.Id == alarm.Id))
        {
            throw new ArgumentException(StringHelper.FormatCurrentCulture(AlarmResources.AlarmAlreadyCreated, alarm.Id), "id");
        }
        else
        {
            alarms.Add(alarm);
        }

        // Returns the same options so that registrations can be chained.
        return this;
    }
}
