using System;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Represents the base class of the entities of an entity store.
    /// </summary>
    public abstract class EntityBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityBase"/> class with a new identifier.
        /// </summary>
        protected EntityBase()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Gets or sets the unique identifier of the entity.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the entity.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets the full name of the entity.
        /// </summary>
        public string GetFullName()
        {
            return Name;
        }
    }
}
