using System;
using System.ComponentModel;
using System.Reflection;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Gives the display name from a string of a resource class.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly Type resourceType;
        private readonly string resourceName;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizableDisplayNameAttribute"/> class.
        /// </summary>
        /// <param name="resourceType">The resource class.</param>
        /// <param name="resourceName">The name of the string in the resource class.</param>
        public LocalizableDisplayNameAttribute(Type resourceType, string resourceName)
        {
            ValidationHelper.IsNotNull(resourceType, nameof(resourceType));
            ValidationHelper.IsNotNullOrWhiteSpace(resourceName, nameof(resourceName));

            this.resourceType = resourceType;
            this.resourceName = resourceName;
        }

        /// <summary>
        /// Gets the string of the resource class.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                PropertyInfo property = resourceType.GetProperty(resourceName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                return (string)property.GetValue(null);
            }
        }
    }
}
