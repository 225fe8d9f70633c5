namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// Represents the application that executes an entity store.
    /// </summary>
    public interface IExecutionApplication
    {
        /// <summary>
        /// Gets the execution manager.
        /// </summary>
        IExecutionManager ExecutionManager { get; }
    }
}
