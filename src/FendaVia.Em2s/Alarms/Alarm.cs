using System;

namespace FendaVia.Em2s.Alarms
{
    /// <summary>
    /// Represents an alarm.
    /// </summary>
    public sealed class Alarm : IAlarm
    {
        private readonly Guid id;
        private readonly AlarmLevel level;

        /// <summary>
        /// Private, so instances come only from Create. Both validate the same arguments, so an
        /// Alarm always has a valid id, non-null strings and a defined level.
        /// </summary>
        private Alarm(Guid id, LocalizableString module, LocalizableString name, AlarmLevel level, LocalizableString description)
        {
            ValidationHelper.IsValidId(id, nameof(id));
            ValidationHelper.IsNotNull(module, nameof(module));
            ValidationHelper.IsNotNull(name, nameof(name));
            ValidationHelper.IsDefined(level, nameof(level));
            ValidationHelper.IsNotNull(description, nameof(description));

            this.id = id;
            // The module argument becomes the group name.
            this.GroupName = module;
            this.Name = name;
            this.level = level;
            this.Description = description;
        }

        /// <summary>
        /// Gets the unique identifier of the current object.
        /// </summary>
        /// <value>The unique identifier.</value>
        public Guid Id
        {
            get { return id; }
        }

        /// <summary>
        /// Gets the group name of the alarm.
        /// </summary>
        /// <value>The group name.</value>
        public LocalizableString GroupName { get; }

        /// <summary>
        /// Gets the name of the alarm.
        /// </summary>
        /// <value>The name.</value>
        public LocalizableString Name { get; }

        /// <summary>
        /// Gets the severity of the alarm.
        /// </summary>
        /// <value>The severity.</value>
        public AlarmLevel Level
        {
            get { return level; }
        }

        /// <summary>
        /// Gets the description of the alarm.
        /// </summary>
        /// <value>The description.</value>
        public LocalizableString Description { get; }

        /// <summary>
        /// This alarm has no mnemonic. Through IAlarm it always reads as an empty string, never
        /// null.
        /// </summary>
        string IAlarm.Mnemonic
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Creates the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="module">The module.</param>
        /// <param name="name">The name.</param>
        /// <param name="level">The level.</param>
        /// <param name="description">The description.</param>
        public static Alarm Create(Guid id, LocalizableString module, LocalizableString name, AlarmLevel level, LocalizableString description)
        {
            ValidationHelper.IsValidId(id, nameof(id));
            ValidationHelper.IsNotNull(module, nameof(module));
            ValidationHelper.IsNotNull(name, nameof(name));
            ValidationHelper.IsDefined(level, nameof(level));
            ValidationHelper.IsNotNull(description, nameof(description));

            // The arguments are checked again inside the constructor, so a failure there reports
            // the same parameter names as here.
            return new Alarm(id, module, name, level, description);
        }
    }
}
