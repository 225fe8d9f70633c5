/*
 * Registers the alarm services on an entity store configuration: AlarmManager as IAlarmManager,
 * its options built from the given delegate, and a listener whose methods do nothing. The returned
 * builder forwards every further registration to the same configuration, so services added through
 * it land alongside the alarm services.
 */
using System;
using Microsoft.Extensions.Options;
using FendaVia.Em2s.Alarms;

namespace FendaVia.Em2s.Execution;

/// <summary>
/// Provides extensions for alarm services.
/// </summary>
public static class AlarmServiceCollectionExtensions
{
    /// <summary>
    /// Adds alarm services to the specified entity store services.
    /// </summary>
    /// <param name="configuration">The configuration</param>
    /// <param name="options">The delegate to configure the AlarmManager options</param>
    /// <returns>The built alarm feature configuration.</returns>
    public static IAlarmConfigurationServiceBuilder AddAlarms(this IEntityStoreServiceRegistration configuration, Action<AlarmManagerOptions> options)
    {
        ValidationHelper.IsNotNull(configuration, nameof(configuration));
        ValidationHelper.IsNotNull(options, nameof(options));

        // AlarmManager's constructor takes the options and the listener registered on the next two
        // lines.
        configuration.RegisterEntityStoreService<IAlarmManager, AlarmManager>();
        configuration.RegisterEntityStoreService<IOptions<AlarmManagerOptions>>(DelegateConfigurableOptions.From<AlarmManagerOptions>(options));
        // With this listener the manager's raise, end and acknowledge notifications have no
        // effect.
        configuration.RegisterEntityStoreService<IAlarmListener, DummyAlarmListener>();

        return new AlarmConfigurationServiceBuilder(configuration);
    }

    private sealed class AlarmConfigurationServiceBuilder : IAlarmConfigurationServiceBuilder
    {
        private readonly IEntityStoreServiceRegistration configuration;

        public AlarmConfigurationServiceBuilder(IEntityStoreServiceRegistration configuration)
        {
            ValidationHelper.IsNotNull(configuration, nameof(configuration));

            this.configuration = configuration;
        }

        #region IEntityStoreServiceRegistration Members

        /// <summary>
        /// Both overloads only pass the call on to the wrapped configuration.
        /// </summary>
        public void RegisterEntityStoreService(Type contractType, Type implementationType)
        {
            configuration.RegisterEntityStoreService(contractType, implementationType);
        }

        public void RegisterEntityStoreService(Type contractType, object instance)
        {
            configuration.RegisterEntityStoreService(contractType, instance);
        }
        #endregion
    }

    private sealed class DummyAlarmListener : IAlarmListener
    {
        #region IAlarmListener Members

        public void Acknowledge(AlarmSample sample, string userName)
        {
        }

        public void End(IAlarm alarm)
        {
        }

        public void Raise(IAlarm alarm)
        {
        }
        #endregion

    }
}
