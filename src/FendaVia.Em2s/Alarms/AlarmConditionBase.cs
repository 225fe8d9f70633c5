using System.Runtime.Serialization;

namespace FendaVia.Em2s.Alarms
{
    /// <summary>
    /// Represents the base class of a condition to be respected for an alarm to be raised.
    /// </summary>
    [DataContract(Name = "AlarmConditionBaseOf{0}", Namespace = "http://schemas.fendavia.com/em2s/1.0.0")]
    public abstract class AlarmConditionBase<TValue>
    {
        #region Methods

        /// <summary>
        /// Determines whether the specifed value verifies the condition.
        /// </summary>
        /// <param name="value">The value.</param>
        protected abstract bool IsVerified(TValue value);

        internal bool IsVerifiedInternal(TValue value)
        {
            return IsVerified(value);
        }
        #endregion
    }
}
