using System;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Creates common exceptions.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Creates the exception thrown when a disposed object is used.
        /// </summary>
        public static ObjectDisposedException CreateObjectDisposed(object instance)
        {
            return new ObjectDisposedException(instance.GetType().FullName);
        }
    }
}
