namespace EMEClassLibrary.Properties
{
    /// <summary>
    /// The engine's application settings (Utils.GetApplicationSetting reads them by name); the
    /// host's config file can override each in an applicationSettings section.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default { get { return defaultInstance; } }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EasyMail Exporter Pro")]
        public string productName { get { return ((string)(this["productName"])); } }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EEM")]
        public string productEdition { get { return ((string)(this["productEdition"])); } }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EMEOLAddin.dll")]
        public string productDLL { get { return ((string)(this["productDLL"])); } }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en-us")]
        public string currentCultureInfo { get { return ((string)(this["currentCultureInfo"])); } }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.products.example/ELM_PriceList.asp")]
        public string buyNow { get { return ((string)(this["buyNow"])); } }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.products.example/EasyMailExporterPro.asp")]
        public string tellAFriendURL { get { return ((string)(this["tellAFriendURL"])); } }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EasyMailExporterPro.htm")]
        public string helpFile { get { return ((string)(this["helpFile"])); } }
    }
}
