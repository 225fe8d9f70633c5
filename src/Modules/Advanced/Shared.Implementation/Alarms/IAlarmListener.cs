/*
 * Receives alarm raise, end and acknowledgment notifications.
 */
namespace FendaVia.Em2s.Alarms;

public interface IAlarmListener
{
    void Raise(IAlarm alarm);

    void End(IAlarm alarm);

    void Acknowledge(AlarmSample sample, string userName);
}
