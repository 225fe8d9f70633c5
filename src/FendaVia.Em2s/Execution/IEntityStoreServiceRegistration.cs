using System;

namespace FendaVia.Em2s.Execution
{
    /// <summary>
    /// Registers the services of an entity store.
    /// </summary>
    public interface IEntityStoreServiceRegistration
    {
        /// <summary>
        /// Registers a type that gives a new instance at each request of the contract.
        /// </summary>
        void RegisterEntityStoreService(Type contractType, Type implementationType);

        /// <summary>
        /// Registers the instance given at each request of the contract.
        /// </summary>
        void RegisterEntityStoreService(Type contractType, object instance);
    }

    /// <summary>
    /// Provides extension methods for <see cref="IEntityStoreServiceRegistration"/>.
    /// </summary>
    public static class EntityStoreServiceRegistrationExtensions
    {
        /// <summary>
        /// Registers a type that gives a new instance at each request of the contract.
        /// </summary>
        public static void RegisterEntityStoreService<TContract, TImplementation>(this IEntityStoreServiceRegistration registration)
            where TImplementation : TContract
        {
            ValidationHelper.IsNotNull(registration, nameof(registration));

            registration.RegisterEntityStoreService(typeof(TContract), typeof(TImplementation));
        }

        /// <summary>
        /// Registers the instance given at each request of the contract.
        /// </summary>
        public static void RegisterEntityStoreService<TContract>(this IEntityStoreServiceRegistration registration, TContract instance)
        {
            ValidationHelper.IsNotNull(registration, nameof(registration));

            registration.RegisterEntityStoreService(typeof(TContract), instance);
        }
    }
}
