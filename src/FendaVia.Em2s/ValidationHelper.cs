using System;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Provides the argument checks of the methods.
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> when the value is <c>null</c>.
        /// </summary>
        public static void IsNotNull(object value, string parameterName)
        {
            if (value is null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        /// <summary>
        /// Throws when the value is <c>null</c>, empty or only white space.
        /// </summary>
        public static void IsNotNullOrWhiteSpace(string value, string parameterName)
        {
            IsNotNull(value, parameterName);
            IsNotWhiteSpace(value, parameterName);
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> when the value is empty or only white space; <c>null</c> is allowed.
        /// </summary>
        public static void IsNotWhiteSpace(string value, string parameterName)
        {
            if (value is not null && string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException("The value must not be empty or white space.", parameterName);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> when the identifier is empty.
        /// </summary>
        public static void IsValidId(Guid id, string parameterName)
        {
            if (id == Guid.Empty)
            {
                throw new ArgumentException("The identifier must not be empty.", parameterName);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentOutOfRangeException"/> when the identifier is set and not above 0.
        /// </summary>
        public static void IsValidId(long? id, string parameterName)
        {
            if (id <= 0)
            {
                throw new ArgumentOutOfRangeException(parameterName, id, "The identifier must be greater than 0.");
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentOutOfRangeException"/> when the value is not defined by its enumeration.
        /// </summary>
        public static void IsDefined<TEnum>(TEnum value, string parameterName) where TEnum : struct, Enum
        {
            if (!Enum.IsDefined(value))
            {
                throw new ArgumentOutOfRangeException(parameterName, value, "The value is not defined.");
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> when the time is set and not expressed in UTC.
        /// </summary>
        public static void IsUtcDateTime(DateTime? value, string parameterName)
        {
            if (value is not null && value.Value.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("The time must be expressed in UTC.", parameterName);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> when the time is set and has a fraction of a second.
        /// </summary>
        public static void HasNoMillisecond(DateTime? value, string parameterName)
        {
            if (value is not null && value.Value.Ticks % TimeSpan.TicksPerSecond != 0)
            {
                throw new ArgumentException("The time must not have milliseconds.", parameterName);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentOutOfRangeException"/> when the value is less than the minimum.
        /// </summary>
        public static void IsGreaterOrEqualThan<T>(T value, T minimum, string parameterName) where T : IComparable<T>
        {
            if (value.CompareTo(minimum) < 0)
            {
                throw new ArgumentOutOfRangeException(parameterName, value, $"The value must be greater than or equal to {minimum}.");
            }
        }

        /// <summary>
        /// Throws a <typeparamref name="TException"/> when the condition is true.
        /// </summary>
        public static void IsFalse<TException>(bool condition, string parameterName) where TException : Exception
        {
            ContractReboot.Requires<TException>(!condition, $"{parameterName} must be false.");
        }
    }
}
