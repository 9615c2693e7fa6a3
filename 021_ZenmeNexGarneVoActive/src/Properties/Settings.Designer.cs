namespace ZenmeNex.GarneVo.Active.Properties {
    
    
    // The product whose activation the wizard runs: ActiveClass.ActiveProduct sets all three.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ELM")]
        public string ProductEdition {
            get {
                return ((string)(this["ProductEdition"]));
            }
            set {
                this["ProductEdition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ElteLor.dll")]
        public string ProductDLL {
            get {
                return ((string)(this["ProductDLL"]));
            }
            set {
                this["ProductDLL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Software\\ZenmeNex\\GarneVo")]
        public string ActiveRegKey {
            get {
                return ((string)(this["ActiveRegKey"]));
            }
            set {
                this["ActiveRegKey"] = value;
            }
        }
    }
}
