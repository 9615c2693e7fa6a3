namespace GarneVo.Utils.Properties
{
    /// <summary>
    /// Application settings of GarneVo.Utils: the registry root of the per-user settings, the
    /// name of the config file beside the DLL that ConfigHelper reads, and the product whose
    /// activation ProjectUtils checks (edition and DLL, as the activation wizard records them).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Software\\ZenmeNex\\GarneVo")]
        public string regrootkey
        {
            get { return ((string)(this["regrootkey"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GarneVo.Utils.dll.config")]
        public string mainconfigname
        {
            get { return ((string)(this["mainconfigname"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ELM")]
        public string productedition
        {
            get { return ((string)(this["productedition"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ElteLor.dll")]
        public string productdll
        {
            get { return ((string)(this["productdll"])); }
        }
    }
}
