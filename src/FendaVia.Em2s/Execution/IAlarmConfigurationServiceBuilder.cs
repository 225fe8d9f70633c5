namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// Registers the services of the alarm feature.
    /// </summary>
    public interface IAlarmConfigurationServiceBuilder : IEntityStoreServiceRegistration
    {
    }
}
