using System;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Gives the display name of an enumeration member from a string of a resource class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LocalizableEnumMemberDisplayNameAttribute : LocalizableDisplayNameAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizableEnumMemberDisplayNameAttribute"/> class.
        /// </summary>
        /// <param name="resourceType">The resource class.</param>
        /// <param name="resourceName">The name of the string in the resource class.</param>
        public LocalizableEnumMemberDisplayNameAttribute(Type resourceType, string resourceName)
            : base(resourceType, resourceName)
        {
        }
    }
}
