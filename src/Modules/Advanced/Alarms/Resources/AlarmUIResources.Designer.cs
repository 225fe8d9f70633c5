namespace FendaVia.Em2s.Alarms {
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres choses, à la recherche de chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder.
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier.ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AlarmUIResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AlarmUIResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FendaVia.Em2s.Alarms.AlarmUIResources", typeof(AlarmUIResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Operation.
        /// </summary>
        internal static string AlarmBasicOperator {
            get {
                return ResourceManager.GetString("AlarmBasicOperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Greater.
        /// </summary>
        internal static string AlarmBasicOperatorGreater {
            get {
                return ResourceManager.GetString("AlarmBasicOperatorGreater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à GreaterOrEqual.
        /// </summary>
        internal static string AlarmBasicOperatorGreaterOrEqual {
            get {
                return ResourceManager.GetString("AlarmBasicOperatorGreaterOrEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Less.
        /// </summary>
        internal static string AlarmBasicOperatorLess {
            get {
                return ResourceManager.GetString("AlarmBasicOperatorLess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LessOrEqual.
        /// </summary>
        internal static string AlarmBasicOperatorLessOrEqual {
            get {
                return ResourceManager.GetString("AlarmBasicOperatorLessOrEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conditions.
        /// </summary>
        internal static string AlarmConditions {
            get {
                return ResourceManager.GetString("AlarmConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description.
        /// </summary>
        internal static string AlarmDescription {
            get {
                return ResourceManager.GetString("AlarmDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group.
        /// </summary>
        internal static string AlarmGroup {
            get {
                return ResourceManager.GetString("AlarmGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alarm Id.
        /// </summary>
        internal static string AlarmId {
            get {
                return ResourceManager.GetString("AlarmId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Level.
        /// </summary>
        internal static string AlarmLevel {
            get {
                return ResourceManager.GetString("AlarmLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Critical.
        /// </summary>
        internal static string AlarmLevelCritical {
            get {
                return ResourceManager.GetString("AlarmLevelCritical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        internal static string AlarmLevelWarning {
            get {
                return ResourceManager.GetString("AlarmLevelWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mnemonic.
        /// </summary>
        internal static string AlarmMnemonic {
            get {
                return ResourceManager.GetString("AlarmMnemonic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name.
        /// </summary>
        internal static string AlarmName {
            get {
                return ResourceManager.GetString("AlarmName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Raise an alarm on time series.
        /// </summary>
        internal static string AlarmOnLackOfDataTask {
            get {
                return ResourceManager.GetString("AlarmOnLackOfDataTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alarm on time series.
        /// </summary>
        internal static string AlarmOnTimeseries {
            get {
                return ResourceManager.GetString("AlarmOnTimeseries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Operation.
        /// </summary>
        internal static string ThresholdAlarmConditionOperator {
            get {
                return ResourceManager.GetString("ThresholdAlarmConditionOperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Threshold.
        /// </summary>
        internal static string ThresholdAlarmConditionValue {
            get {
                return ResourceManager.GetString("ThresholdAlarmConditionValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Time series.
        /// </summary>
        internal static string TimeSeries {
            get {
                return ResourceManager.GetString("TimeSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alarm configuration.
        /// </summary>
        internal static string TimeSeriesAlarmSettings {
            get {
                return ResourceManager.GetString("TimeSeriesAlarmSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Time since last value.
        /// </summary>
        internal static string TimeSinceLastValue {
            get {
                return ResourceManager.GetString("TimeSinceLastValue", resourceCulture);
            }
        }
    }
}
