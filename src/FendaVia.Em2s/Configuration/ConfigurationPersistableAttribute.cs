using System;

namespace FendaVia.Em2s.Configuration
{
    /// <summary>
    /// Marks a member that is kept in the configuration.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ConfigurationPersistableAttribute : Attribute
    {
    }
}
