using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using FendaVia.Em2s.Alarms;
using FendaVia.Em2s.Configuration;

namespace FendaVia.Em2s.TimeSeries
{
    /// <summary>
    /// Represents the base class of an alarm concerned by a time series.
    /// </summary>
    [DataContract(Name = "TimeSeriesAlarmBaseOf{0}", Namespace = Em2sConstants.Em2sXmlNamespace)]
    [KnownType(typeof(ScalarTimeSeriesAlarm))]
    public abstract class TimeSeriesAlarmBase<TValue> : TimeSeriesAlarmBase, IAlarm
    {
        /// <summary>
        /// Serialized through the field because the Conditions property has no setter.
        /// </summary>
        [DataMember(Name = "Conditions")]
        private Collection<AlarmConditionBase<TValue>> conditions;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSeriesAlarmBase{TValue}"/> class.
        /// </summary>
        protected TimeSeriesAlarmBase()
        {
            // Each new alarm gets a fresh id. Deserialized alarms keep their stored id, because
            // DataContractSerializer does not run constructors.
            Id = Guid.NewGuid();

            conditions = new Collection<AlarmConditionBase<TValue>>();
        }

        /// <summary>
        /// Gets the unique identifier of the alarm.
        /// </summary>
        /// <value>The unique identifier.</value>
        [DataMember]
        [ConfigurationPersistableAttribute]
        [LocalizableDisplayName(typeof(AlarmUIResources), "AlarmId")]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the alarm.
        /// </summary>
        /// <value>The name.</value>
        [DataMember]
        [ConfigurationPersistableAttribute]
        [LocalizableDisplayName(typeof(AlarmUIResources), "AlarmName")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the mnemonic of the alarm.
        /// </summary>
        /// <value>The mnemonic.</value>
        [DataMember]
        [ConfigurationPersistableAttribute]
        [LocalizableDisplayName(typeof(AlarmUIResources), "AlarmMnemonic")]
        public string Mnemonic { get; set; }

        /// <summary>
        /// Gets or sets the group the alarm belongs to.
        /// </summary>
        /// <value>The group.</value>
        [DataMember]
        [ConfigurationPersistableAttribute]
        [LocalizableDisplayName(typeof(AlarmUIResources), "AlarmGroup")]
        public string GroupName { get; set; }

        /// <summary>
        /// Gets or sets the description of the alarm.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        [ConfigurationPersistableAttribute]
        [LocalizableDisplayName(typeof(AlarmUIResources), "AlarmDescription")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the level of alert related to the alarm.
        /// </summary>
        [DataMember]
        [ConfigurationPersistableAttribute]
        [LocalizableDisplayName(typeof(AlarmUIResources), "AlarmLevel")]
        public AlarmLevel Level { get; set; }

        /// <summary>
        /// Gets the conditions to be respected to have the time series meeting the alarm.
        /// </summary>
        /// <value>The conditions.</value>
        [ConfigurationPersistableAttribute]
        [LocalizableDisplayName(typeof(AlarmUIResources), "AlarmConditions")]
        public Collection<AlarmConditionBase<TValue>> Conditions
        {
            get { return conditions; }
        }

        /// <summary>
        /// Gets the time series related to the alarm.
        /// </summary>
        /// <value>The time series.</value>
        public new TimeSeriesBase<TValue> TimeSeries
        {
            // The cast fails if the base time series holds a different value type.
            get { return (TimeSeriesBase<TValue>)base.TimeSeries; }
        }

        LocalizableString IAlarm.Name
        {
            get { return LocalizableString.FromString(Name); }
        }

        LocalizableString IAlarm.GroupName
        {
            get { return LocalizableString.FromString(GroupName); }
        }

        /// <summary>
        /// Validates the specified data sample.
        /// </summary>
        /// <param name="dataSample">The data sample.</param>
        /// <param name="context">The context.</param>
        public virtual void Validate(DataSample<TValue> dataSample, ITimeSeriesAlarmDataSampleValidationContext context)
        {
            ValidationHelper.IsNotNull(dataSample, nameof(dataSample));
            ValidationHelper.IsNotNull(context, nameof(context));

            // raise alarm if all conditions are filled
            if (dataSample.IsInvalidOrMissing())
            {
                return;
            }

            // With no conditions IsVerified is true, so every valid sample raises the alarm.
            if (IsVerified(dataSample.Value))
            {
                // Uses the extension methods, so no entity is attached. Sample times must be UTC
                // whole seconds, or validation throws.
                context.AlarmManager.Raise(this, dataSample.Time);
            }
            else
            {
                context.AlarmManager.End(this, dataSample.Time);
            }
        }

        #region TimeSeriesAlarmBase Members

        protected sealed override void Validate(DataSample dataSample, ITimeSeriesDataSamplesValidationWorkflowContext context)
        {
            ValidationHelper.IsNotNull(dataSample, nameof(dataSample));
            ValidationHelper.IsNotNull(context, nameof(context));

            // Throws InvalidCastException if the sample does not carry a TValue.
            Validate((DataSample<TValue>)dataSample, new TimeSeriesAlarmDataSampleValidationContext(context));
        }
        #endregion

        private bool IsVerified(TValue value)
        {
            // All conditions must hold. Evaluation stops at the first one that fails.
            foreach (AlarmConditionBase<TValue> condition in Conditions)
            {
                if (!condition.IsVerifiedInternal(value))
                {
                    return false;
                }
            }

            return true;
        }

        private sealed class TimeSeriesAlarmDataSampleValidationContext : ITimeSeriesAlarmDataSampleValidationContext
        {
            private readonly ITimeSeriesDataSamplesValidationWorkflowContext context;

            public TimeSeriesAlarmDataSampleValidationContext(ITimeSeriesDataSamplesValidationWorkflowContext context)
            {
                ValidationHelper.IsNotNull(context, nameof(context));

                this.context = context;
            }

            public IAlarmManager AlarmManager
            {
                // Looked up from the workflow context each time it is read.
                get { return context.GetService<IAlarmManager>(); }
            }

            #region IServiceProvider Members

            public object TryGetService(Type serviceType)
            {
                return context.TryGetService(serviceType);
            }
            #endregion
        }
    }
}
