using System;

namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// Represents a simulation, whose alarm samples are kept apart from those of the others.
    /// </summary>
    public sealed class Simulation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Simulation"/> class.
        /// </summary>
        public Simulation(Guid id, string name)
        {
            ValidationHelper.IsValidId(id, nameof(id));

            Id = id;
            Name = name;
        }

        /// <summary>
        /// Gets the unique identifier of the simulation.
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Gets the name of the simulation.
        /// </summary>
        public string Name { get; }
    }
}
