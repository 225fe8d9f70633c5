// Stand-in for the EM2S execution runtime, which is not part of this module (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using FendaVia.Em2s.Collections;
using FendaVia.Em2s.TimeSeries;

namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// Stand-in for the EM2S execution runtime: one entity store of a simulation, with its entities and services,
    /// which is also its own execution application and the context of its tasks and time-series validations.
    /// </summary>
    /// <remarks>
    /// A registered type gives a new instance at each request, built from the services of the store;
    /// a registered instance gives that instance. The store provides <see cref="IExecutionApplication"/>,
    /// <see cref="IEntityStore"/> and the loggers.
    /// </remarks>
    public sealed class EntityStore : IEntityStore, IExecutionApplication, IExecutionManager, IEntityStoreServiceRegistration,
        ITaskExecutionContext, ITimeSeriesDataSamplesValidationWorkflowContext, IDisposable
    {
        private readonly ServiceCollection services;
        private ServiceProvider provider;

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityStore"/> class.
        /// </summary>
        /// <param name="simulation">The simulation.</param>
        public EntityStore(Simulation simulation)
        {
            ValidationHelper.IsNotNull(simulation, nameof(simulation));

            Simulation = simulation;
            Entities = new NonNullItemCollection<EntityBase>();
            services = new ServiceCollection();
            services.AddLogging();
            services.AddSingleton<IExecutionApplication>(this);
            services.AddSingleton<IEntityStore>(this);
        }

        /// <summary>
        /// Gets the simulation.
        /// </summary>
        public Simulation Simulation { get; }

        /// <summary>
        /// Gets the entities.
        /// </summary>
        public NonNullItemCollection<EntityBase> Entities { get; }

        IEnumerable<EntityBase> IEntityStore.Entities => Entities;

        IExecutionManager IExecutionApplication.ExecutionManager => this;

        IEntityStore IExecutionManager.EntityStore => this;

        /// <summary>
        /// Gets the entity with the identifier, or <c>null</c> when there is none.
        /// </summary>
        public EntityBase GetEntity(Guid id)
        {
            return Entities.FirstOrDefault(entity => entity.Id == id);
        }

        /// <summary>
        /// Gets the entities of the type.
        /// </summary>
        public IEnumerable<T> GetEntities<T>()
        {
            return Entities.OfType<T>();
        }

        /// <summary>
        /// Registers a type that gives a new instance at each request of the contract.
        /// </summary>
        public void RegisterEntityStoreService(Type contractType, Type implementationType)
        {
            services.AddTransient(contractType, implementationType);
        }

        /// <summary>
        /// Registers the instance given at each request of the contract.
        /// </summary>
        public void RegisterEntityStoreService(Type contractType, object instance)
        {
            services.AddSingleton(contractType, instance);
        }

        /// <summary>
        /// Gets the service of the type, or <c>null</c> when none is registered.
        /// </summary>
        public object TryGetService(Type serviceType)
        {
            provider ??= services.BuildServiceProvider();

            return provider.GetService(serviceType);
        }

        /// <summary>
        /// Releases the services.
        /// </summary>
        public void Dispose()
        {
            provider?.Dispose();
        }
    }
}
