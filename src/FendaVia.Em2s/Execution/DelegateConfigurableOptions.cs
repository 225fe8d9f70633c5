using System;
using Microsoft.Extensions.Options;

namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// Creates options configured by a delegate.
    /// </summary>
    public static class DelegateConfigurableOptions
    {
        /// <summary>
        /// Creates the options once with the delegate and keeps them.
        /// </summary>
        public static IOptions<T> From<T>(Action<T> configure) where T : class, new()
        {
            ValidationHelper.IsNotNull(configure, nameof(configure));

            T value = new T();
            configure(value);

            return Options.Create(value);
        }
    }
}
