namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// Represents the context of the execution of a task.
    /// </summary>
    public interface ITaskExecutionContext : IServiceProvider
    {
    }
}
