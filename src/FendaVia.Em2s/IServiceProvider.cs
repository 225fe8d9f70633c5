using System;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Provides the services of an entity store.
    /// </summary>
    public interface IServiceProvider
    {
        /// <summary>
        /// Gets the service of the type, or <c>null</c> when none is registered.
        /// </summary>
        object TryGetService(Type serviceType);
    }

    /// <summary>
    /// Provides extension methods for <see cref="IServiceProvider"/>.
    /// </summary>
    public static class ServiceProviderExtensions
    {
        /// <summary>
        /// Gets the service of the type.
        /// </summary>
        /// <exception cref="InvalidOperationException">No service of the type is registered.</exception>
        public static T GetService<T>(this IServiceProvider provider)
        {
            ValidationHelper.IsNotNull(provider, nameof(provider));

            object service = provider.TryGetService(typeof(T));

            if (service is null)
            {
                throw new InvalidOperationException($"No service of type {typeof(T)} is registered.");
            }

            return (T)service;
        }
    }
}
