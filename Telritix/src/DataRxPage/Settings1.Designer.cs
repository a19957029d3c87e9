#pragma warning disable 1591

namespace DataRxPage {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings1 : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings1 defaultInstance = ((Settings1)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings1())));
        
        public static Settings1 Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.00")]
        public decimal dbFs_Max {
            get {
                return ((decimal)(this["dbFs_Max"]));
            }
            set {
                this["dbFs_Max"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-160.00")]
        public decimal dbFs_Min {
            get {
                return ((decimal)(this["dbFs_Min"]));
            }
            set {
                this["dbFs_Min"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal Freq_Max {
            get {
                return ((decimal)(this["Freq_Max"]));
            }
            set {
                this["Freq_Max"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal Freq_Min {
            get {
                return ((decimal)(this["Freq_Min"]));
            }
            set {
                this["Freq_Min"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal Time_Min {
            get {
                return ((decimal)(this["Time_Min"]));
            }
            set {
                this["Time_Min"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal Time_Max {
            get {
                return ((decimal)(this["Time_Max"]));
            }
            set {
                this["Time_Max"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000.00")]
        public decimal ADC_Code_Max {
            get {
                return ((decimal)(this["ADC_Code_Max"]));
            }
            set {
                this["ADC_Code_Max"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-10000.00")]
        public decimal ADC_Code_Min {
            get {
                return ((decimal)(this["ADC_Code_Min"]));
            }
            set {
                this["ADC_Code_Min"] = value;
            }
        }
    }
}

#pragma warning restore 1591
