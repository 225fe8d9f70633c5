using System.Runtime.Serialization;

namespace FendaVia.Em2s.Alarms
{
    /// <summary>
    /// Represents the base class of a condition to be respected for an alarm to be raised.
    /// </summary>
    [DataContract(Name = "AlarmConditionBaseOf{0}", Namespace = Em2sConstants.Em2sXmlNamespace)]
    public abstract class AlarmConditionBase<TValue>
    {
        #region Methods

        /// <summary>
        /// Determines whether the specifed value verifies the condition.
        /// </summary>
        /// <param name="value">The value.</param>
        protected abstract bool IsVerified(TValue value);

        /// <summary>
        /// Internal entry point, so the alarm base can evaluate a condition while IsVerified stays
        /// protected for subclasses.
        /// </summary>
        internal bool IsVerifiedInternal(TValue value)
        {
            return IsVerified(value);
        }
        #endregion
    }
}
