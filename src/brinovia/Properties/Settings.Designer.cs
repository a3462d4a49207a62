namespace brinovia.Properties {
    
    
    /// <summary>
    /// The settings of the application, with the designer's defaults; brinovia.dll.config (from
    /// App.config) overrides them.
    /// </summary>
    internal sealed partial class Settings {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Folder of the cooperative-inhibitory run of Evaluation.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("J:/Methylation_Masterarbeit/Methylation/Brinovia/exp5/GO/")]
        public string path_Cooperative_Inhibitory {
            get {
                return ((string)(this["path_Cooperative_Inhibitory"]));
            }
        }
        
        /// <summary>
        /// Folder of the cooperative iterations of Evaluation.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("D:/Uni/Master/Mastersemester3/Masterarbeit/Data/Data_2014_03_18/sampleKEGG/")]
        public string path_Cooperative {
            get {
                return ((string)(this["path_Cooperative"]));
            }
        }
        
        /// <summary>
        /// Folder of the single-model iterations of Evaluation.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("J:/Methylation_Masterarbeit/Evaluation_Combined/2014_06_10/")]
        public string path_Single {
            get {
                return ((string)(this["path_Single"]));
            }
        }
    }
}
