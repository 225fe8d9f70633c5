using System;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Provides the preconditions of the methods.
    /// </summary>
    public static class ContractReboot
    {
        /// <summary>
        /// Throws a <typeparamref name="TException"/> with the message when the condition is false.
        /// </summary>
        public static void Requires<TException>(bool condition, string message) where TException : Exception
        {
            if (!condition)
            {
                throw (TException)Activator.CreateInstance(typeof(TException), message);
            }
        }
    }
}
