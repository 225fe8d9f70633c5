using System;
using System.Collections.Generic;

namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// Represents the entities of a simulation.
    /// </summary>
    public interface IEntityStore
    {
        /// <summary>
        /// Gets the simulation.
        /// </summary>
        Simulation Simulation { get; }

        /// <summary>
        /// Gets the entities.
        /// </summary>
        IEnumerable<EntityBase> Entities { get; }

        /// <summary>
        /// Gets the entity with the identifier, or <c>null</c> when there is none.
        /// </summary>
        EntityBase GetEntity(Guid id);

        /// <summary>
        /// Gets the entities of the type.
        /// </summary>
        IEnumerable<T> GetEntities<T>();
    }
}
