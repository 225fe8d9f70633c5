/*
 * Creates alarm repositories; each one is IDisposable, so its lifetime needs managing.
 */
namespace FendaVia.Em2s.Alarms
{
    public interface IAlarmRepositoryFactory
    {
        IAlarmRepository Create();
    }
}
