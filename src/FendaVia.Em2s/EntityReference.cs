namespace FendaVia.Em2s
{
    /// <summary>
    /// Represents a reference to an entity.
    /// </summary>
    public sealed class EntityReference<T> where T : EntityBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityReference{T}"/> class.
        /// </summary>
        /// <param name="isRequired">Whether the reference must be set.</param>
        public EntityReference(bool isRequired)
        {
        }

        /// <summary>
        /// Gets or sets the referenced entity.
        /// </summary>
        public T Instance { get; set; }
    }
}
