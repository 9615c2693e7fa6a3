namespace DiagnosisEasyMailTool.Properties
{
    /// <summary>
    /// The tool ships with each product; its config file names the product it diagnoses:
    /// ECM, EEM, ELM, EMA, ELMPro or EMT.
    /// </summary>
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ELM")]
        public string Product
        {
            get { return ((string)(this["Product"])); }
        }
    }
}
