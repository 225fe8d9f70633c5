using System.Threading.Tasks;

namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// Represents the base class of the tasks of an entity store.
    /// </summary>
    public abstract class TaskBase : EntityBase
    {
        /// <summary>
        /// Gets the services of the entity store that executes the task.
        /// </summary>
        protected IServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <param name="context">The context, which also provides the services.</param>
        public Task ExecuteAsync(ITaskExecutionContext context)
        {
            ValidationHelper.IsNotNull(context, nameof(context));

            ServiceProvider = context;

            return OnExecuteAsync(context);
        }

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <param name="context">The context.</param>
        protected abstract Task OnExecuteAsync(ITaskExecutionContext context);
    }
}
