namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// Represents the manager of the executed entity store.
    /// </summary>
    public interface IExecutionManager
    {
        /// <summary>
        /// Gets the executed entity store.
        /// </summary>
        IEntityStore EntityStore { get; }
    }
}
